/*
 * Hosts the option search page and the add/modify page in two frames and moves the user between
 * them. SelectPage readies the chosen child page for the requested action, then selects its tab.
 * The child pages call SelectPage on this page when they need the other one, so the same two child
 * instances are used for the whole life of this page.
 */
using System;
using System.Windows;
using RagDoramSimulator;

namespace RagDoram
{
    /// <summary>
    /// PageEquipmentOptionSetting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageEquipmentOptionSetting
    {
        /// <summary>
        /// Created once with this page and placed into the frames on load, so the same instances,
        /// with their keyword and edit state, are reused across tab switches.
        /// </summary>
        public PageEquipmentOptionSettingSearch pageOpSearch = new PageEquipmentOptionSettingSearch();
        public PageEquipmentOptionSettingAddModify pageOpSetting = new PageEquipmentOptionSettingAddModify();

        public PageEquipmentOptionSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 페이지를 이동시킵니다.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="option"></param>
        public void SelectPage(SELECT_PAGE page, OptionInfo option)
        {
            try
            {
                if (page == SELECT_PAGE.ADD_OPTION)
                {
                    this.pageOpSetting.SetOpMode(SELECT_PAGE.ADD_OPTION);
                    this.tabitem_option_setting.IsSelected = true;
                }
                else if(page == SELECT_PAGE.MODIFY_OPTION)
                {
                    // Must come before SetOpMode, which fills the form from the stored option when
                    // it switches to modify mode.
                    this.pageOpSetting.SetModifyOptionInfo(option);
                    this.pageOpSetting.SetOpMode(SELECT_PAGE.MODIFY_OPTION);
                    this.tabitem_option_setting.IsSelected = true;
                }
                else if (page == SELECT_PAGE.SEARCH_OPTION)
                {
                    // Needs a non-null option; searching by its name makes the option just saved
                    // show up in the grid.
                    this.pageOpSearch.SearchOption(option.option_name);
                    this.tabitem_option_search.IsSelected = true;
                }
                else if (page == SELECT_PAGE.SETTING_INIT)
                {
                    // Only resets the form; the selected tab stays as it is.
                    this.pageOpSetting.SetOpMode(SELECT_PAGE.SETTING_INIT);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.frameEquipSelect.Content = this.pageOpSearch;
                this.frameEquipSetting.Content = this.pageOpSetting;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
