/*
 * A confirmation dialog: Ok sets DialogResult to true, and closing it any other way makes
 * ShowDialog return false. Holding the left button lets the user drag it.
 */
using System.Windows;
using System.Windows.Input;

namespace RagDoram
{
    /// <summary>
    /// 알림 문구를 보여주고 확인(DialogResult true) 또는 취소(false)를 받는 창
    /// </summary>
    public partial class WindowOkCancelMessage : Window
    {
        public WindowOkCancelMessage()
        {
            InitializeComponent();
        }

        public string ErrorMessage
        {
            get { return textBlockMessage.Text; }
            set { textBlockMessage.Text = value; }
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult also closes the window, which requires it to have been opened
            // with ShowDialog.
            DialogResult = true;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
