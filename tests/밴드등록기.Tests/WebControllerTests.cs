/*
 * Exercises the HTTP helpers against a real local HttpListener instead of a mock. Each test starts
 * Serve first, so the listener is already waiting for one request, then calls the synchronous
 * helper, then awaits Serve to read what the server received. Serve returns the method, content
 * type and body as one string, so a test can check both how the request was sent and what it
 * carried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using 밴드등록기.Utils;
using Xunit;

namespace 밴드등록기.Tests
{
    /// <summary>
    /// 이 테스트가 127.0.0.1에 띄운 HttpListener를 상대로 요청
    /// </summary>
    public class WebControllerTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string address;

        public WebControllerTests()
        {
            // Binding to port 0 makes the OS pick a free port; the listener is stopped again so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(address);
            listener.Start();
        }

        public void Dispose()
        {
            // Closing the listener per test instance frees the port and drops any request still
            // pending.
            listener.Close();
        }

        /// <summary>
        /// 요청 하나를 받아 본문을 돌려주고 answer를 응답
        /// </summary>
        private async Task<string> Serve(byte[] answer)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                // Joining method, content type and body with spaces lets a test check them with
                // StartsWith and EndsWith.
                body = context.Request.HttpMethod + " " + context.Request.ContentType + " " + reader.ReadToEnd();
            }
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            // Closing the response ends the reply, so the client's read of the body can complete.
            context.Response.Close();
            return body;
        }

        [Fact]
        public async Task PostSendsEncodedFormAndReturnsTheBody()
        {
            // Serve must start before POST because POST blocks until it gets a reply.
            Task<string> received = Serve(Encoding.UTF8.GetBytes("{\"m_name\":\"홍길동\"}"));

            string reply = WebController.POST(new Dictionary<string, string> { { "dbControl", "getMemberInfo" }, { "name", "홍 길&동" } }, address + "controller");

            Assert.Equal("{\"m_name\":\"홍길동\"}", reply);
            string request = await received;
            Assert.StartsWith("POST application/x-www-form-urlencoded", request);
            // WebUtility.UrlEncode turns the space into "+" and "&" into "%26", so the value
            // cannot split into an extra form pair.
            Assert.EndsWith(" dbControl=getMemberInfo&name=" + WebUtility.UrlEncode("홍 길&동"), request);
        }

        [Fact]
        public async Task DownImageWritesTheServedBytes()
        {
            // The 0x00 and 0xFF bytes make sure the download writes raw bytes rather than text.
            byte[] image = { 0x89, 0x50, 0x4E, 0x47, 0x00, 0xFF };
            Task<string> received = Serve(image);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");

            try
            {
                WebController.DownImage(new Dictionary<string, string> { { "Url", address + "image.png" }, { "File", file } });

                // Awaiting the server task surfaces any exception raised while it handled the
                // request.
                await received;
                Assert.Equal(image, File.ReadAllBytes(file));

                // 게시글 PC저장이 넘기는 링크 표시 줄은 받지 않고 넘어감
                File.Delete(file);
                // A Url with the link marker prefix writes no file; nothing is listening for a
                // second request here.
                WebController.DownImage(new Dictionary<string, string> { { "Url", "■LinkPath::" + address + "band/1/post/2" }, { "File", file } });
                Assert.False(File.Exists(file));
            }
            finally
            {
                // File.Delete does not throw when the file is missing, so cleanup works on every
                // path.
                File.Delete(file);
            }
        }
    }
}
