/*
 * Tests two paths of skill damage. One evaluates formulas with FleeWrapHelper against a fixed
 * variable list. The other runs skill_formula and ASPD SQL text unchanged through the database
 * wrapper, covering saving, overwriting, searching and deleting. The formula tests need no
 * database. Each database test opens its own TestDatabase in a using block, so it starts from a
 * new file, and that file is deleted when the block ends.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Flee.PublicTypes;
using GlobalRagInfo;
using RagDoramSimulator;
using Xunit;

namespace RagDoram.Tests
{
    /// <summary>
    /// 스킬 공식 계산 (FleeWrapHelper) 과 skill_formula 저장 (PageSkillSettingSelectOption, PageSkillSearch, PageCalcSkillDamage 의 SQL 그대로)
    /// </summary>
    public class SkillFormulaTests
    {
        /// <summary>
        /// Holds the values that every formula test reads: opt41=10, atk1=300, skilllevel=5, int=9,
        /// pow=7 and powExtra=2. The names int and pow sit beside the Math function pow(x,y), and
        /// the second assertion needs both meanings of pow to resolve in one formula.
        /// </summary>
        private static ObservableCollection<KeyValuePair<string, double>> Variables()
        {
            // PageCalcSkillDamage 가 넘기는 것처럼 옵션 변수 다음에 고정 변수 (int, pow 는 스탯)
            var list = new ObservableCollection<KeyValuePair<string, double>>();
            list.Add(new KeyValuePair<string, double>("opt41", 10));
            list.Add(new KeyValuePair<string, double>("atk1", 300));
            list.Add(new KeyValuePair<string, double>("skilllevel", 5));
            list.Add(new KeyValuePair<string, double>("int", 9));
            list.Add(new KeyValuePair<string, double>("pow", 7));
            list.Add(new KeyValuePair<string, double>("powExtra", 2));
            return list;
        }

        [Fact]
        public void FormulaWithVariablesAndFunctionsEvaluates()
        {
            // ExecuteCalcFormula builds a new ExpressionContext on each call, so reusing one
            // helper for three formulas carries nothing from one call to the next.
            var flee = new FleeWrapHelper();

            // 300 * (100 + 20 * 5) / 100 = 600, 정수 리터럴끼리의 나눗셈도 소수 (1 / 2 = 0.5)
            Assert.Equal(600.5, flee.ExecuteCalcFormula<double>("atk1 * (100 + 20 * skilllevel) / 100 + 1 / 2", Variables()));
            // 변수 int, pow 와 함수 pow(x,y) 를 함께: 9 * 2 + 7 + 9^2 + 7 % 4 + powExtra = 18 + 7 + 81 + 3 + 2
            Assert.Equal(111, flee.ExecuteCalcFormula<double>("int * 2 + pow + pow(int, 2) + pow % 4 + powExtra", Variables()));
            // 3 + 2 + 1 + 3 + 10 + 1 + 3 + 8 = 31
            Assert.Equal(31, flee.ExecuteCalcFormula<double>("abs(-3) + ceiling(1.2) + truncate(1.8) + round(2.6) + max(opt41, 4) + min(1, 4) + sqrt(int) + 2 ^ 3", Variables()));
        }

        /// <summary>
        /// The formula stops after an open parenthesis, so it fails at CompileGeneric before
        /// Evaluate runs, and the exception type is ExpressionCompileException.
        /// </summary>
        [Fact]
        public void SyntaxErrorThrowsForCallersCatch()
        {
            // PageCalcSkillDamage 는 예외를 잡고 이전 값을 그대로 둔다
            Assert.Throws<ExpressionCompileException>(() => new FleeWrapHelper().ExecuteCalcFormula<double>("atk1 * (2 +", Variables()));
        }

        [Fact]
        public void SkillFormulaIsSavedOverwrittenAndReadBack()
        {
            using (var test = new TestDatabase())
            {
                var db = test.Db;
                // 새 데이터베이스의 기본 스킬 배쉬(5)
                string insert = "INSERT OR IGNORE INTO skill_formula(skill_id, skill_level, skill_formula_min, skill_formula_max) VALUES(5, 10, 'atkFinalMin * 4', 'atkFinalMax * 4');";

                // The first insert reports one affected row. The second assertion relies on the
                // identical insert affecting zero rows once the (5, 10) row exists.
                Assert.Equal(1, db.ExecuteQuery(insert));
                // 같은 스킬, 레벨은 0 을 돌려주어 덮어쓰기 질문이 나온다
                Assert.Equal(0, db.ExecuteQuery(insert));
                // Both formula columns change in one statement, and the stored text is not checked
                // as a formula here. It is only read back later.
                Assert.Equal(1, db.ExecuteQuery("UPDATE skill_formula SET skill_formula_min='atkFinalMin * 3', skill_formula_max='max(atkFinalMax, 1) * 3' WHERE skill_id=5 and skill_level=10;"));

                // This join on skill_id with a name filter is shared by the count and the paged
                // select, so both queries see the same row set.
                string where = " WHERE skill_formula.skill_id = skill_info.skill_id and skill_info.skill_name LIKE '%배%'";
                Assert.Equal(1, db.SelectInstanceByScalar("SELECT COUNT(*) FROM skill_formula, skill_info" + where + " ;"));
                // Single() throws if the page holds zero rows or more than one, so this line also
                // checks that the join did not duplicate the row.
                var found = db.SelectInstanceByPaging<SkillDamage>("SELECT *  FROM skill_formula, skill_info" + where + " ORDER BY skill_id ASC LIMIT 10 OFFSET 0;").Single();
                // skill_name comes from skill_info through the join, while the level and both
                // formulas come from the row changed by the UPDATE. A single string compare covers
                // all four.
                Assert.Equal("배쉬 10 atkFinalMin * 3 max(atkFinalMax, 1) * 3", found.skill_name + " " + found.skill_level + " " + found.skill_formula_min + " " + found.skill_formula_max);

                // This lookup reads by the (skill_id, skill_level) pair with no join, and it must
                // return the overwritten minimum formula.
                var calc = db.SelectInstance<SkillDamage>("SELECT * FROM skill_formula WHERE skill_id=5 and skill_level=10;");
                Assert.Equal("atkFinalMin * 3", calc.Single().skill_formula_min);

                Assert.Equal(1, db.ExecuteQuery("DELETE FROM skill_formula WHERE skill_id=5 and skill_level=10;"));
                // A count of 0 after deleting the one inserted row shows that a new database
                // starts with no skill_formula rows.
                Assert.Equal(0, db.SelectInstanceByScalar("SELECT COUNT(*) FROM skill_formula;"));
            }
        }

        [Fact]
        public void AspdWindowFindsBaseAndPenaltyRowsOnFreshDatabase()
        {
            using (var test = new TestDatabase())
            {
                // WindowAspdInfo 의 SQL 그대로: 기본 ASPD, 그 직업의 무기/방어구 감소 행
                Assert.Equal(156, test.Db.SelectInstanceByScalar("SELECT base_aspd FROM aspd_base_info WHERE class_code = " + (int)CLASS_INFO.ASSASSIN));
                // ASSASSIN is cast to its code 12 to match class_code. The string concatenation
                // needs the int value, not the member name.
                var rows = test.Db.SelectInstance<AspdPenaltyInfo>("SELECT * FROM aspd_penalty_info WHERE class_code=" + (int)CLASS_INFO.ASSASSIN);
                // Rows with equip_type 1 have equip_type_value read as CATEGORY_WEAPON. Here KATAR
                // is 14 with left_weapon 0, and DAGGER is 1 with left_weapon 1.
                Assert.Contains(rows, r => r.equip_type == 1 && (CATEGORY_WEAPON)r.equip_type_value == CATEGORY_WEAPON.KATAR && r.left_weapon == 0);
                Assert.Contains(rows, r => r.equip_type == 1 && (CATEGORY_WEAPON)r.equip_type_value == CATEGORY_WEAPON.DAGGER && r.left_weapon == 1);
            }
        }
    }
}
