/*
 * Lists the classes with numeric codes and StringValue names, and lists the class tiers.
 * RagClassInformation derives a class's tier from its code, using ranges plus a few named
 * exceptions, so changing or adding a code can move a class to a different tier and change its
 * level and stat limits.
 */
namespace GlobalRagInfo
{
    /// <summary>
    /// 직업, 숫자는 DB 의 class_code / ClassType 이자 4차 직업 초상 파일 이름,
    /// 문자열은 직업 선택 버튼의 Tag 이자 표시 이름
    /// </summary>
    public enum CLASS_INFO
    {
        // 노비스
        [StringValue("Novice")] NOVICE = 0,

        // 1차 직업
        [StringValue("Swordman")] SWORDMAN = 1,
        /// <summary>
        /// The codes are not contiguous. For example, 13 is absent, and first-tier classes jump
        /// from 6 to 23.
        /// </summary>
        [StringValue("Magician")] MAGICIAN = 2,
        [StringValue("Archer")] ARCHER = 3,
        [StringValue("Acolyte")] ACOLYTE = 4,
        [StringValue("Merchant")] MERCHANT = 5,
        [StringValue("Thief")] THIEF = 6,
        [StringValue("SuperNovice")] SUPER_NOVICE = 23,
        [StringValue("Gunslinger")] GUNSLINGER = 24,
        [StringValue("Ninja")] NINJA = 25,
        /// <summary>
        /// TAEKWON's code 4046 lies in the range that would otherwise count as third tier, but
        /// GetClassDimention checks it by name first and returns the first tier.
        /// </summary>
        [StringValue("Taekwon")] TAEKWON = 4046,

        // 2차 직업
        [StringValue("Knight")] KNIGHT = 7,
        [StringValue("Priest")] PRIEST = 8,
        [StringValue("Wizard")] WIZARD = 9,
        [StringValue("Blacksmith")] BLACKSMITH = 10,
        [StringValue("Hunter")] HUNTER = 11,
        [StringValue("Assassin")] ASSASSIN = 12,
        [StringValue("Crusader")] CRUSADER = 14,
        [StringValue("Monk")] MONK = 15,
        [StringValue("Sage")] SAGE = 16,
        [StringValue("Rogue")] ROGUE = 17,
        [StringValue("Alchemist")] ALCHEMIST = 18,
        [StringValue("Bard")] BARD = 19,
        [StringValue("Dancer")] DANCER = 20,
        /// <summary>
        /// Codes 4047 and 4049 would fall in the third-tier range. The named checks for
        /// STAR_GLADIATOR and SOUL_LINKER make them second tier.
        /// </summary>
        [StringValue("StarGladiator")] STAR_GLADIATOR = 4047,
        [StringValue("SoulLinker")] SOUL_LINKER = 4049,

        // 전승 2차 직업
        [StringValue("LordKnight")] LORD_KNIGHT = 4008,
        [StringValue("HighPriest")] HIGH_PRIEST = 4009,
        [StringValue("HighWizard")] HIGH_WIZARD = 4010,
        [StringValue("Whitesmith")] WHITESMITH = 4011,
        [StringValue("Sniper")] SNIPER = 4012,
        [StringValue("AssassinCross")] ASSASSIN_CROSS = 4013,
        [StringValue("Paladin")] PALADIN = 4015,
        [StringValue("Champion")] CHAMPION = 4016,
        [StringValue("Professor")] PROFESSOR = 4017,
        [StringValue("Stalker")] STALKER = 4018,
        [StringValue("Creator")] CREATOR = 4019,
        [StringValue("Clown")] CLOWN = 4020,
        [StringValue("Gypsy")] GYPSY = 4021,

        // 3차 직업
        [StringValue("RuneKnight")] RUNE_KNIGHT = 4054,
        [StringValue("Warlock")] WARLOCK = 4055,
        [StringValue("Ranger")] RANGER = 4056,
        [StringValue("ArchBishop")] ARCH_BISHOP = 4057,
        [StringValue("Mechanic")] MECHANIC = 4058,
        [StringValue("GuillotineCross")] GUILLOTINE_CROSS = 4059,
        [StringValue("RoyalGuard")] ROYAL_GUARD = 4066,
        [StringValue("Sorcerer")] SORCERER = 4067,
        /// <summary>
        /// The member name MINSTREL and its string "Maestro" differ, so anything that matches
        /// classes by string must use "Maestro".
        /// </summary>
        [StringValue("Maestro")] MINSTREL = 4068,
        [StringValue("Wanderer")] WANDERER = 4069,
        [StringValue("Sura")] SURA = 4070,
        [StringValue("Geneticist")] GENETIC = 4071,
        [StringValue("ShadowChaser")] SHADOW_CHASER = 4072,

        // 확장 직업
        [StringValue("SuperNoviceEx")] SUPER_NOVICE_EXPANDED = 4190,
        [StringValue("Kagerou")] KAGEROU = 4211,
        [StringValue("Oboro")] OBORO = 4212,
        [StringValue("Revel")] REBELLION = 4215,
        [StringValue("Summoner")] SUMMONER = 4218,
        [StringValue("StarEmperor")] STAR_EMPEROR = 4239,
        [StringValue("SoulReaper")] SOUL_REAPER = 4240,

        // 4차 직업
        [StringValue("DragonKnight")] DRAGON_KNIGHT = 4252,
        [StringValue("Meister")] MEISTER = 4253,
        [StringValue("ShadowCross")] SHADOW_CROSS = 4254,
        [StringValue("ArchMage")] ARCH_MAGE = 4255,
        [StringValue("Cardinal")] CARDINAL = 4256,
        [StringValue("Windhawk")] WINDHAWK = 4257,
        [StringValue("ImperialGuard")] IMPERIAL_GUARD = 4258,
        [StringValue("Biolo")] BIOLO = 4259,
        [StringValue("AbyssChaser")] ABYSS_CHASER = 4260,
        [StringValue("ElementalMaster")] ELEMENTAL_MASTER = 4261,
        [StringValue("Inquisitor")] INQUISITOR = 4262,
        [StringValue("Troubadour")] TROUBADOUR = 4263,
        [StringValue("Trouvere")] TROUVERE = 4264,
    }

    /// <summary>
    /// 직업 차수, EACHTRANS2ND 는 확장 직업 (카게로우/오보로, 리벨리온, 성제/소울리퍼, 확장 슈퍼노비스, 서머너), 특성 스탯은 4TH 만
    /// </summary>
    public enum CLASS_DIMENTION_INFO
    {
        /// <summary>
        /// Members have implicit values 0 to 6 in declaration order, so EACHTRANS2ND (5) comes
        /// after 3RD (4) in any numeric comparison.
        /// </summary>
        CLASS_DIMENTION_0ST,
        CLASS_DIMENTION_1ST,
        CLASS_DIMENTION_2ND,
        CLASS_DIMENTION_TRANS2ND,
        CLASS_DIMENTION_3RD,
        CLASS_DIMENTION_EACHTRANS2ND,
        CLASS_DIMENTION_4TH,
    }
}
