/*
 * Shows a BuffSetting's item buffs and skill buffs in two data grids and lets the user switch
 * single buffs on or off. Each click handler flips the clicked row's bIsActivate flag and dims or
 * restores its button. It then hands the whole setting to the parent PageSimulator through
 * RefreshBuffInfo. The parent page is found with RagDoramWpfUtil.GetParent<Page>, either in Init
 * or on the first click, and cached. Every method swallows its exceptions, so a failure leaves the
 * page unchanged and silent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RagDoramSimulator;

namespace RagDoram
{
    /// <summary>
    /// PageSelectBuff.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSelectBuff : Page
    {
        /// <summary>
        /// Stays null until a lookup succeeds; if the lookup or the PageSimulator cast throws, the
        /// exception is caught and the next click tries again.
        /// </summary>
        PageSimulator parentWnd = null;
        /// <summary>
        /// Starts as an empty BuffSetting so handlers have an object before SetBuffList runs;
        /// SetBuffList replaces it with the caller's setting.
        /// </summary>
        BuffSetting g_buff = new BuffSetting();

        public PageSelectBuff()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Can be called once the page sits in its parent; if it fails here, the click handlers
        /// repeat the same lookup.
        /// </summary>
        public void Init()
        {
            try
            {
                if (parentWnd == null)
                {
                    parentWnd = (PageSimulator)RagDoramWpfUtil.GetParent<Page>(this);
                }
            }
            catch (System.Exception ex)
            { }
        }

        public void SetBuffList(BuffSetting buff)
        {
            try
            {
                g_buff = buff;
                // Both grids bind to lists of the same setting, so a toggle in either grid changes
                // the object later passed to RefreshBuffInfo.
                dataGridItemList.ItemsSource = g_buff.buff_item_list;
                dataGridItemList2.ItemsSource = g_buff.buff_skill_list;
            }
            catch (System.Exception ex)
            { }
        }

        private void btnBuff2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = (Button)sender;

                // The row is the clicked button's own row, whether or not the grid has it selected.
                BuffOptionInfo selected = (sender as FrameworkElement).DataContext as BuffOptionInfo;
                // Example: an active row clicked becomes inactive with its button at 0.5 opacity,
                // and a second click sets it back to true and 1.0. If the DataContext is not a
                // BuffOptionInfo, selected is null, this access throws, and the catch skips the
                // refresh.
                if (selected.bIsActivate == true)
                {
                    selected.bIsActivate = false;
                    button.Opacity = 0.5;
                }
                else
                {
                    selected.bIsActivate = true;
                    button.Opacity = 1.0;
                }

                if (parentWnd == null)
                {
                    parentWnd = (PageSimulator)RagDoramWpfUtil.GetParent<Page>(this);
                }
                // The whole setting is passed, not the single row, so the parent receives every
                // flag of both lists.
                parentWnd.RefreshBuffInfo(g_buff);
            }
            catch (System.Exception ex)
            { }
        }

        private void btnBuff_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = (Button)sender;

                // The first grid shows item buffs; the clicked button's row is toggled.
                BuffOptionInfo selected = (sender as FrameworkElement).DataContext as BuffOptionInfo;
                if (selected.bIsActivate == true)
                {
                    selected.bIsActivate = false;
                    button.Opacity = 0.5;
                }
                else
                {
                    selected.bIsActivate = true;
                    button.Opacity = 1.0;
                }

                if (parentWnd == null)
                {
                    parentWnd = (PageSimulator)RagDoramWpfUtil.GetParent<Page>(this);
                }
                parentWnd.RefreshBuffInfo(g_buff);
            }
            catch (System.Exception ex)
            { }
        }

        /// <summary>
        /// Uses the same toggle-and-refresh steps as the other two handlers, for whichever buttons
        /// the markup wires to it.
        /// </summary>
        private void btnBuff2_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = (Button)sender;

                BuffOptionInfo selected = (sender as FrameworkElement).DataContext as BuffOptionInfo;
                if (selected.bIsActivate == true)
                {
                    selected.bIsActivate = false;
                    button.Opacity = 0.5;
                }
                else
                {
                    selected.bIsActivate = true;
                    button.Opacity = 1.0;
                }

                if (parentWnd == null)
                {
                    parentWnd = (PageSimulator)RagDoramWpfUtil.GetParent<Page>(this);
                }
                parentWnd.RefreshBuffInfo(g_buff);
            }
            catch (System.Exception ex)
            { }
        }
    }
}
