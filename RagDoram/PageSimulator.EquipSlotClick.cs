/*
 * Handles clicks on the simulator page's equipment slot buttons, using each button's string Tag to
 * choose the slot. A click first asks SetEquipEmpty to clear that slot. If nothing is cleared, it
 * opens a modal selection dialog set to the matching EquipLocation and title, then stores the
 * chosen item into g_ItemList. Head gear covering several positions, and two-handed weapons, are
 * also written into the other slots they cover, and each of those extra copies is marked with
 * SetFakeItem. After a completed pick, UpdateAllInfo runs and listboxItemOption is rebound to
 * g_ItemList's options sorted by option_name, all inside a try block whose catch discards any
 * exception.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace RagDoram
{
    /// <summary>
    /// PageSimulator.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSimulator : Page
    {
        /// <summary>
        /// Shared Click handler for every slot button. The Tag text, such as "HeadTop" or "AccLS",
        /// is the only input that picks the slot. A new slot button needs a tag that appears in
        /// both the dialog setup chain and the storing chain below.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception thrown while clearing, showing the dialog or storing the item reaches
            // the empty catch, so the handler just ends with whatever state it had reached.
            try
            {
                // The Tag is compared as an object against string literals. It must therefore be a
                // string with exactly the same case-sensitive text as the literals used below.
                Button btn = sender as Button;

                // Tag.ToString() gives SetEquipEmpty the same key text that the comparisons below
                // use.
                if (btn.Tag != null)
                {
                    // If SetEquipEmpty returns true, the click only clears the slot and no dialog
                    // opens. That means clicking an occupied slot empties it, and a second click
                    // picks a new item. When the clear happens, only UpdateAllInfo runs; it
                    // rebuilds the option list box through UpdateTotalEquipOptionInfo.
                    if (SetEquipEmpty(btn.Tag.ToString()))
                    {
                        UpdateAllInfo();
                        return;
                    }
                }

                // A new dialog is built on every click in SELECT_MODE. The location and title set
                // by the chain below must be applied before ShowDialog.
                RagDoramEquipmentSettingWindow window = new RagDoramEquipmentSettingWindow(RagDoramSimulator.EQUIP_MODE.SELECT_MODE);
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // Making the main window the owner keeps the dialog above it, and ShowInTaskbar
                // false keeps the dialog off the taskbar.
                window.Owner = Application.Current.MainWindow;
                window.ShowInTaskbar = false;
                // Each known tag maps to one EquipLocation and one title. For example, "Rhand"
                // sets RHAND with the title 무기. Each tag can equal at most one literal, so the
                // order of these checks does not change the outcome.
                if (btn.Tag.Equals("HeadTop"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.HEAD_TOP);
                    window.SetWindowTitle("투구 상단");
                }
                else if (btn.Tag.Equals("HeadMiddle"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.HEAD_MIDDLE);
                    window.SetWindowTitle("투구 중단");
                }
                else if (btn.Tag.Equals("HeadBottom"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.HEAD_BOTTOM);
                    window.SetWindowTitle("투구 하단");
                }
                else if (btn.Tag.Equals("Body"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.BODY);
                    window.SetWindowTitle("갑옷");
                }
                else if (btn.Tag.Equals("Rhand"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.RHAND);
                    // Weapon and shield slots only set the dialog's location here; two-handed
                    // handling happens after the choice is made.
                    window.SetWindowTitle("무기");
                }
                else if (btn.Tag.Equals("Lhand"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.LHAND);
                    window.SetWindowTitle("방패");
                }
                else if (btn.Tag.Equals("Robe"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.ROBE);
                    window.SetWindowTitle("걸칠것");
                }
                else if (btn.Tag.Equals("Shoes"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.SHOES);
                    window.SetWindowTitle("신발");
                }
                else if (btn.Tag.Equals("AccR"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.ACCR);
                    window.SetWindowTitle("액세서리(오른쪽)");
                }
                else if (btn.Tag.Equals("AccL"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.ACCL);
                    window.SetWindowTitle("액세서리(왼쪽)");
                }
                else if (btn.Tag.Equals("HeadTopS"))
                {
                    // Tags ending in S select the locations with the _S suffix and get their own
                    // titles, kept separate from the normal slots.
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.HEADTOP_S);
                    window.SetWindowTitle("의상 투구 상단");
                }
                else if (btn.Tag.Equals("HeadMiddleS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.HEADMIDDLE_S);
                    window.SetWindowTitle("의상 투구 중단");
                }
                else if (btn.Tag.Equals("HeadBottomS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.HEADBOTTOM_S);
                    window.SetWindowTitle("의상 투구 하단");
                }
                else if (btn.Tag.Equals("BodyS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.BODY_S);
                    window.SetWindowTitle("아머 쉐도우");
                }
                else if (btn.Tag.Equals("RhandS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.RHAND_S);
                    window.SetWindowTitle("웨폰 쉐도우");
                }
                else if (btn.Tag.Equals("LhandS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.LHAND_S);
                    window.SetWindowTitle("쉴드 쉐도우");
                }
                else if (btn.Tag.Equals("RobeS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.ROBE_S);
                    window.SetWindowTitle("의상 걸칠것");
                }
                else if (btn.Tag.Equals("ShoesS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.SHOES_S);
                    window.SetWindowTitle("슈즈 쉐도우");
                }
                else if (btn.Tag.Equals("AccRS"))
                {
                    // The two cosmetic accessory slots share one title but store to different
                    // locations, ACCR_S and ACCL_S.
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.ACCR_S);
                    window.SetWindowTitle("이어링/팬던트 쉐도우");
                }
                else if (btn.Tag.Equals("AccLS"))
                {
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.ACCL_S);
                    window.SetWindowTitle("이어링/팬던트 쉐도우");
                }
                else
                {
                    // A tag not listed above falls back to location ALL with the title 전체. That
                    // tag then matches no branch in the storing chain, so nothing is written for
                    // it.
                    window.SetEquipLocation(RagDoramSimulator.EquipLocation.ALL);
                    window.SetWindowTitle("전체");
                }
                // ShowDialog blocks until the dialog closes, so the GetSelectedItem call below
                // reads the final choice.
                window.ShowDialog();

                // The dialog returns an EquipmentOptionInfo, and its item_info.ItemCategory text
                // drives the linked-slot rules below.
                RagDoramSimulator.EquipmentOptionInfo selected_item = window.GetSelectedItem();

                // A null result means no item was chosen. The equipment stays as it was, and only
                // UpdateAllInfo runs; the option list is not rebound.
                if (selected_item == null)
                {
                    UpdateAllInfo();
                    return;
                }

                if (btn.Tag != null)
                {
                    // Head slots follow these rules. If picked for the top slot, a HEAD_UPPER_LOWER
                    // also fills the bottom slot, a HEAD_UPPER_MIDDLE also fills the middle slot, and a
                    // HEAD_UPPER_MIDDLE_LOWER also fills both the middle and bottom slots. For example, a
                    // HEAD_UPPER_MIDDLE_LOWER picked on the top slot ends with the same item in all three head
                    // slots, with the middle and bottom slots flagged.
                    if (btn.Tag.Equals("HeadTop"))
                    {
                        // The clicked slot is always written first. Any linked slot below receives
                        // the same selected_item and is then flagged.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_TOP);

                        // Enum.GetValues walks every CATEGORY_ARMOR value and compares its string
                        // value with ItemCategory. The first match decides which slots are linked.
                        // If no value matches, only the top slot is set.
                        foreach (GlobalRagInfo.CATEGORY_ARMOR iter in (GlobalRagInfo.CATEGORY_ARMOR[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR)))
                        {
                            // The comparison is string equality between the enum's string value
                            // and the item's category text. Category text not found in
                            // CATEGORY_ARMOR therefore links nothing.
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_LOWER)
                                {
                                    // For a HEAD_UPPER_LOWER item, HEAD_TOP and HEAD_BOTTOM now
                                    // hold it, and only HEAD_BOTTOM is flagged as the extra copy.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_BOTTOM);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_BOTTOM, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_MIDDLE);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_MIDDLE, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER)
                                {
                                    // The middle and bottom slots each get a SetInfo followed by
                                    // their own SetFakeItem. The top slot, written above, stays
                                    // unflagged.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_MIDDLE);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_MIDDLE, true);
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_BOTTOM);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_BOTTOM, true);
                                    break;
                                }
                                // A matched category that covers only one head position stops the
                                // walk here and leaves the middle and bottom slots unchanged.
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("HeadMiddle"))
                    {
                        // If picked for the middle slot, a HEAD_MIDDLE_LOWER also fills the bottom slot, a HEAD_UPPER_MIDDLE
                        // also fills the top slot, and a HEAD_UPPER_MIDDLE_LOWER also fills the top and bottom
                        // slots.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_MIDDLE);

                        // Same category lookup as for the top slot. Here HEAD_MIDDLE_LOWER and
                        // HEAD_UPPER_MIDDLE are the pairings that include the middle slot.
                        foreach (GlobalRagInfo.CATEGORY_ARMOR iter in (GlobalRagInfo.CATEGORY_ARMOR[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_MIDDLE_LOWER)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_BOTTOM);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_BOTTOM, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE)
                                {
                                    // For a HEAD_UPPER_MIDDLE item picked on the middle slot,
                                    // HEAD_MIDDLE stays the unflagged entry and HEAD_TOP becomes
                                    // the flagged copy.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_TOP);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_TOP, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER)
                                {
                                    // With all three positions covered, the top and bottom slots
                                    // are both flagged, while the clicked middle slot is not.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_TOP);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_TOP, true);
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_BOTTOM);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_BOTTOM, true);
                                    break;
                                }
                                // Reached when the category matched but is not multi-slot. The
                                // walk stops without touching the other head slots.
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("HeadBottom"))
                    {
                        // If picked for the bottom slot, a HEAD_MIDDLE_LOWER also fills the middle slot, a
                        // HEAD_UPPER_LOWER also fills the top slot, and a HEAD_UPPER_MIDDLE_LOWER also fills the
                        // top and middle slots.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_BOTTOM);

                        // Same lookup for the bottom slot. Here HEAD_MIDDLE_LOWER and
                        // HEAD_UPPER_LOWER are the pairings that include the bottom.
                        foreach (GlobalRagInfo.CATEGORY_ARMOR iter in (GlobalRagInfo.CATEGORY_ARMOR[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_MIDDLE_LOWER)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_MIDDLE);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_MIDDLE, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_LOWER)
                                {
                                    // For a HEAD_UPPER_LOWER item picked on the bottom slot,
                                    // HEAD_BOTTOM stays unflagged and HEAD_TOP is flagged.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_TOP);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_TOP, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER)
                                {
                                    // Picking a HEAD_UPPER_MIDDLE_LOWER item from the bottom slot
                                    // ends with the same item in all three head slots, and only
                                    // HEAD_BOTTOM is left unflagged.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_TOP);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_TOP, true);
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEAD_MIDDLE);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEAD_MIDDLE, true);
                                    break;
                                }
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("Body"))
                    {
                        // Body, robe, shoes and both accessory slots link to no other slot, so one
                        // SetInfo is all they need.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.BODY);
                    }
                    else if (btn.Tag.Equals("Rhand"))
                    {
                        // The right-hand item is stored first, whatever its category.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.RHAND);

                        // Weapon categories are looked up the same way. The walk ends at the first
                        // matching CATEGORY_WEAPON value, whether or not it is two-handed.
                        foreach (GlobalRagInfo.CATEGORY_WEAPON iter in (GlobalRagInfo.CATEGORY_WEAPON[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_WEAPON)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                // These twelve categories count as filling both hands. For
                                // example, a BOW picked for the right hand is stored in RHAND and
                                // also in LHAND, with the flag set on LHAND. A one-handed match
                                // writes nothing more.
                                if (iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_ROD ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_SPEAR ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_BLADE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_AXE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.REVOLVER ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.RIFLE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.SHOTGUN ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.GATLING ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.BOW ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.INSTRUMENT ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.WHIP ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.BOOK)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.LHAND);
                                    // The flag is set on LHAND, so RHAND remains the unflagged
                                    // entry for a two-handed right-hand pick.
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.LHAND, true);
                                }
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("Lhand"))
                    {
                        // The left-hand pick is written before anything else, even if it is a
                        // weapon category.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.LHAND);

                        // old_item is read after LHAND is written, but it comes from RHAND. It is
                        // therefore the right-hand item from before this pick.
                        var old_item = g_ItemList.GetInfo(RagDoramSimulator.EquipLocation.RHAND);

                        foreach (GlobalRagInfo.CATEGORY_WEAPON iter in (GlobalRagInfo.CATEGORY_WEAPON[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_WEAPON)))
                        {
                            var stringWeaponCategory = GlobalRagInfo.StringEnum.GetStringValue(iter);

                            // old_item does not change inside the loop. An empty right hand ends
                            // this first walk on its first pass, and the clearing step is skipped.
                            if (old_item == null)
                                break;

                            // The category tested is that of the new left-hand pick, not that of
                            // old_item.
                            if (stringWeaponCategory.Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_ROD ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_SPEAR ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_BLADE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_AXE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.REVOLVER ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.RIFLE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.SHOTGUN ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.GATLING ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.BOW ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.INSTRUMENT ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.WHIP ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.BOOK)
                                {
                                    // When the left-hand pick is in the two-handed list and the
                                    // right hand was occupied, RHAND is cleared by storing null.
                                    g_ItemList.SetInfo(null, RagDoramSimulator.EquipLocation.RHAND);
                                }
                                break;
                            }
                        }
                        // This second walk runs whether or not the right hand was empty. A
                        // two-handed left-hand pick is also written to RHAND and flagged there.
                        // For example, a WHIP chosen on the left slot while a sword is in the
                        // right hand ends with the whip in both hands and RHAND flagged.
                        foreach (GlobalRagInfo.CATEGORY_WEAPON iter in (GlobalRagInfo.CATEGORY_WEAPON[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_WEAPON)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_ROD ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_SPEAR ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_BLADE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_AXE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.REVOLVER ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.RIFLE ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.SHOTGUN ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.GATLING ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.BOW ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.INSTRUMENT ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.WHIP ||
                                    iter == GlobalRagInfo.CATEGORY_WEAPON.BOOK)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.RHAND);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.RHAND, true);
                                }
                                // A one-handed or non-weapon left-hand pick matches no listed
                                // category, so RHAND keeps its previous item.
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("Robe"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.ROBE);
                    }
                    else if (btn.Tag.Equals("Shoes"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.SHOES);
                    }
                    else if (btn.Tag.Equals("AccR"))
                    {
                        // Right and left accessories are stored independently, so the same item
                        // may be placed in both.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.ACCR);
                    }
                    else if (btn.Tag.Equals("AccL"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.ACCL);
                    }
                    else if (btn.Tag.Equals("HeadTopS"))
                    {
                        // For cosmetic head slots, the CATEGORY_CLOTH values decide the linked
                        // slots, paired like the armor categories above. If
                        // picked for the cosmetic top slot, HEAD_UPPER_LOWER also fills the
                        // bottom slot, HEAD_UPPER_MIDDLE also fills the middle slot, and
                        // HEAD_UPPER_MIDDLE_LOWER also fills both the middle and bottom slots.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADTOP_S);

                        // Cosmetic head pieces use the CATEGORY_CLOTH values in the same
                        // first-match walk. Their linked slots are the _S head locations, never
                        // the normal head slots.
                        foreach (GlobalRagInfo.CATEGORY_CLOTH iter in (GlobalRagInfo.CATEGORY_CLOTH[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_LOWER)
                                {
                                    // For a cloth HEAD_UPPER_LOWER item, HEADTOP_S and
                                    // HEADBOTTOM_S hold it, and only HEADBOTTOM_S is flagged.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADBOTTOM_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADBOTTOM_S, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADMIDDLE_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADMIDDLE_S, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADMIDDLE_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADMIDDLE_S, true);
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADBOTTOM_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADBOTTOM_S, true);
                                    break;
                                }
                                // A matched cloth category that covers only the top stops here and
                                // leaves the other cosmetic head slots unchanged.
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("HeadMiddleS"))
                    {
                        // If picked for the cosmetic middle slot, HEAD_MIDDLE_LOWER also fills the
                        // bottom slot, HEAD_UPPER_MIDDLE also fills the top slot, and
                        // HEAD_UPPER_MIDDLE_LOWER also fills the top and bottom slots.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADMIDDLE_S);

                        foreach (GlobalRagInfo.CATEGORY_CLOTH iter in (GlobalRagInfo.CATEGORY_CLOTH[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH)))
                        {
                            // Cloth category lookup for the cosmetic middle slot. The walk stops
                            // at the first matching value.
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_MIDDLE_LOWER)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADBOTTOM_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADBOTTOM_S, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADTOP_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADTOP_S, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER)
                                {
                                    // A three-position cloth item picked on the middle slot flags
                                    // both HEADTOP_S and HEADBOTTOM_S.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADTOP_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADTOP_S, true);
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADBOTTOM_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADBOTTOM_S, true);
                                    break;
                                }
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("HeadBottomS"))
                    {
                        // If picked for the cosmetic bottom slot, HEAD_MIDDLE_LOWER also fills the
                        // middle slot, HEAD_UPPER_LOWER also fills the top slot, and
                        // HEAD_UPPER_MIDDLE_LOWER also fills the top and middle slots.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADBOTTOM_S);

                        foreach (GlobalRagInfo.CATEGORY_CLOTH iter in (GlobalRagInfo.CATEGORY_CLOTH[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH)))
                        {
                            // Cloth category lookup for the cosmetic bottom slot, using the same
                            // first-match and trailing-break pattern.
                            if (GlobalRagInfo.StringEnum.GetStringValue(iter).Equals(selected_item.item_info.ItemCategory))
                            {
                                if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_MIDDLE_LOWER)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADMIDDLE_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADMIDDLE_S, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_LOWER)
                                {
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADTOP_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADTOP_S, true);
                                    break;
                                }
                                else if (iter == GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER)
                                {
                                    // A three-position cloth item picked on the bottom slot ends
                                    // with the item in all three cosmetic head slots, and the top
                                    // and middle ones are flagged.
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADTOP_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADTOP_S, true);
                                    g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.HEADMIDDLE_S);
                                    g_ItemList.SetFakeItem(RagDoramSimulator.EquipLocation.HEADMIDDLE_S, true);
                                    break;
                                }
                                break;
                            }
                        }
                    }
                    else if (btn.Tag.Equals("BodyS"))
                    {
                        // The remaining cosmetic slots link to nothing and take the item as it is.
                        // RhandS and LhandS do not check for two-handed categories.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.BODY_S);
                    }
                    else if (btn.Tag.Equals("RhandS"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.RHAND_S);
                    }
                    else if (btn.Tag.Equals("LhandS"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.LHAND_S);
                    }
                    else if (btn.Tag.Equals("RobeS"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.ROBE_S);
                    }
                    else if (btn.Tag.Equals("ShoesS"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.SHOES_S);
                    }
                    else if (btn.Tag.Equals("AccRS"))
                    {
                        // The two cosmetic accessory slots are stored separately, even though they
                        // share one dialog title.
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.ACCR_S);
                    }
                    else if (btn.Tag.Equals("AccLS"))
                    {
                        g_ItemList.SetInfo(selected_item, RagDoramSimulator.EquipLocation.ACCL_S);
                    }
                }

                // The display refresh comes after every SetInfo and SetFakeItem call above, so it
                // sees all linked slots written by this pick.
                UpdateAllInfo();

                // Clearing ItemsSource first makes the list drop its current binding. It then
                // takes the collection returned by GetTotalOption even if that is the same
                // instance as before.
                listboxItemOption.ItemsSource = null;
                // The option list is requested for EquipType.ALL, so it is not limited to the
                // clicked slot's type.
                listboxItemOption.ItemsSource = g_ItemList.GetTotalOption(RagDoramSimulator.EquipType.ALL);
                // The sort is applied to the list's collection view by each entry's option_name
                // property, in ascending order. For the sort to take effect, option_name must be a
                // public property name on the option objects.
                listboxItemOption.Items.SortDescriptions.Add(new SortDescription("option_name", ListSortDirection.Ascending));
            }
            catch(Exception)
            { }
        }
    }
}
