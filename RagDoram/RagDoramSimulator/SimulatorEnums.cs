using GlobalRagInfo;

namespace RagDoramSimulator
{
    /// <summary>
    /// 기본 옵션 코드, 숫자는 option_info.option_code (0 ~ 개수-1 은 기본 옵션이라 수정/삭제 불가)
    /// 문자열은 옵션 이름
    /// </summary>
    public enum OPTION
    {
        [StringValue("공격력")] ATK = 0,
        [StringValue("마법공격력")] MATK = 1,
        [StringValue("방어력")] DEF = 2,
        [StringValue("마법방어력")] MDEF = 3,
        [StringValue("모든 스탯")] ALLSTAT = 4,
        [StringValue("STR")] STR = 5,
        [StringValue("AGI")] AGI = 6,
        [StringValue("VIT")] VIT = 7,
        [StringValue("INT")] INT = 8,
        [StringValue("DEX")] DEX = 9,
        [StringValue("LUK")] LUK = 10,
        [StringValue("명중")] HIT_1 = 11,
        [StringValue("회피")] FLEE_1 = 12,
        [StringValue("완전회피")] FLEE_2 = 13,
        [StringValue("크리티컬")] CRI = 14,
        [StringValue("공격 속도")] ASPD = 15,
        [StringValue("무기 공격력")] RAMDOM_ATK = 16,
        [StringValue("무기 마법공격력")] RAMDOM_MATK = 17,
        [StringValue("강화 공격력")] REINFORCE = 18,
        [StringValue("강화 마법공격력")] MREINFORCE = 19,
        [StringValue("제련")] ARMOR_WEIGHT_UP_BY_REFINE = 20,
        [StringValue("POW")] POW = 21,
        [StringValue("STA")] STA = 22,
        [StringValue("WIS")] WIS = 23,
        [StringValue("SPL")] SPL = 24,
        [StringValue("CON")] CON = 25,
        [StringValue("CRT")] CRT = 26,
        [StringValue("P.ATK")] P_ATK = 27,
        [StringValue("S.MATK")] S_ATK = 28,
        [StringValue("H.PLUS")] HP_PLUS = 29,
        [StringValue("C.RATE")] CRIT_PLUS = 30,
        [StringValue("RES")] RES_PLUS = 31,
        [StringValue("MRES")] MRES_PLUS = 32,
        [StringValue("종족별 물리 데미지")] KIND_P = 33,
        [StringValue("크기별 물리 데미지")] SIZE_P = 34,
        [StringValue("속성별 물리 데미지")] ATTR_P = 35,
        [StringValue("보스 물리 데미지")] BOSS_P = 36,
        [StringValue("종족별 마법 데미지")] KIND_MATK_P = 37,
        [StringValue("크기별 마법 데미지")] SIZE_MATK_P = 38,
        [StringValue("속성별 마법 데미지")] ATTR_MATK_P = 39,
        [StringValue("보스 마법 데미지")] BOSS_MATK_P = 40,
        [StringValue("원거리 물리 데미지")] LONG_P = 41,
        [StringValue("근거리 물리 데미지")] SHORT_P = 42,
    }

    /// <summary>
    /// 옵션 값의 종류, 숫자는 option_type (1 수치, 2 퍼센트)
    /// </summary>
    public enum VALUE_TYPE
    {
        ADD = 1,
        PERCENT = 2,
    }

    /// <summary>
    /// 장착 위치, 문자열은 시뮬레이터 장비 슬롯 버튼의 Tag
    /// </summary>
    public enum EquipLocation
    {
        [StringValue("HeadTop")] HEAD_TOP,
        [StringValue("HeadMiddle")] HEAD_MIDDLE,
        [StringValue("HeadBottom")] HEAD_BOTTOM,
        [StringValue("Body")] BODY,
        [StringValue("Rhand")] RHAND,
        [StringValue("Lhand")] LHAND,
        [StringValue("Robe")] ROBE,
        [StringValue("Shoes")] SHOES,
        [StringValue("AccR")] ACCR,
        [StringValue("AccL")] ACCL,
        [StringValue("HeadTopS")] HEADTOP_S,
        [StringValue("HeadMiddleS")] HEADMIDDLE_S,
        [StringValue("HeadBottomS")] HEADBOTTOM_S,
        [StringValue("BodyS")] BODY_S,
        [StringValue("RhandS")] RHAND_S,
        [StringValue("LhandS")] LHAND_S,
        [StringValue("RobeS")] ROBE_S,
        [StringValue("ShoesS")] SHOES_S,
        [StringValue("AccRS")] ACCR_S,
        [StringValue("AccLS")] ACCL_S,
        // 위치 지정 없음 (전체 검색)
        ALL,
        // 해당 위치 없음
        NONE,
    }

    /// <summary>
    /// 장비 관리 창의 동작 (자유 검색, 시뮬레이터 슬롯용 선택)
    /// </summary>
    public enum EQUIP_MODE
    {
        FREE_SEARCH,
        SELECT_MODE,
    }

    /// <summary>
    /// 설정 페이지 전환 명령
    /// </summary>
    public enum SELECT_PAGE
    {
        // 장비 설정 (PageEquipmentSetting)
        ITEM_LIST,
        OPTION_SELECT,
        OPTION_MODIFY,
        // 옵션 정의 설정 (PageEquipmentOptionSetting, PageBuffOptionSetting)
        ADD_OPTION,
        MODIFY_OPTION,
        SEARCH_OPTION,
        SETTING_INIT,
        // 버프 설정 (PageBuffSetting)
        SELECT_BUFF_LIST,
        SELECT_BUFF_OPTION,
        MODIFY_BUFF_OPTION,
        // 스킬 설정 (PageSkillSetting)
        SKILL_SELECT,
        SKILL_MODIFY,
        SKILL_CALCULATOR,
    }
}
