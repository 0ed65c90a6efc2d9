// Stand-in for CefSharp.Wpf's ChromiumWebBrowser (the package is not served here; on Windows the
// real CefSharp.Wpf package replaces this project). It renders nothing and runs no script: a load
// records the address and reports a finished main-frame load, and a script returns an
// unsuccessful response. Only the members the program calls, with the real names and signatures.
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IDisposable
    {
        public string Address { get; set; }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public void Load(string url)
        {
            Address = url;
            Task.Run(() => FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(new Frame())));
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            return Task.FromResult(new JavascriptResponse { Success = false, Message = "스크립트를 실행할 수 없는 대체 브라우저입니다." });
        }

        public void Dispose()
        {
        }

        private class Frame : IFrame
        {
            public bool IsMain { get { return true; } }
        }
    }
}
