/*
 * Runs BAND web jobs in one shared modal browser window: each job is a chain of async GChrome
 * steps handed to RunInBrowser, which shows the window modally and returns its dialog result.
 * Login clears the cookies and fills the form chosen by the account's login type. WorkAccountCert
 * logs in, keeps the session cookies on the account and records it as certAccount, which GetApi
 * needs for the profile and band list calls, so certification must come first. WritePost is the
 * posting path shared by PostWork and the backup subclass; its failures set linkedUrl to a short
 * code and errorMsg to a message through Fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using 밴드등록기.Models;
using 밴드등록기.WindowController;
using 밴드등록기.Windows;

namespace 밴드등록기.Works
{
    /// <summary>
    /// 작성등록 탭의 BAND 웹 작업 (계정 검증, 밴드 목록, 글 등록).
    /// 브라우저를 쓰는 작업은 Module_Main.webBrowserView 창에서 단계를 진행하고 ShowDialog로 끝날 때까지 기다림.
    /// </summary>
    public class ChromeWork
    {
        #region BAND 주소 및 선택자

        /// <summary>
        /// Also used as Referer, as Origin without its trailing slash, as the address Login waits
        /// for, and as the base for relative post links.
        /// </summary>
        protected const string bandHome = "https://band.us/";
        protected const string bandPage = "https://band.us/band/";
        private const string loginPage = "https://auth.band.us/login_page?next_url=https%3A%2F%2Fband.us%2F";
        private const string userNoApi = "https://api.band.us/v2.0.0/get_profile";
        private const string bandListApi = "https://api.band.us/v2.1.0/get_band_list_with_filter?filter=all";

        // 밴드 페이지와 글쓰기 창
        protected const string bandContent = "div.bandContent";
        private const string writeButton = "button._btnPostWrite";
        private const string editor = "div.contentEditor._richEditor";
        /// <summary>
        /// Matches a file input whose accept attribute mentions image; AttachFiles sets its files
        /// directly.
        /// </summary>
        private const string imageFileInput = "input[type=file][accept*='image']";
        private const string uploadedImage = "div.uploadedImage";
        private const string commentOffSwitch = "input._commentDisabled";
        private const string submitButton = "button._btnSubmitPost";

        /// <summary>
        /// 로그인 타입별 BAND 로그인 화면: 시작 버튼, 아이디 입력칸, 다음 버튼(없으면 null), 비밀번호 입력칸, 로그인 버튼
        /// </summary>
        private static readonly Dictionary<string, string[]> loginForms = new Dictionary<string, string[]>
        {
            { "휴대폰", new[] { "a.-phone", "#input_local_phone_number", "button[type=submit]", "#pw", "button[type=submit]" } },
            { "이메일", new[] { "a.-email", "#input_email", "button[type=submit]", "#pw", "button[type=submit]" } },
            { "네이버", new[] { "a.-naver", "#id", null, "#pw", "#log\\.login" } },
            { "페북", new[] { "a.-facebook", "#email", null, "#pass", "button[name=login]" } },
            { "애플", new[] { "a.-apple", "#account_name_text_field", "#sign-in", "#password_text_field", "#sign-in" } },
        };

        #endregion

        /// <summary>
        /// When set, PostWork puts textWriteHeader as its own first line above the title.
        /// </summary>
        public bool isWriteHeader = false;
        public string textWriteHeader = string.Empty;
        public bool isNotComment = false;
        public GChrome gchrome;
        /// <summary>
        /// Empty before a job, "1" on success, otherwise the short code passed to Fail.
        /// </summary>
        public string linkedUrl = string.Empty;

        /// <summary>
        /// 실패 사유 (성공이면 빈 문자열)
        /// </summary>
        public string errorMsg = string.Empty;

        /// <summary>
        /// 검증한 계정. GetBandUserNo, SetBandList가 이 계정의 쿠키로 조회
        /// </summary>
        protected WorkAccount certAccount;

        #region 브라우저 진행

        /// <summary>
        /// 작업 창의 Dispatcher에서 steps를 진행하고 창을 띄워 끝날 때까지 대기. 중지 버튼이면 false.
        /// steps는 이 창의 GChrome만 씀: 닫힌 창의 단계는 멈추고 다음 창의 단계에 끼어들지 않음
        /// </summary>
        protected bool RunInBrowser(Func<GChrome, Task<bool>> steps)
        {
            Win_WebBrowser window = Module_Main.webBrowserView;
            // The steps get this local browser rather than the gchrome field, which a later call
            // may reassign.
            GChrome chrome = gchrome = window.gChrome;

            // Queued at Loaded priority on the window's dispatcher, so the steps start only once
            // ShowDialog below is running that dispatcher.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                chrome.TaskManager = RunSteps(window, () => steps(chrome));
            }));

            // ShowDialog returns a nullable bool; only true counts as success.
            return window.ShowDialog() == true;
        }

        private async Task RunSteps(Win_WebBrowser window, Func<Task<bool>> steps)
        {
            bool result = false;
            try
            {
                result = await steps();
            }
            catch (OperationCanceledException)
            {
                // Cancellation sends no result, unlike other exceptions, which are logged and then
                // reported as false.
                return;
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
            }
            window.SendResult(result);
        }

        /// <summary>
        /// 계정의 로그인 타입으로 BAND 웹 로그인. 쿠키는 모든 브라우저가 같이 쓰므로 먼저 지워 세션 없이 시작
        /// </summary>
        protected async Task<bool> Login(GChrome chrome, WorkAccount workAccount)
        {
            string[] form;
            // An unknown or null login type fails before any cookie is deleted or page loaded.
            if (!loginForms.TryGetValue(workAccount.workAccountLoginType ?? string.Empty, out form)) return false;

            CefSharp.Cef.GetGlobalCookieManager().DeleteCookies("", "");
            if (!await chrome.LoadAsync(loginPage)) return false;
            if (!await chrome.WaitForAsync(form[0]) || !await chrome.ClickAsync(form[0]) || !await chrome.WaitForAsync(form[1])) return false;
            if (!await chrome.SetValueAsync(form[1], workAccount.workAccountId)) return false;
            // A null next button means the password field shows on the same form as the id.
            if (form[2] != null && !await chrome.ClickAsync(form[2])) return false;
            if (!await chrome.WaitForAsync(form[3]) || !await chrome.SetValueAsync(form[3], workAccount.workAccountPwd)) return false;
            if (!await chrome.ClickAsync(form[4])) return false;

            // Login counts as done only when the browser reaches the home address.
            return await chrome.WaitAddressAsync(bandHome);
        }

        /// <summary>
        /// 밴드 페이지를 열고 글쓰기, 첨부, 댓글 설정 후 게시. linkedUrl: "1" 성공, "move Error" 밴드 이동 불가, "writer Error" 글쓰기 불가
        /// </summary>
        protected bool WritePost(WorkAccount workAccount, string text, List<string> files)
        {
            linkedUrl = string.Empty;
            errorMsg = string.Empty;

            return RunInBrowser(async chrome =>
            {
                if (!await Login(chrome, workAccount))
                    return Fail("login Error", "로그인 실패");
                // Loads the band once, with no retry, from the account's own band number.
                if (!await chrome.LoadAsync(bandPage + workAccount.workAccountBand.no) || !await chrome.WaitForAsync(bandContent))
                    return Fail("move Error", "밴드 이동 불가");
                if (!await chrome.ClickAsync(writeButton) || !await chrome.WaitForAsync(editor))
                    return Fail("writer Error", "글쓰기 불가");
                if (!await chrome.RunAsync(InsertTextScript(text)))
                    return Fail("text Error", "본문 입력 실패");
                if (files.Count > 0 && !await AttachFiles(chrome, files))
                    return Fail("image Error", "이미지 첨부 실패");
                if (isNotComment && !await chrome.ClickAsync(commentOffSwitch))
                    return Fail("comment Error", "댓글 허용 해제 실패");
                // After submit, the editor leaving the page within the limit of 30 is taken as the
                // post being published.
                if (!await chrome.ClickAsync(submitButton) || !await chrome.WaitForScriptAsync("!document.querySelector(" + JsonConvert.SerializeObject(editor) + ")", 30))
                    return Fail("submit Error", "게시 실패");

                linkedUrl = "1";
                return true;
            });
        }

        /// <summary>
        /// Returns false so a step can end with return Fail(code, message) and leave both fields
        /// set.
        /// </summary>
        protected bool Fail(string linked, string reason)
        {
            linkedUrl = linked;
            errorMsg = reason;
            return false;
        }

        /// <summary>
        /// Builds a self-calling script that focuses the editor and inserts each line with a
        /// paragraph break between lines; the lines go in as a JSON array so quotes are escaped,
        /// e.g. "a\r\nb" becomes ["a","b"]: insert a, new paragraph, insert b. It yields false if
        /// the editor is missing.
        /// </summary>
        private static string InsertTextScript(string text)
        {
            return "(function(e, lines){ if (!e) return false; e.focus();"
                + " lines.forEach(function(line, i){ if (i > 0) document.execCommand('insertParagraph'); document.execCommand('insertText', false, line); });"
                + " return true; })(document.querySelector(" + JsonConvert.SerializeObject(editor) + "), " + JsonConvert.SerializeObject(text.Replace("\r", string.Empty).Split('\n')) + ")";
        }

        /// <summary>
        /// 파일들을 글쓰기 창의 이미지 입력칸에 넣고 업로드가 끝날 때까지 대기
        /// </summary>
        private async Task<bool> AttachFiles(GChrome chrome, List<string> files)
        {
            // Each file is read whole and sent as base64 with a MIME type from its extension:
            // ".JPG" gives "image/jpeg", ".png" gives "image/png"; the query runs during
            // serialization below, so a read error surfaces there and RunSteps logs it.
            var data = files.Select(file => new
            {
                name = Path.GetFileName(file),
                type = "image/" + Path.GetExtension(file).TrimStart('.').ToLower().Replace("jpg", "jpeg"),
                data = Convert.ToBase64String(File.ReadAllBytes(file))
            });

            // The script rebuilds the bytes into File objects, puts them on the input through a
            // DataTransfer and fires a bubbling change event, as a user's file pick would.
            string script = "(function(input, files){ if (!input) return false; var dt = new DataTransfer();"
                + " files.forEach(function(f){ var b = atob(f.data), a = new Uint8Array(b.length); for (var i = 0; i < b.length; i++) a[i] = b.charCodeAt(i);"
                + " dt.items.add(new File([a], f.name, { type: f.type })); });"
                + " input.files = dt.files; input.dispatchEvent(new Event('change', { bubbles: true })); return true; })"
                + "(document.querySelector(" + JsonConvert.SerializeObject(imageFileInput) + "), " + JsonConvert.SerializeObject(data) + ")";

            if (!await chrome.RunAsync(script)) return false;
            // Waits, with a limit of 60, until at least one uploaded preview per file is on the
            // page.
            return await chrome.WaitForScriptAsync("document.querySelectorAll(" + JsonConvert.SerializeObject(uploadedImage) + ").length >= " + files.Count, 60);
        }

        #endregion

        #region BAND 웹 API

        /// <summary>
        /// 검증한 계정의 쿠키로 BAND 웹 API 조회. 읽을 수 없으면 null
        /// </summary>
        private JObject GetApi(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // If no account has been certified, certAccount is null, this line throws and the
                // catch below returns null.
                request.CookieContainer = certAccount.cookies;
                request.Referer = bandHome;
                request.Headers.Add("Origin", bandHome.TrimEnd('/'));

                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    JObject result = JObject.Parse(reader.ReadToEnd());
                    // Only result_code 1 counts; another code or a missing one gives null, as a
                    // network or parse error does.
                    return (int?)result["result_code"] == 1 ? result : null;
                }
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
                return null;
            }
        }

        #endregion

        /// <summary>
        /// BAND 웹 로그인으로 계정 검증. 성공하면 로그인 세션 쿠키를 계정에 보관
        /// </summary>
        public bool WorkAccountCert(WorkAccount workAccount)
        {
            // Set before logging in, so it names this account whatever the login outcome.
            certAccount = workAccount;

            workAccount.isCert = RunInBrowser(async chrome =>
            {
                if (!await Login(chrome, workAccount)) return false;

                List<CefSharp.Cookie> cookies = await chrome.GetCookiesAsync();
                workAccount.cookies = new CookieContainer();
                foreach (CefSharp.Cookie cookie in cookies)
                {
                    try
                    {
                        workAccount.cookies.Add(new Cookie(cookie.Name, cookie.Value, cookie.Path, cookie.Domain));
                    }
                    catch (CookieException)
                    {
                        // .NET 쿠키 규칙에 맞지 않는 쿠키는 customCookie에만 남김
                    }
                }
                // Header-style string of every cookie, e.g. "a=1; b=2".
                workAccount.customCookie = string.Join("; ", cookies.Select(cookie => cookie.Name + "=" + cookie.Value));
                return true;
            });

            return workAccount.isCert;
        }

        /// <summary>
        /// 검증한 계정의 BAND 회원 번호
        /// </summary>
        public bool GetBandUserNo()
        {
            // A missing token leaves userNo unchanged and returns false.
            string userNo = (string)GetApi(userNoApi)?.SelectToken("result_data.user_no");
            if (string.IsNullOrEmpty(userNo)) return false;

            certAccount.userNo = userNo;
            return true;
        }

        /// <summary>
        /// 검증한 계정의 밴드 목록. 읽을 수 없으면 null
        /// </summary>
        public List<Band> SetBandList()
        {
            JToken bands = GetApi(bandListApi)?.SelectToken("result_data.bands");
            if (bands == null) return null;

            // A field missing from an entry becomes null on the Band.
            return bands.Select(band => new Band
            {
                no = (string)band["band_no"],
                name = (string)band["name"],
                memberCnt = (string)band["member_count"]
            }).ToList();
        }

        /// <summary>
        /// 계정의 문서(제목, 본문, 이미지)를 계정의 밴드에 등록
        /// </summary>
        public bool PostWork(WorkAccount workAccount)
        {
            Post post = workAccount.workAccountContent;
            // Worked: header H, title T and content C give "H\nT\nC"; without the header, "T\nC".
            string text = post.postTitle + "\n" + post.postContent;
            if (isWriteHeader)
                text = textWriteHeader + "\n" + text;

            return WritePost(workAccount, text, post.postImageList.Select(image => image.fileFullPath).ToList());
        }
    }
}
