using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace 밴드등록기.Utils
{
    /// <summary>
    /// 업체 서버 요청 및 파일 다운로드
    /// </summary>
    public static class WebController
    {
        /// <summary>
        /// data를 UTF-8 폼 형식으로 url에 POST 하고 응답 본문을 돌려줌
        /// </summary>
        public static string POST(Dictionary<string, string> data, string url)
        {
            string body = string.Join("&", data.Select(pair => WebUtility.UrlEncode(pair.Key) + "=" + WebUtility.UrlEncode(pair.Value ?? string.Empty)));
            byte[] bytes = Encoding.UTF8.GetBytes(body);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
            request.ContentLength = bytes.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }

            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// "Url"의 이미지를 "File" 경로에 저장. 웹 주소가 아닌 Url(게시글 PC저장이 넘기는 링크 표시 줄)은 건너뜀
        /// </summary>
        public static void DownImage(Dictionary<string, string> param)
        {
            if (!param["Url"].StartsWith("http")) return;
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(param["Url"], param["File"]);
            }
        }
    }
}
