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

        public string ErrorMessage
        {
            get { return textBlockMessage.Text; }
            set { textBlockMessage.Text = value; }
        }

        public void SetImage(string uri)
        {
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
            DragMove();
        }
    }
}
