/*
 * Shows one guild's name and a grid of its member characters, with buttons that copy a member's
 * name or the guild name to the clipboard. Callers supply the guild through SetBaseInfo and the
 * rows through SetCharInfo, in either order, since the two methods fill separate controls.
 * Dragging state is shared across the press, move and release handlers. Escape or the close button
 * dismisses the window.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace JalvoTro
{
    /// <summary>
    /// WindowGuildCharList.xaml 的交互逻辑
    /// </summary>
    public partial class WindowGuildCharList : Window
    {
        private bool isDraging = false;
        Point anchorPoint;

        private ObservableCollection<RagAccountInfo.CharacterInfo> m_charInfoList = new ObservableCollection<RagAccountInfo.CharacterInfo>();
        /// <summary>
        /// Only SetBaseInfo writes this field, and only its guildname is read from it.
        /// </summary>
        private RagAccountInfo.CharacterInfo m_charInfo = new RagAccountInfo.CharacterInfo();

        public WindowGuildCharList()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = RagDoram.RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            isDraging = true;
            this.CaptureMouse();
            // Marking the press as handled stops it from routing any further once the drag starts.
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDraging)
            {
                Point dragPoint = RagDoram.RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
                Left = Left + (dragPoint.X - anchorPoint.X);
                Top = Top + (dragPoint.Y - anchorPoint.Y);
                anchorPoint = dragPoint;
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isDraging)
            {
                this.ReleaseMouseCapture();
                isDraging = false;
                e.Handled = true;
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Visibility = Visibility.Hidden;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public void SetBaseInfo(RagAccountInfo.CharacterInfo charInfo)
        {
            try
            {
                // A new CharacterInfo built from charInfo is stored, rather than the caller's own
                // instance.
                m_charInfo = new RagAccountInfo.CharacterInfo(charInfo);
                txtGuildName.Text = m_charInfo.guildname;
            }
            catch (Exception)
            {
            }
        }

        public void SetCharInfo(ObservableCollection<RagAccountInfo.CharacterInfo> list)
        {
            try
            {
                m_charInfoList = list;

                // The grid binds to the caller's collection itself, so later adds or removes in it
                // show up without calling this again.
                dataGridItemList.ItemsSource = m_charInfoList;
            }
            catch (Exception)
            {
            }
        }

        private void btnGrid_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the clicked button's row, whether or not that row is selected.
                RagAccountInfo.CharacterInfo charInfo = (sender as FrameworkElement).DataContext as RagAccountInfo.CharacterInfo;

                // The null check skips rows whose DataContext is not a CharacterInfo.
                if (null != charInfo)
                {
                    Clipboard.SetText(charInfo.charname);
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnGuildName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies the displayed text, so it matches whatever SetBaseInfo last put on
                // screen.
                Clipboard.SetText(txtGuildName.Text);
            }
            catch (Exception)
            {
            }
        }
    }
}
