/*
 * Computes the attack and magic-attack parts that come from the right-hand weapon, using that
 * item's options and its item level. It also adds up option totals across equipment and buffs. The
 * refine calculations find one ADD option on the RHAND item and multiply it by per-level weights
 * read from string-valued enums. CalcRandomMatk builds on CalcReinforceAtkMatk, and
 * GetPercentageIncreamental builds on GetOption. The remaining members expose the status and
 * settings objects, parse numbers back out of the page's result text blocks, and open the ASPD
 * info dialog. Every Calc method swallows exceptions and returns 0 or whatever it had summed so
 * far.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SQLiteWrapHelper;
using RagDoramSelectClassWindow;
using GlobalRagInfo;
using RagDoramSimulator;

namespace RagDoram
{
    public partial class PageSimulator : Page
    {
        //강화 제련 공격력
        public int CalcReinforceAtkMatk()
        {
            int return_value = 0;

            try
            {
                // Without a right-hand item the method returns 0. The ARMOR_WEIGHT_UP_BY_REFINE
                // ADD option found below is treated as the refine count that gets multiplied.
                if (g_ItemList.IsSelected(EquipLocation.RHAND))
                {
                    // 강화 공격력 계산
                    EquipmentOptionInfo item = new EquipmentOptionInfo(g_ItemList.GetInfo(EquipLocation.RHAND));
                    // SingleOrDefault gives null when nothing matches and throws when two entries
                    // match. The outer catch turns that throw into a result of 0.
                    ItemOption plus_option = item.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                    int refine_atk = 0;
                    if (plus_option != null)
                    {
                        DBItemInfo db = new DBItemInfo(g_ItemList.GetInfo(EquipLocation.RHAND).item_info);

                        try
                        {
                            // Each item level from 1 to 4 picks its own weight by converting the
                            // enum's string value to an int. Any other level leaves refine_atk at
                            // 0. For example, weight 3 and option value 7 give 21.
                            switch (Convert.ToInt32(db.ItemLevel))
                            {
                                case 1: refine_atk += plus_option.option_value * Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_WEIGHT_WEAPON.LEVEL1)); break;
                                case 2: refine_atk += plus_option.option_value * Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_WEIGHT_WEAPON.LEVEL2)); break;
                                case 3: refine_atk += plus_option.option_value * Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_WEIGHT_WEAPON.LEVEL3)); break;
                                case 4: refine_atk += plus_option.option_value * Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_WEIGHT_WEAPON.LEVEL4)); break;
                            }
                        }
                        catch (Exception ex) { }

                        // This is reached even when the inner catch swallowed a conversion
                        // failure, so a bad weight string yields 0 rather than an exception.
                        return_value = refine_atk;
                    }
                }
            }
            catch (Exception ex) { }

            return return_value;
        }

        //과강 공격력
        public int CalcOverReinforceAtkMatk()
        {
            int return_value = 0;

            try
            {
                if (g_ItemList.IsSelected(EquipLocation.RHAND))
                {
                    // 강화 공격력 계산
                    EquipmentOptionInfo item = new EquipmentOptionInfo(g_ItemList.GetInfo(EquipLocation.RHAND));
                    // This is the same lookup as CalcReinforceAtkMatk: it reads the option value
                    // that the refine formula multiplies.
                    ItemOption plus_option = item.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                    int over_refine_atk = 0;
                    if (plus_option != null)
                    {
                        DBItemInfo db = new DBItemInfo(g_ItemList.GetInfo(EquipLocation.RHAND).item_info);

                        try
                        {
                            int temp = 0;
                            // For each level, the bonus is the safe weight times the amount by
                            // which the option value exceeds that level's safe limit. Levels
                            // outside 1 to 4 add nothing.
                            switch (Convert.ToInt32(db.ItemLevel))
                            {
                                case 1:
                                    // Example: option value 10, safe limit 7 and safe weight 3
                                    // give temp 9. Option value 5 gives -6, which the check below
                                    // drops.
                                    temp = Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEIGHT_WEAPON.LEVEL1)) * (plus_option.option_value - Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEAPON.LEVEL1)));
                                    // Only a positive excess counts, so values at or below the
                                    // safe limit contribute 0 instead of lowering the total.
                                    if (temp > 0)
                                    {
                                        over_refine_atk += temp;
                                    }
                                    break;

                                case 2:
                                    temp = Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEIGHT_WEAPON.LEVEL2)) * (plus_option.option_value - Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEAPON.LEVEL2)));
                                    if (temp > 0)
                                    {
                                        over_refine_atk += temp;
                                    }
                                    break;

                                case 3:
                                    temp = Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEIGHT_WEAPON.LEVEL3)) * (plus_option.option_value - Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEAPON.LEVEL3)));
                                    if (temp > 0)
                                    {
                                        over_refine_atk += temp;
                                    }
                                    break;

                                case 4:
                                    temp = Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEIGHT_WEAPON.LEVEL4)) * (plus_option.option_value - Convert.ToInt32(StringEnum.GetStringValue(REINFORCE_SAFE_WEAPON.LEVEL4)));
                                    if (temp > 0)
                                    {
                                        over_refine_atk += temp;
                                    }
                                    break;
                            }

                            return_value += over_refine_atk;
                        }
                        catch (Exception ex) { }
                    }
                }
            }
            catch (Exception ex) { }

            return return_value;
        }

        //Str_Add
        public int CalcStrAdditionalAtk()
        {
            int return_value = 0;

            try
            {
                //무기가 셋팅되어 있는 상태
                if (g_ItemList.IsSelected(EquipLocation.RHAND))
                {
                    EquipmentOptionInfo item = new EquipmentOptionInfo(g_ItemList.GetInfo(EquipLocation.RHAND));
                    // The RAMDOM_ATK ADD option on the right-hand item is scaled by half of one
                    // stat per hundred points.
                    ItemOption plus_option = item.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.RAMDOM_ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                    if (plus_option != null)
                    {
                        //원거리 무기인경우
                        if (g_ItemList.IsEquipLongDistanceAttackWeapon())
                        {
                            // The 200.0 divisor forces floating-point division, and the result is
                            // then truncated toward zero. Example: option 120 with Dex 90 plus 10
                            // extra gives 120 * 0.5 = 60.
                            return_value = (int)Math.Truncate((plus_option.option_value * ((g_statusCalc.status.Dex + g_statusCalc.status.DexExtra) / 200.0)));
                        }
                        //근접 무기인경우
                        else
                        {
                            // Same formula on strength. For example, option 50 with Str 75 gives
                            // 50 * 0.375 = 18.75, which truncates to 18.
                            return_value = (int)Math.Truncate((plus_option.option_value * ((g_statusCalc.status.Str + g_statusCalc.status.StrExtra) / 200.0)));
                        }
                    }
                }
            }
            catch (Exception ex) { }

            return return_value;
        }

        //Random 무장 공격력
        public double CalcRandomAtk()
        {
            double return_value = 0.0;

            try
            {
                //무기가 셋팅되어 있는 상태
                if (g_ItemList.IsSelected(EquipLocation.RHAND))
                {
                    EquipmentOptionInfo item = new EquipmentOptionInfo(g_ItemList.GetInfo(EquipLocation.RHAND));
                    // This reads the same RAMDOM_ATK option as CalcStrAdditionalAtk. Without it
                    // the result stays 0.0.
                    ItemOption plus_option = item.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.RAMDOM_ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                    if (plus_option != null)
                    {
                        // 0.05f is a float literal widened to double, so the factor is close to,
                        // but not exactly, 0.05. Example: item level 4 and option 100 give about
                        // 20.
                        return_value = (0.05f) * Convert.ToDouble(item.item_info.ItemLevel) * plus_option.option_value;
                    }
                }
            }
            catch (Exception ex) { }

            return return_value;
        }

        //Random 무장 Matk
        public double CalcRandomMatk()
        {
            double return_value = 0.0;

            try
            {
                //무기가 셋팅되어 있는 상태
                if (g_ItemList.IsSelected(EquipLocation.RHAND))
                {
                    EquipmentOptionInfo item = new EquipmentOptionInfo(g_ItemList.GetInfo(EquipLocation.RHAND));
                    // Unlike CalcRandomAtk, a missing RAMDOM_MATK option does not stop the
                    // calculation. It simply counts as 0, and the refine bonus below still
                    // applies.
                    ItemOption plus_option = item.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.RAMDOM_MATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                    int option_value = 0;
                    if (plus_option != null)
                    {
                        option_value = plus_option.option_value;
                    }

                    int rein_atk = 0;
                    // This reuses the refine bonus, which returns 0 when no refine option or no
                    // matching item level exists.
                    rein_atk = this.CalcReinforceAtkMatk();

                    // Example: item level 2, option 50 and refine bonus 14 give 0.1 * 2 * 64,
                    // about 12.8. The float literal adds the same small imprecision as in
                    // CalcRandomAtk.
                    return_value = (0.1f) * Convert.ToDouble(item.item_info.ItemLevel) * ((double)option_value + (double)rein_atk);
                }
            }
            catch (Exception ex) { }

            return return_value;
        }

        //단순증가 get
        public int GetPercentageIncreamental(OPTION option)
        {
            int return_value = 0;

            try
            {
                // This asks for the PERCENT total, which starts at 100. Equipment 10 plus buffs 5
                // therefore return 115, read as a multiplier percentage.
                return_value += this.GetOption(option, VALUE_TYPE.PERCENT, 100);
            }
            catch (Exception ex) { }

            return return_value;
        }

        //t_option 종합 get
        public int GetOption(OPTION option, VALUE_TYPE type, int defaultValue = 100)
        {
            int return_value = 0;

            // defaultValue is never added to the result. It only decides whether a PERCENT query
            // starts from 100, when it equals 100, or from 0. ADD queries always start from 0.
            if (type == VALUE_TYPE.PERCENT && defaultValue == 100)
            {
                return_value = 100;
            }

            try
            {
                // Equipment and buff totals are looked up separately and each contributes at most
                // one entry with the same code and type.
                ItemOption equip = g_ItemList.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(option) && x.option_type == Convert.ToInt32(type));
                if (equip != null)
                {
                    return_value += equip.option_value;
                }


                // If this lookup throws because of duplicate buff entries, the catch returns the
                // base plus any equipment value already added, not 0.
                BuffOption buff = g_buff.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(option) && x.option_type == Convert.ToInt32(type));
                if (buff != null)
                {
                    return_value += buff.option_value;
                }
            }
            catch (Exception ex) { }

            return return_value;
        }

        //t_option 종합 get
        public int GetOption(int option, VALUE_TYPE type, int defaultValue = 100)
        {
            int return_value = 0;

            if (type == VALUE_TYPE.PERCENT && defaultValue == 100)
            {
                return_value = 100;
            }

            try
            {
                ItemOption equip = g_ItemList.GetTotalOption().SingleOrDefault(x => x.option_code == option && x.option_type == Convert.ToInt32(type));
                if (equip != null)
                {
                    return_value += equip.option_value;
                }


                BuffOption buff = g_buff.GetTotalOption().SingleOrDefault(x => x.option_code == option && x.option_type == Convert.ToInt32(type));
                if (buff != null)
                {
                    return_value += buff.option_value;
                }
            }
            catch (Exception ex) { }

            return return_value;
        }

        public int GetJobLevel()
        {
            return g_statusCalc.job_level;
        }

        public int GetBaseLevel()
        {
            return g_statusCalc.level;
        }

        public Status GetStatus()
        {
            return g_statusCalc.status;
        }

        public AttrStatus GetAttrStatus()
        {
            return g_statusCalc.attr_status;
        }

        //스텟포함 기타 옵션들을 포함한 무장공격력
        public int GetWeaponAtk()
        {
            // This is the summed RAMDOM_ATK ADD total over all equipment and buffs. CalcRandomAtk,
            // by contrast, reads only the right-hand item's own option.
            return GetOption(OPTION.RAMDOM_ATK, VALUE_TYPE.ADD);
        }

        //스텟포함 기타 옵션들을 포함한 무장마력
        public int GetWeaponMatk()
        {
            // This is the matching ADD total for RAMDOM_MATK. It starts from 0 because ADD queries
            // have no 100 base.
            return GetOption(OPTION.RAMDOM_MATK, VALUE_TYPE.ADD);
        }

        public EquipmentSetting GetEquipmentSetting()
        {
            return g_ItemList;
        }

        public BuffSetting GetBuffSetting()
        {
            return g_buff;
        }

        public int GetAtk1()
        {
            // Atk1, Atk2, Matk1 and Matk2 are read from the values the page last displayed, not
            // recalculated. Text that is empty or not a number yields 0.
            int return_value = 0;

            try
            {
                return_value = Convert.ToInt32(textBlock_Atk1.Text);
            }
            catch (Exception ex) { }

            return return_value;
        }

        public int GetAtk2()
        {
            int return_value = 0;

            try
            {
                return_value = Convert.ToInt32(textBlock_Atk2.Text);
            }
            catch (Exception ex) { }

            return return_value;
        }

        public int GetMatk1()
        {
            int return_value = 0;

            try
            {
                return_value = Convert.ToInt32(textBlock_Matk1.Text);
            }
            catch (Exception ex) { }

            return return_value;
        }

        public int GetMatk2()
        {
            int return_value = 0;

            try
            {
                return_value = Convert.ToInt32(textBlock_Matk2.Text);
            }
            catch (Exception ex) { }

            return return_value;
        }

        public int GetPAtk()
        {
            // These readers have no try block, so a display text that Convert.ToInt32 cannot parse
            // throws to the caller instead of returning 0.
            return Convert.ToInt32(textBlock_PAtk.Text);
        }

        public int GetSMatk()
        {
            return Convert.ToInt32(textBlock_SMatk.Text);
        }

        public int GetHealPlus()
        {
            return Convert.ToInt32(textBlock_HPlus.Text);
        }

        public int GetCriRate()
        {
            return Convert.ToInt32(textBlock_CriRate.Text);
        }

        public int GetRes()
        {
            return Convert.ToInt32(textBlock_Res.Text);
        }

        public int GetMres()
        {
            return Convert.ToInt32(textBlock_Mres.Text);
        }

        private void btnAspdInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is given the current class before it is shown. ShowDialog blocks
                // until it closes, and the main-window owner keeps it on top of the application. A
                // failure while building or showing it is silently ignored.
                WindowAspdInfo winAspdInfo = new WindowAspdInfo();
                winAspdInfo.SetClassInfo(CurrentClassInfo);
                winAspdInfo.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                winAspdInfo.Owner = Application.Current.MainWindow;
                winAspdInfo.ShowInTaskbar = false;
                winAspdInfo.ShowDialog();
            }
            catch (Exception ex) { }
        }
    }
}
