using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RagDoramSimulator;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// 버프 관리 창 세 번째 탭: 옵션 정의 검색 (추가, 수정은 PageBuffOptionSettingAddModify)
    /// </summary>
    public partial class PageBuffOptionSettingSearch : Page
    {
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);

        public PageBuffOptionSettingSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 이름에 keyword 가 든 옵션 정의를 코드 순으로 보여준다
        /// </summary>
        public void SearchOption(string keyword)
        {
            try
            {
                this.textBoxSearchKeyword.Text = keyword ?? "";
                this.dataGridItemList.ItemsSource = db.SelectAllInstance<OptionInfo>("option_info")
                    .Where(x => (x.option_name ?? "").Contains(this.textBoxSearchKeyword.Text, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(x => x.option_code).ToList();
            }
            catch (Exception ex)
            {

            }
        }

        private void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            this.SearchOption(this.textBoxSearchKeyword.Text);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.SearchOption(this.textBoxSearchKeyword.Text);
            }
        }

        /// <summary>
        /// 추가, 수정 (행의 버튼은 그 행의 옵션)
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                PageBuffOptionSetting parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageBuffOptionSetting;

                if (btn.Tag.Equals("Add"))
                {
                    parentWnd.SelectPage(SELECT_PAGE.ADD_OPTION, new OptionInfo());
                }
                else if (btn.Tag.Equals("Modify"))
                {
                    OptionInfo selectedItem = btn.DataContext as OptionInfo;
                    // 기본 옵션 (0 ~ OPTION 개수-1) 은 수정할 수 없다
                    if (selectedItem.option_code < Enum.GetNames(typeof(OPTION)).Length)
                    {
                        WindowErrorMessage wnd = new WindowErrorMessage();
                        wnd.SetImage("../image/icon/notification.png");
                        wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        wnd.Owner = Application.Current.MainWindow;
                        wnd.ShowInTaskbar = false;
                        wnd.ErrorMessage = "(ID) 0 ~ " + (Enum.GetNames(typeof(OPTION)).Length - 1).ToString() + " 옵션은 수정 할 수 없습니다.";
                        wnd.ShowDialog();
                        return;
                    }

                    parentWnd.SelectPage(SELECT_PAGE.MODIFY_OPTION, selectedItem);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            this.SearchOption(this.textBoxSearchKeyword.Text);
        }
    }
}
