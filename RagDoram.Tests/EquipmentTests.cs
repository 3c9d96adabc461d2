/*
 * Runs the SQLiteWrapHelper members behind the equipment pages. Equipment rows live in
 * equipment_list joined to iteminfo, their options in equipment_option_list, and option
 * definitions in option_info. SaveEquipment stores an armor item plus an equipment row under a
 * fresh UUID, and Option builds an option row for that equipment. The generic select, count,
 * paging and delete helpers take a table, a column and a value, and their final bool switches
 * between partial and exact matching.
 */
using System;
using System.Linq;
using GlobalRagInfo;
using RagDoramSimulator;
using Xunit;

namespace RagDoram.Tests
{
    /// <summary>
    /// 장비 관리 창의 페이지들이 부르는 SQLiteWrapHelper 멤버와 SQL
    /// </summary>
    public class EquipmentTests
    {
        private static EquipmentInfo SaveEquipment(SQLiteWrapHelper.SQLiteWrapHelper db, uint itemId, string itemName)
        {
            db.InsertItem(new DBItemInfo { ItemID = itemId, ItemName = itemName, ItemType = ITEM_TYPE.ARMOR, ItemCategory = "갑옷" });
            var equip = new EquipmentInfo { equip_id = RagDoramUtil.GenerateUUID(), item_id = itemId };
            Assert.Equal(1, db.InsertEquipmentInfo(equip));
            return equip;
        }

        private static ItemOption Option(EquipmentInfo equip, OPTION code, int type, int value)
        {
            // option_name is the enum's string value, the same name the last test expects each
            // built-in option to carry in option_info.
            return new ItemOption { equip_id = equip.equip_id, option_code = (int)code, option_name = code.GetStringValue(), option_type = type, option_value = value };
        }

        [Fact]
        public void EquipmentWithTwoOptionsIsReadBackAsTheSearchPageReadsIt()
        {
            using var t = new TestDatabase();
            var db = t.Db;
            EquipmentInfo equip = SaveEquipment(db, 2301, "코튼 셔츠");
            SaveEquipment(db, 2302, "아드벤처 슈트");
            Assert.Equal(1, db.InsertItemOptionList(Option(equip, OPTION.DEF, 1, 10)));
            Assert.Equal(1, db.InsertItemOptionList(Option(equip, OPTION.ARMOR_WEIGHT_UP_BY_REFINE, 2, 3)));

            // PageEquipmentSearch 의 검색 (위치 지정 없음)
            string where = "WHERE iteminfo.ItemName LIKE '%셔츠%' and equipment_list.item_id = iteminfo.ItemID ";
            // The keyword matches one of the two saved items, so the count and the page both give
            // a single row.
            Assert.Equal(1, db.SelectDataCount("SELECT COUNT(*) FROM equipment_list, iteminfo " + where));
            var rows = db.SelectInstanceByPaging<EquipmentInfo>("SELECT equipment_list.equip_id, equipment_list.item_id FROM equipment_list, iteminfo " + where + "ORDER BY iteminfo.ItemID ASC LIMIT 5 OFFSET 0");
            EquipmentInfo row = Assert.Single(rows);

            // Mirrors the search page: the equipment row, its options found by exact equip_id, and
            // the item found by ID are combined into one EquipmentOptionInfo.
            var full = new EquipmentOptionInfo();
            full.SetEquipInfo(row);
            foreach (ItemOption o in db.SelectInstance<ItemOption>("equipment_option_list", "equip_id", row.equip_id, false))
                full.AddEquipOptionList(o);
            full.SetDbItemInfo(db.SelectItemByItemID(row.item_id.ToString()));

            Assert.Equal(equip.equip_id, full.equip_info.equip_id);
            Assert.Equal("코튼 셔츠", full.item_info.ItemName);
            // Totals keep insertion order here: DEF type 1 with value 10, then
            // ARMOR_WEIGHT_UP_BY_REFINE type 2 with value 3.
            Assert.Equal(new[] { (int)OPTION.DEF, (int)OPTION.ARMOR_WEIGHT_UP_BY_REFINE }, full.GetTotalOption().Select(o => o.option_code));
            Assert.Equal(new[] { 1, 2 }, full.GetTotalOption().Select(o => o.option_type));
            Assert.Equal(new[] { 10, 3 }, full.GetTotalOption().Select(o => o.option_value));
            // 옵션 설정 페이지의 목록
            Assert.Equal(2, db.SelectInstanceCount("equipment_option_list", "equip_id", equip.equip_id, false));
            // After the value come the order column, the offset and the page size: rowid, 0 and 5.
            Assert.Equal(2, db.SelectInstanceByPaging<ItemOption>("equipment_option_list", "equip_id", equip.equip_id, "rowid", 0, 5).Count);
        }

        [Fact]
        public void RowDeleteRemovesTheEquipmentAndOnlyItsOptions()
        {
            using var t = new TestDatabase();
            var db = t.Db;
            EquipmentInfo gone = SaveEquipment(db, 2301, "코튼 셔츠");
            EquipmentInfo kept = SaveEquipment(db, 2302, "아드벤처 슈트");
            db.InsertItemOptionList(Option(gone, OPTION.DEF, 1, 10));
            db.InsertItemOptionList(Option(gone, OPTION.MDEF, 1, 5));
            db.InsertItemOptionList(Option(kept, OPTION.DEF, 1, 7));

            // DeleteEquipmentInfo leaves the options in place, so the separate DeleteInstance
            // still finds both. The other equipment's option survives.
            Assert.Equal(1, db.DeleteEquipmentInfo(gone));
            Assert.Equal(2, db.DeleteInstance("equipment_option_list", "equip_id", gone.equip_id, false));

            Assert.Equal(0, db.SelectDataCount("SELECT COUNT(*) FROM equipment_list WHERE equip_id = '" + gone.equip_id + "'"));
            Assert.Equal(1, db.SelectInstanceCount("equipment_option_list", "equip_id", kept.equip_id, false));
        }

