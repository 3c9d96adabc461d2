/*
 * Prompts for a free-text detail next to a displayed AID and returns the text to the caller
 * through the public m_detail field. The caller sets the AID with SetAid, shows the window, and
 * reads m_detail once Save has produced DialogResult true. The close button and Escape leave the
 * field untouched. The three mouse handlers drag the window by applying each move's offset from
 * the previous point.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace JalvoTro
{
    /// <summary>
    /// WindowAddBlackListInfo.xaml 的交互逻辑
    /// </summary>
    public partial class WindowAddBlackListInfo : Window
    {
        private bool isDraging = false;
        Point anchorPoint;

        /// <summary>
        /// Stays empty until Save is clicked, because that is the only place the text box contents
        /// are copied here.
        /// </summary>
        public string m_detail = string.Empty;
        public WindowAddBlackListInfo()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = RagDoram.RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            isDraging = true;
            // Capture keeps move events coming if the cursor leaves the window mid-drag.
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

        public void SetAid(string nAid)
        {
            try
            {
                txtBlockAID.Text = nAid;
            }
            catch (Exception)
            {
            }
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_detail = txtDetail.Text;

                // Save sets DialogResult to true so the caller knows m_detail holds user input
                // rather than its initial value.
                this.DialogResult = true;
                this.Visibility = Visibility.Hidden;
            }
            catch (Exception)
            {
            }
        }
    }
}
