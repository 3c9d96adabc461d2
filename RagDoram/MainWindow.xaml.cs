/*
 * Main window that shows one page at a time in frameMain. It opens on the simulator page, and each
 * menu click builds a fresh page instance and navigates to it, except the skill manager, which
 * opens as a modal dialog.
 */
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
            frameMain.Navigate(new PageSimulator());
        }

        private void menuItemSimulator_Click(object sender, RoutedEventArgs e)
        {
            frameMain.Navigate(new PageSimulator());
        }

        private void menuItemDatabase_Click(object sender, RoutedEventArgs e)
        {
            frameMain.Navigate(new PageDatabaseItemControl());
        }

        private void menuItemSkillManager_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the skill manager closes; Owner with CenterOwner centers it
            // on this window and keeps it above it.
            new WindowSkillManager { Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
        }

        private void menuItemWebSync_Click(object sender, RoutedEventArgs e)
        {
            // Both database sync items open the same page type and differ only in the
            // PageSelectOption value passed in.
            frameMain.Navigate(new PageSyncDatabaseInfo(GlobalRagInfo.PageSelectOption.MENU_DATA_COLLECT_WEAPON));
        }

        private void menuItemDbFileSync_Click(object sender, RoutedEventArgs e)
        {
            frameMain.Navigate(new PageSyncDatabaseInfo(GlobalRagInfo.PageSelectOption.MENU_DATA_INPUT_WEAPON));
        }

        private void menuItemSearchChar_Click(object sender, RoutedEventArgs e)
        {
            ShowSearchCharMain(GlobalRagInfo.PageSelectOption.SearchChar);
        }

        private void menuItemBlackList_Click(object sender, RoutedEventArgs e)
        {
            ShowSearchCharMain(GlobalRagInfo.PageSelectOption.BlackList);
        }

        /// <summary>
        /// 캐릭터 검색 / 블랙리스트 탭 페이지를 보여준다
        /// </summary>
        private void ShowSearchCharMain(GlobalRagInfo.PageSelectOption option)
        {
            JalvoTro.PageSearchCharMain page = new JalvoTro.PageSearchCharMain();
            frameMain.Navigate(page);
            // The tab is chosen on the new instance after it is handed to the frame, so each
            // search or blacklist click starts from a fresh page.
            page.SelectPage(option);
        }
    }
}
