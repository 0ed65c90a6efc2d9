// Stand-in for CefSharp's types that the program uses beside the browser (the package is not
// served here; on Windows the real CefSharp.Wpf package replaces this project). The global cookie
// manager keeps its cookies in an in-memory list. Only the members the program calls, with the
// real names and signatures.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CefSharp
{
    public static class Cef
    {
        private static readonly CookieManager cookieManager = new CookieManager();

        public static ICookieManager GetGlobalCookieManager()
        {
            return cookieManager;
        }
    }

    public interface ICookieManager
    {
        bool DeleteCookies(string url = null, string cookieName = null, IDeleteCookiesCallback callback = null);
    }

    public interface IDeleteCookiesCallback
    {
        void OnComplete(int numDeleted);
    }

    public static class AsyncExtensions
    {
        public static Task<List<Cookie>> VisitAllCookiesAsync(this ICookieManager cookieManager)
        {
            return Task.FromResult(((CookieManager)cookieManager).Cookies.ToList());
        }
    }

    internal class CookieManager : ICookieManager
    {
        public readonly List<Cookie> Cookies = new List<Cookie>();

        // An empty url and name delete every cookie, as CEF does.
        public bool DeleteCookies(string url = null, string cookieName = null, IDeleteCookiesCallback callback = null)
        {
            int deleted = Cookies.RemoveAll(c => (string.IsNullOrEmpty(url) || new Uri(url).Host.EndsWith(c.Domain.TrimStart('.')))
                && (string.IsNullOrEmpty(cookieName) || c.Name == cookieName));
            callback?.OnComplete(deleted);
            return true;
        }
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
    }

    public interface IFrame
    {
        bool IsMain { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame)
        {
            Frame = frame;
        }

        public IFrame Frame { get; private set; }
    }

    public class JavascriptResponse
    {
        public string Message { get; set; }
        public bool Success { get; set; }
        public object Result { get; set; }
    }
}
