using System;
using System.Windows;
using System.Windows.Controls;
using RagDoramSimulator;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// 버프 관리 창 세 번째 탭: 옵션 정의 추가, 수정
    /// </summary>
    public partial class PageBuffOptionSettingAddModify : Page
    {
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        OptionInfo optionInfo = new OptionInfo();
        SELECT_PAGE currMode = SELECT_PAGE.ADD_OPTION;

        public PageBuffOptionSettingAddModify()
        {
            InitializeComponent();
            this.SetOpMode(SELECT_PAGE.ADD_OPTION);
        }

        /// <summary>
        /// MODIFY_OPTION 은 SetModifyOptionInfo 로 받은 옵션을 보여주고, 그 밖의 모드는 빈 추가 양식
        /// </summary>
        public void SetOpMode(SELECT_PAGE mode)
        {
            this.currMode = mode == SELECT_PAGE.MODIFY_OPTION ? mode : SELECT_PAGE.ADD_OPTION;
            if (this.currMode == SELECT_PAGE.ADD_OPTION)
            {
                this.optionInfo = new OptionInfo();
            }
            this.textBoxOptionName.Text = this.optionInfo.option_name;
            this.textBoxOptionDetail.Text = this.optionInfo.option_detail;
            this.txtblockButton.Text = this.currMode == SELECT_PAGE.MODIFY_OPTION ? "수정" : "추가";
        }

        public void SetModifyOptionInfo(OptionInfo option)
        {
            this.optionInfo = option;
        }

        /// <summary>
        /// 추가 혹은 수정 후 검색 탭에 그 옵션을 보여준다
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowErrorMessage wnd = new WindowErrorMessage();
                wnd.SetImage("../image/icon/notification.png");
                wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                wnd.Owner = Application.Current.MainWindow;
                wnd.ShowInTaskbar = false;

                if (string.IsNullOrEmpty(this.textBoxOptionName.Text))
                {
                    wnd.ErrorMessage = "옵션 이름을 넣어주세요.";
                    wnd.ShowDialog();
                    return;
                }

                OptionInfo option = new OptionInfo() { option_code = this.optionInfo.option_code, option_name = this.textBoxOptionName.Text, option_detail = this.textBoxOptionDetail.Text };
                if ((this.currMode == SELECT_PAGE.MODIFY_OPTION ? db.UpdateItemOptionInfo(option) : db.InsertItemOptionInfo(option)) == 0)
                {
                    wnd.ErrorMessage = "옵션 저장에 실패하였습니다.";
                    wnd.ShowDialog();
                    return;
                }

                this.SetOpMode(SELECT_PAGE.ADD_OPTION);
                (RagDoramWpfUtil.GetParent<Page>(this) as PageBuffOptionSetting).SelectPage(SELECT_PAGE.SEARCH_OPTION, option);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
