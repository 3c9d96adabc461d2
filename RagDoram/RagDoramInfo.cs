/*
 * Maps each CLASS_INFO value handled by the switch to a relative GIF portrait path under
 * image/class/, with one file per gender. The constants in the nested ImageResourcePath class
 * supply the prefix, the tier folder names and the file stems, and GetClassImagePath joins them in
 * a fixed order: prefix, tier folder, stem, gender suffix. The folder is chosen case by case, so
 * one region of the switch can send classes to different folders. No state is kept between calls,
 * so the result depends only on the two arguments. An empty string marks a class the switch does
 * not cover.
 */
using System;

using System.Windows;

using GlobalRagInfo;

namespace RagDoram
{
    #region 라그도람 정보
    /// <summary>
    /// Outer static holder with no members of its own beyond the nested path class, so callers
    /// reach the lookup as RagDoramInfo.ImageResourcePath.GetClassImagePath.
    /// </summary>
    public static class RagDoramInfo
    {
        #region 이미지 리소스 경로
        /// <summary>
        /// Keeps the path pieces next to the one method that joins them. The stems are private, so
        /// code outside this class can get a full portrait path only through GetClassImagePath,
        /// while the prefix and folder constants stay public for callers that need them.
        /// </summary>
        public static class ImageResourcePath
        {
            /// <summary>
            /// Root of all class portraits, relative to the application. It ends in a slash because
            /// the tier folder is concatenated right after it.
            /// </summary>
            public const String ImageClassPrePath = "image/class/";

            /// <summary>
            /// Tier folder names, each ending in a slash so a file stem can be appended directly.
            /// </summary>
            public const String ImageClass0MidPath = "class_0/";
            /// <summary>
            /// Folder for ten cases: the seven first-tier classes in the 1차 region plus Ninja,
            /// Gunslinger and Super Novice.
            /// </summary>
            public const String ImageClass1MidPath = "class_1/";
            /// <summary>
            /// Folder for all fifteen cases in the second-tier region, including STAR_GLADIATOR,
            /// which takes the TaekwonMaster stem rather than the StarGladiator one.
            /// </summary>
            public const String ImageClass2MidPath = "class_2/";
            /// <summary>
            /// Used only by the thirteen cases in the T2 region; no other region points here.
            /// </summary>
            public const String ImageClassT2MidPath = "class_t2/";
            /// <summary>
            /// Used by thirteen of the twenty cases in the third-tier region; the remaining seven
            /// in that region use ImageClassExMidPath instead.
            /// </summary>
            public const String ImageClass3MidPath = "class_3/";
            /// <summary>
            /// Used only by the fourth-tier cases. They append an integer rather than a named stem,
            /// so the files in this folder are named by enum value and no stem constant exists for
            /// them.
            /// </summary>
            public const String ImageClass4MidPath = "class_4/";
            /// <summary>
            /// Used only by seven cases in the third-tier region; no other region uses this folder.
            /// </summary>
            public const String ImageClassExMidPath = "class_ex/";

            /// <summary>
            /// File stems for named portraits. They are joined directly after a tier folder, so
            /// they carry no slash and no extension; the extension comes from the gender suffix.
            /// </summary>
            private const String Runeknight = "class_rune_knight";
            /// <summary>
            /// Third-tier and extended stems. A stem alone does not pick a folder: each case in the
            /// switch pairs it with either ImageClass3MidPath or ImageClassExMidPath.
            /// </summary>
            private const String RoyalGuard = "class_royal_guard";
            private const String Warlock = "class_warlock";
            private const String Sorcerer = "class_sorcerer";
            private const String Mechanic = "class_mechanic";
            /// <summary>
            /// Taken by the GENETIC case, so the enum name and the stem name differ.
            /// </summary>
            private const String Geneticist = "class_geneticist";
            private const String ArchBishop = "class_arch_bishop";
            private const String Sura = "class_sura";
            private const String GuillotineCross = "class_guillotine_cross";
            private const String ShadowChaser = "class_shadow_chaser";
            private const String Ranger = "class_ranger";
            /// <summary>
            /// Taken by the MINSTREL case; no enum member with this name is used in the switch.
            /// </summary>
            private const String Maestro = "class_maestro";
            private const String Wanderer = "class_wanderer";
            /// <summary>
            /// Taken by STAR_EMPEROR under class_ex, not by STAR_GLADIATOR, which resolves to the
            /// TaekwonMaster stem under class_2.
            /// </summary>
            private const String StarGladiator = "class_star_gladiator";
            private const String SoulReaper = "class_soul_reaper";
            private const String Kagerou = "class_kagerou";
            private const String Oboro = "class_oboro";
            private const String Revel = "class_revel";
            private const String SuperNoviceEx = "class_super_novice_ex";
            private const String Summoner = "class_summoner";

