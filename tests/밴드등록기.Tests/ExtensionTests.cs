/*
 * Pins the behavior of helper extensions: Post.Clone, List Move by index and by item, encoding
 * detection from a byte order mark, and strSplit with a multi-character separator.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using 밴드등록기.Models;
using Xunit;

namespace 밴드등록기.Tests
{
    public class ExtensionTests
    {
        [Fact]
        public void CloneIsADeepCopy()
        {
            Post source = new Post { postTitle = "제목" };
            source.postImageList.Add(new PostImage { fileName = "a.jpg" });

            // Edits to the copy, including its nested image item, must leave the source alone, so
            // the list and its items are copied too.
            Post copy = source.Clone();
            copy.postTitle = "바뀐 제목";
            copy.postImageList[0].fileName = "b.jpg";

            Assert.Equal("제목", source.postTitle);
            Assert.Equal("a.jpg", source.postImageList[0].fileName);
        }

        [Fact]
        public void MoveByIndexAndByItem()
        {
            List<string> list = new List<string> { "a", "b", "c", "d" };

            // A forward move lands before the item that held the target index: "a" from 0 to 3
            // ends at index 2, just before "d".
            list.Move(0, 3);
            Assert.Equal(new[] { "b", "c", "a", "d" }, list);

            list.Move(2, 0);
            Assert.Equal(new[] { "a", "b", "c", "d" }, list);

            list.Move("d", 1);
            Assert.Equal(new[] { "a", "d", "b", "c" }, list);

            list.Move("a", 3);
            Assert.Equal(new[] { "d", "b", "a", "c" }, list);

            // An absent item leaves the list unchanged.
            list.Move("x", 0);
            Assert.Equal(new[] { "d", "b", "a", "c" }, list);
        }

        [Fact]
        public void CurrentEncodingFollowsTheByteOrderMark()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "아이디,비밀번호,이메일", Encoding.Unicode);
                Assert.Equal(Encoding.Unicode, Tools.ControlsEvent.GetCurrentEncoding(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StrSplitKeepsTheSeparatorWholeAndEmptyEntries()
        {
            // " : " splits only as a whole, so "제목:부제" stays one entry, and " :  : " leaves an
            // empty entry between its two separators.
            Assert.Equal(new[] { "3", "제목:부제", "", "끝" }, Utils.StringExtension.strSplit("3 : 제목:부제 :  : 끝", " : "));
        }
    }
}
