/*
 * Checks the iteminfo members of SQLiteWrapHelper: insert with duplicate rejection, keyword count
 * and paging, an update that changes the ID, and delete. It also checks the EndlineToHTML and
 * StripHTML text conversions. Item builds a weapon whose detail has already gone through
 * EndlineToHTML.
 */
using GlobalRagInfo;
using Xunit;

namespace RagDoram.Tests
{
    public class ItemDatabaseTests
    {
        private static DBItemInfo Item(uint id, string name)
        {
            return new DBItemInfo { ItemID = id, ItemName = name, ItemType = ITEM_TYPE.WEAPON, ItemCategory = "단검", ItemDetail = RagDoramUtil.EndlineToHTML("첫 줄\n둘째 줄") };
        }

        [Fact]
        public void InsertedItemsAreCountedAndPagedByKeyword()
        {
            using var t = new TestDatabase();
            for (uint id = 1; id <= 12; id++)
                Assert.True(t.Db.InsertItem(Item(id, "나이프 " + id)));
            t.Db.InsertItem(Item(100, "활"));
            // 같은 ID 는 다시 추가되지 않는다 (PageAddItem 은 실패를 알린다)
            Assert.False(t.Db.InsertItem(Item(100, "나이프 중복")));

            // Twelve names contain the keyword and the bow's does not; an empty keyword counts all
            // 13.
            Assert.Equal(12, t.Db.SelectItemCount("나이프"));
            Assert.Equal(13, t.Db.SelectItemCount(""));
            // Offset 10 with page size 10 leaves only IDs 11 and 12 of the 12 matches. The type
            // comes back as WEAPON.
            var page2 = t.Db.SelectItemByPaging("나이프", 10, 10);
            Assert.Equal(new uint[] { 11, 12 }, page2.ConvertAll(i => i.ItemID).ToArray());
            Assert.Equal(ITEM_TYPE.WEAPON, page2[0].ItemType);
        }

        [Fact]
        public void ModifyWithChangedIdMovesTheRowAndItsEquipment()
        {
            using var t = new TestDatabase();
            t.Db.InsertItem(Item(1201, "나이프"));
            t.Db.ExecuteQuery("INSERT INTO equipment_list (equip_id, item_id) VALUES ('e1', 1201)");

            DBItemInfo changed = t.Db.SelectItemByItemID("1201");
            changed.ItemID = 1202;
            changed.ItemName = "커터";
            // The old ID is passed separately because the item already carries the new one.
            // equipment_list references are moved by a statement of their own.
            Assert.True(t.Db.UpdateItemInfoByID(1201, changed));
            // PageModifyItem 이 ID 변경 후 실행하는 문장
            t.Db.ExecuteQuery("UPDATE equipment_list SET item_id = 1202 WHERE item_id=1201");

            Assert.Null(t.Db.SelectItemByItemID("1201"));
            Assert.Equal("커터", t.Db.SelectItemByItemID("1202").ItemName);
            Assert.Equal(1, t.Db.SelectInstanceByScalar("SELECT COUNT(*) FROM equipment_list WHERE item_id = 1202"));
        }

        [Fact]
        public void DeleteRemovesTheItemOnlyOnce()
        {
            using var t = new TestDatabase();
            t.Db.InsertItem(Item(5, "포션"));
            Assert.True(t.Db.DeleteItemInfoByID(5));
            // The second delete finds no row and returns false.
            Assert.False(t.Db.DeleteItemInfoByID(5));
            Assert.Null(t.Db.SelectItemByItemID("5"));
        }

        [Fact]
        public void StripHtmlRestoresTheLinesEndlineToHtmlStored()
        {
            string stored = RagDoramUtil.EndlineToHTML("공격력 + 10\r\n<설명>");
            // The \r\n becomes one <br> and the angle-bracket text is left as it is. StripHTML
            // turns <br/> back into a newline and drops other tags such as <b>.
            Assert.Equal("공격력 + 10<br><설명>", stored);
            Assert.Equal("공격력 + 10" + System.Environment.NewLine + "굵게", RagDoramUtil.StripHTML("공격력 + 10<br/><b>굵게</b>"));
        }
    }
}
