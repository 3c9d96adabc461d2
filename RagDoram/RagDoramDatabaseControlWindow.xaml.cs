/*
 * Provides a borderless, draggable dialog that hosts an add-item page and a modify-item page in
 * frames on a tab control. The caller fills the modify page through SetSelectedItemInfo and picks
 * the visible tabs with SetSelectedTab. Dragging with the left button moves the window, and Escape
 * or the close button dismisses it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for RagDoramDatabaseControlWindow.xaml
    /// </summary>
    public partial class RagDoramDatabaseControlWindow : Window
    {
        bool isDraging = false;
        Point anchorPoint;
        /// <summary>
        /// Both pages are created with the window, so SetSelectedItemInfo can fill the modify page
        /// before Window_Loaded puts them into their frames.
        /// </summary>
        public PageAddItem pageItemAdd = new PageAddItem();
        public PageModifyItem pageItemModify = new PageModifyItem();

        public RagDoramDatabaseControlWindow()
        {
            InitializeComponent();
        }
        public void InitData()
        {
            
        }

        /// <summary>
        /// Records the pointer in screen DIPs and captures the mouse, so move events keep arriving
        /// if the pointer leaves the window during a fast drag.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            isDraging = true;
            this.CaptureMouse();
            e.Handled = true;
        }
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDraging == true)
            {
                Point movePoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
                // Moves by the change since the last event, then resets the anchor so changes do
                // not add up. Example: anchor (100,100) and pointer (110,95) add 10 to Left and
                // subtract 5 from Top.
                this.Left += movePoint.X - anchorPoint.X;
                this.Top += movePoint.Y - anchorPoint.Y;
                anchorPoint = movePoint;
            }
        }
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isDraging == true)
            {
                this.ReleaseMouseCapture();
                isDraging = false;
                e.Handled = true;
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult to false closes a modal window and makes ShowDialog return
                // false.
                this.DialogResult = false;
            }
            catch (Exception exc)
            {

            }
        }
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // Closing without setting DialogResult also makes ShowDialog return false.
                    this.Close();
                }
            }
            catch (Exception exc)
            {

            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                frameAdd.Content = pageItemAdd;
                frameModify.Content = pageItemModify;
            }
            catch (Exception exc)
            {
            }
        }
        public void SetSelectedItemInfo(DBItemInfo itemInfo)
        {
            try
            {
                this.pageItemModify.SetModifyItemInfo(itemInfo);
            }
            catch(Exception exc)
            {

            }
        }

        /// <summary>
        /// Assumes the tab order add, modify, manage at indexes 0, 1 and 2. ITEM_ALL keeps the
        /// current selection, and Hidden tabs still take up header space.
        /// </summary>
        public void SetSelectedTab(ItemSettingPage pageInfo)
        {
            if(pageInfo == ItemSettingPage.ITEM_ALL)
            {
                tabitemAdd.Visibility = Visibility.Visible;
                tabitemModify.Visibility = Visibility.Visible;
                tabitemManage.Visibility = Visibility.Visible;
            }
            else if(pageInfo == ItemSettingPage.ITEM_ADD)
            {
                tabControl.SelectedIndex = 0;
                tabitemAdd.Visibility = Visibility.Visible;
                tabitemModify.Visibility = Visibility.Hidden;
                tabitemManage.Visibility = Visibility.Hidden;
            }
            else if (pageInfo == ItemSettingPage.ITEM_MODIFY)
            {
                tabControl.SelectedIndex = 1;
                tabitemAdd.Visibility = Visibility.Hidden;
                tabitemModify.Visibility = Visibility.Visible;
                tabitemManage.Visibility = Visibility.Hidden;
            }
            else if (pageInfo == ItemSettingPage.ITEM_MANAGE)
            {
                tabControl.SelectedIndex = 2;
                tabitemAdd.Visibility = Visibility.Hidden;
                tabitemModify.Visibility = Visibility.Hidden;
                tabitemManage.Visibility = Visibility.Visible;
            }
        }
    }
}
