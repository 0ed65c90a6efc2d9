using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace 밴드등록기.Tests
{
    /// <summary>
    /// JsonController의 저장소는 현재 폴더의 파일이므로, 테스트마다 임시 폴더에서 실행
    /// </summary>
    [Collection("CurrentDirectory")]
    public class JsonControllerTests : IDisposable
    {
        private readonly string oldDirectory = Directory.GetCurrentDirectory();
        private readonly string tempDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public JsonControllerTests()
        {
            Directory.CreateDirectory(tempDirectory);
            Directory.SetCurrentDirectory(tempDirectory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(tempDirectory, true);
        }

        [Fact]
        public void SavedWorkLoadsBackWithTheSameEntries()
        {
            JObject account = new JObject { { "workAccountId", "user1" }, { "workDelay", "15" } };
            JsonController.workJObject = new JObject { { "638000000000000000", account } };
            JsonController.SaveWorkJson();

            JsonController.workJObject = null;
            JsonController.LoadWorkJson();

            Assert.True(JToken.DeepEquals(new JObject { { "638000000000000000", account } }, JsonController.workJObject));
        }
    }
}
