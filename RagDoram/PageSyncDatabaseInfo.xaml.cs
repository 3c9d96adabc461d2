using GlobalRagInfo;
using System;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// PageSyncDatabaseInfo.xaml에 대한 상호 작용 논리
    /// 데이터베이스 동기화 페이지
    /// </summary>
    public partial class PageSyncDatabaseInfo : Page
    {
        public PageSyncDatabaseInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 생성자 오버로딩. 전달된 페이지 옵션에 맞는 탭을 선택한다
        /// </summary>
        /// <param name="page">페이지를 특정하기 위한 enum</param>
        public PageSyncDatabaseInfo(PageSelectOption page)
        {
            InitializeComponent();
            try
            {
                if (PageSelectOption.MENU_DATA_COLLECT_WEAPON == page)
                {
                    this.tabitemWebSync.IsSelected = true;
                }
                else if (PageSelectOption.MENU_DATA_INPUT_WEAPON == page)
                {
                    this.tabitemDbFileSync.IsSelected = true;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 페이지를 선택하기 위한 메서드
        /// </summary>
        /// <param name="page"></param>
        public void SelectPage(PageSelectOption page)
        {
            try
            {
                if (PageSelectOption.MENU_DATA_COLLECT_WEAPON == page)
                {
                    this.tabitemWebSync.IsSelected = true;
                }
                else if (PageSelectOption.MENU_DATA_INPUT_WEAPON == page)
                {
                    this.tabitemDbFileSync.IsSelected = true;
                }
            }
            catch (Exception) { }
        }
    }
}
