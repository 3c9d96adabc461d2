/*
 * Dialog window for picking and configuring equipment, hosting three pages (search, equipment
 * setting, option setting) in frames. The pages are created with the window, so callers can set
 * the mode, location and title before showing it, and Loaded places them into their frames. After
 * the dialog the caller reads the chosen item from the search page through GetSelectedItem.
 * ModifyEquipOptionInfo steers the setting page, and the window is dragged by holding the left
 * button anywhere on it.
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
    /// RagDoramEquipmentSettingWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RagDoramEquipmentSettingWindow : Window
    {
        /// <summary>
        /// Keeps FREE_SEARCH when the parameterless constructor is used, and that constructor never
        /// calls SetMode on the search page.
        /// </summary>
        public EQUIP_MODE mode = EQUIP_MODE.FREE_SEARCH;
        /// <summary>
        /// Public so callers can reach the search page directly as well as through GetSelectedItem
        /// and SetEquipLocation.
        /// </summary>
        public PageEquipmentSearch pageEquipSearch = new PageEquipmentSearch();
        PageEquipmentSetting pageEquipSetting = new PageEquipmentSetting();
        PageEquipmentOptionSetting pageEquipOpSetting = new PageEquipmentOptionSetting();

        #region Window Move Event

        private bool isDraging;
        private Point anchorPoint;

        public RagDoramEquipmentSettingWindow()
        {
            InitializeComponent();
        }

        public RagDoramEquipmentSettingWindow(EQUIP_MODE _mode)
        {
            InitializeComponent();
            mode = _mode;
            pageEquipSearch.SetMode(_mode);
        }

        /// <summary>
        /// Reads the search page's field at call time, so it reflects whatever that page last
        /// stored.
        /// </summary>
        public EquipmentOptionInfo GetSelectedItem()
        {
            return pageEquipSearch.selectedItem;
        }

        public void SetEquipLocation(EquipLocation location)
        {
            pageEquipSearch.SetEquipLocation(location);
        }

        public void SetWindowTitle(string title)
        {
            this.txtTitle.Text = title;
        }

        /// <summary>
        /// If either argument is null, the option page is reset and the current tab is kept.
        /// When both are given, the setting tab is brought forward with that equipment to modify.
        /// </summary>
        public void ModifyEquipOptionInfo(EquipmentOptionInfo fullInfo, DBItemInfo itemInfo)
        {
            try
            {
                if (fullInfo == null || itemInfo == null)
                {
                    pageEquipSetting.SelectPage(SELECT_PAGE.OPTION_SELECT, itemInfo, fullInfo);
                }
                else
                {
                    this.tabitem_equip_setting.IsSelected = true;
                    pageEquipSetting.SelectPage(SELECT_PAGE.OPTION_MODIFY, itemInfo, fullInfo);
                }
            }
            catch (Exception ex)
            {
                // Unlike the buff manager window, a failure here is reported to the user with the
                // error.
                WindowErrorMessage.ShowFailure("장비 옵션 설정 화면 이동에 실패하였습니다.", ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Frames receive their pages only on Loaded, so earlier setters act on pages that
                // are not yet displayed.
                frameSearch.Content = this.pageEquipSearch;
                frameEquipSetting.Content = this.pageEquipSetting;
                frameEquipOpSetting.Content = this.pageEquipOpSetting;
            }
            catch(Exception ex)
            {

            }
            
        }
        #endregion

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult ends a window shown with ShowDialog; on a window shown with
                // Show the setter throws, and the catch skips the hide.
                base.DialogResult = false;
                base.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            { }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The anchor is in screen units, because a position relative to the window would stay
            // the same while the window moves under the cursor.
            this.anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            this.isDraging = true;
            // Capture keeps move and release events coming to the window even when a fast drag
            // leaves its edges.
            CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDraging == false)
                return;
            Point dragPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            // Example: anchor (100,100) and drag point (110,95) shift Left by +10 and Top by −5,
            // and the anchor becomes (110,95) for the next move.
            Left += (dragPoint.X - anchorPoint.X);
            Top += (dragPoint.Y - anchorPoint.Y);
            anchorPoint = dragPoint;
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ignores releases that no press on this window started, so capture is released only
            // when it was taken.
            if (this.isDraging == false)
                return;
            ReleaseMouseCapture();
            this.isDraging = false;
            e.Handled = true;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // Escape closes the window outright instead of hiding it as the close button
                    // does, so it cannot be shown again.
                    this.Close();
                }
            }
            catch (System.Exception ex) { }
        }
    }
}
