/*
 * Runs the backup tab's browser jobs on top of the base class's login, RunInBrowser and WritePost
 * steps. GetBandPost scrolls a band page until its post cards stop growing, then turns each card
 * of the final snapshot into a Post on the view model's list, writing images and the post link as
 * brace lines in postContent. PostBackWork reads those lines back and downloads each image to the
 * temp folder before WritePost opens the browser. PostAnotherBandWork opens the stored link and
 * shares it through the post menu. Results travel as the boolean return plus parsedUrl, linkedUrl
 * and errorMsg, and each job clears the fields it reports through before starting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Newtonsoft.Json;
using 밴드등록기.Models;
using 밴드등록기.Utils;
using 밴드등록기.ViewModels;
using 밴드등록기.WindowController;

namespace 밴드등록기.Works
{
    /// <summary>
    /// 백업 탭의 BAND 웹 작업 (게시글 조회, 백업 게시글 등록, 다른 밴드에 올리기, 미리보기).
    /// 계정 검증, 밴드 목록, 글 등록 단계는 ChromeWork와 같음
    /// </summary>
    public class BackChromeWork : ChromeWork
    {
        #region BAND 선택자

        // 게시글 목록 (HtmlAgilityPack XPath)
        private const string postCard = "//div[contains(@class, 'cCard')]";
        /// <summary>
        /// These paths start with ".//", so they search only inside the card node they run on, not
        /// the whole page.
        /// </summary>
        private const string postText = ".//p[contains(@class, 'txtBody')]";
        private const string postImage = ".//img";
        private const string postLink = ".//a[contains(@class, 'time')]";
        /// <summary>
        /// An img counts as a post image only if its src contains this host; any other image in the
        /// card is left out.
        /// </summary>
        private const string imageHost = "phinf.pstatic.net";
        /// <summary>
        /// Starts the content line that carries the post link; PostBackWork drops lines starting
        /// with it, so the link is never fetched as an image.
        /// </summary>
        private const string linkPathMarker = "{■LinkPath::";

        // 게시글 메뉴의 다른 밴드에 올리기
        private const string postMenuButton = "button._btnPostMore";
        private const string shareToBandMenu = "button._btnShareToBand";
        /// <summary>
        /// {0} is filled with band.no to pick that band's entry in the share list.
        /// </summary>
        private const string shareBandItem = "input._shareBand[value='{0}']";
        private const string shareSubmit = "button._btnShareSubmit";

        private const int maxRetry = 3;
        private const int scrollWait = 2000;

        #endregion

        private BackPostWorkViewModel backPostWorkViewModel;

        public bool isAnotherBand = false;

        /// <summary>
        /// 게시글 목록 끝까지 읽었는지
        /// </summary>
        public bool isCheckedEnd = false;

        /// <summary>
        /// 페이지 로딩 재시도 횟수
        /// </summary>
        public int retryCount = 0;

        public string parsedUrl = string.Empty;

        public BackChromeWork(BackPostWorkViewModel backPostWorkViewModel)
        {
            this.backPostWorkViewModel = backPostWorkViewModel;
        }

        public bool BackWorkAccountCert(WorkAccount workAccount)
        {
            return WorkAccountCert(workAccount);
        }

        /// <summary>
        /// 페이지 로딩, 실패하면 maxRetry번까지 다시 시도
        /// </summary>
        private async Task<bool> LoadWithRetry(GChrome chrome, string url)
        {
            // Worked: with retryCount at 0, three failed loads raise it to 3 and return false; the
            // count lives on the instance, so failures from earlier calls also count toward the
            // limit.
            while (!await chrome.LoadAsync(url))
            {
                if (++retryCount >= maxRetry) return false;
            }
            return true;
        }

        /// <summary>
        /// 밴드 게시글을 끝까지 읽어 게시글 목록에 추가. parsedUrl "1" 성공
        /// </summary>
        public bool GetBandPost(WorkAccount workAccount, Band band)
        {
            parsedUrl = string.Empty;

            return RunInBrowser(async chrome =>
            {
                // Any failed step returns false before parsedUrl is set, so it stays empty.
                if (!await Login(chrome, workAccount) || !await LoadWithRetry(chrome, bandPage + band.no) || !await chrome.WaitForAsync(bandContent)) return false;

                // 스크롤해도 게시글 수가 늘지 않으면 목록 끝
                int count = -1;
                while (!isCheckedEnd)
                {
                    // Takes the whole live DOM as HTML for HtmlAgilityPack to parse; a null result
                    // ends the job as failed.
                    string html = await chrome.GetTextAsync("document.documentElement.outerHTML");
                    if (html == null) return false;

                    HtmlDocument document = new HtmlDocument();
                    document.LoadHtml(html);
                    List<HtmlNode> cards = document.DocumentNode.SelectNodes(postCard)?.ToList() ?? new List<HtmlNode>();
                    // Stops when a scroll adds no cards: 10 cards, scroll, 20, scroll, 20 ends
                    // here and adds those 20 once, since only this final snapshot is parsed.
                    if (cards.Count == count)
                    {
                        isCheckedEnd = true;
                        foreach (HtmlNode card in cards) AddPost(card);
                        break;
                    }

                    count = cards.Count;
                    // Jumps to the page bottom so more cards load; the script's result is not
                    // checked.
                    await chrome.RunAsync("window.scrollTo(0, document.body.scrollHeight); true");
                    await Task.Delay(scrollWait);
                }

                parsedUrl = "1";
                return true;
            });
        }

        /// <summary>
        /// 게시글 카드 하나를 ContentFileAdd가 읽는 형식의 Post로 추가
        /// </summary>
        private void AddPost(HtmlNode card)
        {
            // 본문의 줄바꿈(<br>)은 줄로 남김
            HtmlNode body = card.SelectSingleNode(postText);
            // Each <br> in the body becomes a "\n" text node so InnerText keeps the line breaks;
            // the nodes are copied to a list first because the replacements change the document
            // being walked.
            foreach (HtmlNode br in (body?.SelectNodes(".//br") ?? Enumerable.Empty<HtmlNode>()).ToList())
            {
                br.ParentNode.ReplaceChild(card.OwnerDocument.CreateTextNode("\n"), br);
            }
            string text = HtmlEntity.DeEntitize(body?.InnerText ?? string.Empty).Trim();
            List<string> images = (card.SelectNodes(postImage) ?? Enumerable.Empty<HtmlNode>())
                .Select(img => img.GetAttributeValue("src", string.Empty))
                .Where(src => src.Contains(imageHost))
                .ToList();
            string link = card.SelectSingleNode(postLink)?.GetAttributeValue("href", string.Empty) ?? string.Empty;
            if (link.StartsWith("/")) link = bandHome.TrimEnd('/') + link;

            // Worked: text "hi", one image S and link L give postContent
            // "hi\n{S}\n{■LinkPath::L}", the line format PostBackWork splits back into text, image
            // files and a skipped link line.
            Post post = new Post();
            // 링크가 없으면 표시 줄도 없음: 빈 {■LinkPath::} 줄은 게시글 PC저장이 이미지로 읽다 실패
            post.postContent = text + "\n" + string.Concat(images.Select(src => "{" + src + "}\n")) + (link.Length == 0 ? string.Empty : linkPathMarker + link + "}");
            // The title is the body on one line, each line break turned into a space.
            post.postTitle = text.Replace("\r", string.Empty).Replace("\n", " ");
            post.postImageCnt = images.Count.ToString();
            post.postLinkPath = link;

            // Tick and idx are set in the same Invoke as the add, so idx reads the count at the
            // moment of adding: the first post into an empty list gets "1".
            DispatcherService.Invoke(() =>
            {
                post.tick = DateTime.Now.Ticks.ToString();
                post.idx = (backPostWorkViewModel.postList.Count + 1).ToString();
                backPostWorkViewModel.postList.Add(post);
            });
        }

        /// <summary>
        /// 백업 게시글을 계정의 밴드에 등록. {주소} 줄의 이미지는 임시 폴더에 받아 첨부
        /// </summary>
        public bool PostBackWork(WorkAccount workAccount, Post post)
        {
            linkedUrl = string.Empty;
            errorMsg = string.Empty;

            string folder = Module_Main.startupPath + Module_Main.tempPath;
            Directory.CreateDirectory(folder);

            List<string> text = new List<string>();
            List<string> files = new List<string>();
            foreach (string line in post.postContent.Replace("\r", string.Empty).Split('\n'))
            {
                string workLine = line.Trim();
                // Only a trimmed line wrapped in braces is treated as a reference; every other
                // line is kept as written, spaces included.
                if (!(workLine.StartsWith("{") && workLine.EndsWith("}")))
                {
                    text.Add(line);
                    continue;
                }
                if (workLine.StartsWith(linkPathMarker)) continue;

                string url = workLine.Substring(1, workLine.Length - 2).Trim();
                string file;
                try
                {
                    // The extension comes from the URL path, so a query string is ignored, and a
                    // path without one is saved as ".jpg"; a value that is not an absolute URL
                    // makes new Uri throw.
                    string extension = Path.GetExtension(new Uri(url).AbsolutePath);
                    // Worked: tick T and a second image "b.png" give folder + "\T_1.png", so files
                    // of one post never share a name.
                    file = folder + "\\" + post.tick + "_" + files.Count + (string.IsNullOrEmpty(extension) ? ".jpg" : extension);
                    WebController.DownImage(new Dictionary<string, string> { { "Url", url }, { "File", file } });
                }
                catch (Exception ex)
                {
                    // One failed image fails the whole post before any browser step, with
                    // linkedUrl "image Error".
                    Module_Main.SaveExceptionMessage(ex.ToString());
                    return Fail("image Error", "이미지 다운로드 실패");
                }
                files.Add(file);
            }

            return WritePost(workAccount, string.Join("\n", text).Trim(), files);
        }

        /// <summary>
        /// postLinkPath의 게시글을 다른 밴드에 올리기. linkedUrl "1" 성공
        /// </summary>
        public bool PostAnotherBandWork(WorkAccount workAccount, Post post, List<Band> bandList)
        {
            linkedUrl = string.Empty;
            errorMsg = string.Empty;

            // Without a link there is nothing to open, so it fails before the window is shown,
            // linkedUrl left empty.
            if (string.IsNullOrEmpty(post.postLinkPath))
                return Fail(string.Empty, "게시글 주소가 없습니다.");

            return RunInBrowser(async chrome =>
            {
                if (!await Login(chrome, workAccount))
                    return Fail("login Error", "로그인 실패");
                if (!await LoadWithRetry(chrome, post.postLinkPath) || !await chrome.WaitForAsync(postMenuButton))
                    return Fail("move Error", "게시글 이동 불가");
                if (!await chrome.ClickAsync(postMenuButton) || !await chrome.WaitForAsync(shareToBandMenu) || !await chrome.ClickAsync(shareToBandMenu))
                    return Fail("share Error", "다른 밴드에 올리기 메뉴 없음");

                foreach (Band band in bandList)
                {
                    string item = string.Format(shareBandItem, band.no);
                    // Stops at the first band whose entry cannot be found or clicked, naming it in
                    // errorMsg; nothing has been submitted yet at that point.
                    if (!await chrome.WaitForAsync(item) || !await chrome.ClickAsync(item))
                        return Fail("share Error", "[ " + band.name + " ]밴드 선택 불가");
                }

                // The submit button vanishing is taken as the share having gone through;
                // SerializeObject quotes the selector as a JavaScript string literal.
                if (!await chrome.ClickAsync(shareSubmit) || !await chrome.WaitForScriptAsync("!document.querySelector(" + JsonConvert.SerializeObject(shareSubmit) + ")", 30))
                    return Fail("share Error", "다른 밴드에 올리기 실패");

                linkedUrl = "1";
                return true;
            });
        }

        /// <summary>
        /// 게시글 미리보기 창. 주소가 없으면 false
        /// </summary>
        public bool GotoPostLink(string linkPath)
        {
            if (string.IsNullOrEmpty(linkPath)) return false;

            gchrome = Module_Main.webBrowserView.gChrome;
            // The load is queued on the window's dispatcher and runs once ShowDialog below is
            // pumping it; ShowDialog then blocks until the window closes, and true is returned
            // whatever its result.
            Module_Main.webBrowserView.Dispatcher.BeginInvoke(new Action(() => gchrome.container.GetBrowser().Load(linkPath)));
            Module_Main.webBrowserView.ShowDialog();
            return true;
        }
    }
}
