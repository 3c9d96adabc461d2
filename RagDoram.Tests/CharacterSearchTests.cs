/*
 * Calls the character, account and guild lookups of RagDoramHelper against the server named by
 * RAGDORAM_CHARACTER_LOOKUP_URL, so every expected name and id depends on what that server
 * returns. SearchAllCharacterInfo reports its paging through the ref arguments.
 */
using System.Linq;
using RagAccountInfo;
using Xunit;

namespace RagDoram.Tests
{
    /// <summary>
    /// 캐릭터 조회 (대역 서버 stubs/CharacterLookup 이 RAGDORAM_CHARACTER_LOOKUP_URL 에서 돌고 있어야 한다)
    /// </summary>
    public class CharacterSearchTests
    {
        private readonly RagDoramHelper helper = new RagDoramHelper();

        [Fact]
        public void NameSearchPagesAndExactLookupFillsAid()
        {
            int minPage = 0, maxPage = 0;
            bool bIsNextPageExist = true;
            var page1 = helper.SearchAllCharacterInfo("포링", Server.Loki, 1, ref minPage, ref maxPage, ref bIsNextPageExist);
            Assert.Equal(20, page1.Count);
            // Page 1 holds 20 names and the page range is 1 to 2. The next-page flag comes back
            // false even though it went in true.
            Assert.Equal((1, 2, false), (minPage, maxPage, bIsNextPageExist));

            var page2 = helper.SearchAllCharacterInfo("포링", Server.Loki, 2, ref minPage, ref maxPage, ref bIsNextPageExist);
            Assert.Equal(new[] { "포링21", "포링22", "포링23" }, page2.Select(c => c.charname));

            CharacterInfo info = helper.SearchCharacterInfo(page2[0].charname, Server.Loki);
            // The exact lookup of the first name on page 2 fills in both the character id and the
            // account id.
            Assert.Equal(("500021", "100011"), (info.charid, info.aid));
        }

        [Fact]
        public void AccountListsItsCharactersOnTheServer()
        {
            var list = helper.SearchAccountAllInfo("100001", Server.Prerenewal);
            Assert.Equal(new[] { "이즈루드기사", "이즈루드사제" }, list.Select(c => c.charname));
        }

        [Fact]
        public void GuildListsItsMembers()
        {
            var list = helper.SearchGuildInfo("500101", "2002", Server.Loki);
            Assert.Contains(list, c => c.charname == "바포메트");
            Assert.All(list, c => Assert.Equal("바포단", c.guildname));
        }

        [Fact]
        public void AbsentNameGivesEmptyListAndNull()
        {
            int minPage = 0, maxPage = 0;
            bool bIsNextPageExist = false;
            var list = helper.SearchAllCharacterInfo("없는캐릭터", Server.Loki, 1, ref minPage, ref maxPage, ref bIsNextPageExist);
            Assert.Empty(list);
            // No match leaves maxPage at 0, and the exact lookup returns null rather than an empty
            // object.
            Assert.Equal(0, maxPage);
            Assert.Null(helper.SearchCharacterInfo("없는캐릭터", Server.Loki));
        }
    }
}
