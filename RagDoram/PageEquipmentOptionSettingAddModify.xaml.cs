/*
 * Form for adding a new option or editing an existing one, holding just a name and a detail text.
 * SetOpMode sets the mode that decides what the form shows and what the single button does; for
 * editing, SetModifyOptionInfo must run first so the form loads that option. A successful insert
 * or update returns the form to add mode and has the parent page search for the saved name, which
 * switches to the search tab.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RagDoramSimulator;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageEquipmentOptionSettingAddModify.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageEquipmentOptionSettingAddModify : Page
    {
        /// <summary>
        /// Looked up on load or on first save and then kept; the lookup yields null when the parent
        /// page found is not a PageEquipmentOptionSetting.
        /// </summary>
        PageEquipmentOptionSetting parentWnd = null;
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        /// <summary>
        /// Each add and each modify fills a new instance, so no field carries over from
        /// the previous add or edit.
        /// </summary>
        public OptionInfo optionInfo = new OptionInfo();
        /// <summary>
        /// SETTING_INIT is handled like ADD_OPTION both in the form and in Button_Click; only
        /// MODIFY_OPTION updates instead of inserting.
        /// </summary>
        private SELECT_PAGE currMode = SELECT_PAGE.ADD_OPTION;

        public PageEquipmentOptionSettingAddModify()
        {
            InitializeComponent();
            // Starts in add mode: boxes cleared, ID panel hidden, button labelled for adding.
            this.SetOpMode(SELECT_PAGE.ADD_OPTION);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void InitData()
        {
            try
            {
                this.textBoxOptionName.Text = "";
                this.textBoxOptionDetail.Text = "";
            }
            catch (Exception ex)
            {

            }
        }

        

        /// <summary>
        /// 모드 체인지
        /// </summary>
        /// <param name="mode"></param>
        public void SetOpMode(SELECT_PAGE mode)
        {
            try
            {
                // Stored first because Button_Click later reads it to choose between insert and
                // update.
                this.currMode = mode;

                if (this.currMode == SELECT_PAGE.ADD_OPTION)
                {
                    this.InitData();
                    // The ID panel is hidden because an option being added has no code to show
                    // yet.
                    this.panelIdInfo.Visibility = Visibility.Collapsed;
                    this.txtblockButton.Text = "추가";
                }
                else if (this.currMode == SELECT_PAGE.MODIFY_OPTION)
                {
                    this.txtblockButton.Text = "수정";
                    this.panelIdInfo.Visibility = Visibility.Visible;
                    // Reads the option set by SetModifyOptionInfo; if that was not called first,
                    // this shows whatever optionInfo last held.
                    this.txtblockOptionName.Text = this.optionInfo.option_name;
                    this.txtblockOptionID.Text = this.optionInfo.option_code.ToString();

                    this.textBoxOptionName.Text = optionInfo.option_name;
                    this.textBoxOptionDetail.Text = optionInfo.option_detail;
                }
                else if (this.currMode == SELECT_PAGE.SETTING_INIT)
                {
                    this.InitData();
                    this.panelIdInfo.Visibility = Visibility.Collapsed;
                    this.txtblockButton.Text = "추가";
                }
            }
            catch (Exception ex)
            {

            }
        }

        

        /// <summary>
        /// 수정할 옵션 정보 설정
        /// </summary>
        /// <param name="option"></param>
        public void SetModifyOptionInfo(OptionInfo option)
        {
            try
            {
                // Keeps a reference to the grid's object; Button_Click replaces it with a new
                // instance before applying edits.
                this.optionInfo = option;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 추가 혹은 수정 완료 버튼 누름
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Built up front but shown only for a validation or database failure.
                WindowErrorMessage wnd = new WindowErrorMessage();
                wnd.SetImage("../image/icon/notification.png");
                wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                wnd.Owner = Application.Current.MainWindow;
                wnd.ShowInTaskbar = false;

                if (this.currMode == SELECT_PAGE.ADD_OPTION || this.currMode == SELECT_PAGE.SETTING_INIT)
                {
                    // Only the name is required; an empty detail is saved as is.
                    if (string.IsNullOrEmpty(this.textBoxOptionName.Text) == true)
                    {
                        wnd.ErrorMessage = "옵션 이름을 넣어주세요.";
                        wnd.ShowDialog();
                        return;
                    }

                    // A new option, not the grid row last modified
                    this.optionInfo = new OptionInfo();
                    this.optionInfo.option_name = this.textBoxOptionName.Text;
                    this.optionInfo.option_detail = this.textBoxOptionDetail.Text;

                    // A return of 0 is taken as nothing inserted, and the form keeps its text so
                    // the user can retry.
                    if (db.InsertItemOptionInfo(this.optionInfo) == 0)
                    {
                        wnd.ErrorMessage = "옵션 추가를 실패하였습니다.";
                        wnd.ShowDialog();
                        return;
                    }

                    // Clears the boxes, but optionInfo still holds the saved option, which is what
                    // the search below uses.
                    this.SetOpMode(SELECT_PAGE.ADD_OPTION);

                    if (this.parentWnd == null)
                    {
                        this.parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentOptionSetting;
                    }

                    // The saved option's name becomes the search keyword, so the grid shows it
                    // after the tab switch.
                    this.parentWnd.SelectPage(SELECT_PAGE.SEARCH_OPTION, this.optionInfo);
                }
                else if (this.currMode == SELECT_PAGE.MODIFY_OPTION)
                {
                    if (string.IsNullOrEmpty(this.textBoxOptionName.Text) == true)
                    {
                        wnd.ErrorMessage = "옵션 이름을 넣어주세요.";
                        wnd.ShowDialog();
                        return;
                    }

                    // The edits go into a copy with the same code, not into the OptionInfo passed
                    // in from the search grid, so a failed update leaves the grid row as stored.
                    this.optionInfo = new OptionInfo { option_code = this.optionInfo.option_code };
                    this.optionInfo.option_name = this.textBoxOptionName.Text;
                    this.optionInfo.option_detail = this.textBoxOptionDetail.Text;

                    // On failure the form stays in modify mode with the edited text.
                    if (db.UpdateItemOptionInfo(this.optionInfo) == 0)
                    {
                        wnd.ErrorMessage = "옵션 수정에 실패하였습니다.";
                        wnd.ShowDialog();
                        return;
                    }

                    // Back to add mode after a successful edit, so the next click inserts rather
                    // than updating the same code again.
                    this.SetOpMode(SELECT_PAGE.ADD_OPTION);

                    if (this.parentWnd == null)
                    {
                        this.parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentOptionSetting;
                    }

                    this.parentWnd.SelectPage(SELECT_PAGE.SEARCH_OPTION, this.optionInfo);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers here, a failure is shown to the user instead of being
                // swallowed.
                WindowErrorMessage.ShowFailure("옵션 저장에 실패하였습니다.", ex);

            }
        }

        /// <summary>
        /// 페이지 로드됨, 최초 실행
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.parentWnd == null)
                {
                    // Resolved here once the page is hosted, so Button_Click normally finds it
                    // already set.
                    this.parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentOptionSetting;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
