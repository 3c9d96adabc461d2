using System.Windows;
using System.Windows.Controls;
using RagDoramSimulator;

namespace RagDoram
{
    /// <summary>
    /// PageBuffOptionSetting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageBuffOptionSetting : Page
    {
        /// <summary>
        /// Both child pages are created once with this page and reused; frames receive them on
        /// load.
        /// </summary>
        public PageEquipmentOptionSettingSearch pageOpSearch  = new PageEquipmentOptionSettingSearch();
        public PageEquipmentOptionSettingAddModify pageOpSetting   = new PageEquipmentOptionSettingAddModify();

        public PageBuffOptionSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Routes to the add, modify or search child page and switches tab; SETTING_INIT only changes
        /// the mode and leaves the current tab.
        /// </summary>
        public void SelectPage(SELECT_PAGE page, OptionInfo option)
        {
            try
            {
                if (page == SELECT_PAGE.ADD_OPTION)
                {
                    this.pageOpSetting.SetOpMode(SELECT_PAGE.ADD_OPTION);
                    this.tabitem_option_setting.IsSelected = true;
                }
                else if (page == SELECT_PAGE.MODIFY_OPTION)
                {
                    // Option info is handed over before the mode switch, so the MODIFY_OPTION mode sees
                    // the option.
                    this.pageOpSetting.SetModifyOptionInfo(option);
                    this.pageOpSetting.SetOpMode(SELECT_PAGE.MODIFY_OPTION);
                    this.tabitem_option_setting.IsSelected = true;
                }
                else if (page == SELECT_PAGE.SEARCH_OPTION)
                {
                    // Needs a non-null option for SEARCH_OPTION; a null one throws and is reported,
                    // leaving the tab unchanged.
                    this.pageOpSearch.SearchOption(option.option_name);
                    this.tabitem_option_search.IsSelected = true;
                }
                else if (page == SELECT_PAGE.SETTING_INIT)
                {
                    this.pageOpSetting.SetOpMode(SELECT_PAGE.SETTING_INIT);
                }
            }
            catch (System.Exception ex)
            {
                WindowErrorMessage.ShowFailure("옵션 페이지 전환에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Content is assigned here rather than in the constructor, once the frames exist in the
        /// loaded tree; a repeated Loaded reassigns the same instances.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.frameEquipSelect.Content = this.pageOpSearch;
                this.frameEquipSetting.Content = this.pageOpSetting;
            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
