/*
 * Lists the item categories as four enums. Each member carries a Korean StringValue label and a
 * number, and each enum numbers its own members from 1. Because the numbers repeat across enums, a
 * number means something only together with its enum.
 */
namespace GlobalRagInfo
{
    /// <summary>
    /// 아이템 분류, 문자열은 iteminfo.ItemCategory 값, 숫자는 aspd_penalty_info.equip_type_value
    /// </summary>
    public enum CATEGORY_WEAPON
    {
        /// <summary>
        /// Numbering starts at 1, so default(CATEGORY_WEAPON), which is 0, matches no named member.
        /// </summary>
        [StringValue("단검")] DAGGER = 1,
        [StringValue("한손검")] ONEHANDSWORD = 2,
        [StringValue("양손검")] TWO_HAND_BLADE = 3,
        [StringValue("한손지팡이")] STAFF = 4,
        [StringValue("양손지팡이")] TWO_HAND_ROD = 5,
        [StringValue("한손창")] SPEAR = 6,
        [StringValue("양손창")] TWO_HAND_SPEAR = 7,
        [StringValue("한손도끼")] AXE = 8,
        [StringValue("양손도끼")] TWO_HAND_AXE = 9,
        [StringValue("둔기")] MACE = 10,
        [StringValue("양손둔기")] MACE_2H = 11,
        [StringValue("너클")] KNUCKLE = 12,
        [StringValue("양손너클")] KNUCKLE_2H = 13,
        [StringValue("카타르")] KATAR = 14,
        [StringValue("활")] BOW = 15,
        [StringValue("악기")] INSTRUMENT = 16,
        [StringValue("채찍")] WHIP = 17,
        [StringValue("책")] BOOK = 18,
        [StringValue("보우건")] BOWGUN = 19,
        [StringValue("권총")] REVOLVER = 20,
        [StringValue("라이플")] RIFLE = 21,
        [StringValue("샷건")] SHOTGUN = 22,
        [StringValue("개틀링건")] GATLING = 23,
        [StringValue("풍마수리검")] SARASA = 24,
        [StringValue("수리검")] STAR = 25,
        [StringValue("화살")] ARROW = 26,
        [StringValue("탄환")] BULLET = 27,
        [StringValue("캐논볼")] CANNONBALL = 28,
    }

    /// <summary>
    /// Armor numbers overlap weapon numbers, since ARMOR and DAGGER are both 1. Code that stores
    /// only the number must also keep which enum it belongs to, as the tests do by checking
    /// equip_type 1 before reading a weapon value.
    /// </summary>
    public enum CATEGORY_ARMOR
    {
        [StringValue("갑옷")] ARMOR = 1,
        [StringValue("방패")] SHIELD = 2,
        [StringValue("걸칠것")] GARMENT = 3,
        [StringValue("신발")] SHOES = 4,
        [StringValue("액세서리")] ACCESSORY = 5,
        /// <summary>
        /// The left and right accessory slots have their own values, separate from the plain
        /// ACCESSORY value 5.
        /// </summary>
        [StringValue("액세서리(왼쪽)")] ACCESSORY_LEFT = 6,
        [StringValue("액세서리(오른쪽)")] ACCESSORY_RIGHT = 7,
        [StringValue("머리 상단")] HEAD_UPPER = 8,
        [StringValue("머리 중단")] HEAD_MIDDLE = 9,
        [StringValue("머리 하단")] HEAD_LOWER = 10,
        /// <summary>
        /// Combined head slots have their own values rather than bit flags. HEAD_UPPER_MIDDLE is
        /// 11, not HEAD_UPPER | HEAD_MIDDLE (8 | 9 = 9), so the enum cannot be combined bitwise.
        /// </summary>
        [StringValue("머리 상단/중단")] HEAD_UPPER_MIDDLE = 11,
        [StringValue("머리 상단/하단")] HEAD_UPPER_LOWER = 12,
        [StringValue("머리 중단/하단")] HEAD_MIDDLE_LOWER = 13,
        [StringValue("머리 상단/중단/하단")] HEAD_UPPER_MIDDLE_LOWER = 14,
    }

    /// <summary>
    /// Costume slots repeat the armor head positions, but with their own numbering from 1 to 8.
    /// </summary>
    public enum CATEGORY_CLOTH
    {
        [StringValue("의상 머리 상단")] HEAD_UPPER = 1,
        [StringValue("의상 머리 중단")] HEAD_MIDDLE = 2,
        [StringValue("의상 머리 하단")] HEAD_LOWER = 3,
        [StringValue("의상 머리 상단/중단")] HEAD_UPPER_MIDDLE = 4,
        [StringValue("의상 머리 상단/하단")] HEAD_UPPER_LOWER = 5,
        [StringValue("의상 머리 중단/하단")] HEAD_MIDDLE_LOWER = 6,
        [StringValue("의상 머리 상단/중단/하단")] HEAD_UPPER_MIDDLE_LOWER = 7,
        [StringValue("의상 걸칠것")] GARMENT = 8,
    }

    public enum CATEGORY_SHADOW
    {
        [StringValue("쉐도우 무기")] CATEGORY_SHADOW_WEAPON = 1,
        [StringValue("쉐도우 갑옷")] CATEGORY_SHADOW_ARMOR = 2,
        [StringValue("쉐도우 방패")] CATEGORY_SHADOW_SHIELD = 3,
        [StringValue("쉐도우 신발")] CATEGORY_SHADOW_SHOES = 4,
        [StringValue("쉐도우 이어링")] CATEGORY_SHADOW_EARRING = 5,
        [StringValue("쉐도우 펜던트")] CATEGORY_SHADOW_PENDANT = 6,
    }
}
