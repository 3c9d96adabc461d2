/*
 * Drives the aid_black_list table with raw SQL run on a TestDatabase's Db. It checks keyword
 * counts, LIMIT/OFFSET paging, single-row lookup, deletion, duplicate inserts and a JSON export
 * that is inserted into a second database. Each test opens its own database in a using block.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using RagAccountInfo;
using Xunit;

namespace RagDoram.Tests
{
    /// <summary>
    /// aid_black_list 를 페이지(PageBlackListInfo, PageSearchCharacter)의 SQL 그대로 다룬다
    /// </summary>
    public class BlackListTests
    {
        /// <summary>
        /// The count query and the page query share this tail so both filter alike; a row matches
        /// when its aid or its detail contains the keyword.
        /// </summary>
        private const string SEARCH_WHERE = "FROM aid_black_list WHERE aid LIKE '%욕%' or detail LIKE '%욕%'";

        [Fact]
        public void AddedRowsAreSearchedPagedViewedAndDeleted()
        {
            using (var test = new TestDatabase())
            {
                var db = test.Db;
                // Rows 100001 to 100012 all hold the keyword and the 200001 row does not, so the
                // count is 12, not 13.
                for (int aid = 100001; aid <= 100012; aid++)
                    db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail) values (" + aid + ", '욕설 " + aid + "');");
                db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail) values (200001, '사기');");

                Assert.Equal(12, db.SelectDataCount("SELECT COUNT(*) " + SEARCH_WHERE + ";"));
                // With 12 matches at 10 per page, OFFSET 10 leaves only the 11th and 12th rows,
                // 100011 and 100012, in the order ORDER BY fixes.
                ObservableCollection<AID> page2 = db.SelectInstance<AID>("SELECT * " + SEARCH_WHERE + " ORDER BY aid ASC LIMIT 10 OFFSET 10");
                Assert.Equal(new[] { 100011, 100012 }, page2.Select(a => a.aid));

                Assert.Equal("사기", db.SelectInstance("SELECT * FROM aid_black_list WHERE aid=200001;", "detail"));
                db.ExecuteQuery("DELETE FROM aid_black_list WHERE aid=200001");
                Assert.Equal(0, db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid = 200001;"));
            }
        }

        [Fact]
        public void SameAidIsAddedOnce()
        {
            using (var test = new TestDatabase())
            {
                // The test expects ExecuteQuery to return the rows affected. It gives 1 for the
                // first insert, then 0 when INSERT OR IGNORE drops the repeated aid, so the first
                // detail stays.
                Assert.Equal(1, test.Db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail) values (100001, '처음');"));
                Assert.Equal(0, test.Db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail) values (100001, '두번째');"));
                Assert.Equal("처음", test.Db.SelectInstance("SELECT * FROM aid_black_list WHERE aid=100001;", "detail"));
            }
        }

        [Fact]
        public void ExportedJsonImportsBack()
        {
            using (var from = new TestDatabase())
            using (var to = new TestDatabase())
            {
                from.Db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail, extraInfo) values (100001, '욕설 ''심함''', '로키');");
                from.Db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail) values (100002, '사기');");
                string json = JsonConvert.SerializeObject(from.Db.SelectInstance<AID>("SELECT * FROM aid_black_list WHERE aid LIKE '%%' or detail LIKE '%%'"));

                foreach (var item in JsonConvert.DeserializeObject<ObservableCollection<AID>>(json))
                    to.Db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail, extraInfo) values (" + item.aid + ", '" + item.detail?.Replace("'", "''") + "', '" + item.extraInfo?.Replace("'", "''") + "');");

                var rows = to.Db.SelectInstance<AID>("SELECT * FROM aid_black_list ORDER BY aid");
                Assert.Equal(new[] { "100001 욕설 '심함' 로키", "100002 사기 " }, rows.Select(a => a.aid + " " + a.detail + " " + a.extraInfo));
            }
        }
    }
}
