/*
 * Computes a minimum and maximum damage figure for one chosen skill by evaluating its formula
 * strings against a table of named numeric variables. The skill button opens a modal picker,
 * reloads the skill's two formulas from the skill_formula table, then Refresh evaluates them
 * through FleeWrapHelper and shows the truncated results. ParseInfo builds the first part of the
 * variable table from the option_info rows, and AddStaticField appends stats and derived attack
 * values read from the parent PageSimulator. The parent page is looked up lazily from the visual
 * tree, so each method that needs it retries the lookup while the field is still null. Most
 * methods swallow their own exceptions, and only the two calculate buttons report a failure to the
 * user.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using RagDoramSimulator;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageCalcSkillDamage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageCalcSkillDamage : Page
    {
        /// <summary>
        /// Filled on first need by walking up to the hosting page. The cast throws if that page is
        /// not a PageSimulator, and the surrounding catch then leaves the field null, so every
        /// method that uses it repeats the check.
        /// </summary>
        PageSimulator       parentWnd    = null;

        private SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);

        /// <summary>
        /// The selected skill. Null means nothing is picked: Refresh then resets the page, and both
        /// calculate buttons do nothing. Its formula fields are overwritten from skill_formula when
        /// a skill is picked.
        /// </summary>
        private SkillDamage g_skill          = null;

        /// <summary>
        /// Snapshots of the parent's base and attribute stats. Each AddStaticField call replaces
        /// them, so they hold the values used by the last calculation.
        /// </summary>
        public Status g_status = new Status();
        public AttrStatus g_attr_status = new AttrStatus();

        /// <summary>
        /// Placeholder icon shown while no skill is selected. It is loaded once and reused on every
        /// reset.
        /// </summary>
        private BitmapImage g_imageSelect    = null;

        public PageCalcSkillDamage()
        {
            InitializeComponent();
            // Runs before the page is placed in a parent, so the parent lookup inside InitData may
            // not find the simulator page yet.
            InitData();
        }
        
        /// <summary>
        /// Resets the page to its no-skill state by dropping the skill, clearing every text box and
        /// showing the placeholder icon. An exception in the parent lookup or the icon load skips
        /// the rest of the reset with no message.
        /// </summary>
        public void InitData()
        {
            try
            {
                if (this.parentWnd == null)
                {
                    this.parentWnd = (PageSimulator)RagDoramWpfUtil.GetParent<Page>(this);
                }

                if (this.g_imageSelect == null)
                {
                    this.g_imageSelect = new BitmapImage(new System.Uri(@"image/icon/select.png", System.UriKind.Relative));
                }

                // With the skill cleared, later Refresh calls keep landing back here until a new
                // skill is picked.
                this.g_skill = null;

                txtMinValue.Text = "";
                txtMaxValue.Text = "";
                imageSkill.Source = g_imageSelect;
                txtSkillName.Text = "";
                txtSkillLevel.Text = "";
                txtFormulaMax.Text = "";
                txtFormulaMin.Text = "";
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// With a skill selected, builds a fresh variable table, evaluates the formulas stored on
        /// g_skill (not the text boxes), shows both results and then repaints the labels.
        /// UpdateVisualInfo copies the stored formulas back into the boxes, so any edits the user
        /// made are discarded.
        /// </summary>
        public void Refresh()
        {
            try
            {
                if(this.g_skill != null)
                {
                    if (this.parentWnd == null)
                    {
                        this.parentWnd = (PageSimulator)RagDoramWpfUtil.GetParent<Page>(this);
                    }

                    // Option variables go in first and the fixed names are appended after them.
                    // Both calls re-read current values, so each refresh reflects the simulator's
                    // present state.
                    ObservableCollection<KeyValuePair<string, double>> parseList = ParseInfo<double>();
                    AddStaticField(ref parseList);

                    FleeWrapHelper flee = new FleeWrapHelper();

                    double resultMax = flee.ExecuteCalcFormula<double>(this.g_skill.skill_formula_max, parseList);
                    double resultMin = flee.ExecuteCalcFormula<double>(this.g_skill.skill_formula_min, parseList);

                    // Truncation goes toward zero, so 123.9 shows as 123 and -2.5 shows as -2.
                    this.txtMinValue.Text = System.Math.Truncate(resultMin).ToString();
                    this.txtMaxValue.Text = System.Math.Truncate(resultMax).ToString();

                    UpdateVisualInfo();
                }
                else
                {
                    InitData();
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns one variable per option_info row, named "opt" plus the option code, so code 12
        /// becomes "opt12". Its value comes from the parent's GetOption with VALUE_TYPE.ADD and
        /// 100. An empty table or a swallowed exception gives an empty list. A failure partway
        /// through the loop keeps the entries added before it.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, double>> ParseInfo<T>()
        {
            ObservableCollection<KeyValuePair<string, double>> parseList = new ObservableCollection<KeyValuePair<string, double>>();

            try
            {
                if (this.parentWnd == null)
                {
                    this.parentWnd = (PageSimulator)RagDoramWpfUtil.GetParent<Page>(this);
                }

                // The whole table is read on every call, so each calculation queries the database
                // again.
                var opList = this.db.SelectInstance<OptionInfo>("SELECT * FROM option_info;");
                if (opList != null && opList.Count > 0)
                {
                    foreach (var item in opList)
                    {
                        parseList.Add(new KeyValuePair<string, double>("opt" + item.option_code.ToString(), this.parentWnd.GetOption(item.option_code, VALUE_TYPE.ADD, 100)));
                    }
                }
            }
            catch (System.Exception ex)
            {
            }

            return parseList;
        }

        /// <summary>
        /// Appends the fixed variable names the formulas can use to the caller's list. It needs
        /// both parentWnd and g_skill to be non-null. Any exception stops the appending and is
        /// swallowed, so the list stays partial, and a formula that uses a missing name then fails
        /// in the caller's evaluation.
        /// </summary>
        public void AddStaticField(ref ObservableCollection<KeyValuePair<string, double>> parseList)
        {
            try
            {
                parseList.Add(new KeyValuePair<string, double>("atk1", this.parentWnd.GetAtk1()));
                parseList.Add(new KeyValuePair<string, double>("atk2", this.parentWnd.GetAtk2()));
                parseList.Add(new KeyValuePair<string, double>("matk1", this.parentWnd.GetMatk1()));
                parseList.Add(new KeyValuePair<string, double>("matk2", this.parentWnd.GetMatk2()));
                parseList.Add(new KeyValuePair<string, double>("baselevel", this.parentWnd.GetBaseLevel()));
                parseList.Add(new KeyValuePair<string, double>("joblevel", this.parentWnd.GetJobLevel()));
                parseList.Add(new KeyValuePair<string, double>("skilllevel", this.g_skill.skill_level));
                parseList.Add(new KeyValuePair<string, double>("atkExtra", this.parentWnd.CalcStrAdditionalAtk()));
                // atkOverReinforce here and matkOverReinforce below are fed from the same parent
                // method, so both always carry equal values.
                parseList.Add(new KeyValuePair<string, double>("atkOverReinforce", this.parentWnd.CalcOverReinforceAtkMatk()));
                parseList.Add(new KeyValuePair<string, double>("atkRandom", this.parentWnd.CalcRandomAtk()));
                parseList.Add(new KeyValuePair<string, double>("matkOverReinforce", this.parentWnd.CalcOverReinforceAtkMatk()));
                parseList.Add(new KeyValuePair<string, double>("matkRandom", this.parentWnd.CalcRandomMatk()));
                parseList.Add(new KeyValuePair<string, double>("atkWeapon", this.parentWnd.GetWeaponAtk()));
                parseList.Add(new KeyValuePair<string, double>("matkWeapon", this.parentWnd.GetWeaponMatk()));
                parseList.Add(new KeyValuePair<string, double>("atkOpt", this.parentWnd.GetPercentageIncreamental(OPTION.ATK)));
                parseList.Add(new KeyValuePair<string, double>("kindOpt", this.parentWnd.GetPercentageIncreamental(OPTION.KIND_P)));
                parseList.Add(new KeyValuePair<string, double>("sizeOpt", this.parentWnd.GetPercentageIncreamental(OPTION.SIZE_P)));
                parseList.Add(new KeyValuePair<string, double>("attrOpt", this.parentWnd.GetPercentageIncreamental(OPTION.ATTR_P)));
                parseList.Add(new KeyValuePair<string, double>("bossOpt", this.parentWnd.GetPercentageIncreamental(OPTION.BOSS_P)));
                parseList.Add(new KeyValuePair<string, double>("matkOpt", this.parentWnd.GetPercentageIncreamental(OPTION.MATK)));
                parseList.Add(new KeyValuePair<string, double>("kindOptMatk", this.parentWnd.GetPercentageIncreamental(OPTION.KIND_MATK_P)));
                parseList.Add(new KeyValuePair<string, double>("sizeOptMatk", this.parentWnd.GetPercentageIncreamental(OPTION.SIZE_MATK_P)));
                parseList.Add(new KeyValuePair<string, double>("attrOptMatk", this.parentWnd.GetPercentageIncreamental(OPTION.ATTR_MATK_P)));
                parseList.Add(new KeyValuePair<string, double>("bossOptMatk", this.parentWnd.GetPercentageIncreamental(OPTION.BOSS_MATK_P)));
                parseList.Add(new KeyValuePair<string, double>("longOpt", this.parentWnd.GetPercentageIncreamental(OPTION.LONG_P)));
                parseList.Add(new KeyValuePair<string, double>("shortOpt", this.parentWnd.GetPercentageIncreamental(OPTION.SHORT_P)));
                parseList.Add(new KeyValuePair<string, double>("criOpt", this.parentWnd.GetPercentageIncreamental(OPTION.CRI)));

                // Stored in the field as well as read, so g_status keeps the values from the last
                // calculation.
                this.g_status = this.parentWnd.GetStatus();
                parseList.Add(new KeyValuePair<string, double>("str", this.g_status.Str));
                parseList.Add(new KeyValuePair<string, double>("agi", this.g_status.Agi));
                parseList.Add(new KeyValuePair<string, double>("vit", this.g_status.Vit));
                parseList.Add(new KeyValuePair<string, double>("int", this.g_status.Int));
                parseList.Add(new KeyValuePair<string, double>("dex", this.g_status.Dex));
                parseList.Add(new KeyValuePair<string, double>("luk", this.g_status.Luk));
                parseList.Add(new KeyValuePair<string, double>("strExtra", this.g_status.StrExtra));
                parseList.Add(new KeyValuePair<string, double>("agiExtra", this.g_status.AgiExtra));
                parseList.Add(new KeyValuePair<string, double>("vitExtra", this.g_status.VitExtra));
                parseList.Add(new KeyValuePair<string, double>("intExtra", this.g_status.IntExtra));
                parseList.Add(new KeyValuePair<string, double>("dexExtra", this.g_status.DexExtra));
                parseList.Add(new KeyValuePair<string, double>("lukExtra", this.g_status.LukExtra));

                this.g_attr_status = this.parentWnd.GetAttrStatus();
                parseList.Add(new KeyValuePair<string, double>("pow", this.g_attr_status.Pow));
                parseList.Add(new KeyValuePair<string, double>("sta", this.g_attr_status.Sta));
                parseList.Add(new KeyValuePair<string, double>("wis", this.g_attr_status.Wis));
                parseList.Add(new KeyValuePair<string, double>("spl", this.g_attr_status.Spl));
                parseList.Add(new KeyValuePair<string, double>("con", this.g_attr_status.Con));
                parseList.Add(new KeyValuePair<string, double>("crt", this.g_attr_status.Crt));
                parseList.Add(new KeyValuePair<string, double>("powExtra", this.g_attr_status.PowExtra));
                parseList.Add(new KeyValuePair<string, double>("staExtra", this.g_attr_status.StaExtra));
                parseList.Add(new KeyValuePair<string, double>("wisExtra", this.g_attr_status.WisExtra));
                parseList.Add(new KeyValuePair<string, double>("splExtra", this.g_attr_status.SplExtra));
                parseList.Add(new KeyValuePair<string, double>("conExtra", this.g_attr_status.ConExtra));
                parseList.Add(new KeyValuePair<string, double>("crtExtra", this.g_attr_status.CrtExtra));

                parseList.Add(new KeyValuePair<string, double>("patk", this.parentWnd.GetPAtk()));
                parseList.Add(new KeyValuePair<string, double>("smatk", this.parentWnd.GetSMatk()));
                parseList.Add(new KeyValuePair<string, double>("hplus", this.parentWnd.GetHealPlus()));
                parseList.Add(new KeyValuePair<string, double>("crate", this.parentWnd.GetCriRate()));
                parseList.Add(new KeyValuePair<string, double>("res", this.parentWnd.GetRes()));
                parseList.Add(new KeyValuePair<string, double>("mres", this.parentWnd.GetMres()));

                double atkTotalMax = 0;
                // Only the bracketed sum is scaled; atk1 doubled is added unscaled. The sum is
                // multiplied in turn by the ATK, kind, size, attribute and boss percentages, each
                // divided by 100, and the total is truncated. For example, atk1 100, atk2 50,
                // extra 10, over-reinforce 0, random 21, ATK 105 and the other four 100 give 81 ×
                // 1.05 = 85.05, plus 200, which truncates to 285.
                atkTotalMax = System.Math.Truncate((this.parentWnd.GetAtk1() * 2) + ((double)this.parentWnd.GetAtk2() + (double)this.parentWnd.CalcStrAdditionalAtk() + this.parentWnd.CalcOverReinforceAtkMatk() + this.parentWnd.CalcRandomAtk()) * this.parentWnd.GetPercentageIncreamental(OPTION.ATK) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.KIND_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.SIZE_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.ATTR_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.BOSS_P) / 100);
                parseList.Add(new KeyValuePair<string, double>("atkTotalMax", atkTotalMax));

                double atkFinalMax = 0;
                // Applies the long, short and critical percentages on top, with no truncation, so
                // results can be fractional. For example, 285 with LONG 120 and the other two 100
                // gives 342. The 100.0 keeps the bracket in floating point even if the getter
                // returns an integer.
                atkFinalMax = atkTotalMax * (this.parentWnd.GetPercentageIncreamental(OPTION.LONG_P) / 100.0 * this.parentWnd.GetPercentageIncreamental(OPTION.SHORT_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.CRI) / 100);
                parseList.Add(new KeyValuePair<string, double>("atkFinalMax", atkFinalMax));

                double atkTotalMin = 0;
                // Same as atkTotalMax except that the random attack is subtracted instead of
                // added, giving the lower end of the range.
                atkTotalMin = System.Math.Truncate((this.parentWnd.GetAtk1() * 2) + ((double)this.parentWnd.GetAtk2() + (double)this.parentWnd.CalcStrAdditionalAtk() + this.parentWnd.CalcOverReinforceAtkMatk() - this.parentWnd.CalcRandomAtk()) * this.parentWnd.GetPercentageIncreamental(OPTION.ATK) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.KIND_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.SIZE_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.ATTR_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.BOSS_P) / 100);
                parseList.Add(new KeyValuePair<string, double>("atkTotalMin", atkTotalMin));

                double atkFinalMin = 0;
                // The chain runs left to right starting from the double atkTotalMin, so it stays
                // in floating point without the 100.0 used in the max version.
                atkFinalMin = atkTotalMin * this.parentWnd.GetPercentageIncreamental(OPTION.LONG_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.SHORT_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.CRI) / 100;
                parseList.Add(new KeyValuePair<string, double>("atkFinalMin", atkFinalMin));

                double matkFinalMax = 0;
                // Unlike the atk totals, no term is doubled and the whole sum is scaled by the
                // five matk percentages. Despite the name, no long, short or critical factor is
                // applied here.
                matkFinalMax = System.Math.Truncate(((double)this.parentWnd.GetMatk1() + (double)this.parentWnd.GetMatk2() + this.parentWnd.CalcOverReinforceAtkMatk() + this.parentWnd.CalcRandomMatk()) * this.parentWnd.GetPercentageIncreamental(OPTION.MATK) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.KIND_MATK_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.SIZE_MATK_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.ATTR_MATK_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.BOSS_MATK_P) / 100);
                parseList.Add(new KeyValuePair<string, double>("matkFinalMax", matkFinalMax));

                double matkFinalMin = 0;
                // Lower end of the same range, with the random matk subtracted.
                matkFinalMin = System.Math.Truncate(((double)this.parentWnd.GetMatk1() + (double)this.parentWnd.GetMatk2() + this.parentWnd.CalcOverReinforceAtkMatk() - this.parentWnd.CalcRandomMatk()) * this.parentWnd.GetPercentageIncreamental(OPTION.MATK) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.KIND_MATK_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.SIZE_MATK_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.ATTR_MATK_P) / 100 * this.parentWnd.GetPercentageIncreamental(OPTION.BOSS_MATK_P) / 100);
                parseList.Add(new KeyValuePair<string, double>("matkFinalMin", matkFinalMin));
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Shows the skill picker modally. Closing it without a choice keeps the previous skill,
        /// which is then re-queried and refreshed anyway.
        /// </summary>
        private void btnSkillSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowSkillManager wnd = new WindowSkillManager();
                wnd.WindowStartupLocation = WindowStartupLocation.Manual;
                // Owning the dialog by the main window keeps it above that window while it is
                // open.
                wnd.Owner = Application.Current.MainWindow;
                wnd.ShowInTaskbar = false;
                wnd.ShowDialog();

                if(wnd.GetSelectedItem() != null)
                {
                    this.g_skill = wnd.GetSelectedItem();
                }

                if (this.g_skill != null)
                {
                    // The formulas are looked up by id and level. They are copied only when
                    // exactly one row matches; otherwise the formulas the picked item already
                    // carried are kept.
                    var skillList = this.db.SelectInstance<SkillDamage>("SELECT * FROM skill_formula WHERE skill_id=" + this.g_skill.skill_id.ToString() + " and skill_level=" + this.g_skill.skill_level.ToString() + ";");
                    if(skillList.Count == 1)
                    {
                        this.g_skill.skill_formula_max = skillList[0].skill_formula_max;
                        this.g_skill.skill_formula_min = skillList[0].skill_formula_min;
                    }

                    Refresh();
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Copies the skill's image, name, "Lv. n" label and both stored formulas into the UI,
        /// replacing whatever the formula boxes held.
        /// </summary>
        private void UpdateVisualInfo()
        {
            try
            {
                if (this.g_skill != null)
                {
                    this.imageSkill.Source = this.g_skill.skill_image;
                    this.txtSkillName.Text = this.g_skill.skill_name;
                    this.txtSkillLevel.Text = "Lv. " + this.g_skill.skill_level.ToString();
                    this.txtFormulaMax.Text = this.g_skill.skill_formula_max;
                    this.txtFormulaMin.Text = this.g_skill.skill_formula_min;
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Evaluates the text in the max formula box rather than the stored formula, so an edited
        /// formula can be tried without changing the skill. Only the max result is updated.
        /// ParseInfo and AddStaticField swallow their own errors, so this catch reports failures
        /// from evaluating the formula or showing the result.
        /// </summary>
        private void btnCalcMaxDamage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.g_skill != null)
                {
                    ObservableCollection<KeyValuePair<string, double>> parseList = ParseInfo<double>();
                    AddStaticField(ref parseList);

                    FleeWrapHelper flee = new FleeWrapHelper();

                    // The variable table is rebuilt on every click, so the evaluation uses the
                    // simulator's current stats.
                    double result = flee.ExecuteCalcFormula<double>(this.txtFormulaMax.Text, parseList);

                    this.txtMaxValue.Text = System.Math.Truncate(result).ToString();
                }
            }
            catch (System.Exception ex)
            {
                // An invalid formula leaves the old value shown, so the user is told it was not
                // recalculated.
                WindowErrorMessage.ShowFailure("스킬 대미지 계산에 실패하였습니다.", ex);

            }
        }

        /// <summary>
        /// Counterpart of the max button: it evaluates the min formula box and updates only the min
        /// result.
        /// </summary>
        private void btnCalcMinDamage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.g_skill != null)
                {
                    ObservableCollection<KeyValuePair<string, double>> parseList = ParseInfo<double>();
                    AddStaticField(ref parseList);

                    FleeWrapHelper flee = new FleeWrapHelper();

                    double result = flee.ExecuteCalcFormula<double>(this.txtFormulaMin.Text, parseList);

                    this.txtMinValue.Text = System.Math.Truncate(result).ToString();
                }
            }
            catch (System.Exception ex)
            {
                // An invalid formula leaves the old value shown, so the user is told it was not
                // recalculated.
                WindowErrorMessage.ShowFailure("스킬 대미지 계산에 실패하였습니다.", ex);

            }
        }
    }
}
