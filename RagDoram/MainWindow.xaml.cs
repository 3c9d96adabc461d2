using System.Windows;

namespace RagDoram
{
    /// <summary>
    /// 주 창, 메뉴에서 고른 페이지를 보여준다
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void menuItemDatabase_Click(object sender, RoutedEventArgs e)
        {
            frameMain.Navigate(new PageDatabaseItemControl());
        }
    }
}
