namespace GlobalRagInfo
{
    /// <summary>
    /// 아이템 분류, 문자열은 iteminfo.ItemCategory 값
    /// </summary>
    public enum CATEGORY_WEAPON
    {
        [StringValue("단검")] DAGGER = 1,
        [StringValue("한손검")] ONEHANDSWORD = 2,
        [StringValue("양손검")] TWOHANDSWORD = 3,
        [StringValue("한손지팡이")] STAFF = 4,
        [StringValue("양손지팡이")] TWO_HAND_ROD = 5,
    }

    public enum CATEGORY_ARMOR
    {
        [StringValue("갑옷")] ARMOR = 1,
        [StringValue("방패")] SHIELD = 2,
        [StringValue("걸칠것")] GARMENT = 3,
        [StringValue("신발")] SHOES = 4,
        [StringValue("액세서리")] ACCESSORY = 5,
    }

    public enum CATEGORY_CLOTH
    {
        [StringValue("의상 머리 상단")] HEAD_UPPER = 1,
    }

    public enum CATEGORY_SHADOW
    {
        [StringValue("쉐도우 무기")] CATEGORY_SHADOW_WEAPON = 1,
    }
}
