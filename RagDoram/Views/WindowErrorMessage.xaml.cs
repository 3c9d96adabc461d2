/*
 * A message dialog with an icon, title, message and an extra-information box that stays hidden
 * until SetExtraInformation fills it. ShowFailure builds and shows the whole dialog in one call
 * and blocks until it closes. Ok and Escape close it, and holding the left button anywhere lets
 * the user drag it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    /// <summary>
    /// 아이콘과 함께 알림 문구를 보여주는 창
    /// </summary>
    public partial class WindowErrorMessage : Window
    {
        public WindowErrorMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 실패를 알린다: 문구와 예외 내용. 주 창이 아직 보이기 전(시뮬레이터 페이지는 주 창 생성자 안에서
        /// 만들어진다)에는 소유 창 없이 연다
        /// </summary>
        public static void ShowFailure(string message, Exception ex)
        {
            WindowErrorMessage w = new WindowErrorMessage();
            w.SetImage(@"/image/icon/notification.png");
            w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Window main = Application.Current.MainWindow;
            // WPF refuses an Owner window that has not been shown yet, so the owner is set only
            // once the main window has loaded; otherwise the dialog keeps its own taskbar entry so
            // the user can still find it.
            if (main != null && main.IsLoaded)
            {
                w.Owner = main;
                w.ShowInTaskbar = false;
            }
            w.ErrorMessage = message;
            // ToString includes the exception type, message and stack trace, not only the message.
            w.SetExtraInformation(ex.ToString());
            w.ShowDialog();
        }

        public string ErrorMessage
        {
            get { return textBlockMessage.Text; }
            set { textBlockMessage.Text = value; }
        }

        public void SetImage(string uri)
        {
            // RelativeOrAbsolute accepts both an absolute URI and a relative resource path such as
            // the one ShowFailure passes.
            imageIcon.Source = new BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute));
        }

        public void SetTitleImage(string uri)
        {
            imageTitle.Source = new BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute));
        }

        public void SetTitleText(string text)
        {
            textBlockTitle.Text = text;
        }

        public void SetExtraInformation(string text)
        {
            textBoxExtraInformation.Text = text;
            textBoxExtraInformation.Visibility = Visibility.Visible;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, which is guaranteed by this
            // event.
            DragMove();
        }
    }
}
