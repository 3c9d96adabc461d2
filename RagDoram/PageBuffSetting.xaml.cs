/*
 * Hosts two tabs: one shows a buff list page and the other a buff option page. Both pages are
 * created once, placed into their frames on load, and reused. SelectPage switches tabs and, for
 * the option tab, first passes the chosen buff data to the option page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Xaml;
using System.Windows.Baml2006;
using RagDoramSimulator;

namespace RagDoram
{
    /// <summary>
    /// PageBuffSetting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageBuffSetting : Page
    {
        public PageBuffSetting()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Both pages exist from construction, so SelectPage can pass data to the option page even
        /// before Page_Loaded has put it in its frame.
        /// </summary>
        private PageBuffSettingSelectInfo pageBuffSelectInfo = new PageBuffSettingSelectInfo();
        private PageBuffSettingSelectOption pageBuffSelectOption = new PageBuffSettingSelectOption();

        /// <summary>
        /// SELECT_BUFF_OPTION passes buffInfo and MODIFY_BUFF_OPTION passes dbFullInfo to the
        /// option page before the setting tab is selected. SELECT_BUFF_LIST only switches tabs, and
        /// any other value changes nothing. Failures are shown in the error window.
        /// </summary>
        public void SelectPage(SELECT_PAGE page, BuffBriefInfo buffInfo, BuffOptionInfo dbFullInfo)
        {
            try
            {
                if (page == SELECT_PAGE.SELECT_BUFF_LIST)
                {
                    tabitem_buff_select.IsSelected = true;
                }
                else if (page == SELECT_PAGE.SELECT_BUFF_OPTION)
                {
                    pageBuffSelectOption.SetSelectedItem(buffInfo);
                    tabitem_buff_setting.IsSelected = true;
                }
                else if (page == SELECT_PAGE.MODIFY_BUFF_OPTION)
                {
                    pageBuffSelectOption.SetModifyItemInfo(dbFullInfo);

                    tabitem_buff_setting.IsSelected = true;
                }
            }
            catch (Exception exc)
            {
                WindowErrorMessage.ShowFailure("버프 페이지 전환에 실패하였습니다.", exc);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same instances are reassigned on every load, so their state survives if the
                // page is loaded again.
                this.frameBuffSelect.Content = pageBuffSelectInfo;
                this.frameBuffSetting.Content = pageBuffSelectOption;
            }
            catch (Exception exc)
            {

            }
        }
    }
}
