/*
 * Recomputes the simulator page's displayed character figures from the shared calculator
 * `g_statusCalc`, the equipped items in `g_ItemList`, the active buffs in `g_buff` and lookups in
 * the `db` tables. `UpdateAllInfo` is the entry point: it resets and rebuilds the stat, equipment
 * and buff state in a fixed order, then the display methods here write the results into the text
 * blocks. Attack speed combines a class base value, weapon and shield penalties from the database,
 * an Agi-scaled buff term and percentage and flat bonuses, then caps the total.
 * `ReloadEquipInfoFromDB` and `UpdateEquipInfoFromDB` rebuild each equipped slot from the
 * database, and `SumEquipDef` adds up the hard defense of equipped items. Each method catches its
 * own exceptions, so a failure skips the rest of that method without reaching the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GlobalRagInfo;
using RagDoramSimulator;

namespace RagDoram
{
    /// <summary>
    /// PageSimulator.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSimulator : Page
    {
        #region 능력치 UI 갱신
        /// <summary>
        /// Writes the six attribute stats and their extra parts as stored in `attr_status`. It then
        /// writes six derived values, each being the calculator's figure plus the matching ADD-type
        /// option from `GetOption`. An exception at any assignment leaves that text block and every
        /// later one showing its previous value.
        /// </summary>
        void UpdateAllAttrStatusInfo()
        {
            try
            {
                textBlock_Pow.Text = g_statusCalc.attr_status.Pow.ToString();
                textBlock_Sta.Text = g_statusCalc.attr_status.Sta.ToString();
                textBlock_Wis.Text = g_statusCalc.attr_status.Wis.ToString();
                textBlock_Spl.Text = g_statusCalc.attr_status.Spl.ToString();
                textBlock_Con.Text = g_statusCalc.attr_status.Con.ToString();
                textBlock_Crt.Text = g_statusCalc.attr_status.Crt.ToString();

                textBlock_PowExtra.Text = g_statusCalc.attr_status.PowExtra.ToString();
                textBlock_StaExtra.Text = g_statusCalc.attr_status.StaExtra.ToString();
                textBlock_WisExtra.Text = g_statusCalc.attr_status.WisExtra.ToString();
                textBlock_SplExtra.Text = g_statusCalc.attr_status.SplExtra.ToString();
                textBlock_ConExtra.Text = g_statusCalc.attr_status.ConExtra.ToString();
                textBlock_CrtExtra.Text = g_statusCalc.attr_status.CrtExtra.ToString();
                
                // Each derived value adds only the ADD-type option for its code. For example,
                // `GetPAtk` of 120 and a `P_ATK` ADD option of 15 display as 135.
                textBlock_PAtk.Text = (g_statusCalc.GetPAtk() + GetOption(OPTION.P_ATK, VALUE_TYPE.ADD)).ToString();
                textBlock_SMatk.Text = (g_statusCalc.GetSMatk() + GetOption(OPTION.S_ATK, VALUE_TYPE.ADD)).ToString();

                textBlock_Res.Text = (g_statusCalc.GetRes() + GetOption(OPTION.RES_PLUS, VALUE_TYPE.ADD)).ToString();
                textBlock_Mres.Text = (g_statusCalc.GetMres() + GetOption(OPTION.MRES_PLUS, VALUE_TYPE.ADD)).ToString();
                textBlock_HPlus.Text = (g_statusCalc.GetHealPlus() + GetOption(OPTION.HP_PLUS, VALUE_TYPE.ADD)).ToString();
                textBlock_CriRate.Text = (g_statusCalc.GetCriRate() + GetOption(OPTION.CRIT_PLUS, VALUE_TYPE.ADD)).ToString();
            }
            catch (Exception ex)
            {
            }
        }

        void UpdateAllStatusEquipInfo()
        {
            try
            {
                // Both totals cover every equipment slot and every active buff. The lookups below
                // use `SingleOrDefault`, so a total holding two entries with the same code and
                // value type throws. The catch then leaves this text block and all later ones
                // unchanged.
                ObservableCollection<ItemOption> e_total = g_ItemList.GetTotalOption(EquipType.ALL);
                ObservableCollection<BuffOption> buff_total = g_buff.GetTotalOption();

                // 공격속도
                int total_asp = 0;
                // Attack speed is built in stages: class base plus penalties plus the Agi term,
                // then the percentage bonus, then the flat equipment bonus, then the cap.
                int base_asp = 0;
                BuffOption buff_aspd = null;
                // Only the buff ADD value for `ASPD` feeds the Agi term below. With no such buff,
                // `total_asp` stays 0 and only `GetAspdIncreament` is added on top of the class
                // base and penalties.
                buff_aspd = buff_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ASPD) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                if(buff_aspd != null)
                {
                    total_asp += buff_aspd.option_value;
                }
                // Traced example: class base 150, both penalties 0, Agi plus AgiExtra 60,
                // `total_asp` 10, increment 2. Then 60 * 10 / 200 = 3, plus 2 gives 5, and
                // `base_asp` is 155. Truncation drops any fraction of the sum before conversion.
                base_asp = GetBaseAspdByClass(CurrentClassInfo.Class) + GetAspdWeaponPenalty() + GetAspdShieldPenalty() + Convert.ToInt32(Math.Truncate((Convert.ToDouble(g_statusCalc.status.Agi + g_statusCalc.status.AgiExtra) * Convert.ToDouble(total_asp) / 200 ) + g_statusCalc.GetAspdIncreament()));
                ItemOption e_per = null;
                e_per = e_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ASPD) && x.option_type == Convert.ToInt32(VALUE_TYPE.PERCENT));
                BuffOption buff_aspd_per = null;
                buff_aspd_per = buff_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ASPD) && x.option_type == Convert.ToInt32(VALUE_TYPE.PERCENT));
                // The equipment and buff PERCENT bonuses are summed first, so they scale the same
                // gap to 195 together rather than compounding.
                int aspd_per = 0;
                if(e_per != null)
                {
                    aspd_per += e_per.option_value;
                }
                if(buff_aspd_per != null)
                {
                    aspd_per += buff_aspd_per.option_value;
                }
                if (aspd_per != 0)
                {
                    // The percentage applies to the remaining distance from 195, not to the
                    // current value. Example: `base_asp` 160 and `aspd_per` 10 give (195 - 160) *
                    // 0.10 = 3.5, truncated to 3, so the value becomes 163. A `base_asp` above 195
                    // makes the gap negative, so a positive percentage then lowers the value.
                    int aspd_per_res = Convert.ToInt32(Math.Truncate((195 - (base_asp)) * ((Convert.ToDouble(aspd_per) / 100))));
                    base_asp = base_asp + aspd_per_res;
                }

                ItemOption e_flat = null;  
                // The flat equipment bonus is added after the percentage step, so it is not scaled
                // by it. Buff ADD values for `ASPD` went into the Agi term instead and are not
                // added here. Continuing the example, a flat 2 gives 165.
                e_flat = e_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ASPD) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int aspd_flat = 0;
                if (e_flat != null)
                {
                    aspd_flat += e_flat.option_value;
                    base_asp += aspd_flat;
                }
                // The final displayed value never exceeds 193. This cap comes after every bonus,
                // so a value of 190 with a flat +5 shows 193.
                if(base_asp > 193)
                {
                    base_asp = 193;
                }

                textBlock_Aspd.Text = base_asp.ToString();

                // 명중/회피
                ItemOption equip_flee1 = null;
                // Flee, perfect flee and hit each use the same pattern: the equipment ADD entry
                // plus the buff ADD entry plus the calculator's own figure. PERCENT entries for
                // these codes are not read.
                equip_flee1 = e_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.FLEE_1) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int total_flee1 = 0;
                if (equip_flee1 != null)
                {
                    total_flee1 += equip_flee1.option_value;
                }

                BuffOption buff_flee1 = null;
                buff_flee1 = buff_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.FLEE_1) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                if (buff_flee1 != null)
                {
                    total_flee1 += buff_flee1.option_value;
                }

                // Example: equipment `FLEE_1` 10, buff `FLEE_1` 5 and `GetFlee` 80 display 95. A
                // missing entry counts as 0.
                textBlock_Flee1.Text = (total_flee1 + g_statusCalc.GetFlee()).ToString();

                ItemOption equip_flee2 = null;
                equip_flee2 = e_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.FLEE_2) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int total_flee2 = 0;
                if (equip_flee2 != null)
                {
                    total_flee2 += equip_flee2.option_value;
                }

                BuffOption buff_flee2 = null;
                buff_flee2 = buff_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.FLEE_2) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                if (buff_flee2 != null)
                {
                    total_flee2 += buff_flee2.option_value;
                }
                // `FLEE_2` totals are paired with `GetPFlee`, not `GetFlee`.
                textBlock_Flee2.Text = (total_flee2 + g_statusCalc.GetPFlee()).ToString();

                ItemOption equip_hit = null;
                equip_hit = e_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.HIT_1) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int total_hit = 0;
                if (equip_hit != null)
                {
                    total_hit += equip_hit.option_value;
                }

                BuffOption buff_hit = null;
                buff_hit = buff_total.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.HIT_1) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                if (buff_hit != null)
                {
                    total_hit += buff_hit.option_value;
                }

                // Hit uses option code `HIT_1` on both the equipment and the buff side.
                textBlock_Hit.Text = (total_hit + g_statusCalc.GetHit()).ToString();

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the attack speed penalty for the right-hand item, or 0 when nothing is equipped
        /// there, when the item's category matches no weapon category, or when anything throws.
        /// </summary>
        int GetAspdWeaponPenalty()
        {
            int res = 0;
            try
            {
                if(g_ItemList.IsSelected(EquipLocation.RHAND))
                {
                    // The item's category string is compared case-insensitively with each weapon
                    // category's string value. The first match supplies the enum number used in
                    // the query.
                    foreach (CATEGORY_WEAPON weaponCate in Enum.GetValues(typeof(CATEGORY_WEAPON)))
                    {
                        string cate_str = StringEnum.GetStringValue(weaponCate);
                        if (cate_str.Equals(g_ItemList.GetInfo(EquipLocation.RHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase))
                        {
                            // The query uses `equip_type = 1` for weapons, keyed by class code and
                            // weapon category. The result of `SelectInstanceByScalar` is returned
                            // as the penalty. The loop stops at the first matching category.
                            res = db.SelectInstanceByScalar("SELECT penalty_value FROM aspd_penalty_info WHERE class_code = " + Convert.ToInt32(CurrentClassInfo.Class).ToString() + " and equip_type = 1 and equip_type_value = " + Convert.ToInt32(weaponCate).ToString());
                            break;
                        }
                        
                    }
                }         
            }
            catch (Exception ex)
            {
            }

            return res;
        }

        /// <summary>
        /// Returns the attack speed penalty caused by the left-hand item. It returns 0 when that
        /// slot is empty, when the item is one of the listed weapon categories, when nothing
        /// matches, or when anything throws.
        /// </summary>
        int GetAspdShieldPenalty()
        {
            int res = 0;
            try
            {
                if (g_ItemList.IsSelected(EquipLocation.LHAND))
                {
                    // 어쌔신 계열
                    if (CurrentClassInfo.Class == CLASS_INFO.ASSASSIN || CurrentClassInfo.Class == CLASS_INFO.ASSASSIN_CROSS || CurrentClassInfo.Class == CLASS_INFO.GUILLOTINE_CROSS)
                    {
                        // Only the three assassin-line classes look up a left-hand weapon penalty.
                        // A match returns immediately with the `left_weapon = 1` row. An assassin
                        // whose left item matches no weapon category falls through to the checks
                        // below, the same as other classes.
                        foreach (CATEGORY_WEAPON weaponCate in Enum.GetValues(typeof(CATEGORY_WEAPON)))
                        {
                            string cate_str = StringEnum.GetStringValue(weaponCate);
                            if (cate_str.Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase))
                            {
                                res = db.SelectInstanceByScalar("SELECT penalty_value FROM aspd_penalty_info WHERE class_code = " + Convert.ToInt32(CurrentClassInfo.Class).ToString() + " and equip_type = 1 and left_weapon = 1 and equip_type_value = " + Convert.ToInt32(weaponCate).ToString());
                                return res;
                            }
                        }
                    }

                    // Every listed category gets no left-hand penalty at all. These checks run
                    // before the shield check, so a left-hand item in one of these categories
                    // never reaches the shield query.
                    if (StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_ROD).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_SPEAR).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_BLADE).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_AXE).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.REVOLVER).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.RIFLE).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.SHOTGUN).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.GATLING).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.BOW).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.INSTRUMENT).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.WHIP).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase) ||
                        StringEnum.GetStringValue(CATEGORY_WEAPON.BOOK).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase))
                    {
                        return 0;
                    }

                    // Only an item whose category equals the shield string queries `equip_type =
                    // 2`. Any other left-hand item keeps `res` at 0.
                    if(StringEnum.GetStringValue(CATEGORY_ARMOR.SHIELD).Equals(g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemCategory, StringComparison.OrdinalIgnoreCase))
                    {
                        res = db.SelectInstanceByScalar("SELECT penalty_value FROM aspd_penalty_info WHERE class_code = " + Convert.ToInt32(CurrentClassInfo.Class).ToString() + " and equip_type = 2 and equip_type_value = " + Convert.ToInt32(CATEGORY_ARMOR.SHIELD).ToString());
                    }
                    
                }
            }
            catch (Exception ex)
            {
            }

            return res;
        }

        /// <summary>
        /// Reads the class's base attack speed from `aspd_base_info`. Any exception, for example a
        /// class code with no usable row, yields 0, and the whole attack speed calculation then
        /// starts from 0.
        /// </summary>
        int GetBaseAspdByClass(CLASS_INFO classInfo)
        {
            try
            {
                return db.SelectInstanceByScalar("SELECT base_aspd FROM aspd_base_info WHERE class_code = " + Convert.ToInt32(classInfo));
            }
            catch (Exception ex)
            {

            }
            return 0;
        }


        /// <summary>
        /// Refreshes every equipped slot against the `equipment_list` table. A slot is rebuilt when
        /// its `equip_id` matches exactly one row, and emptied otherwise. An exception stops the
        /// loop, so the remaining slots are left as they were.
        /// </summary>
        void ReloadEquipInfoFromDB()
        {
            try
            {
                foreach (EquipLocation equiptype in Enum.GetValues(typeof(EquipLocation)))
                {
                    // ALL and NONE are not regular equipment slots, so they are never
                    // reloaded or cleared here.
                    if (equiptype == EquipLocation.ALL || equiptype == EquipLocation.NONE)
                        continue;

                    // Empty slots are skipped, because `GetInfo` on them is not needed and there
                    // is nothing to check.
                    if (g_ItemList.IsSelected(equiptype) == false)
                        continue;

                    // Single quotes in the id are doubled so the id stays inside the SQL string
                    // literal. A count of 0, or of more than one, sends the slot to
                    // `SetEquipEmpty`.
                    if (db.SelectDataCount("SELECT COUNT(*) FROM equipment_list WHERE equip_id = '" + g_ItemList.GetInfo(equiptype).equip_info.equip_id.Replace("'", "''") + "';") == 1)
                    {
                        UpdateEquipInfoFromDB(equiptype);
                    }
                    else
                    {
                        // The slot is cleared by its `StringEnum` string value, not by the enum
                        // itself.
                        SetEquipEmpty(StringEnum.GetStringValue(equiptype));
                    }
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Replaces the item at `location` with a fresh `EquipmentOptionInfo` built from the
        /// database. It keeps the old entry's equip id, item id and fake flag, and reloads the item
        /// data, option list, refine weight and icon. If anything throws before `SetInfo`, the old
        /// entry stays in place unchanged.
        /// </summary>
        void UpdateEquipInfoFromDB(EquipLocation location)
        {
            try
            {
                EquipmentInfo equip_info = db.SelectInstance<EquipmentInfo>("SELECT * FROM equipment_list WHERE equip_id = '" + g_ItemList.GetInfo(location).equip_info.equip_id.Replace("'", "''") + "';").FirstOrDefault();

                EquipmentOptionInfo newItem = new EquipmentOptionInfo();

                // The ids are copied from the entry currently in the slot, which is still the old
                // one until `SetInfo` runs at the end.
                newItem.equip_info.equip_id = g_ItemList.GetInfo(location).equip_info.equip_id;

                newItem.equip_info.item_id = g_ItemList.GetInfo(location).equip_info.item_id;

                // Item data must be set first, because the image path below reads
                // `item_info.ItemType` and `ItemID`.
                newItem.SetDbItemInfo(db.SelectItemByItemID(newItem.equip_info.item_id.ToString()));

                newItem.equip_option_info_list = db.SelectInstance<ItemOption>("SELECT * FROM equipment_option_list WHERE equip_id = '" + newItem.equip_info.equip_id.Replace("'", "''") + "';");



                // 제련값
                try
                {
                    // The refine weight is taken from the `ARMOR_WEIGHT_UP_BY_REFINE` option, if
                    // any, and stored as a string. This step has its own catch, so a duplicate or
                    // bad option leaves `reinforce_weight` unset but the rebuild continues.
                    ItemOption reinforce_weight = newItem.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE));
                    if (reinforce_weight != null)
                    {
                        newItem.reinforce_weight = reinforce_weight.option_value.ToString();
                    }
                }
                catch (Exception ex2)
                {
                }

                // The icon path is the image root, the numeric item type as a folder, and the item
                // id with `.png`. For example, type 4 and id 1201 give `imagePrePath` +
                // "4\1201.png".
                String item_image_uri = imagePrePath + ((Int32)newItem.item_info.ItemType).ToString() + "\\" + newItem.item_info.ItemID.ToString() + ".png";

                // When no file exists at that path, the item falls back to the `no-img.gif` image
                // from the resource assembly.
                if (!File.Exists(item_image_uri))
                {
                    newItem.SetEquipImage(new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif")));
                }
                else
                {
                    newItem.SetEquipImage(RagDoramUtil.BitmapFromUri(item_image_uri));
                }

                // The fake flag is read from the old entry before `SetInfo` overwrites the slot.
                // This keeps a fake item fake after the reload.
                newItem.SetFakeItem(g_ItemList.GetInfo(location).IsFakeItem());

                g_ItemList.SetInfo(newItem, location);
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Sums the hard defense of every equipped item. Each item's `ItemDefense` is a string;
        /// empty or null values add nothing, and a value that does not convert to an integer is
        /// skipped for that slot alone.
        /// </summary>
        Int32 SumEquipDef()
        {
            Int32 total_def = 0;

            try
            {
                // Fake items count toward defense in no head slot, but the remaining slots below
                // add their defense without checking the fake flag.
                if (g_ItemList.IsSelected(EquipLocation.HEAD_TOP) && !g_ItemList.GetInfo(EquipLocation.HEAD_TOP).IsFakeItem())
                {
                    String hard_def = g_ItemList.GetInfo(EquipLocation.HEAD_TOP).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(hard_def))
                    {
                        try
                        {


                            // Example: head top "10", an empty middle head and body "35" give 45
                            // before the remaining slots are added. A value such as "abc" throws
                            // here and adds 0.
                            total_def += Convert.ToInt32(hard_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }

                }

                if (g_ItemList.IsSelected(EquipLocation.HEAD_MIDDLE) && !g_ItemList.GetInfo(EquipLocation.HEAD_MIDDLE).IsFakeItem())
                {
                    String hard_def = g_ItemList.GetInfo(EquipLocation.HEAD_MIDDLE).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(hard_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(hard_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                if (g_ItemList.IsSelected(EquipLocation.HEAD_BOTTOM) && !g_ItemList.GetInfo(EquipLocation.HEAD_BOTTOM).IsFakeItem())
                {
                    String low_head_def = g_ItemList.GetInfo(EquipLocation.HEAD_BOTTOM).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(low_head_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(low_head_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                // The robe slot and every slot after it skip the fake-item check, so their defense
                // is added whenever an item is selected.
                if (g_ItemList.IsSelected(EquipLocation.ROBE))
                {
                    String robe_def = g_ItemList.GetInfo(EquipLocation.ROBE).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(robe_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(robe_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                if (g_ItemList.IsSelected(EquipLocation.SHOES))
                {
                    String footgear_def = g_ItemList.GetInfo(EquipLocation.SHOES).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(footgear_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(footgear_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                if (g_ItemList.IsSelected(EquipLocation.BODY))
                {
                    String mail_def = g_ItemList.GetInfo(EquipLocation.BODY).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(mail_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(mail_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                // The left-hand item counts, so a shield's defense is included here. A weapon with
                // a non-empty `ItemDefense` is included too.
                if (g_ItemList.IsSelected(EquipLocation.LHAND))
                {
                    String left_weapon_def = g_ItemList.GetInfo(EquipLocation.LHAND).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(left_weapon_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(left_weapon_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                if (g_ItemList.IsSelected(EquipLocation.ACCL))
                {
                    String garment_def = g_ItemList.GetInfo(EquipLocation.ACCL).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(garment_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(garment_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                // The right-hand item is summed like the other slots, with no category filter.
                if (g_ItemList.IsSelected(EquipLocation.RHAND))
                {
                    String right_weapon_def = g_ItemList.GetInfo(EquipLocation.RHAND).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(right_weapon_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(right_weapon_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }

                if (g_ItemList.IsSelected(EquipLocation.ACCR))
                {
                    String acc_left_def = g_ItemList.GetInfo(EquipLocation.ACCR).item_info.ItemDefense;

                    if (!String.IsNullOrEmpty(acc_left_def))
                    {
                        try
                        {


                            total_def += Convert.ToInt32(acc_left_def);
                        }
                        catch (Exception pEx)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // When an outer exception occurs, the total gathered up to that point is returned
            // rather than 0.
            return total_def;
        }

        /// <summary>
        /// Rebuilds the whole page in order. Extra stats are reset first, then equipment and buffs
        /// are updated. Next the stat, attribute and equipment-derived displays are written, then
        /// the totals and buffs are refreshed, and the skill page is refreshed last. An exception
        /// in any step skips all later steps.
        /// </summary>
        void UpdateAllInfo()
        {
            try
            {
                InitExtraStatus();
                UpdateAllEquipInfo();               
                UpdateBuffInfo();               
                UpdateExtraStatusVisualInfo();
                // Base status runs before the attribute and equipment-derived displays, which read
                // `g_statusCalc`. Among those is the Agi plus AgiExtra used in the attack speed
                // term.
                UpdateAllStatusInfo();
                UpdateAllAttrStatusInfo();
                UpdateAllStatusEquipInfo();
                UpdateTotalEquipVisualInfo();
                UpdateTotalEquipOptionInfo();
                RefreshBuffInfo();
                // The skill calculation page refreshes last, after every value on this page has
                // been recomputed.
                pageCalcSkill.Refresh();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Copies the six extra parts of the base stats from `g_statusCalc.status` into their text
        /// blocks. An exception leaves the text block where it occurred, and all later ones,
        /// showing their previous values.
        /// </summary>
        void UpdateExtraStatusVisualInfo()
        {
            try
            {
                textBlock_StrExtra.Text = g_statusCalc.status.StrExtra.ToString();
                textBlock_AgiExtra.Text = g_statusCalc.status.AgiExtra.ToString();
                textBlock_VitExtra.Text = g_statusCalc.status.VitExtra.ToString();
                textBlock_IntExtra.Text = g_statusCalc.status.IntExtra.ToString();
                textBlock_DexExtra.Text = g_statusCalc.status.DexExtra.ToString();
                textBlock_LukExtra.Text = g_statusCalc.status.LukExtra.ToString();
            }
            catch (Exception ex)
            {

            }
        }
        #endregion


    }


}