            /// <summary>
            /// Transcendent stems, each joined only with ImageClassT2MidPath.
            /// </summary>
            private const String LordKnight = "class_lord_knight";
            private const String Paladin = "class_paladin";
            private const String HighWizard = "class_high_wizard";
            private const String Professor = "class_professor";
            private const String WhiteSmith = "class_white_smith";
            private const String Creator = "class_creator";
            private const String HighPriest = "class_high_priest";
            private const String Champion = "class_champion";
            private const String AssassinCross = "class_assassin_cross";
            private const String Stalker = "class_stalker";
            private const String Sniper = "class_sniper";
            private const String Crown = "class_crown";
            private const String Gypsy = "class_gypsy";

            /// <summary>
            /// Second-tier stems, each joined only with ImageClass2MidPath.
            /// </summary>
            private const String Knight = "class_knight";
            private const String Crusader = "class_crusader";
            private const String Wizard = "class_wizard";
            private const String Sage = "class_sage";
            private const String BlackSmith = "class_black_smith";
            private const String Alchemist = "class_alchemist";
            private const String Priest = "class_priest";
            private const String Monk = "class_monk";
            private const String Assassin = "class_assassin";
            private const String Rogue = "class_rogue";
            private const String Hunter = "class_hunter";
            private const String Bard = "class_bard";
            private const String Dancer = "class_dancer";
            /// <summary>
            /// Taken by the STAR_GLADIATOR case.
            /// </summary>
            private const String TaekwonMaster = "class_taekwon_master";
            private const String SoulLinker = "class_soul_linker";

            /// <summary>
            /// Stems joined with ImageClass1MidPath, including SuperNovice, whose path differs from
            /// the SuperNoviceEx one in both folder and stem.
            /// </summary>
            private const String SuperNovice = "class_super_novice";
            private const String Swordman = "class_swordman";
            private const String Magician = "class_magician";
            private const String Merchant = "class_merchant";
            private const String Acolyte = "class_acolyte";
            private const String Thief = "class_thief";
            private const String Archer = "class_archer";
            private const String TaekwonKid = "class_taekwon_kid";

            private const String Ninja = "class_ninja";
            private const String Gunslinger = "class_gunslinger";

            /// <summary>
            /// The only stem paired with ImageClass0MidPath.
            /// </summary>
            private const String Novice = "class_novice";

