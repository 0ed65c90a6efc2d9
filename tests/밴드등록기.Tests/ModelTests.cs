/*
 * Checks four model and helper behaviours, one per fact: tab gradient colours follow the focused
 * tab, an empty board name is replaced by a placeholder, the certification flag drives the account
 * state text, and a registry value can be written and then removed under the current user hive.
 * The registry fact works on real keys, so it builds a unique path and always removes it at the
 * end.
 */
using System;
using Microsoft.Win32;
using 밴드등록기.Models;
using 밴드등록기.Works;
using Xunit;

namespace 밴드등록기.Tests
{
    public class ModelTests
    {
        [Fact]
        public void GradiColoursOnlyTheFocusedTab()
        {
            Gradi gradi = new Gradi();
            // Collects the four gradient stops in a fixed order (post start, post end, backup
            // start, backup end) so each case is one array comparison.
            string[] Stops(Gradi g) => new[] { g.postTabGradientStart, g.postTabGradientEnd, g.backUpTabGradientStart, g.backUpTabGradientEnd };

            gradi.SetFocus("post");
            Assert.Equal(new[] { "#3b3d4c", "#469656", "Transparent", "Transparent" }, Stops(gradi));

            gradi.Default();
            gradi.SetFocus("backup");
            Assert.Equal(new[] { "Transparent", "Transparent", "#3b3d4c", "#469656" }, Stops(gradi));

            // An unrecognised tab name leaves the colours set by the previous call in place.
            gradi.SetFocus("other");
            Assert.Equal(new[] { "Transparent", "Transparent", "#3b3d4c", "#469656" }, Stops(gradi));

            gradi.SetFocus("post");
            // Default clears every stop to Transparent, even straight after a focus call.
            gradi.Default();
            Assert.Equal(new[] { "Transparent", "Transparent", "Transparent", "Transparent" }, Stops(gradi));
        }

        [Fact]
        public void EmptyBoardNameBecomesPlaceholder()
        {
            BoardItemData item = new BoardItemData();

            // Assigning an empty name reads back as a placeholder string, while a real name passes
            // through unchanged.
            item.m_name = string.Empty;
            Assert.Equal("이름없음", item.m_name);

            item.m_name = "홍길동";
            Assert.Equal("홍길동", item.m_name);
        }

        [Fact]
        public void IsCertSetsTheAccountState()
        {
            WorkAccount account = new WorkAccount();
            // A new account starts in the pending state before isCert is ever set.
            Assert.Equal("검증대기", account.displayWorkAccountState);

            account.isCert = true;
            Assert.Equal("검증성공", account.displayWorkAccountState);

            account.isCert = false;
            Assert.Equal("검증실패", account.displayWorkAccountState);
        }

        [Fact]
        public void RegistryValueIsWrittenAndDeleted()
        {
            // A fresh GUID under a test-only path keeps runs from reading or clobbering each
            // other's values.
            string key = @"Software\밴드등록기.Tests\" + Guid.NewGuid();
            try
            {
                Assert.True(Module_Registry.WriteRegKey(key, "LoginID", "user1"));
                // Reading through Registry.CurrentUser confirms WriteRegKey stores under the
                // current user hive at this exact path.
                Assert.Equal("user1", Registry.CurrentUser.OpenSubKey(key).GetValue("LoginID"));

                Assert.True(Module_Registry.DeleteRegKey(key, "LoginID"));
                Assert.Null(Registry.CurrentUser.OpenSubKey(key).GetValue("LoginID"));

                // A second delete of the same value returns false, so the result tells whether
                // anything was removed.
                Assert.False(Module_Registry.DeleteRegKey(key, "LoginID"));
            }
            finally
            {
                // Passing false keeps cleanup from throwing when a failed step left no key behind.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
