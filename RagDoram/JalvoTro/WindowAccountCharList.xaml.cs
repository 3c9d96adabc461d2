/*
 * Shows one account's AID and a grid of its characters, and copies a character name or the AID to
 * the clipboard when a button is clicked. Callers pass the account through SetAid, which colours
 * the AID red when the account is black-listed, and pass the rows through SetCharInfo. The click
 * handlers then read the stored values. Dragging keeps state across three mouse handlers: a press
 * sets the anchor and captures the mouse, each move shifts the window by the delta, and the
 * release ends the drag.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace JalvoTro
{
    /// <summary>
    /// WindowAccountCharList.xaml 的交互逻辑
    /// </summary>
    public partial class WindowAccountCharList : Window
    {
        private bool isDraging = false;
        Point anchorPoint;

        /// <summary>
        /// SetCharInfo replaces this collection wholesale, and the grid shows whichever collection
        /// was passed, so items the caller later adds or removes appear without another call.
        /// </summary>
        private ObservableCollection<RagAccountInfo.CharacterInfo> m_charInfoList = new ObservableCollection<RagAccountInfo.CharacterInfo>();

        private RagAccountInfo.CharacterInfo m_charInfo = new RagAccountInfo.CharacterInfo();

        public WindowAccountCharList()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = RagDoram.RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            isDraging = true;
            // Capturing keeps MouseMove events arriving while the cursor runs outside the window
            // during a fast drag.
            this.CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDraging)
            {
                Point dragPoint = RagDoram.RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
                Left = Left + (dragPoint.X - anchorPoint.X);
                Top = Top + (dragPoint.Y - anchorPoint.Y);
                // Resetting the anchor makes each move apply only its own delta: with anchor
                // (100,50) and a move to (110,45), the window shifts by +10 and -5, and (110,45)
                // becomes the next anchor.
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

        public void SetAid(RagAccountInfo.CharacterInfo charInfo)
        {
            try
            {
                // If charInfo is null, the field becomes null and the next line throws. The catch
                // then leaves the text unchanged, and btnAid_Click later fails silently too.
                m_charInfo = charInfo;
                txtBlockAID.Text = m_charInfo.aid;
                if (charInfo.bIsBlackList)
                {
                    txtBlockAID.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    txtBlockAID.Foreground = System.Windows.Media.Brushes.Black;
                }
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
                // The row is read from the clicked button, whether or not that row is selected.
                RagAccountInfo.CharacterInfo charInfo = (sender as FrameworkElement).DataContext as RagAccountInfo.CharacterInfo;

                // The as cast returns null when the row's DataContext is not a CharacterInfo, so
                // such a row copies nothing.
                if (null != charInfo)
                {
                    Clipboard.SetText(charInfo.charname);
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnAid_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Clipboard.SetText(m_charInfo.aid);
            }
            catch (Exception)
            {
            }
        }
    }
}
