/*
 * Checks the simulator's arithmetic: StatusCalc results for one level 200 build, the status point
 * and stat cost tables read from the database, EquipmentSetting totals with items that fill more
 * than one slot, and the base ASPD lookup for each class. PointsForLevels and CostForStat sum
 * table rows one step at a time. Item builds an EquipmentOptionInfo from an id, a category and
 * option tuples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobalRagInfo;
using RagDoramSimulator;
using Xunit;

namespace RagDoram.Tests
{
    public class SimulatorTests
    {
        [Fact]
        public void StatusCalc_Level200Build_GivesRenewalValues()
        {
            var calc = new StatusCalc();
            calc.level = 200;
            // StrExtra adds to Str, so 110 is the melee main stat. PowExtra likewise makes Pow 30
            // in the attack sums.
            calc.status = new Status { Str = 100, StrExtra = 10, Agi = 80, Vit = 60, Int = 1, Dex = 90, Luk = 30 };
            calc.attr_status = new AttrStatus { Pow = 25, PowExtra = 5, Sta = 20, Wis = 10, Spl = 9, Con = 15, Crt = 12 };

            // Every term uses integer division, so 90/5 = 18 and 30/3 = 10, giving 50 + 110 + 18 +
            // 10 + 150 = 338.
            Assert.Equal(338, calc.GetAtk(false));   // 200/4 + 110 + 90/5 + 30/3 + 30*5
            // Passing true swaps Dex and Str between the main and secondary terms: 50 + 90 + 22 +
            // 10 + 150 = 322.
            Assert.Equal(322, calc.GetAtk(true));    // 200/4 + 90 + 110/5 + 30/3 + 30*5
            // Int 1 is the main term and Spl 9 adds 45: 50 + 1 + 0 + 18 + 10 + 45 = 124.
            Assert.Equal(124, calc.GetMatk());       // 200/4 + 1 + 0 + 90/5 + 30/3 + 9*5
            Assert.Equal(146, calc.GetDef());        // (200+60)/2 + 80/5
            Assert.Equal(81, calc.GetMdef());        // 1 + 200/4 + (90+60)/5
            Assert.Equal(11, calc.GetCri());
            // Con 15 adds 30 to both hit and flee. Luk 30 adds 10 to hit and 6 to flee.
            Assert.Equal(505, calc.GetHit());        // 175 + 200 + 90 + 30/3 + 15*2
            Assert.Equal(416, calc.GetFlee());       // 100 + 200 + 80 + 30/5 + 15*2
            Assert.Equal(4, calc.GetPFlee());
            // The value is compared to three decimal places.
            Assert.Equal(17.357, calc.GetAspdIncreament(), 3);
            Assert.Equal(13, calc.GetPAtk());
            Assert.Equal(6, calc.GetSMatk());
            Assert.Equal(50, calc.GetRes());
            Assert.Equal(25, calc.GetMres());
            Assert.Equal(32, calc.GetHealPlus());
            Assert.Equal(4, calc.GetCriRate());
        }

        // 페이지(CalculateStatusPointByLevelChanged / CalculateStatusChanged)와 같은 계산: 떠나는 값이 든 첫 범위
        static int PointsForLevels(List<RagStatusPointInfo> table, int from, int to)
        {
            int sum = 0;
            // The loop stops before to, so from 1 to 99 sums the points for leaving levels 1
            // through 98.
            for (int level = from; level < to; level++)
                sum += table.First(x => level >= x.MinLevelBoundary && level <= x.MaxLevelBoundary).StatusPoint;
            return sum;
        }

        static int CostForStat(List<RagStatusPointWeightInfo> table, int from, int to)
        {
            int sum = 0;
            for (int stat = from; stat < to; stat++)
                sum += table.First(x => stat >= x.MinStatusBoundary && stat <= x.MaxStatusBoundary).StatusPointWeight;
            return sum;
        }

        [Fact]
        public void StatusPointTables_GiveGamePointsAndCosts()
        {
            using (var t = new TestDatabase())
            {
                List<RagStatusPointInfo> points = t.Db.SelectStatusPointInfo();
                List<RagStatusPointWeightInfo> costs = t.Db.SelectStatusPointWeightInfo();

                Assert.Equal(1225, PointsForLevels(points, 1, 99));
                Assert.Equal(23, PointsForLevels(points, 100, 101));
                Assert.Equal(28, PointsForLevels(points, 150, 151));
                Assert.Equal(31, PointsForLevels(points, 175, 176));

                Assert.Equal(628, CostForStat(costs, 1, 99));
                Assert.Equal(2, CostForStat(costs, 10, 11));
                Assert.Equal(3, CostForStat(costs, 11, 12));
                // Raising a stat from 99 to 130 takes 31 steps costing 791 in total.
                Assert.Equal(791, CostForStat(costs, 99, 130));
            }
        }

        [Fact]
        public void StatusPointTables_CoverEveryLevelAndStatOnce()
        {
            using (var t = new TestDatabase())
            {
                List<RagStatusPointInfo> points = t.Db.SelectStatusPointInfo();
                List<RagStatusPointWeightInfo> costs = t.Db.SelectStatusPointWeightInfo();

                // Levels 1 to 249 and stats 1 to 129 are the values a raise can leave. A gap would
                // make First throw, and an overlap would make its pick depend on row order.
                for (int level = 1; level < 250; level++)
                    Assert.Single(points, x => level >= x.MinLevelBoundary && level <= x.MaxLevelBoundary);
                for (int stat = 1; stat < 130; stat++)
                    Assert.Single(costs, x => stat >= x.MinStatusBoundary && stat <= x.MaxStatusBoundary);
            }
        }

        static EquipmentOptionInfo Item(string id, string category, params (OPTION code, VALUE_TYPE type, int value)[] options)
        {
            var item = new EquipmentOptionInfo();
            item.SetEquipInfo(new EquipmentInfo { equip_id = id });
            item.SetDbItemInfo(new DBItemInfo { ItemCategory = category });
            foreach (var o in options)
                item.AddEquipOptionList(new ItemOption { equip_id = id, option_code = (int)o.code, option_type = (int)o.type, option_value = o.value });
            return item;
        }

        [Fact]
        public void EquipmentSetting_TwoHandWeaponAndMultiSlotHeadgear_CountedOnce()
        {
            var helm = Item("helm", StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_MIDDLE), (OPTION.STR, VALUE_TYPE.ADD, 3), (OPTION.DEF, VALUE_TYPE.ADD, 10));
            var sword = Item("sword", StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_BLADE), (OPTION.ATK, VALUE_TYPE.ADD, 100), (OPTION.STR, VALUE_TYPE.ADD, 2));
            var body = Item("body", StringEnum.GetStringValue(CATEGORY_ARMOR.ARMOR), (OPTION.DEF, VALUE_TYPE.ADD, 5), (OPTION.ATK, VALUE_TYPE.PERCENT, 4));

            // 페이지(Button_Click)와 같은 순서: 고른 칸, 함께 차지하는 칸, 그 칸을 복사본으로 표시
            var setting = new EquipmentSetting();
            setting.SetInfo(helm, EquipLocation.HEAD_TOP);
            setting.SetInfo(helm, EquipLocation.HEAD_MIDDLE);
            setting.SetFakeItem(EquipLocation.HEAD_MIDDLE, true);
            setting.SetInfo(sword, EquipLocation.RHAND);
            setting.SetInfo(sword, EquipLocation.LHAND);
            setting.SetFakeItem(EquipLocation.LHAND, true);
            setting.SetInfo(body, EquipLocation.BODY);

            // Copies marked fake are left out of the totals. STR is 3 from the helm plus 2 from
            // the sword, giving 5; counting the helm twice would give 8. ATK ADD stays 100 for the
            // same reason.
            var total = setting.GetTotalOption(EquipType.ALL);
            Assert.Equal(5, total.Single(x => x.option_code == (int)OPTION.STR && x.option_type == (int)VALUE_TYPE.ADD).option_value);
            Assert.Equal(15, total.Single(x => x.option_code == (int)OPTION.DEF && x.option_type == (int)VALUE_TYPE.ADD).option_value);
            Assert.Equal(100, total.Single(x => x.option_code == (int)OPTION.ATK && x.option_type == (int)VALUE_TYPE.ADD).option_value);
            Assert.Equal(4, total.Single(x => x.option_code == (int)OPTION.ATK && x.option_type == (int)VALUE_TYPE.PERCENT).option_value);

            Assert.True(setting.IsEquipTwoHandWeapon());
            // The fake middle slot still counts as selected, while the top slot holding the same
            // helm is not a copy.
            Assert.True(setting.IsSelected(EquipLocation.HEAD_MIDDLE));
            Assert.False(setting.GetInfo(EquipLocation.HEAD_TOP).IsFakeItem());
            // 합계는 원래 장비를 바꾸지 않는다
            Assert.Equal(3, helm.GetTotalOption().First().option_value);
        }

        [Fact]
        public void EquipmentSetting_ReplacingItem_ClearsItsLinkedCopies_ReloadKeepsThem()
        {
            var sword = Item("sword", StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_BLADE));
            var bow = Item("bow", StringEnum.GetStringValue(CATEGORY_WEAPON.BOW));
            var setting = new EquipmentSetting();
            setting.SetInfo(sword, EquipLocation.RHAND);
            setting.SetInfo(sword, EquipLocation.LHAND);
            setting.SetFakeItem(EquipLocation.LHAND, true);

            // 같은 장비를 다시 넣는 것(DB 에서 다시 읽기)은 복사본을 남긴다
            setting.SetInfo(sword, EquipLocation.RHAND);
            Assert.True(setting.IsSelected(EquipLocation.LHAND));
            Assert.False(setting.IsEquipLongDistanceAttackWeapon());

            // A bow on RHAND clears the sword's LHAND copy, so nothing is two-handed and the bow
            // counts as a ranged weapon.
            setting.SetInfo(bow, EquipLocation.RHAND);
            Assert.False(setting.IsSelected(EquipLocation.LHAND));
            Assert.False(setting.IsEquipTwoHandWeapon());
            Assert.True(setting.IsEquipLongDistanceAttackWeapon());

            setting.SetInfo(null, EquipLocation.RHAND);
            Assert.Null(setting.GetInfo(EquipLocation.RHAND));
        }

        [Fact]
        public void FreshDatabase_EveryClassHasBaseAspd()
        {
            using (var t = new TestDatabase())
            {
                // 페이지(GetBaseAspdByClass)와 같은 쿼리, 직업 선택 창이 주는 모든 직업
                foreach (CLASS_INFO c in Enum.GetValues(typeof(CLASS_INFO)))
                    Assert.True(t.Db.SelectInstanceByScalar("SELECT base_aspd FROM aspd_base_info WHERE class_code = " + (int)new RagClassInformation(c).Class) > 0, c.ToString());
            }
        }
    }
}
