using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// PageEquipmentSetting.xaml에 대한 상호 작용 논리
    /// </summary>

    // 장비 설정하는 페이지
    public partial class PageEquipmentSetting : Page
    {
        // PageEquipmentSettingSelectItem 아이템 선택 페이지
        private PageEquipmentSettingSelectItem pageEquipSelectItem = new PageEquipmentSettingSelectItem();
        // PageEquipmentSettingSelectOption 옵션 선택 페이지
        private PageEquipmentSettingSelectOption pageEquipSelectOption = new PageEquipmentSettingSelectOption();

        /// <summary>
        /// The two child pages already exist at this point because they are created as field
        /// initialisers, but they are only placed into the frames in Page_Loaded.
        /// </summary>
        public PageEquipmentSetting()
        {
            InitializeComponent();        
        }

        // 초기화 메서드
        public void InitData()
        {
        }

        // 외부에서 호출해서 원하는 페이지를 직접 제어
        public void SelectPage(RagDoramSimulator.SELECT_PAGE page, DBItemInfo itemInfo, RagDoramSimulator.EquipmentOptionInfo dbFullInfo)
        {
            try
            {
                // The value chooses which tab is shown. Any other value leaves the tabs as they
                // are, and any exception is reported.
                if (page == RagDoramSimulator.SELECT_PAGE.ITEM_LIST)
                {
                    // 아이템 선택 페이지
                    this.tabitem_equip_select.IsSelected = true;
                }
                else if (page == RagDoramSimulator.SELECT_PAGE.OPTION_SELECT)
                {
                    // 옵션 선택 페이지 - 신규 장비 등록하는 경우
                    pageEquipSelectOption.SetSelectedItem(itemInfo);
                    // The item is handed to the option page before the tab switch, so the tab
                    // shows that item as soon as it appears.
                    this.tabitem_equip_setting.IsSelected = true;
                }
                else if (page == RagDoramSimulator.SELECT_PAGE.OPTION_MODIFY)
                {
                    // 옵션 수정 페이지 - 장착된 장비 수정할 경우
                    pageEquipSelectOption.SetModifyItemInfo(dbFullInfo, itemInfo);
                    this.tabitem_equip_setting.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                WindowErrorMessage.ShowFailure("옵션 설정 화면 이동에 실패하였습니다.", ex);
            }
        }

        public void SelectEquipOptionPageWithData(DBItemInfo itemInfo)
        {
            try
            {
                // This sets workingItem directly rather than going through SetSelectedItem.
                pageEquipSelectOption.workingItem = itemInfo;
                this.tabitem_equip_setting.IsSelected = true;
            }
            catch (Exception)
            {
                        
            }
        }

        #region common event handler

        // 화면 로드 이벤트
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The frames get their content on load rather than in the constructor. SelectPage
                // can still reach the option page earlier, because the page object exists from
                // construction.
                this.frameEquipSelect.Content = this.pageEquipSelectItem;
                this.frameEquipSetting.Content = this.pageEquipSelectOption;
            }
            catch (Exception)
            {
                        
            }
        }

        #endregion
        
    }
}
