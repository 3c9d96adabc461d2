/*
 * Sums equipment option bonuses into the character's status and the page's second-column text
 * blocks, then writes calculated status values to the first-column blocks. UpdateAllEquipInfo
 * reloads the equipment and takes the option total for EquipType.ALL from g_ItemList. For each
 * option code it looks up the ADD entry, adding stat bonuses onto g_statusCalc.status and
 * attr_status and writing attack, defence and similar values into text blocks. Several later steps
 * parse a text block and add onto the number it already shows, so the order of these writes
 * matters. UpdateAllStatusInfo reads g_statusCalc, including the Extra fields the first method
 * raised, and writes levels, base stats and derived Atk, Matk, Def, Mdef and Cri. Each method runs
 * inside a try whose catch discards any exception, so a failure leaves every later field
 * unwritten.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    using RagDoramSimulator;

    public partial class PageSimulator : Page
    {
        #region 방어력 총량, 장비 옵션 합산
        /// <summary>
        /// Stat bonuses are added with += onto the g_statusCalc fields, and this method never
        /// resets them, so each stat's result depends on what it held on entry. Some display values
        /// replace a text block's contents, while others are added onto the number that block
        /// already shows.
        /// </summary>
        private void UpdateAllEquipInfo()
        {
            // Any exception stops the method, and the empty catch below hides it; every later step
            // in the block is skipped. This covers SingleOrDefault finding two matching entries
            // and a text block that does not parse as a number.
            try
            {
                // 장비 정보 일단 업데이트
                this.ReloadEquipInfoFromDB(); // 장비 슬롯은 변경되었으나 아직 장비 소스에 넣지는 못한 상황에서 반영 못하는 문제 있었음.
                // Every lookup below filters this total by option_code and by VALUE_TYPE.ADD, so
                // options of any other value type play no part in this method.
                ObservableCollection<ItemOption> totalOption = this.g_ItemList.GetTotalOption(EquipType.ALL);
                // 능력치
                ItemOption str_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.STR) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                // When the total has no STR entry, Str_extra stays 0 and the += below leaves
                // StrExtra unchanged; an ADD entry of 3 raises StrExtra by 3. AGI, VIT, INT, DEX
                // and LUK follow the same pattern.
                int Str_extra = 0;
                if (str_bonus != null)
                    Str_extra += str_bonus.option_value;

                this.g_statusCalc.status.StrExtra += Str_extra;
                
                ItemOption agi_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.AGI) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Agi_extra = 0;
                if (agi_bonus != null)
                    Agi_extra += agi_bonus.option_value;

                this.g_statusCalc.status.AgiExtra += Agi_extra;
                                
                ItemOption vit_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.VIT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Vit_extra = 0;
                if (vit_bonus != null)
                    Vit_extra += vit_bonus.option_value;

                this.g_statusCalc.status.VitExtra += Vit_extra;
                
                ItemOption int_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.INT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Int_extra = 0;
                if (int_bonus != null)
                    Int_extra += int_bonus.option_value;

                this.g_statusCalc.status.IntExtra += Int_extra;
                
                ItemOption dex_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.DEX) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Dex_extra = 0;
                if (dex_bonus != null)
                    Dex_extra += dex_bonus.option_value;

                this.g_statusCalc.status.DexExtra += Dex_extra;
                                
                ItemOption luk_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.LUK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Luk_extra = 0;
                if (luk_bonus != null)
                    Luk_extra += luk_bonus.option_value;

                this.g_statusCalc.status.LukExtra += Luk_extra;
                
                // STR + x,	AGI + x,	VIT + x,	INT + x,	DEX + x,	LUK + x
                ItemOption all_stat_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ALLSTAT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                // ALLSTAT is added to each of the six base stats on top of that stat's own bonus.
                // For example, STR +2 and ALLSTAT +1 raise StrExtra by 3 and each other base stat
                // by 1.
                int All_Stat_extra = 0;
                if (all_stat_bonus != null)
                    All_Stat_extra += all_stat_bonus.option_value;
                              
                this.g_statusCalc.status.StrExtra += All_Stat_extra;
                this.g_statusCalc.status.AgiExtra += All_Stat_extra;
                this.g_statusCalc.status.VitExtra += All_Stat_extra;
                this.g_statusCalc.status.IntExtra += All_Stat_extra;
                this.g_statusCalc.status.DexExtra += All_Stat_extra;
                this.g_statusCalc.status.LukExtra += All_Stat_extra;
                
                // POW + x
                ItemOption pow_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.POW) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                // POW and the five trait options after it go into attr_status rather than status,
                // and are likewise added with += onto their current values.
                int POW_extra = 0;
                if (pow_bonus != null)
                    POW_extra += pow_bonus.option_value;

                this.g_statusCalc.attr_status.PowExtra += POW_extra;
                
                // STA + x
                ItemOption sta_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.STA) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int STA_extra = 0;
                if (sta_bonus != null)
                    STA_extra += sta_bonus.option_value;

                this.g_statusCalc.attr_status.StaExtra += STA_extra;
                
                // WIS + x
                ItemOption wis_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.WIS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int WIS_extra = 0;
                if (wis_bonus != null)
                    WIS_extra += wis_bonus.option_value;

                this.g_statusCalc.attr_status.WisExtra += WIS_extra;
                
                // SPL + x
                ItemOption spl_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.SPL) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int SPL_extra = 0;
                if (spl_bonus != null)
                    SPL_extra += spl_bonus.option_value;

                this.g_statusCalc.attr_status.SplExtra += SPL_extra;
                
                // CON + x
                ItemOption con_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CON) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int CON_extra = 0;
                if (con_bonus != null)
                    CON_extra += con_bonus.option_value;

                this.g_statusCalc.attr_status.ConExtra += CON_extra;
                
                // CRT + x
                ItemOption crt_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CRT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int CRT_extra = 0;
                if (crt_bonus != null)
                    CRT_extra += crt_bonus.option_value;

                this.g_statusCalc.attr_status.CrtExtra += CRT_extra;
                
                // Atk + x
                ItemOption atk_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                // Atk_extra starts from the equipment-wide ATK total, then takes the REINFORCE
                // bonus from each weapon hand before it is shown.
                int Atk_extra = 0;
                if (atk_bonus != null)
                    Atk_extra += atk_bonus.option_value;

                // 무기 공격력
                {
                    // The weapon in RHAND adds its REINFORCE bonus even though totalOption already
                    // holds the equipment total, so it is looked up per item here.
                    ItemOption atk2_bonus = null;
                    // GetInfo is called only after IsSelected confirms that RHAND holds an item.
                    // The hand's option total is rebuilt through a new EquipmentOptionInfo, not
                    // read from totalOption.
                    if (this.g_ItemList.IsSelected(EquipLocation.RHAND))
                        atk2_bonus = (new EquipmentOptionInfo(this.g_ItemList.GetInfo(EquipLocation.RHAND))).GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.REINFORCE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                    if (atk2_bonus != null)
                        Atk_extra += atk2_bonus.option_value;
                }

                // With a two-handed weapon LHAND is not checked, so its reinforce bonus is never
                // counted twice.
                if (this.g_ItemList.IsEquipTwoHandWeapon() == false)
                {
                    // With a one-handed weapon, LHAND may be empty, hold a shield or hold a second
                    // weapon, and each case is handled below.
                    if (this.g_ItemList.IsSelected(EquipLocation.LHAND))
                    {
                        // The LHAND item is wrapped again here so that its ItemType and its own
                        // options can be read.
                        EquipmentOptionInfo eoi_arms2 = new EquipmentOptionInfo(this.g_ItemList.GetInfo(EquipLocation.LHAND));
                        // Only a weapon in LHAND adds attack; a shield there gives none.
                        if (eoi_arms2.item_info.ItemType == ITEM_TYPE.WEAPON)
                        {
                            // Only this second weapon's own REINFORCE ADD entry is taken; an empty
                            // result adds nothing.
                            ItemOption atk2_bonus = eoi_arms2.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.REINFORCE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                            if (atk2_bonus != null)
                                Atk_extra += atk2_bonus.option_value;
                        }
                    }
                }

                // Example: ATK 10, an RHAND REINFORCE of 7 and no second weapon give 17. This
                // write replaces the text instead of adding to it.
                this.textBlock_Atk2.Text = Atk_extra.ToString();


                // Magic attack uses the same pattern as attack, with MATK as the base option and
                // MREINFORCE in place of REINFORCE.
                ItemOption matk_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Matk_extra = 0;
                if (matk_bonus != null)
                    Matk_extra += matk_bonus.option_value;

                // 무기 마법공격력
                {
                    ItemOption matk2_bonus = null;
                    if (this.g_ItemList.IsSelected(EquipLocation.RHAND))
                        matk2_bonus = (new EquipmentOptionInfo(this.g_ItemList.GetInfo(EquipLocation.RHAND))).GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MREINFORCE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                    if (matk2_bonus != null)
                        Matk_extra += matk2_bonus.option_value;
                }

                // The two-hand check and the LHAND weapon-type check match the attack block, so a
                // two-handed weapon or a shield in LHAND adds no MREINFORCE.
                if (this.g_ItemList.IsEquipTwoHandWeapon() == false)
                {
                    if (this.g_ItemList.IsSelected(EquipLocation.LHAND))
                    {
                        EquipmentOptionInfo eoi_arms2 = new EquipmentOptionInfo(this.g_ItemList.GetInfo(EquipLocation.LHAND));
                        if (eoi_arms2.item_info.ItemType == ITEM_TYPE.WEAPON)
                        {
                            ItemOption matk2_bonus = eoi_arms2.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MREINFORCE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));

                            if (matk2_bonus != null)
                                Matk_extra += matk2_bonus.option_value;
                        }
                    }
                }

                // Like textBlock_Atk2, this text is replaced here and adjusted further down by the
                // refine steps.
                this.textBlock_Matk2.Text = Matk_extra.ToString();
                                
                ItemOption def_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.DEF) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Def_extra = 0;
                if (def_bonus != null)
                    Def_extra += def_bonus.option_value;
                                
                // Defence combines the DEF option with SumEquipDef's result; for example, DEF 5
                // and a SumEquipDef of 40 show 45. Magic defence below has no such extra sum.
                Def_extra += SumEquipDef();
                
                this.textBlock_Def2.Text = Def_extra.ToString();

                
                ItemOption mdef_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MDEF) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));                                
                int Mdef_extra = 0;
                if (mdef_bonus != null)
                    Mdef_extra += mdef_bonus.option_value;

                // Only the MDEF ADD option is shown here; none of the per-item steps below add to
                // this block.
                this.textBlock_Mdef2.Text = Mdef_extra.ToString();

                
                // CRI + x
                ItemOption cri_bonus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CRI) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int Cri_extra = 0;
                if (cri_bonus != null)
                    Cri_extra += cri_bonus.option_value;
                                
                // CRI goes to textBlock_Cri2, while CRIT_PLUS further down is added to
                // textBlock_CriRate instead.
                this.textBlock_Cri2.Text = Cri_extra.ToString();

                
                // refine_bonus is reused by every ARMOR_WEIGHT_UP_BY_REFINE lookup below, and each
                // lookup reads only one item's own option total.
                ItemOption refine_bonus = null;

                if (g_ItemList.IsSelected(EquipLocation.RHAND) == true)
                {
                    // Only the RHAND item's ARMOR_WEIGHT_UP_BY_REFINE ADD entry is read; when
                    // there is none, both attack texts stay as written above.
                    refine_bonus = (new EquipmentOptionInfo(g_ItemList.GetInfo(EquipLocation.RHAND)).GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD)));
                    if (refine_bonus != null)
                    {
                        int plusAtk = 0;
                        // ItemLevel is read through a DBItemInfo built from the RHAND item's
                        // item_info. If Convert.ToInt32 fails on the level or on a weight, the
                        // inner catch keeps plusAtk at 0 instead of stopping the whole method.
                        var tmpItemInfo = new DBItemInfo(g_ItemList.GetInfo(EquipLocation.RHAND).item_info);
                        try
                        {
                            int item_level = Convert.ToInt32(tmpItemInfo.ItemLevel);

                            // Only item levels 1 to 4 have a weight; any other level leaves
                            // plusAtk at 0, so the ARMOR_WEIGHT_UP_BY_REFINE bonus adds nothing. For example, option
                            // value 5 on a level 2 weapon adds 5 times the level 2 weight.
                            switch (item_level)
                            {
                                case 1:
                                    // Each weight is the enum member's string value converted to
                                    // int, and the option value is multiplied by it once; only one
                                    // case can run.
                                    plusAtk += refine_bonus.option_value * Convert.ToInt32(REINFORCE_WEIGHT_WEAPON.LEVEL1.GetStringValue());
                                    break;
                                case 2:
                                    plusAtk += refine_bonus.option_value * Convert.ToInt32(REINFORCE_WEIGHT_WEAPON.LEVEL2.GetStringValue());
                                    break;
                                case 3:
                                    plusAtk += refine_bonus.option_value * Convert.ToInt32(REINFORCE_WEIGHT_WEAPON.LEVEL3.GetStringValue());
                                    break;
                                case 4:
                                    plusAtk += refine_bonus.option_value * Convert.ToInt32(REINFORCE_WEIGHT_WEAPON.LEVEL4.GetStringValue());
                                    break;
                            }
                        }
                        catch (Exception)
                        {

                        }
                        // The ARMOR_WEIGHT_UP_BY_REFINE bonus is added onto the number already shown, so
                        // textBlock_Atk2 must have been written at line 160 first; a non-numeric
                        // text here throws and the outer catch drops every later update.
                        this.textBlock_Atk2.Text = (Convert.ToInt32(this.textBlock_Atk2.Text) + plusAtk).ToString();
                        // The same weighted amount goes to both attack and magic attack. When
                        // plusAtk is 0, both texts are rewritten with their old numbers.
                        this.textBlock_Matk2.Text = (Convert.ToInt32(this.textBlock_Matk2.Text) + plusAtk).ToString();
                    }
                }

                // This reuses refine_bonus; the RHAND result above has already been applied, so
                // overwriting it here is harmless.
                if (g_ItemList.IsSelected(RagDoramSimulator.EquipLocation.RHAND_S) == true)
                {
                    // The shadow weapon's ARMOR_WEIGHT_UP_BY_REFINE value is added unweighted, not scaled by item
                    // level like the main weapon's.
                    refine_bonus = (new EquipmentOptionInfo(g_ItemList.GetInfo(RagDoramSimulator.EquipLocation.RHAND_S)).GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD)));
                    if (refine_bonus != null)
                    {
                        // Example: a shadow weapon option of 4 raises both textBlock_Atk2 and
                        // textBlock_Matk2 by 4, after any RHAND amount has already been added.
                        this.textBlock_Atk2.Text = (Convert.ToInt32(this.textBlock_Atk2.Text) + refine_bonus.option_value).ToString();
                        this.textBlock_Matk2.Text = (Convert.ToInt32(this.textBlock_Matk2.Text) + refine_bonus.option_value).ToString();
                    }
                }

                // Every EquipLocation is visited but only ROBE, SHOES, HEAD_TOP, BODY and a
                // shield in LHAND add defence from ARMOR_WEIGHT_UP_BY_REFINE, each through CalcDefIncrement.
                foreach (RagDoramSimulator.EquipLocation el in Enum.GetValues(typeof(RagDoramSimulator.EquipLocation)))
                {
                    // These four locations are checked by location alone, with no item-type test,
                    // unlike LHAND below.
                    if (el == RagDoramSimulator.EquipLocation.ROBE || el == RagDoramSimulator.EquipLocation.SHOES || el == RagDoramSimulator.EquipLocation.HEAD_TOP || el == RagDoramSimulator.EquipLocation.BODY)
                    {
                        if (g_ItemList.IsSelected(el))
                        {
                            // Each armour piece's option total is rebuilt separately, so two
                            // pieces with this option both add defence.
                            refine_bonus = (new EquipmentOptionInfo(g_ItemList.GetInfo(el)).GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD)));
                            if (refine_bonus != null)
                            {
                                // CalcDefIncrement turns the option value into the defence gained.
                                // Because textBlock_Def2 is parsed and increased each time, the
                                // amounts from several pieces stack.
                                this.textBlock_Def2.Text = (Convert.ToInt32(this.textBlock_Def2.Text) + RagDoramSimulator.EquipmentSetting.CalcDefIncrement(refine_bonus.option_value)).ToString();
                            }
                        }
                    }
                    else if (el == RagDoramSimulator.EquipLocation.LHAND && g_ItemList.IsSelected(el))
                    {
                        // The item is wrapped before the category test so that the shield's
                        // ItemCategory and its option total come from the same object.
                        EquipmentOptionInfo eoi = new EquipmentOptionInfo(g_ItemList.GetInfo(el));
                        // LHAND can hold a weapon or a shield; only a shield adds defence here,
                        // while a weapon's bonus was counted in the attack sums above.
                        if (GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CATEGORY_ARMOR.SHIELD).Equals(eoi.item_info.ItemCategory))
                        {
                            // Only a shield reaches this lookup; its result is added to
                            // textBlock_Def2 through the same CalcDefIncrement step as body
                            // armour.
                            refine_bonus = (eoi.GetTotalOption().SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD)));
                            if (refine_bonus != null)
                            {
                                this.textBlock_Def2.Text = (Convert.ToInt32(this.textBlock_Def2.Text) + RagDoramSimulator.EquipmentSetting.CalcDefIncrement(refine_bonus.option_value)).ToString();
                            }
                        }
                    }
                }


                // P_ATK and each option after it add onto the number their text block already
                // shows rather than replacing it. Those blocks must hold numeric text on entry,
                // and any amount written there before this call is kept.
                ItemOption pAtk = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.P_ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int PAtk_extra = 0;
                if (pAtk != null)
                    PAtk_extra += pAtk.option_value;

                this.textBlock_PAtk.Text = (Convert.ToInt32(this.textBlock_PAtk.Text) + PAtk_extra).ToString();


                // The S_ATK total is shown in textBlock_SMatk.
                ItemOption sAtk = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.S_ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int SAtk_extra = 0;
                if (sAtk != null)
                    SAtk_extra += sAtk.option_value;

                this.textBlock_SMatk.Text = (Convert.ToInt32(this.textBlock_SMatk.Text) + SAtk_extra).ToString();
                
                // HP_PLUS is added onto textBlock_HPlus; when the option is missing, the text is
                // rewritten with the same number.
                ItemOption hpPlus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.HP_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int HpPlus_extra = 0;
                if (hpPlus != null)
                    HpPlus_extra += hpPlus.option_value;

                this.textBlock_HPlus.Text = (Convert.ToInt32(this.textBlock_HPlus.Text) + HpPlus_extra).ToString();

                // CRIT_PLUS goes to textBlock_CriRate and is kept apart from the CRI value shown
                // in textBlock_Cri2.
                ItemOption critPlus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CRIT_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int CritPlus_extra = 0;
                if (critPlus != null)
                    CritPlus_extra += critPlus.option_value;

                this.textBlock_CriRate.Text = (Convert.ToInt32(this.textBlock_CriRate.Text) + CritPlus_extra).ToString();

                // RES_PLUS and MRES_PLUS below follow the same add-onto-text pattern, into
                // textBlock_Res and textBlock_Mres.
                ItemOption resPlus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.RES_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int ResPlus_extra = 0;
                if (resPlus != null)
                    ResPlus_extra += resPlus.option_value;

                this.textBlock_Res.Text = (Convert.ToInt32(this.textBlock_Res.Text) + ResPlus_extra).ToString();

                ItemOption mresPlus = totalOption.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MRES_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
                int MresPlus_extra = 0;
                if (mresPlus != null)
                    MresPlus_extra += mresPlus.option_value;

                this.textBlock_Mres.Text = (Convert.ToInt32(this.textBlock_Mres.Text) + MresPlus_extra).ToString();
            }
            catch (Exception)
            {

            }

        }
        #endregion

        #region 스테이터스 계산 이후 갱신
        /// <summary>
        /// Writes first-column values from g_statusCalc. The Extra fields shown include whatever
        /// UpdateAllEquipInfo has added to them by the time this runs.
        /// </summary>
        private void UpdateAllStatusInfo()
        {
            // An exception stops the remaining writes without a message; text blocks written
            // before it keep their new values.
            try
            {
                // Base and job level are shown first, then each base stat next to its Extra value,
                // both read straight from g_statusCalc.status.
                this.textBlock_BaseLv.Text = this.g_statusCalc.level.ToString();
                this.textBlock_JobLv.Text = this.g_statusCalc.job_level.ToString();

                this.textBlock_Str.Text = this.g_statusCalc.status.Str.ToString();
                this.textBlock_Agi.Text = this.g_statusCalc.status.Agi.ToString();
                this.textBlock_Vit.Text = this.g_statusCalc.status.Vit.ToString();
                this.textBlock_Int.Text = this.g_statusCalc.status.Int.ToString();
                this.textBlock_Dex.Text = this.g_statusCalc.status.Dex.ToString();
                this.textBlock_Luk.Text = this.g_statusCalc.status.Luk.ToString();
                this.textBlock_StrExtra.Text = this.g_statusCalc.status.StrExtra.ToString();
                this.textBlock_AgiExtra.Text = this.g_statusCalc.status.AgiExtra.ToString();
                this.textBlock_VitExtra.Text = this.g_statusCalc.status.VitExtra.ToString();
                this.textBlock_IntExtra.Text = this.g_statusCalc.status.IntExtra.ToString();
                this.textBlock_DexExtra.Text = this.g_statusCalc.status.DexExtra.ToString();
                this.textBlock_LukExtra.Text = this.g_statusCalc.status.LukExtra.ToString();

                // Only GetAtk takes this distance flag; Matk, Def, Mdef and Cri are computed
                // without it.
                bool IsLongDistance = false;

                // The ranged attack formula is used only when RHAND holds something and the
                // equipped weapon counts as long distance.
                if (this.g_ItemList.IsSelected(EquipLocation.RHAND) == true && this.g_ItemList.IsEquipLongDistanceAttackWeapon() == true)
                    IsLongDistance = true;


                // Each derived value comes from a g_statusCalc getter and replaces the
                // first-column text outright, unlike the add-onto steps in UpdateAllEquipInfo.
                this.textBlock_Atk1.Text = this.g_statusCalc.GetAtk(IsLongDistance).ToString();
                this.textBlock_Matk1.Text = this.g_statusCalc.GetMatk().ToString();
                this.textBlock_Def1.Text = this.g_statusCalc.GetDef().ToString();
                this.textBlock_Mdef1.Text = this.g_statusCalc.GetMdef().ToString();

                // 추가 스테이터스는 총량 감한 이후에 처리.
                this.textBlock_Cri1.Text = this.g_statusCalc.GetCri().ToString();
            }
            catch (Exception)
            {

            }

        }
        #endregion
    }
}
