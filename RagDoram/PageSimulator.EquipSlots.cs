/*
 * Keeps the equipment panel of the simulator page in step with the shared g_ItemList store, which
 * maps each EquipLocation slot to an EquipmentOptionInfo or to nothing. UpdateTotalEquipVisualInfo
 * reads twenty slots (ten regular and ten costume) and writes each slot's image and caption into
 * its paired img and txt controls. Empty slots fall back to the shared emptyEquipImage.
 * SetEquipEmpty takes a slot tag string and clears that slot in g_ItemList; for head items that
 * span several head slots, and for the listed two-handed weapon categories, it also clears the
 * partner slots. Apart from the Body branch, SetEquipEmpty changes only g_ItemList, so the
 * controls show a removal only when UpdateTotalEquipVisualInfo runs again.
 */
#pragma warning disable 1591

using System;
using RagDoramSimulator;

namespace RagDoram {
    public partial class PageSimulator : System.Windows.Controls.Page {

        // 장비창 보여주기
        void UpdateTotalEquipVisualInfo()
        {
            // Every call redraws all twenty slots from g_ItemList in a fixed order, with no check
            // for what changed. The whole pass sits in one try block. If any slot throws, the
            // slots before it have already been redrawn, the slots after it keep whatever they
            // showed before, and a failure dialog reports the exception.
            try
            {
                // One variable is reused for every slot. Each block assigns it from GetInfo before
                // reading it, so no value carries over from the previous slot.
                EquipmentOptionInfo eoTempEquipInfo = null;
        
                // 머리_위
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEAD_TOP);
                // A null result from GetInfo means nothing is stored for the slot. Both the image
                // and the caption are reset, so an item removed since the last redraw disappears
                // from the panel.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    // reinforce_weight is held as a string. Null or empty leaves no prefix. Any
                    // other value is wrapped as a plus sign, the value and a space: "7" with item
                    // name Cap gives "+7 Cap". IsNullOrEmpty does not trim, so a single-space
                    // value still produces a prefix.
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    // The image is assigned before the caption. If item_info turns out null, the
                    // next line throws after the new image is already shown, so this slot keeps
                    // its old caption and the remaining slots are left unrefreshed.
                    imgHeadTop.Source = eoTempEquipInfo.GetEquipImage();
                    txtHeadTop.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    // emptyEquipImage is a single shared image object placed in every empty slot.
                    // It is not created per call.
                    imgHeadTop.Source = emptyEquipImage;
                    txtHeadTop.Text = "";
                }

