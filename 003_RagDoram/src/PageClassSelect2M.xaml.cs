using GlobalRagInfo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    public partial class PageClassSelect2M : Page
    {
        /// <summary>
        /// Window that hosts this page. It is cached on load so that a click can close it.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// Result read by the calling code once the window closes. It stays null until a click gets
        /// as far as creating it, and that includes the case where the window is closed without any
        /// button being clicked.
        /// </summary>
        public RagClassInformation classInfo = null;

        #region CONSTRUCTOR
        public PageClassSelect2M()
        {
            InitializeComponent();
        }
        #endregion

        #region ON CLICK
        /// <summary>
        /// Maps the clicked button's Tag to a class, stores it in classInfo, then closes the
        /// hosting window. Every button on the page is expected to route here, each with a Tag
        /// string matching one class's string value.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A sender that is not a Button makes this cast throw. The empty catch swallows
                // it, so classInfo and the window are left as they were.
                Button s = (Button)sender;
                // This starting value is never the result. Every path below assigns rClassInfo,
                // and a Tag that matches nothing ends in the final else, which picks
                // RAG2M_SUMMONER.
                CLASS_INFO rClassInfo = CLASS_INFO.RAG2M_NOVICE;

                // Tag is an object, so Equals matches only when the Tag is equal to the class's
                // string value. A Tag of any other type never matches and falls through to the
                // final else. A null Tag throws here and is swallowed by the catch, which leaves
                // the window open. The first matching branch wins, so two classes sharing one
                // string value would always resolve to the earlier one.
                if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_NOVICE))) { rClassInfo = CLASS_INFO.RAG2M_NOVICE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ACOLYTE))) { rClassInfo = CLASS_INFO.RAG2M_ACOLYTE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ARCHER))) { rClassInfo = CLASS_INFO.RAG2M_ARCHER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_GUNSLINGER))) { rClassInfo = CLASS_INFO.RAG2M_GUNSLINGER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_MAGICIAN))) { rClassInfo = CLASS_INFO.RAG2M_MAGICIAN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_MERCHANT))) { rClassInfo = CLASS_INFO.RAG2M_MERCHANT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_NINJA))) { rClassInfo = CLASS_INFO.RAG2M_NINJA; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SWORDSMAN))) { rClassInfo = CLASS_INFO.RAG2M_SWORDSMAN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_TAEKWON))) { rClassInfo = CLASS_INFO.RAG2M_TAEKWON; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_THIEF))) { rClassInfo = CLASS_INFO.RAG2M_THIEF; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ALCHEMIST))) { rClassInfo = CLASS_INFO.RAG2M_ALCHEMIST; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ASSASSIN))) { rClassInfo = CLASS_INFO.RAG2M_ASSASSIN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_BARD))) { rClassInfo = CLASS_INFO.RAG2M_BARD; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_BLACKSMITH))) { rClassInfo = CLASS_INFO.RAG2M_BLACKSMITH; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_CRUSADER))) { rClassInfo = CLASS_INFO.RAG2M_CRUSADER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_DANCER))) { rClassInfo = CLASS_INFO.RAG2M_DANCER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_HUNTER))) { rClassInfo = CLASS_INFO.RAG2M_HUNTER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_KNIGHT))) { rClassInfo = CLASS_INFO.RAG2M_KNIGHT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_MONK))) { rClassInfo = CLASS_INFO.RAG2M_MONK; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_PRIEST))) { rClassInfo = CLASS_INFO.RAG2M_PRIEST; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ROGUE))) { rClassInfo = CLASS_INFO.RAG2M_ROGUE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SAGE))) { rClassInfo = CLASS_INFO.RAG2M_SAGE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SOUL_LINKER))) { rClassInfo = CLASS_INFO.RAG2M_SOUL_LINKER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SUPER_NOVICE))) { rClassInfo = CLASS_INFO.RAG2M_SUPER_NOVICE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_STAR_GLADIATOR))) { rClassInfo = CLASS_INFO.RAG2M_STAR_GLADIATOR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_WIZARD))) { rClassInfo = CLASS_INFO.RAG2M_WIZARD; }

                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ARCHBISHOP))) { rClassInfo = CLASS_INFO.RAG2M_ARCHBISHOP; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_GENETIC))) { rClassInfo = CLASS_INFO.RAG2M_GENETIC; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_GUILLOTINE_CROSS))) { rClassInfo = CLASS_INFO.RAG2M_GUILLOTINE_CROSS; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_KAGEROU))) { rClassInfo = CLASS_INFO.RAG2M_KAGEROU; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_MINSTREL))) { rClassInfo = CLASS_INFO.RAG2M_MINSTREL; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_MECHANIC))) { rClassInfo = CLASS_INFO.RAG2M_MECHANIC; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_OBORO))) { rClassInfo = CLASS_INFO.RAG2M_OBORO; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_RANGER))) { rClassInfo = CLASS_INFO.RAG2M_RANGER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_REBELLION))) { rClassInfo = CLASS_INFO.RAG2M_REBELLION; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ROYAL_GUARD))) { rClassInfo = CLASS_INFO.RAG2M_ROYAL_GUARD; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_RUNE_KNIGHT))) { rClassInfo = CLASS_INFO.RAG2M_RUNE_KNIGHT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SHADOW_CHASER))) { rClassInfo = CLASS_INFO.RAG2M_SHADOW_CHASER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SORCERER))) { rClassInfo = CLASS_INFO.RAG2M_SORCERER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SOUL_REAPER))) { rClassInfo = CLASS_INFO.RAG2M_SOUL_REAPER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_STAR_EMPEROR))) { rClassInfo = CLASS_INFO.RAG2M_STAR_EMPEROR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SUMMONER))) { rClassInfo = CLASS_INFO.RAG2M_SUMMONER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SUPER_NOVICE_EXPANDED))) { rClassInfo = CLASS_INFO.RAG2M_SUPER_NOVICE_EXPANDED; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SURA))) { rClassInfo = CLASS_INFO.RAG2M_SURA; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_ASSASSIN_CROSS))) { rClassInfo = CLASS_INFO.RAG2M_ASSASSIN_CROSS; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_CHAMPION))) { rClassInfo = CLASS_INFO.RAG2M_CHAMPION; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_CREATOR))) { rClassInfo = CLASS_INFO.RAG2M_CREATOR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_CLOWN))) { rClassInfo = CLASS_INFO.RAG2M_CLOWN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_GYPSY))) { rClassInfo = CLASS_INFO.RAG2M_GYPSY; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_HIGH_PRIEST))) { rClassInfo = CLASS_INFO.RAG2M_HIGH_PRIEST; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_HIGH_WIZARD))) { rClassInfo = CLASS_INFO.RAG2M_HIGH_WIZARD; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_LORD_KNIGHT))) { rClassInfo = CLASS_INFO.RAG2M_LORD_KNIGHT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_PALADIN))) { rClassInfo = CLASS_INFO.RAG2M_PALADIN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_PROFESSOR))) { rClassInfo = CLASS_INFO.RAG2M_PROFESSOR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_SNIPER))) { rClassInfo = CLASS_INFO.RAG2M_SNIPER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_STALKER))) { rClassInfo = CLASS_INFO.RAG2M_STALKER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_WHITE_SMITH))) { rClassInfo = CLASS_INFO.RAG2M_WHITE_SMITH; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_WANDERER))) { rClassInfo = CLASS_INFO.RAG2M_WANDERER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RAG2M_WARLOCK))) { rClassInfo = CLASS_INFO.RAG2M_WARLOCK; }
                else { rClassInfo = CLASS_INFO.RAG2M_SUMMONER; }

                // classInfo is replaced with a fresh object on each successful click. It is set
                // before the window closes, so code that reads it after the window has closed sees
                // the choice.
                classInfo = new RagClassInformation();
                classInfo.SetClassInfo(rClassInfo);

                // Page_Loaded normally fills this in already. This fallback covers a click that
                // arrives while it is still null.
                if (parentWindow == null)
                {
                    parentWindow = Window.GetWindow((DependencyObject)sender);
                }

                // If no hosting window is found, this throws and the catch swallows it. By then
                // classInfo has already been set, so the choice is kept even though nothing
                // closes.
                parentWindow.Close();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region ON LOADED
        /// <summary>
        /// Caches the hosting window. GetWindow gives null when the page is not inside a Window,
        /// and that null is what the click handler checks for.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow((DependencyObject)sender);
        }
        #endregion
    }
}
