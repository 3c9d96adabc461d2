/*
 * Dialog window for finding and configuring buffs. It hosts a buff search page, a buff setting
 * page and an equipment option setting page in three frames, which are filled on Loaded. The
 * caller reads the chosen buff from the search page through GetSelectedItem, and
 * ModifyBuffOptionInfo points the setting page at a buff to edit. Dragging follows the same press,
 * move and release steps as the equipment window. Close and Escape end the window in different
 * ways.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RagDoramSimulator;
using RagDoramSelectClassWindow;

namespace RagDoram
{
    /// <summary>
    /// WindowBuffManager.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WindowBuffManager : Window
    {
        /// <summary>
        /// Stored by the mode constructor only and not forwarded to any page, unlike the equipment
        /// window.
        /// </summary>
        public EQUIP_MODE mode = EQUIP_MODE.FREE_SEARCH;
        public PageBuffSearch pageBuffSearch = new PageBuffSearch();
        PageBuffSetting pageBuffSetting = new PageBuffSetting();
        /// <summary>
        /// The third frame reuses the equipment option page type.
        /// </summary>
        PageEquipmentOptionSetting pageBuffOpSetting = new PageEquipmentOptionSetting();

        #region Window Move Event

        private bool isDraging;
        private Point anchorPoint;
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hides instead of closing; if the window was not opened with ShowDialog, this
                // setter throws and the catch skips the hide.
                base.DialogResult = false;
                base.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            { }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Anchor in screen units so the offset stays correct while the window itself moves.
            this.anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            this.isDraging = true;
            CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDraging == false)
                return;
            Point dragPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            // Example: anchor (50,40) and drag point (47,52) move the window 3 left and 12 down,
            // and the anchor becomes (47,52).
            Left += (dragPoint.X - anchorPoint.X);
            Top += (dragPoint.Y - anchorPoint.Y);
            anchorPoint = dragPoint;
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isDraging == false)
                return;
            ReleaseMouseCapture();
            this.isDraging = false;
            e.Handled = true;
        }
        #endregion

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if(e.Key == Key.Escape)
                {
                    // Closing disposes the window for good, unlike the close button, which only
                    // hides it.
                    this.Close();
                }
            }
            catch (System.Exception ex) { }
        }

        public WindowBuffManager()
        {
            InitializeComponent();
        }

        public WindowBuffManager(EQUIP_MODE _mode)
        {
            InitializeComponent();
            mode = _mode;
        }

        /// <summary>
        /// Returns the search page's field as it is when called.
        /// </summary>
        public BuffOptionInfo GetSelectedItem()
        {
            return pageBuffSearch.selectedItem;
        }

        public void SetWindowTitle(string title)
        {
            this.txtTitle.Text = title;
        }

        /// <summary>
        /// A missing value on either side resets the option page without switching tabs.
        /// Only a full pair switches to the setting tab and opens that buff to modify.
        /// </summary>
        public void ModifyBuffOptionInfo(BuffOptionInfo fullInfo, BuffBriefInfo buffInfo)
        {
            // Failures here are swallowed without any message, leaving the tab and page unchanged.
            try
            {
                if (fullInfo == null || buffInfo == null)
                {
                    // Null arguments are passed through as given, so the setting page must accept
                    // nulls on this path.
                    pageBuffSetting.SelectPage(SELECT_PAGE.SELECT_BUFF_OPTION, buffInfo, fullInfo);
                }
                else
                {
                    // The tab named for equipment setting is the one that shows pageBuffSetting,
                    // since Loaded puts that page in frameEquipSetting.
                    this.tabitem_equip_setting.IsSelected = true;
                    pageBuffSetting.SelectPage(SELECT_PAGE.MODIFY_BUFF_OPTION, buffInfo, fullInfo);
                }
            }
            catch (Exception ex)
            {}
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Pages exist from construction but are shown only once Loaded fills the frames.
                frameSearch.Content = this.pageBuffSearch;
                frameEquipSetting.Content = this.pageBuffSetting;
                frameEquipOpSetting.Content = this.pageBuffOpSetting;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