                // 머리_중간
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEAD_MIDDLE);
                // The middle head slot is read on its own. If g_ItemList also holds an entry here
                // for an item that spans several head slots, that entry is drawn here as well,
                // independently of the top slot.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    // Same image-then-caption order as the top slot, with the same partial-update
                    // effect if the item's fields throw.
                    imgHeadMiddle.Source = eoTempEquipInfo.GetEquipImage();
                    txtHeadMiddle.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgHeadMiddle.Source = emptyEquipImage;
                    txtHeadMiddle.Text = "";
                }

                // 머리_아래
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEAD_BOTTOM);
                // The bottom head slot follows the same null test. An empty result always resets
                // both controls, never just one.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgHeadBottom.Source = eoTempEquipInfo.GetEquipImage();
                    txtHeadBottom.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgHeadBottom.Source = emptyEquipImage;
                    txtHeadBottom.Text = "";
                }

                // 몸통
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.BODY);
                // The body slot uses the same display rule. SetEquipEmpty also writes these two
                // controls directly when the body item is removed, and this block overwrites them
                // on the next redraw.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgBody.Source = eoTempEquipInfo.GetEquipImage();
                    txtBody.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgBody.Source = emptyEquipImage;
                    txtBody.Text = "";
                }

                // 오른손
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.RHAND);
                // The hands are drawn from their own entries only. When a two-handed weapon is
                // involved, each hand shows whatever g_ItemList holds for that hand.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgRhand.Source = eoTempEquipInfo.GetEquipImage();
                    txtRhand.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgRhand.Source = emptyEquipImage;
                    txtRhand.Text = "";
                }

                // 왼손
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.LHAND);
                // Left hand, same pattern. An empty left hand shows emptyEquipImage even when the
                // right hand holds a weapon.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgLhand.Source = eoTempEquipInfo.GetEquipImage();
                    txtLhand.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgLhand.Source = emptyEquipImage;
                    txtLhand.Text = "";
                }

                // 망토
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.ROBE);
                // The robe slot has no multi-slot handling anywhere in this file. Its display
                // depends solely on the ROBE entry.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgRobe.Source = eoTempEquipInfo.GetEquipImage();
                    txtRobe.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgRobe.Source = emptyEquipImage;
                    txtRobe.Text = "";
                }

                // 신발
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.SHOES);
                // The shoes slot follows the same pattern. The reinforce prefix appears only when
                // reinforce_weight has text.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgShoes.Source = eoTempEquipInfo.GetEquipImage();
                    txtShoes.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgShoes.Source = emptyEquipImage;
                    txtShoes.Text = "";
                }

                // 악세R
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.ACCR);
                // The right and left accessories are separate locations, each with its own pair of
                // controls. They are drawn in right-then-left order.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgAccR.Source = eoTempEquipInfo.GetEquipImage();
                    txtAccR.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgAccR.Source = emptyEquipImage;
                    txtAccR.Text = "";
                }

                // 악세L
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.ACCL);
                // The left accessory slot completes the regular slots. From here on the same rule
                // is applied to the costume locations.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgAccL.Source = eoTempEquipInfo.GetEquipImage();
                    txtAccL.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgAccL.Source = emptyEquipImage;
                    txtAccL.Text = "";
                }

                // 코스튬_머리_위
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEADTOP_S);
                // Costume slots are separate EquipLocation values with their own controls. A
                // costume item never shows in a regular slot, and a regular item never shows in a
                // costume slot. The caption uses the same reinforce prefix rule as the regular
                // slots.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgHeadTopS.Source = eoTempEquipInfo.GetEquipImage();
                    txtHeadTopS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgHeadTopS.Source = emptyEquipImage;
                    txtHeadTopS.Text = "";
                }

                // 코스튬_머리_중간
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEADMIDDLE_S);
                // Costume middle head slot. As with the regular head, any entry stored here for a
                // multi-slot costume item is drawn independently of the other costume head slots.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgHeadMiddleS.Source = eoTempEquipInfo.GetEquipImage();
                    txtHeadMiddleS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgHeadMiddleS.Source = emptyEquipImage;
                    txtHeadMiddleS.Text = "";
                }

                // 코스튬_머리_아래
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEADBOTTOM_S);
                // Costume bottom head slot. A null entry resets it even when the costume top slot
                // holds an item.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgHeadBottomS.Source = eoTempEquipInfo.GetEquipImage();
                    txtHeadBottomS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgHeadBottomS.Source = emptyEquipImage;
                    txtHeadBottomS.Text = "";
                }

                // 코스튬_몸통
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.BODY_S);
                // Costume body slot, handled exactly like the other single costume slots.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgBodyS.Source = eoTempEquipInfo.GetEquipImage();
                    txtBodyS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgBodyS.Source = emptyEquipImage;
                    txtBodyS.Text = "";
                }

                // 코스튬_오른손
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.RHAND_S);
                // Costume hands are shown from their own entries. SetEquipEmpty applies no
                // two-handed pairing to RHAND_S or LHAND_S.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgRhandS.Source = eoTempEquipInfo.GetEquipImage();
                    txtRhandS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgRhandS.Source = emptyEquipImage;
                    txtRhandS.Text = "";
                }

                // 코스튬_왼손
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.LHAND_S);
                // Costume left hand, same null-or-item choice.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgLhandS.Source = eoTempEquipInfo.GetEquipImage();
                    txtLhandS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgLhandS.Source = emptyEquipImage;
                    txtLhandS.Text = "";
                }

                // 코스튬_망토
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.ROBE_S);
                // Costume robe slot.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgRobeS.Source = eoTempEquipInfo.GetEquipImage();
                    txtRobeS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgRobeS.Source = emptyEquipImage;
                    txtRobeS.Text = "";
                }

                // 코스튬_신발
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.SHOES_S);
                // Costume shoes slot.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgShoesS.Source = eoTempEquipInfo.GetEquipImage();
                    txtShoesS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgShoesS.Source = emptyEquipImage;
                    txtShoesS.Text = "";
                }

                // 코스튬_악세R
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.ACCR_S);
                // Costume right accessory.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgAccRS.Source = eoTempEquipInfo.GetEquipImage();
                    txtAccRS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgAccRS.Source = emptyEquipImage;
                    txtAccRS.Text = "";
                }

                // 코스튬_악세L
                eoTempEquipInfo = g_ItemList.GetInfo(EquipLocation.ACCL_S);
                // Costume left accessory, the last slot in the pass. Reaching the end of this
                // block means every slot was refreshed without an exception.
                if (eoTempEquipInfo != null)
                {
                    string tempReinforce = "";
                    if (!string.IsNullOrEmpty(eoTempEquipInfo.reinforce_weight))
                    {
                        tempReinforce = "+" + eoTempEquipInfo.reinforce_weight + " ";
                    }

                    imgAccLS.Source = eoTempEquipInfo.GetEquipImage();
                    txtAccLS.Text = tempReinforce + eoTempEquipInfo.item_info.ItemName;
                }
                else
                {
                    imgAccLS.Source = emptyEquipImage;
                    txtAccLS.Text = "";
                }

            }
            catch (Exception ex)
            {
                // Any exception from any slot lands here. The failure dialog receives the message
                // together with the exception, and the method then returns normally, leaving the
                // panel partly updated.
                WindowErrorMessage.ShowFailure("장비 정보 표시에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Returns true only when the tag names a known slot that currently holds an item and that
        /// item was cleared. Returns false for an unrecognised tag, a slot that was already empty,
        /// or any exception. Tags are compared with ordinal, case-sensitive string equality, so
        /// "headtop" does not match "HeadTop".
        /// </summary>
        bool SetEquipEmpty(string txtBtnTag)
        {
            // A null tag throws on the first Equals call. The empty catch absorbs that exception,
            // and the method falls through to return false.
            try
            {
                if (txtBtnTag.Equals("HeadTop"))
                {
                    // For an empty slot, IsSelected gates everything: the method returns false
                    // without touching any other slot.
                    if (g_ItemList.IsSelected(EquipLocation.HEAD_TOP))
                    {
                        // The item is read before anything is cleared, so its category is still
                        // available when partner slots are emptied below.
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEAD_TOP);

                        // The stored category string is matched against each CATEGORY_ARMOR
                        // value's string form, in enum order, and the first match ends the search.
                        // If no value matches, only the top slot is cleared.
                        foreach (GlobalRagInfo.CATEGORY_ARMOR c_ArmorType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR)))
                        {
                            // The match is exact string equality against the value from
                            // StringEnum.GetStringValue. A category string that differs in case or
                            // spacing finds no match, so no partner slot is cleared.
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_ArmorType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                // A HEAD_UPPER_LOWER item on the top slot also fills the bottom slot, so both
                                // are cleared. The HeadBottom branch clears the top slot for the
                                // same category, so removing the item from either slot empties
                                // both.
                                if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_LOWER == c_ArmorType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_BOTTOM);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE == c_ArmorType)
                                {
                                    // HEAD_UPPER_MIDDLE spans top and middle. The HeadMiddle branch mirrors
                                    // this by clearing HEAD_TOP.
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_MIDDLE);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER == c_ArmorType)
                                {
                                    // HEAD_UPPER_MIDDLE_LOWER spans all three head slots. Whichever slot it is removed
                                    // from, the other two are cleared here and in the matching
                                    // branches.
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_MIDDLE);
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_BOTTOM);
                                    break;
                                }
                                // The category matched but spans only this slot. The search stops
                                // and no other slot is touched.
                                break;
                            }
                        }
                        // The top slot itself is always cleared last, after any partner slots,
                        // whether or not a category matched.
                        g_ItemList.SetInfo(null, EquipLocation.HEAD_TOP);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("HeadMiddle"))
                {
                    // The middle head branch has the same gate, read and search order as the top
                    // branch.
                    if (g_ItemList.IsSelected(EquipLocation.HEAD_MIDDLE))
                    {
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEAD_MIDDLE);

                        // HEAD_UPPER_LOWER has no case in this search, so an item with that
                        // category found in the middle slot clears only HEAD_MIDDLE.
                        foreach (GlobalRagInfo.CATEGORY_ARMOR c_ArmorType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_ArmorType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                // HEAD_MIDDLE_LOWER spans middle and bottom. The HeadBottom branch clears
                                // HEAD_MIDDLE for the same category.
                                if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_MIDDLE_LOWER == c_ArmorType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_BOTTOM);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE == c_ArmorType)
                                {
                                    // HEAD_UPPER_MIDDLE removed from the middle clears HEAD_TOP,
                                    // mirroring the top branch. Example: an item of that category
                                    // in both slots is removed through either tag, and both slots
                                    // end up null.
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_TOP);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER == c_ArmorType)
                                {
                                    // Both other head slots are cleared before the middle slot
                                    // itself.
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_TOP);
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_BOTTOM);
                                    break;
                                }
                                break;
                            }
                        }
                        // The middle slot is cleared in every case once the gate passes, so the
                        // return value is true even if no category matched.
                        g_ItemList.SetInfo(null, EquipLocation.HEAD_MIDDLE);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("HeadBottom"))
                {
                    // The bottom head branch is the mirror of the top and middle branches for
                    // categories that include the bottom slot.
                    if (g_ItemList.IsSelected(EquipLocation.HEAD_BOTTOM))
                    {
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEAD_BOTTOM);

                        // HEAD_UPPER_MIDDLE has no case in this search, so a bottom item with that
                        // category clears only HEAD_BOTTOM.
                        foreach (GlobalRagInfo.CATEGORY_ARMOR c_ArmorType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_ArmorType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_MIDDLE_LOWER == c_ArmorType)
                                {
                                    // HEAD_MIDDLE_LOWER removed from the bottom clears the middle,
                                    // matching the middle branch's clearing of the bottom.
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_MIDDLE);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_LOWER == c_ArmorType)
                                {
                                    // HEAD_UPPER_LOWER removed from the bottom clears the top,
                                    // matching the top branch's clearing of the bottom.
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_TOP);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER == c_ArmorType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_TOP);
                                    g_ItemList.SetInfo(null, EquipLocation.HEAD_MIDDLE);
                                    break;
                                }
                                // Other armor categories stop the search and leave the other head
                                // slots as they are.
                                break;
                            }
                        }
                        // The bottom slot is cleared last, after any partner slots.
                        g_ItemList.SetInfo(null, EquipLocation.HEAD_BOTTOM);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("Body"))
                {
                    // The body slot spans no other slot, so no category search is done.
                    if (g_ItemList.IsSelected(EquipLocation.BODY))
                    {
                        g_ItemList.SetInfo(null, EquipLocation.BODY);
                        // This branch alone also resets its own controls right away, loading the
                        // empty icon from the relative path "image/icon/item_empty.bmp" as a new
                        // BitmapImage instead of using emptyEquipImage.
                        imgBody.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("image/icon/item_empty.bmp", UriKind.Relative));
                        txtBody.Text = "";
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("Rhand"))
                {
                    if (g_ItemList.IsSelected(EquipLocation.RHAND))
                    {
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.RHAND);
                        // Right-hand removal searches CATEGORY_WEAPON instead of CATEGORY_ARMOR.
                        // The first value whose string form equals the item's category decides
                        // whether the left hand is cleared too.
                        foreach (GlobalRagInfo.CATEGORY_WEAPON c_WeaponType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_WEAPON)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_WeaponType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                // These twelve categories are treated as occupying both hands.
                                // Example: a BOW in RHAND clears LHAND first and then RHAND, and
                                // the method returns true.
                                if (GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_ROD == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_SPEAR == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_BLADE == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_AXE == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.REVOLVER == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.RIFLE == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.SHOTGUN == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.GATLING == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.BOW == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.INSTRUMENT == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.WHIP == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.BOOK == c_WeaponType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.LHAND);
                                    break;
                                }
                                // Any other matched weapon category clears only the right hand. An
                                // item whose category matches no weapon value is handled the same
                                // way.
                                break;
                            }
                        }
                        // The right hand is cleared in every case after the gate, whether or not
                        // the left hand was cleared as well.
                        g_ItemList.SetInfo(null, EquipLocation.RHAND);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("Lhand"))
                {
                    // The left-hand branch mirrors the right-hand branch with the same
                    // twelve-category list.
                    if (g_ItemList.IsSelected(EquipLocation.LHAND))
                    {
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.LHAND);
                        // The left-hand item's category goes through the same ordered search over
                        // CATEGORY_WEAPON. An item whose category is not a weapon value matches
                        // nothing, and only the left hand is cleared.
                        foreach (GlobalRagInfo.CATEGORY_WEAPON c_WeaponType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_WEAPON)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_WeaponType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                if (GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_ROD == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_SPEAR == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_BLADE == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.TWO_HAND_AXE == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.REVOLVER == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.RIFLE == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.SHOTGUN == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.GATLING == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.BOW == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.INSTRUMENT == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.WHIP == c_WeaponType ||
                                    GlobalRagInfo.CATEGORY_WEAPON.BOOK == c_WeaponType)
                                {
                                    // A listed two-handed category found in the left hand clears
                                    // the right hand, so removal through either hand tag empties
                                    // both.
                                    g_ItemList.SetInfo(null, EquipLocation.RHAND);
                                    break;
                                }
                                break;
                            }
                        }
                        // The left hand is always cleared last once the gate passes.
                        g_ItemList.SetInfo(null, EquipLocation.LHAND);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("Robe"))
                {
                    // The robe slot is cleared alone, with no category check and no change to the
                    // controls.
                    if (g_ItemList.IsSelected(EquipLocation.ROBE))
                    {
                        g_ItemList.SetInfo(null, EquipLocation.ROBE);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("Shoes"))
                {
                    // The shoes slot is cleared alone.
                    if (g_ItemList.IsSelected(EquipLocation.SHOES))
                    {
                        g_ItemList.SetInfo(null, EquipLocation.SHOES);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("AccR"))
                {
                    // The right accessory slot is cleared alone. The left accessory is untouched.
                    if (g_ItemList.IsSelected(EquipLocation.ACCR))
                    {
                        g_ItemList.SetInfo(null, EquipLocation.ACCR);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("AccL"))
                {
                    // The left accessory slot is cleared alone.
                    if (g_ItemList.IsSelected(EquipLocation.ACCL))
                    {
                        g_ItemList.SetInfo(null, EquipLocation.ACCL);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("HeadTopS"))
                {
                    // The costume head branches repeat the regular head logic against the costume
                    // locations.
                    if (g_ItemList.IsSelected(EquipLocation.HEADTOP_S))
                    {

                        // The costume top item is read before clearing so its category can pick
                        // the partner slots.
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEADTOP_S);

                        // Costume head slots use the CATEGORY_CLOTH categories. HEAD_UPPER_LOWER spans top and
                        // bottom, HEAD_UPPER_MIDDLE spans top and middle, HEAD_UPPER_MIDDLE_LOWER spans all three, and HEAD_MIDDLE_LOWER spans
                        // middle and bottom.
                        foreach (GlobalRagInfo.CATEGORY_CLOTH c_ClothType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_ClothType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                // HEAD_UPPER_LOWER on the costume top also clears the costume bottom.
                                // HeadBottomS clears HEADTOP_S for the same category.
                                if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_LOWER == c_ClothType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEADBOTTOM_S);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE == c_ClothType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEADMIDDLE_S);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER == c_ClothType)
                                {
                                    // HEAD_UPPER_MIDDLE_LOWER clears both of the other costume head slots.
                                    g_ItemList.SetInfo(null, EquipLocation.HEADMIDDLE_S);
                                    g_ItemList.SetInfo(null, EquipLocation.HEADBOTTOM_S);
                                    break;
                                }
                                // A matched costume category that spans only the top slot stops
                                // the search, and nothing else is cleared.
                                break;
                            }
                        }
                        // The costume top slot is cleared after any partners.
                        g_ItemList.SetInfo(null, EquipLocation.HEADTOP_S);
                        return true;
                    }

                }
                else if (txtBtnTag.Equals("HeadMiddleS"))
                {
                    // Costume middle head, mirroring the regular middle branch.
                    if (g_ItemList.IsSelected(EquipLocation.HEADMIDDLE_S))
                    {
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEADMIDDLE_S);

                        foreach (GlobalRagInfo.CATEGORY_CLOTH c_ClothType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_ClothType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                // HEAD_MIDDLE_LOWER shares the middle and bottom costume slots, and the
                                // HeadBottomS branch mirrors this. Top-slot removal has no HEAD_MIDDLE_LOWER
                                // case, so a HEAD_MIDDLE_LOWER item is only cleared together with its partner
                                // when taken from the middle or bottom slot.
                                if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_MIDDLE_LOWER == c_ClothType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEADBOTTOM_S);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE == c_ClothType)
                                {
                                    // HEAD_UPPER_MIDDLE on the costume middle clears the costume
                                    // top, mirroring the costume top branch.
                                    g_ItemList.SetInfo(null, EquipLocation.HEADTOP_S);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER == c_ClothType)
                                {
                                    // HEAD_UPPER_MIDDLE_LOWER clears both other costume head slots
                                    // before the middle slot itself.
                                    g_ItemList.SetInfo(null, EquipLocation.HEADTOP_S);
                                    g_ItemList.SetInfo(null, EquipLocation.HEADBOTTOM_S);
                                    break;
                                }
                                break;
                            }
                        }

                        // The costume middle slot is cleared whenever the gate passes.
                        g_ItemList.SetInfo(null, EquipLocation.HEADMIDDLE_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("HeadBottomS"))
                {
                    // Costume bottom head, mirroring the regular bottom branch.
                    if (g_ItemList.IsSelected(EquipLocation.HEADBOTTOM_S))
                    {
                        EquipmentOptionInfo tempEquipInfo = g_ItemList.GetInfo(EquipLocation.HEADBOTTOM_S);

                        // HEAD_UPPER_MIDDLE has no case here, so a costume bottom item with that
                        // category clears only HEADBOTTOM_S.
                        foreach (GlobalRagInfo.CATEGORY_CLOTH c_ClothType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH)))
                        {
                            if (GlobalRagInfo.StringEnum.GetStringValue(c_ClothType).Equals(tempEquipInfo.item_info.ItemCategory))
                            {
                                if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_MIDDLE_LOWER == c_ClothType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEADMIDDLE_S);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_LOWER == c_ClothType)
                                {
                                    // HEAD_UPPER_LOWER removed from the costume bottom clears the
                                    // costume top, pairing with the costume top branch.
                                    g_ItemList.SetInfo(null, EquipLocation.HEADTOP_S);
                                    break;
                                }
                                else if (GlobalRagInfo.CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER == c_ClothType)
                                {
                                    g_ItemList.SetInfo(null, EquipLocation.HEADTOP_S);
                                    g_ItemList.SetInfo(null, EquipLocation.HEADMIDDLE_S);
                                    break;
                                }
                                break;
                            }
                        }

                        // The costume bottom slot is cleared after any partners.
                        g_ItemList.SetInfo(null, EquipLocation.HEADBOTTOM_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("BodyS"))
                {
                    // The remaining costume slots clear only themselves, with no category search.
                    if (g_ItemList.IsSelected(EquipLocation.BODY_S))
                    {
                        g_ItemList.SetInfo(null, EquipLocation.BODY_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("RhandS"))
                {
                    if (g_ItemList.IsSelected(EquipLocation.RHAND_S))
                    {
                        // The costume right hand does no two-handed check, so removing it never
                        // clears LHAND_S.
                        g_ItemList.SetInfo(null, EquipLocation.RHAND_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("LhandS"))
                {
                    if (g_ItemList.IsSelected(EquipLocation.LHAND_S))
                    {
                        // The costume left hand likewise never clears RHAND_S.
                        g_ItemList.SetInfo(null, EquipLocation.LHAND_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("RobeS"))
                {
                    if (g_ItemList.IsSelected(EquipLocation.ROBE_S))
                    {
                        // Costume robe, cleared alone.
                        g_ItemList.SetInfo(null, EquipLocation.ROBE_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("ShoesS"))
                {
                    if (g_ItemList.IsSelected(EquipLocation.SHOES_S))
                    {
                        // Costume shoes, cleared alone.
                        g_ItemList.SetInfo(null, EquipLocation.SHOES_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("AccRS"))
                {
                    if (g_ItemList.IsSelected(EquipLocation.ACCR_S))
                    {
                        // Costume right accessory, cleared alone.
                        g_ItemList.SetInfo(null, EquipLocation.ACCR_S);
                        return true;
                    }
                }
                else if (txtBtnTag.Equals("AccLS"))
                {
                    if (g_ItemList.IsSelected(EquipLocation.ACCL_S))
                    {
                        // Costume left accessory, cleared alone.
                        g_ItemList.SetInfo(null, EquipLocation.ACCL_S);
                        return true;
                    }
                }
                                    
            }
            catch (Exception ex)
            {
            }

            // This return is reached for an unknown tag, for a known tag whose slot was empty, or
            // after a caught exception. In each of these cases the caller gets false, with no way
            // to tell them apart.
            return false;
        }
    }
}

#pragma warning restore 1591
