/*
 * Collects JSON text typed by the user and hands it back through the public m_json field. Save
 * copies the text box into m_json and sets DialogResult to true, while the close button sets it to
 * false. Escape closes the window without touching m_json, so a true result is the only case in
 * which m_json holds the typed text. Mouse press, move and release together drag the window by
 * each move's offset.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace JalvoTro
{
    /// <summary>
    /// WindowAddBlackListJson.xaml 的交互逻辑
    /// </summary>
    public partial class WindowAddBlackListJson : Window
    {
        private bool isDraging = false;
        Point anchorPoint;

        /// <summary>
        /// The text is copied exactly as typed; nothing here checks that it parses as JSON.
        /// </summary>
        public string m_json = string.Empty;

        public WindowAddBlackListJson()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = RagDoram.RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            isDraging = true;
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
                // Moving the anchor to the new point keeps each delta relative to the previous
                // event. For example, with anchor (20,20), a move to (25,18) shifts Left by 5 and
                // Top by -2.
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

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_json = txtJson.Text;

                this.DialogResult = true;
                this.Visibility = Visibility.Hidden;
            }
            catch (Exception)
            {
            }
        }
    }
}
