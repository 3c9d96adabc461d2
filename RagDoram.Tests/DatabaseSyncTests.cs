/*
 * Checks ImportData, which copies one table's rows from another database file given by its path.
 * It also checks the per-type counts from SelectAllItemCount.
 */
using GlobalRagInfo;
using Xunit;

namespace RagDoram.Tests
{
    /// <summary>
    /// DB 파일 동기화와 종류별 아이템 수
    /// </summary>
    public class DatabaseSyncTests
    {
        [Fact]
        public void ImportDataCopiesRowsOfAnotherFile()
        {
            using var target = new TestDatabase();
            using var source = new TestDatabase();
            target.Db.InsertItem(new DBItemInfo { ItemID = 1, ItemName = "예전 이름" });
            source.Db.InsertItem(new DBItemInfo { ItemID = 1, ItemName = "새 이름" });
            source.Db.InsertItem(new DBItemInfo { ItemID = 2, ItemName = "카드", ItemType = ITEM_TYPE.CARD });

            // Two rows come over: ID 1 replaces the target's older name and ID 2 is added with its
            // type. The return value counts both, including the one that overwrote an existing ID.
            Assert.Equal(2, target.Db.ImportData(source.Path, DATABASE_TABLE_INFO.ITEMINFO));
            Assert.Equal("새 이름", target.Db.SelectItemByItemID("1").ItemName);
            Assert.Equal(ITEM_TYPE.CARD, target.Db.SelectItemByItemID("2").ItemType);
        }

        [Fact]
        public void ImportDataSkipsTableMissingFromAFile()
        {
            using var target = new TestDatabase();
            using var source = new TestDatabase();
            source.Db.ExecuteQuery("DROP TABLE costume_item");
            // With the table dropped from the source, the import copies nothing and returns 0
            // instead of failing.
            Assert.Equal(0, target.Db.ImportData(source.Path, DATABASE_TABLE_INFO.COSTUMEITEM));
        }

        [Fact]
        public void SelectAllItemCountCountsPerTypeAndAll()
        {
            using var test = new TestDatabase();
            test.Db.InsertItem(new DBItemInfo { ItemID = 1, ItemType = ITEM_TYPE.WEAPON });
            test.Db.InsertItem(new DBItemInfo { ItemID = 2, ItemType = ITEM_TYPE.WEAPON });
            test.Db.InsertItem(new DBItemInfo { ItemID = 3, ItemType = ITEM_TYPE.ETC });

            // With two weapons, one ETC item and no card, the counts are 2, 1 and 0, and ALL
            // totals all three.
            Assert.Equal(2, test.Db.SelectAllItemCount(ITEM_TYPE.WEAPON));
            Assert.Equal(1, test.Db.SelectAllItemCount(ITEM_TYPE.ETC));
            Assert.Equal(0, test.Db.SelectAllItemCount(ITEM_TYPE.CARD));
            Assert.Equal(3, test.Db.SelectAllItemCount(ITEM_TYPE.ALL));
        }
    }
}