        [Fact]
        public void DeletingAnEquipmentOptionRemovesOneRow()
        {
            using var t = new TestDatabase();
            var db = t.Db;
            EquipmentInfo equip = SaveEquipment(db, 2301, "코튼 셔츠");
            db.InsertItemOptionList(Option(equip, OPTION.DEF, 1, 10));
            db.InsertItemOptionList(Option(equip, OPTION.DEF, 1, 10));

            // Two identical rows exist, yet only one is removed, which leaves a count of 1.
            Assert.Equal(1, db.DeleteItemOptionList(Option(equip, OPTION.DEF, 1, 10)));
            Assert.Equal(1, db.SelectInstanceCount("equipment_option_list", "equip_id", equip.equip_id, false));
        }

        [Fact]
        public void OptionDefinitionIsAddedRenamedAndDeleted()
        {
            using var t = new TestDatabase();
            var db = t.Db;
            Assert.Equal(1, db.InsertItemOptionInfo(new OptionInfo { option_name = "변동 공격력", option_detail = "설명" }));
            OptionInfo added = Assert.Single(db.SelectOptionByPaging("변동 공격력", 0, 10));
            // 새 코드는 기본 옵션 코드 (수정/삭제 불가) 다음
            Assert.Equal(Enum.GetNames(typeof(OPTION)).Length, added.option_code);

            added.option_name = "고정 공격력";
            Assert.Equal(1, db.UpdateItemOptionInfo(added));
            Assert.Equal("고정 공격력", db.SelectInstance<OptionInfo>("option_info", "option_code", added.option_code.ToString(), false)[0].option_name);

            EquipmentInfo equip = SaveEquipment(db, 2301, "코튼 셔츠");
            db.InsertItemOptionList(new ItemOption { equip_id = equip.equip_id, option_code = added.option_code, option_type = 1, option_value = 1 });
            db.InsertItemOptionList(Option(equip, OPTION.DEF, 1, 10));
            // Removing the definition leaves the option rows that use its code. The DeleteInstance
            // by option_code then removes that one row, and the DEF row stays.
            Assert.Equal(1, db.DeleteItemOptionInfo(added));
            Assert.Equal(1, db.DeleteInstance("equipment_option_list", "option_code", added.option_code.ToString(), false));
            Assert.Equal(0, db.SelectInstanceCount("option_info", "option_code", added.option_code.ToString(), false));
            Assert.Equal(1, db.SelectInstanceCount("equipment_option_list", "equip_id", equip.equip_id, false));
        }

        [Fact]
        public void SelectAndCountFormsListAllForEmptyKeywordAndMatchExactlyWithoutPartial()
        {
            using var t = new TestDatabase();
            var db = t.Db;
            int builtIn = Enum.GetNames(typeof(OPTION)).Length;

            // A partial match with an empty or null keyword lists every built-in option.
            Assert.Equal(builtIn, db.SelectInstanceCount("option_info", "option_name", "", true));
            Assert.Equal(builtIn, db.SelectInstance<OptionInfo>("option_info", "option_name", null, true).Count);
            // Offset 40 with page size 10 returns only codes 40 to 42, so the list ordered by code
            // ends at 42.
            var lastPage = db.SelectInstanceByPaging<OptionInfo>("option_info", "option_name", "", "option_code", 40, 10);
            Assert.Equal(new[] { 40, 41, 42 }, lastPage.Select(o => o.option_code));

            Assert.Equal(10, db.SelectInstanceCount("option_info", "option_name", "데미지", true));
            // Ten names contain the keyword. Offset 5 skips the first five and returns the last
            // five, codes 38 to 42.
            Assert.Equal(new[] { 38, 39, 40, 41, 42 }, db.SelectOptionByPaging("데미지", 5, 10).Select(o => o.option_code));
            Assert.Equal(new[] { 16, 17 }, db.SelectInstance<OptionInfo>("option_info", "option_name", "무기", true).Select(o => o.option_code));

            // 부분 일치가 아니면 1 이 10, 11 ... 을 찾지 않는다
            Assert.Equal(14, db.SelectInstanceCount("option_info", "option_code", "1", true));
            Assert.Equal("마법공격력", Assert.Single(db.SelectInstance<OptionInfo>("option_info", "option_code", "1", false)).option_name);
            // An exact match on an empty name finds nothing, unlike the partial case above.
            Assert.Equal(0, db.SelectInstanceCount("option_info", "option_name", "", false));
        }

        [Fact]
        public void FreshDatabaseHoldsEveryBuiltInOption()
        {
            using var t = new TestDatabase();
            // ToDictionary throws on a repeated option_code, so this also checks that codes are
            // unique.
            var rows = t.Db.SelectAllInstance<OptionInfo>("option_info").ToDictionary(o => o.option_code, o => o.option_name);
            Assert.Equal(Enum.GetNames(typeof(OPTION)).Length, rows.Count);
            foreach (OPTION o in Enum.GetValues(typeof(OPTION)))
                Assert.Equal(o.GetStringValue(), rows[(int)o]);
        }
    }
}
