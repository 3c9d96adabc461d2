namespace GlobalRagInfo
{
    /// <summary>
    /// 아이템 종류, 숫자는 아이템 가이드의 itemSeq 이자 이미지 하위 폴더 번호
    /// </summary>
    public enum ITEM_TYPE
    {
        [StringValue("전체")] ALL = -1,
        [StringValue("일반")] GENERAL = 0,
        [StringValue("무기")] WEAPON = 1,
        [StringValue("방어구")] ARMOR = 2,
        [StringValue("의상")] CLOTH = 3,
        [StringValue("쉐도우")] SHADOW = 4,
        [StringValue("카드")] CARD = 5,
        [StringValue("소비")] CONSUME = 6,
        [StringValue("기타")] ETC = 7,
    }

    /// <summary>
    /// 아이템 관리 창의 탭
    /// </summary>
    public enum ItemSettingPage
    {
        ITEM_ALL,
        ITEM_ADD,
        ITEM_MODIFY,
        ITEM_MANAGE,
    }

    /// <summary>
    /// 주 메뉴에서 선택한 페이지
    /// </summary>
    public enum PageSelectOption
    {
        MENU_DATA_COLLECT_WEAPON,
        MENU_DATA_INPUT_WEAPON,
        SearchChar,
        BlackList,
    }
}
