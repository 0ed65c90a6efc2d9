/*
 * Checks that each of the three JSON stores creates an empty file when none exists, round-trips
 * saved entries, and writes a null store as "{}". The Store table binds each store's file name,
 * save and load calls and its static object, so every test runs the same checks on all three in a
 * loop. The constructor moves into a fresh folder and Dispose moves back and deletes it.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace 밴드등록기.Tests
{
    /// <summary>
    /// JsonController의 세 저장소(POST, WORK, BACKWORK)는 현재 폴더의 파일이므로, 테스트마다 임시 폴더에서 차례로 실행
    /// </summary>
    [Collection("CurrentDirectory")]
    public class JsonControllerTests : IDisposable
    {
        /// <summary>
        /// The current directory is process-wide, so it is saved here to be restored in Dispose.
        /// </summary>
        private readonly string oldDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// A new GUID name keeps each test's folder apart from the others.
        /// </summary>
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

        /// <summary>
        /// 저장소 하나: 파일 이름, 저장, 불러오기, 값 읽기/쓰기
        /// </summary>
        public class Store
        {
            public string file;
            public Action save;
            public Action load;
            public Func<JObject> get;
            public Action<JObject> set;
        }

        private static readonly Store[] stores =
        {
            new Store { file = "POST.json", save = JsonController.SavePostJson, load = JsonController.LoadPostJson,
                get = () => JsonController.postJObject, set = value => JsonController.postJObject = value },
            new Store { file = "WORK.json", save = JsonController.SaveWorkJson, load = JsonController.LoadWorkJson,
                get = () => JsonController.workJObject, set = value => JsonController.workJObject = value },
            new Store { file = "BACKWORK.json", save = JsonController.SaveBackWorkJson, load = JsonController.LoadBackWorkJson,
                get = () => JsonController.backWorkJObject, set = value => JsonController.backWorkJObject = value },
        };

        [Fact]
        public void LoadingWithoutAFileCreatesAnEmptyStore()
        {
            foreach (Store store in stores)
            {
                // Clearing first means the assertion sees only what load produced: with no file it
                // creates one and an empty object.
                store.set(null);
                store.load();

                Assert.True(File.Exists(store.file), store.file);
                Assert.Empty(store.get());
            }
        }

        [Fact]
        public void SavedStoreLoadsBackWithTheSameEntries()
        {
            foreach (Store store in stores)
            {
                JObject saved = new JObject { { "638000000000000000", new JObject { { "workAccountId", "user1" }, { "workDelay", "15" } } } };
                // A clone goes to the store so saved stays untouched for the comparison after
                // reloading.
                store.set((JObject)saved.DeepClone());
                store.save();

                // Clearing before load proves the entries came back from the file.
                store.set(null);
                store.load();

                Assert.True(JToken.DeepEquals(saved, store.get()), store.file);
            }
        }

        [Fact]
        public void NullStoreSavesAsAnEmptyObject()
        {
            foreach (Store store in stores)
            {
                store.set(null);
                store.save();

                // The file text must be exactly "{}", with no whitespace.
                Assert.Equal("{}", File.ReadAllText(store.file));
            }
        }
    }
}
