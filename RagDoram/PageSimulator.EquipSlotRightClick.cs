/*
 * Handles right-clicks on the simulator page's equipment slot buttons and rebuilds the page's list
 * of combined item options. Button_RightDown turns a button's Tag string into an EquipLocation and
 * opens a modal WindowItemOptionInfo for that slot, but only when g_ItemList reports the slot as
 * selected. UpdateTotalEquipOptionInfo rebinds listboxItemOption to the totals that g_ItemList
 * computes for EquipType.ALL and sorts them by option_name. Both methods read the shared
 * g_ItemList. Both discard any exception without a message, so a failure leaves the page as it was
 * or partly updated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RagDoramSimulator;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Media.Animation;
using System.Linq.Expressions;

namespace RagDoram
{
	/// <summary>
	/// PageSimulator.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageSimulator : System.Windows.Controls.Page
	{
        
        /// <summary>
        /// Right mouse button handler shared by every slot button. Each plain tag maps to its
        /// matching location, and each tag ending in S maps to the _S location of the same slot.
        /// For example, Tag "BodyS" with BODY_S selected sets eq to BODY_S, and the dialog then
        /// shows g_ItemList.GetInfo(BODY_S). A tag matching no branch, or a slot that is not
        /// selected, leaves eq at NONE and no dialog opens.
        /// </summary>
        private void Button_RightDown(object sender, MouseButtonEventArgs e)
        {
            // Any exception in the lookup or the dialog ends in the empty catch below, so the
            // click simply does nothing, including when the sender is not a Button and the cast
            // yields null.
            try
            {
                Button btn = sender as Button;
                if (btn.Tag != null)
                {
                    // NONE is the sentinel for "nothing to show" and is tested after the branch
                    // chain.
                    EquipLocation eq = EquipLocation.NONE;
                    // Tag is an object, so Equals compares by value only when the Tag holds a
                    // string, and a Tag of any other type matches no branch.
                    if (btn.Tag.Equals("HeadTop"))
                    {
                        // The location is recorded only when IsSelected returns true, so
                        // right-clicking an empty slot opens nothing.
                        if (g_ItemList.IsSelected(EquipLocation.HEAD_TOP))
                        {
                            eq = EquipLocation.HEAD_TOP;
                        }
                    }
                    else if (btn.Tag.Equals("HeadMiddle"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.HEAD_MIDDLE))
                        {
                            eq = EquipLocation.HEAD_MIDDLE;
                        }
                    }
                    else if (btn.Tag.Equals("HeadBottom"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.HEAD_BOTTOM))
                        {
                            eq = EquipLocation.HEAD_BOTTOM;
                        }
                    }
                    else if (btn.Tag.Equals("Body"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.BODY))
                        {
                            eq = EquipLocation.BODY;
                        }
                    }
                    else if (btn.Tag.Equals("Rhand"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.RHAND))
                        {
                            eq = EquipLocation.RHAND;
                        }
                    }
                    else if (btn.Tag.Equals("Lhand"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.LHAND))
                        {
                            eq = EquipLocation.LHAND;
                        }
                    }
                    else if (btn.Tag.Equals("Robe"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.ROBE))
                        {
                            eq = EquipLocation.ROBE;
                        }
                    }
                    else if (btn.Tag.Equals("Shoes"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.SHOES))
                        {
                            eq = EquipLocation.SHOES;
                        }
                    }
                    else if (btn.Tag.Equals("AccR"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.ACCR))
                        {
                            eq = EquipLocation.ACCR;
                        }
                    }
                    else if (btn.Tag.Equals("AccL"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.ACCL))
                        {
                            eq = EquipLocation.ACCL;
                        }
                    }
                    else if (btn.Tag.Equals("HeadTopS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.HEADTOP_S))
                        {
                            eq = EquipLocation.HEADTOP_S;
                        }
                    }
                    else if (btn.Tag.Equals("HeadMiddleS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.HEADMIDDLE_S))
                        {
                            eq = EquipLocation.HEADMIDDLE_S;
                        }
                    }
                    else if (btn.Tag.Equals("HeadBottomS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.HEADBOTTOM_S))
                        {
                            eq = EquipLocation.HEADBOTTOM_S;
                        }
                    }
                    else if (btn.Tag.Equals("BodyS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.BODY_S))
                        {
                            eq = EquipLocation.BODY_S;
                        }
                    }
                    else if (btn.Tag.Equals("RhandS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.RHAND_S))
                        {
                            eq = EquipLocation.RHAND_S;
                        }
                    }
                    else if (btn.Tag.Equals("LhandS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.LHAND_S))
                        {
                            eq = EquipLocation.LHAND_S;
                        }
                    }
                    else if (btn.Tag.Equals("RobeS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.ROBE_S))
                        {
                            eq = EquipLocation.ROBE_S;
                        }
                    }
                    else if (btn.Tag.Equals("ShoesS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.SHOES_S))
                        {
                            eq = EquipLocation.SHOES_S;
                        }
                    }
                    else if (btn.Tag.Equals("AccRS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.ACCR_S))
                        {
                            eq = EquipLocation.ACCR_S;
                        }
                    }
                    else if (btn.Tag.Equals("AccLS"))
                    {
                        if (g_ItemList.IsSelected(EquipLocation.ACCL_S))
                        {
                            eq = EquipLocation.ACCL_S;
                        }
                    }

                    // The dialog opens only when one branch both matched the tag and passed the
                    // IsSelected check.
                    if (eq != EquipLocation.NONE)
                    {
                        // 팝업창 보여주기
                        WindowItemOptionInfo dlg = new WindowItemOptionInfo
                        {
                            WindowStartupLocation = WindowStartupLocation.CenterScreen,
                            Owner = Application.Current.MainWindow,
                            ShowInTaskbar = false,
                        };
                        // The info must be set before ShowDialog, because ShowDialog does not
                        // return until the window closes.
                        dlg.SetInfo(g_ItemList.GetInfo(eq));
                        // The window is modal and owned by the main window, so this handler waits
                        // here until the user closes it.
                        dlg.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebinds the option list box to the current totals for every equipment type and sorts
        /// them by option_name.
        /// </summary>
        private void UpdateTotalEquipOptionInfo()
        {
            // If GetTotalOption throws after ItemsSource has been cleared, the catch leaves the
            // list box empty instead of showing stale totals.
            try
            {
                // Clearing ItemsSource first detaches the previous collection before the freshly
                // built one is bound, so the list box does not keep showing old totals.
                listboxItemOption.ItemsSource = null;
                
                // 리스트 정보를 받아온다
                ObservableCollection<ItemOption> option = g_ItemList.GetTotalOption(EquipType.ALL);


                // Make the ListBox show our ObservableCollection as its items source.
                listboxItemOption.ItemsSource = option;


                // Prepare the sorting by setting the SortDescriptions.
                listboxItemOption.Items.SortDescriptions.Add(
                  new SortDescription("option_name", ListSortDirection.Ascending));
            }
            catch (Exception)
            {
            }
        }
    }
}