            /// <summary>
            /// Builds a relative portrait path as prefix + tier folder + file stem + gender suffix.
            /// Example: Knight with isManImage true gives "image/class/class_2/class_knight_m.gif".
            /// Any CLASS_INFO value without a case returns an empty string with no suffix, so
            /// callers must treat an empty result as "no portrait" rather than as a path.
            /// </summary>
            public static String GetClassImagePath(CLASS_INFO classInfo, Boolean isManImage)
            {
                // Each case that falls through to the suffix step assigns this, and the default
                // case returns String.Empty itself, so the empty starting value never reaches a
                // caller.
                String returnValue = "";

                // Cases are matched by value, so the order of the regions has no effect on the
                // result. Each CLASS_INFO value can appear at most once, because C# rejects
                // duplicate case labels, including two enum members that share a value.
                switch (classInfo)
                {
                    #region 4차 직업
                    // Fourth-tier classes use the enum's numeric value as the file stem instead of
                    // a named constant, so the image files in class_4 are named by number.
                    // Renumbering or reordering these CLASS_INFO members changes the path and
                    // breaks the link to the existing files.
                    case CLASS_INFO.DRAGON_KNIGHT:
                        // The stem is the integer of the enum value, e.g. a value of 4001 would
                        // give "image/class/class_4/4001" before the gender suffix is added.
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.DRAGON_KNIGHT;
                        break;
                    // Same pattern as DRAGON_KNIGHT: class_4 plus this member's integer value, so
                    // the file name follows the enum's numbering and not its name.
                    case CLASS_INFO.ABYSS_CHASER:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.ABYSS_CHASER;
                        break;
                    case CLASS_INFO.ELEMENTAL_MASTER:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.ELEMENTAL_MASTER;
                        break;
                    case CLASS_INFO.TROUBADOUR:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.TROUBADOUR;
                        break;
                    case CLASS_INFO.TROUVERE:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.TROUVERE;
                        break;
                    case CLASS_INFO.CARDINAL:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.CARDINAL;
                        break;
                    case CLASS_INFO.INQUISITOR:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.INQUISITOR;
                        break;
                    case CLASS_INFO.WINDHAWK:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.WINDHAWK;
                        break;
                    case CLASS_INFO.MEISTER:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.MEISTER;
                        break;
                    case CLASS_INFO.BIOLO:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.BIOLO;
                        break;
                    case CLASS_INFO.ARCH_MAGE:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.ARCH_MAGE;
                        break;
                    case CLASS_INFO.SHADOW_CROSS:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.SHADOW_CROSS;
                        break;
                    // Last fourth-tier case. A new fourth-tier member needs its own case here;
                    // otherwise it falls to default and gets an empty path.
                    case CLASS_INFO.IMPERIAL_GUARD:
                        returnValue = RagDoramInfo.ImageResourcePath.ImageClassPrePath + RagDoramInfo.ImageResourcePath.ImageClass4MidPath + (int)CLASS_INFO.IMPERIAL_GUARD;
                        break;
                    #endregion

                    #region 3차 직업
                    // Some classes in this third-tier group go to the class_ex folder rather than
                    // class_3, so the folder is chosen per case and not per region. Moving a case
                    // between regions does not change its folder; only the mid-path constant it
                    // uses does.
                    case CLASS_INFO.ROYAL_GUARD:
                        // Example: ROYAL_GUARD with isManImage true gives
                        // image/class/class_3/class_royal_guard_m.gif.
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.RoyalGuard;
                        break;
                    case CLASS_INFO.SORCERER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Sorcerer;
                        break;
                    case CLASS_INFO.GUILLOTINE_CROSS:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.GuillotineCross;
                        break;
                    case CLASS_INFO.SOUL_REAPER:
                        // Soul Reaper, Kagerou, Oboro, Revel, Star Gladiator, Super Novice Ex and
                        // Summoner are stored under class_ex even though they sit in the
                        // third-tier region.
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassExMidPath + ImageResourcePath.SoulReaper;
                        break;
                    case CLASS_INFO.KAGEROU:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassExMidPath + ImageResourcePath.Kagerou;
                        break;
                    case CLASS_INFO.OBORO:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassExMidPath + ImageResourcePath.Oboro;
                        break;
                    // MINSTREL reuses the Maestro stem, so the male image is
                    // image/class/class_3/class_maestro_m.gif.
                    case CLASS_INFO.MINSTREL:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Maestro;
                        break;
                    case CLASS_INFO.MECHANIC:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Mechanic;
                        break;
                    // The enum member is REBELLION but the file stem is the Revel constant, so the
                    // image name does not follow the enum name.
                    case CLASS_INFO.REBELLION:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassExMidPath + ImageResourcePath.Revel;
                        break;
                    case CLASS_INFO.RANGER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Ranger;
                        break;
                    case CLASS_INFO.RUNE_KNIGHT:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Runeknight;
                        break;
                    case CLASS_INFO.SHADOW_CHASER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.ShadowChaser;
                        break;
                    // STAR_EMPEROR with isManImage false gives
                    // image/class/class_ex/class_star_gladiator_w.gif. The StarGladiator stem
                    // belongs to this member, not to STAR_GLADIATOR.
                    case CLASS_INFO.STAR_EMPEROR:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassExMidPath + ImageResourcePath.StarGladiator;
                        break;
                    // The Ex stem and folder keep this path apart from SUPER_NOVICE, which
                    // resolves to class_1/class_super_novice.
                    case CLASS_INFO.SUPER_NOVICE_EXPANDED:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassExMidPath + ImageResourcePath.SuperNoviceEx;
                        break;
                    case CLASS_INFO.SURA:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Sura;
                        break;
                    case CLASS_INFO.WANDERER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Wanderer;
                        break;
                    case CLASS_INFO.ARCH_BISHOP:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.ArchBishop;
                        break;
                    case CLASS_INFO.WARLOCK:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Warlock;
                        break;
                    // GENETIC maps to the Geneticist stem, giving
                    // image/class/class_3/class_geneticist plus the gender suffix.
                    case CLASS_INFO.GENETIC:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass3MidPath + ImageResourcePath.Geneticist;
                        break;
                    // SUMMONER is the last of the seven class_ex cases and the last case in the
                    // third-tier region.
                    case CLASS_INFO.SUMMONER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassExMidPath + ImageResourcePath.Summoner;
                        break;
                    #endregion

                    #region T2직업
                    // Transcendent second-tier classes have their own folder, class_t2, separate
                    // from the plain second-tier class_2.
                    case CLASS_INFO.LORD_KNIGHT:
                        // Example: LORD_KNIGHT with isManImage false gives
                        // image/class/class_t2/class_lord_knight_w.gif.
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.LordKnight;
                        break;
                    case CLASS_INFO.HIGH_WIZARD:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.HighWizard;
                        break;
                    // WHITESMITH maps to a stem with an underscore inside it, class_white_smith,
                    // so the file name does not match the enum spelling.
                    case CLASS_INFO.WHITESMITH:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.WhiteSmith;
                        break;
                    case CLASS_INFO.HIGH_PRIEST:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.HighPriest;
                        break;
                    case CLASS_INFO.ASSASSIN_CROSS:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.AssassinCross;
                        break;
                    case CLASS_INFO.SNIPER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Sniper;
                        break;
                    case CLASS_INFO.PALADIN:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Paladin;
                        break;
                    case CLASS_INFO.PROFESSOR:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Professor;
                        break;
                    case CLASS_INFO.CREATOR:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Creator;
                        break;
                    case CLASS_INFO.CHAMPION:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Champion;
                        break;
                    case CLASS_INFO.STALKER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Stalker;
                        break;
                    // The enum member is CLOWN while the file stem comes from the Crown
                    // constant.
                    case CLASS_INFO.CLOWN:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Crown;
                        break;
                    case CLASS_INFO.GYPSY:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClassT2MidPath + ImageResourcePath.Gypsy;
                        break;
                    #endregion

                    #region 2차 직업
                    // Every case in this region joins ImageClass2MidPath with a second-tier stem.
                    // The male Knight path is traced in the method summary.
                    case CLASS_INFO.KNIGHT:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Knight;
                        break;
                    case CLASS_INFO.WIZARD:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Wizard;
                        break;
                    // BLACKSMITH likewise maps to the split stem class_black_smith.
                    case CLASS_INFO.BLACKSMITH:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.BlackSmith;
                        break;
                    case CLASS_INFO.PRIEST:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Priest;
                        break;
                    case CLASS_INFO.ASSASSIN:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Assassin;
                        break;
                    case CLASS_INFO.HUNTER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Hunter;
                        break;
                    case CLASS_INFO.CRUSADER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Crusader;
                        break;
                    case CLASS_INFO.SAGE:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Sage;
                        break;
                    case CLASS_INFO.ALCHEMIST:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Alchemist;
                        break;
                    case CLASS_INFO.MONK:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Monk;
                        break;
                    case CLASS_INFO.ROGUE:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Rogue;
                        break;
                    case CLASS_INFO.BARD:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Bard;
                        break;
                    // STAR_GLADIATOR resolves to image/class/class_2/class_taekwon_master plus the
                    // suffix, not to the StarGladiator stem, which STAR_EMPEROR uses.
                    case CLASS_INFO.STAR_GLADIATOR:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.TaekwonMaster;
                        break;
                    case CLASS_INFO.DANCER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.Dancer;
                        break;
                    case CLASS_INFO.SOUL_LINKER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass2MidPath + ImageResourcePath.SoulLinker;
                        break;
                    #endregion

                    #region 1차 직업
                    // Example: SWORDMAN with isManImage true gives
                    // image/class/class_1/class_swordman_m.gif.
                    case CLASS_INFO.SWORDMAN:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Swordman;
                        break;
                    case CLASS_INFO.MERCHANT:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Merchant;
                        break;
                    case CLASS_INFO.THIEF:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Thief;
                        break;
                    case CLASS_INFO.MAGICIAN:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Magician;
                        break;
                    case CLASS_INFO.ACOLYTE:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Acolyte;
                        break;
                    case CLASS_INFO.ARCHER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Archer;
                        break;
                    // TAEKWON maps to the TaekwonKid stem, class_taekwon_kid.
                    case CLASS_INFO.TAEKWON:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.TaekwonKid;
                        break;
                    // Ninja, Gunslinger and Super Novice are filed with the first-tier images in
                    // class_1.
                    case CLASS_INFO.NINJA:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Ninja;
                        break;
                    case CLASS_INFO.GUNSLINGER:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.Gunslinger;
                        break;
                    // Same class_1 folder as the first-tier classes. The path is distinct from
                    // SUPER_NOVICE_EXPANDED's path under class_ex.
                    case CLASS_INFO.SUPER_NOVICE:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass1MidPath + ImageResourcePath.SuperNovice;
                        break;
                    #endregion

                    #region 0차 직업
                    // NOVICE is the only case using class_0. With isManImage false it gives
                    // image/class/class_0/class_novice_w.gif.
                    case CLASS_INFO.NOVICE:
                        returnValue = ImageResourcePath.ImageClassPrePath + ImageResourcePath.ImageClass0MidPath + ImageResourcePath.Novice;
                        break;
                    #endregion

                    // 디폴트
                    default:
                        // Returns straight away so the gender suffix is never appended to an empty
                        // path; otherwise the result would be "_m.gif" or "_w.gif" alone.
                        return String.Empty;
                }

                // Every portrait is stored as two GIFs per class, one per gender, told apart only
                // by this suffix. A class whose files lack either variant will yield a path to a
                // file that is not there for that gender.
                if (isManImage)
                    returnValue += "_m.gif";
                else
                    returnValue += "_w.gif";

                // The path is relative, uses forward slashes and is not checked against the file
                // system. Resolving it to a real location and handling a missing file are left to
                // the caller.
                return returnValue;
            }
        }
        #endregion
    }
    #endregion
}
