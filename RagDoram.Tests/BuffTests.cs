/*
 * Checks buffs in two layers: the in-memory split of buffs by type and the summed options in
 * BuffSetting, and the buff_list and buff_option_list SQL the buff pages run. Buff builds a
 * BuffOptionInfo with one BuffOption per tuple, copying the id and type into each option. SaveBuff
 * and AddOption issue the page statements against a TestDatabase.
 */
using System.Linq;
using GlobalRagInfo;
using RagDoramSimulator;
using Xunit;

namespace RagDoram.Tests
{
    public class BuffTests
    {
        private static BuffOptionInfo Buff(int id, int type, bool active, params (OPTION code, VALUE_TYPE type, int value)[] options)
        {
            var buff = new BuffOptionInfo { buff_id = id, buff_type = type, bIsActivate = active };
            foreach (var o in options)
                buff.buff_option.Add(new BuffOption { buff_id = id, buff_type = type, option_code = (int)o.code, option_type = (int)o.type, option_value = o.value });
            return buff;
        }

        // PageBuffSettingSelectOption 저장 / 옵션 추가가 실행하는 문장
        private static void SaveBuff(SQLiteWrapHelper.SQLiteWrapHelper db, int id, int type, int level)
        {
            // rowid null lets SQLite assign one. The last test expects a repeated id, type and
            // level to be ignored, while a new level adds a row.
            db.ExecuteQuery("INSERT OR IGNORE INTO buff_list(rowid, buff_id, buff_type, buff_level) VALUES(null, " + id + ", " + type + ", " + level + ");");
        }

        private static void AddOption(SQLiteWrapHelper.SQLiteWrapHelper db, int id, int type, int level, OPTION code, int optionType, int value)
        {
            // This is a plain INSERT, so identical options can coexist. option_name stores the
            // enum's string value, which the read-back test checks.
            db.ExecuteQuery("INSERT INTO buff_option_list(buff_id, buff_type, buff_level, option_code, option_name, option_type, option_value, option_detail) VALUES(" + id + ", " + type + ", " + level + ", " + (int)code + ", '" + StringEnum.GetStringValue(code) + "', " + optionType + ", " + value + ", '');");
        }

        [Fact]
        public void TotalOptionSumsOnlyActiveBuffsAndListsAreSplitByType()
        {
            var setting = new BuffSetting();
            // Type 1 buffs land in buff_item_list and type 2 in buff_skill_list, with inactive
            // ones included, which gives 1 and 2 entries.
            setting.AddBuff(Buff(12000, 1, true, (OPTION.STR, VALUE_TYPE.ADD, 5), (OPTION.ATK, VALUE_TYPE.PERCENT, 3)));
            setting.AddBuff(Buff(34, 2, true, (OPTION.STR, VALUE_TYPE.ADD, 2)));
            setting.AddBuff(Buff(66, 2, false, (OPTION.STR, VALUE_TYPE.ADD, 100)));

            Assert.Single(setting.buff_item_list);
            Assert.Equal(2, setting.buff_skill_list.Count);
            // Only active buffs are summed, and options merge by code and value type. STR ADD is 5
            // + 2 = 7 with the inactive 100 skipped, ATK PERCENT stays 3, so there are two totals.
            var total = setting.GetTotalOption();
            Assert.Equal(2, total.Count);
            Assert.Equal(7, total.Single(x => x.option_code == (int)OPTION.STR && x.option_type == (int)VALUE_TYPE.ADD).option_value);
            Assert.Equal(3, total.Single(x => x.option_code == (int)OPTION.ATK && x.option_type == (int)VALUE_TYPE.PERCENT).option_value);
            // 합계는 버프의 옵션을 바꾸지 않는다
            Assert.Equal(5, setting.buff_item_list[0].buff_option[0].option_value);

            setting.Clear();
            Assert.Empty(setting.GetTotalOption());
        }

        [Fact]
        public void BuffWithTwoOptionsIsReadBackLikeTheSearchPage()
        {
            using var t = new TestDatabase();
            t.Db.InsertItem(new DBItemInfo { ItemID = 12000, ItemName = "민첩의 스크롤", ItemType = ITEM_TYPE.CONSUME });
            SaveBuff(t.Db, 12000, 1, 0);
            AddOption(t.Db, 12000, 1, 0, OPTION.AGI, 1, 10);
            AddOption(t.Db, 12000, 1, 0, OPTION.ASPD, 2, 5);

            // PageBuffSearch 의 검색 (아이템, 키워드 "민첩")
            Assert.Equal(1, t.Db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_list, iteminfo WHERE buff_list.buff_id = iteminfo.ItemID and buff_list.buff_type = 1 and iteminfo.ItemName LIKE '%민첩%';"));
            // Uses the same join and filter as the count, paged 10 at a time. The single row's id,
            // type and level then key the option query.
            var rows = t.Db.SelectInstanceByPaging<BuffBriefInfo>("SELECT buff_id, buff_type, buff_level FROM buff_list, iteminfo WHERE buff_list.buff_id = iteminfo.ItemID and buff_list.buff_type = 1 and iteminfo.ItemName LIKE '%민첩%' ORDER BY ItemID ASC LIMIT 10 OFFSET 0;");
            var row = Assert.Single(rows);
            var options = t.Db.SelectInstance<BuffOption>("SELECT * FROM buff_option_list WHERE buff_id=" + row.buff_id + " and buff_type=" + row.buff_type + " and buff_level=" + row.buff_level);

            Assert.Equal(2, options.Count);
            Assert.Equal(10, options.Single(x => x.option_code == (int)OPTION.AGI && x.option_type == 1).option_value);
            Assert.Equal("공격 속도", options.Single(x => x.option_code == (int)OPTION.ASPD && x.option_type == 2).option_name);

            // 옵션 삭제는 그 행 (rowid) 만 지운다
            Assert.Equal(1, t.Db.ExecuteQuery("DELETE FROM buff_option_list WHERE rowid=" + options[0].rowid));
            Assert.Equal(1, t.Db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_option_list"));
            // 같은 번호의 스킬 버프는 아이템 검색에 세지 않는다
            SaveBuff(t.Db, 12000, 2, 1);
            // The type 2 row with id 12000 joins iteminfo too, but the buff_type = 1 filter keeps
            // the count at 1 even with the match-all keyword.
            Assert.Equal(1, t.Db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_list, iteminfo WHERE buff_list.buff_id = iteminfo.ItemID and buff_list.buff_type = 1 and iteminfo.ItemName LIKE '%%';"));
        }

        [Fact]
        public void SavingTheSameBuffTwiceKeepsOneRow()
        {
            using var t = new TestDatabase();
            SaveBuff(t.Db, 34, 2, 10);
            SaveBuff(t.Db, 34, 2, 10);
            SaveBuff(t.Db, 34, 2, 5);

            // Two saves of (34, 2, 10) leave one row, and level 5 adds a second, so the table
            // holds two.
            Assert.Equal(1, t.Db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_list WHERE buff_id=34 and buff_level=10"));
            Assert.Equal(2, t.Db.SelectInstance<Buff>("SELECT * FROM buff_list").Count);
        }
    }
}
