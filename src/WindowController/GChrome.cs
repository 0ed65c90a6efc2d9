using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.Wpf;
using Newtonsoft.Json;
using 밴드등록기.Windows;

namespace 밴드등록기.WindowController
{
    /// <summary>
    /// Win_WebBrowser의 크로미움 브라우저 제어. 창의 Dispatcher(창을 만든 작업 스레드)에서만 호출
    /// </summary>
    public class GChrome
    {
        private const int loadTimeout = 30000;
        private const int pollInterval = 500;

        /// <summary>
        /// 제어하는 창. 창이 닫히거나 작업이 중지되면 null
        /// </summary>
        public Win_WebBrowser container;

        /// <summary>
        /// 창에서 진행 중인 작업 단계
        /// </summary>
        public Task TaskManager { get; set; }

        public GChrome(Win_WebBrowser container)
        {
            this.container = container;
            container.Closed += (sender, e) => this.container = null;
        }

        public string Address
        {
            get { return Browser().Address; }
        }

        /// <summary>
        /// 창이 닫힌 뒤에는 남은 단계를 멈춤
        /// </summary>
        private ChromiumWebBrowser Browser()
        {
            if (container == null)
                throw new OperationCanceledException();
            return container.GetBrowser();
        }

        /// <summary>
        /// 주소를 열고 메인 프레임 로딩이 끝날 때까지 대기
        /// </summary>
        public async Task<bool> LoadAsync(string url)
        {
            ChromiumWebBrowser browser = Browser();
            var loaded = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler<FrameLoadEndEventArgs> handler = (sender, e) =>
            {
                if (e.Frame.IsMain) loaded.TrySetResult(true);
            };

            browser.FrameLoadEnd += handler;
            try
            {
                browser.Load(url);
                bool isLoaded = await Task.WhenAny(loaded.Task, Task.Delay(loadTimeout)) == loaded.Task;
                // 기다리는 사이 창이 닫혔으면 남은 단계를 멈춤
                Browser();
                return isLoaded;
            }
            finally
            {
                browser.FrameLoadEnd -= handler;
            }
        }

        /// <summary>
        /// 스크립트 실행 결과. 페이지가 바뀌는 중(스크립트 컨텍스트 없음)에 나는 예외는 실패한 응답으로 돌려줌
        /// </summary>
        public async Task<JavascriptResponse> EvaluateAsync(string script)
        {
            ChromiumWebBrowser browser = Browser();
            JavascriptResponse response;
            try
            {
                response = await browser.EvaluateScriptAsync(script);
            }
            catch (Exception ex)
            {
                response = new JavascriptResponse { Success = false, Message = ex.Message };
            }
            // 기다리는 사이 창이 닫혔으면 남은 단계를 멈춤
            Browser();
            return response;
        }

        /// <summary>
        /// 스크립트가 true를 돌려줬는지
        /// </summary>
        public async Task<bool> RunAsync(string script)
        {
            JavascriptResponse response = await EvaluateAsync(script);
            return response.Success && response.Result is bool && (bool)response.Result;
        }

        /// <summary>
        /// 스크립트가 돌려준 문자열. 실패하면 null
        /// </summary>
        public async Task<string> GetTextAsync(string script)
        {
            JavascriptResponse response = await EvaluateAsync(script);
            return response.Success ? response.Result as string : null;
        }

        /// <summary>
        /// 조건 스크립트가 true가 될 때까지 대기
        /// </summary>
        public async Task<bool> WaitForScriptAsync(string script, int seconds = 10)
        {
            for (int waited = 0; waited < seconds * 1000; waited += pollInterval)
            {
                if (await RunAsync(script)) return true;
                await Task.Delay(pollInterval);
            }
            return false;
        }

        /// <summary>
        /// 선택자에 해당하는 요소가 나타날 때까지 대기
        /// </summary>
        public Task<bool> WaitForAsync(string selector, int seconds = 10)
        {
            return WaitForScriptAsync("!!document.querySelector(" + JsonConvert.SerializeObject(selector) + ")", seconds);
        }

        /// <summary>
        /// 주소가 prefix로 시작할 때까지 대기
        /// </summary>
        public async Task<bool> WaitAddressAsync(string prefix, int seconds = 20)
        {
            for (int waited = 0; waited < seconds * 1000; waited += pollInterval)
            {
                if ((Address ?? string.Empty).StartsWith(prefix)) return true;
                await Task.Delay(pollInterval);
            }
            return false;
        }

        public Task<bool> ClickAsync(string selector)
        {
            return RunAsync("(function(e){ if (!e) return false; e.click(); return true; })(document.querySelector(" + JsonConvert.SerializeObject(selector) + "))");
        }

        /// <summary>
        /// 입력칸 값 입력 (페이지 스크립트가 알아차리도록 input, change 이벤트 발생)
        /// </summary>
        public Task<bool> SetValueAsync(string selector, string value)
        {
            return RunAsync("(function(e, v){ if (!e) return false; Object.getOwnPropertyDescriptor(HTMLInputElement.prototype, 'value').set.call(e, v);"
                + " e.dispatchEvent(new Event('input', { bubbles: true })); e.dispatchEvent(new Event('change', { bubbles: true })); return true; })"
                + "(document.querySelector(" + JsonConvert.SerializeObject(selector) + "), " + JsonConvert.SerializeObject(value) + ")");
        }

        /// <summary>
        /// 브라우저 세션의 쿠키
        /// </summary>
        public Task<List<Cookie>> GetCookiesAsync()
        {
            Browser();
            return Cef.GetGlobalCookieManager().VisitAllCookiesAsync();
        }
    }
}
