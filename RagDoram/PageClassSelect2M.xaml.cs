/*
 * Lets the user pick a character class by clicking one of the page's buttons, then closes the
 * window hosting the page. The click handler compares the button's Tag with the string value of
 * each CLASS_INFO member in turn and takes the first match. It then stores a new
 * RagClassInformation built from that class in the public classInfo field, where code holding the
 * page can read it. The hosting window is cached in parentWindow when the page loads, or looked up
 * on the first click if still null. Any failure during a click shows an error message and skips
 * closing the window.
 */
using GlobalRagInfo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    public partial class PageClassSelect2M : Page
    {
        /// <summary>
        /// The window that hosts this page. It is null until Page_Loaded or a click finds it. The
        /// click handler closes it once a class has been chosen.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// The chosen class. It stays null until a click gets past the Tag matching, and each such
        /// click replaces it with a new object instead of changing the old one.
        /// </summary>
        public RagClassInformation classInfo = null;

        #region CONSTRUCTOR
        /// <summary>
        /// parentWindow is not looked up here, because the page has not yet been placed in a window
        /// and Window.GetWindow would find nothing.
        /// </summary>
        public PageClassSelect2M()
        {
            // Loads the page's XAML markup. It must run before any element declared in that markup
            // is used.
            InitializeComponent();
        }
        #endregion

        #region ON CLICK
        /// <summary>
        /// Picks one class from the clicked button's Tag. For example, a Tag equal to
        /// StringEnum.GetStringValue(CLASS_INFO.ARCHER) fails the NOVICE and ACOLYTE checks,
        /// matches the third, and sets rClassInfo to ARCHER. classInfo is then built from ARCHER
        /// and the hosting window is closed.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // The try covers every step: the cast, the Tag comparisons, building classInfo and
            // closing the window. Any exception among them ends in the single failure message
            // rather than escaping the event handler.
            try
            {
                // A sender that is not a Button makes this cast throw. The catch reports
                // it, so classInfo and the window are left as they were.
                Button s = (Button)sender;
                // This starting value is never the result. Every path below assigns rClassInfo,
                // and a Tag that matches nothing ends in the final else, which picks
                // SUMMONER.
                CLASS_INFO rClassInfo = CLASS_INFO.NOVICE;

                // Tag is an object, so Equals matches only when the Tag is equal to the class's
                // string value. A Tag of any other type never matches and falls through to the
                // final else. A null Tag throws here and is reported by the catch, which leaves
                // the window open. The first matching branch wins, so two classes sharing one
                // string value would always resolve to the earlier one.
                if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NOVICE))) { rClassInfo = CLASS_INFO.NOVICE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ACOLYTE))) { rClassInfo = CLASS_INFO.ACOLYTE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCHER))) { rClassInfo = CLASS_INFO.ARCHER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUNSLINGER))) { rClassInfo = CLASS_INFO.GUNSLINGER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MAGICIAN))) { rClassInfo = CLASS_INFO.MAGICIAN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MERCHANT))) { rClassInfo = CLASS_INFO.MERCHANT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NINJA))) { rClassInfo = CLASS_INFO.NINJA; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SWORDMAN))) { rClassInfo = CLASS_INFO.SWORDMAN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.TAEKWON))) { rClassInfo = CLASS_INFO.TAEKWON; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.THIEF))) { rClassInfo = CLASS_INFO.THIEF; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ALCHEMIST))) { rClassInfo = CLASS_INFO.ALCHEMIST; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN))) { rClassInfo = CLASS_INFO.ASSASSIN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BARD))) { rClassInfo = CLASS_INFO.BARD; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BLACKSMITH))) { rClassInfo = CLASS_INFO.BLACKSMITH; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CRUSADER))) { rClassInfo = CLASS_INFO.CRUSADER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.DANCER))) { rClassInfo = CLASS_INFO.DANCER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HUNTER))) { rClassInfo = CLASS_INFO.HUNTER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KNIGHT))) { rClassInfo = CLASS_INFO.KNIGHT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MONK))) { rClassInfo = CLASS_INFO.MONK; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PRIEST))) { rClassInfo = CLASS_INFO.PRIEST; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROGUE))) { rClassInfo = CLASS_INFO.ROGUE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SAGE))) { rClassInfo = CLASS_INFO.SAGE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_LINKER))) { rClassInfo = CLASS_INFO.SOUL_LINKER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE))) { rClassInfo = CLASS_INFO.SUPER_NOVICE; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_GLADIATOR))) { rClassInfo = CLASS_INFO.STAR_GLADIATOR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WIZARD))) { rClassInfo = CLASS_INFO.WIZARD; }

                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCH_BISHOP))) { rClassInfo = CLASS_INFO.ARCH_BISHOP; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GENETIC))) { rClassInfo = CLASS_INFO.GENETIC; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUILLOTINE_CROSS))) { rClassInfo = CLASS_INFO.GUILLOTINE_CROSS; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KAGEROU))) { rClassInfo = CLASS_INFO.KAGEROU; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MINSTREL))) { rClassInfo = CLASS_INFO.MINSTREL; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MECHANIC))) { rClassInfo = CLASS_INFO.MECHANIC; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.OBORO))) { rClassInfo = CLASS_INFO.OBORO; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RANGER))) { rClassInfo = CLASS_INFO.RANGER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.REBELLION))) { rClassInfo = CLASS_INFO.REBELLION; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROYAL_GUARD))) { rClassInfo = CLASS_INFO.ROYAL_GUARD; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RUNE_KNIGHT))) { rClassInfo = CLASS_INFO.RUNE_KNIGHT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SHADOW_CHASER))) { rClassInfo = CLASS_INFO.SHADOW_CHASER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SORCERER))) { rClassInfo = CLASS_INFO.SORCERER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_REAPER))) { rClassInfo = CLASS_INFO.SOUL_REAPER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_EMPEROR))) { rClassInfo = CLASS_INFO.STAR_EMPEROR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUMMONER))) { rClassInfo = CLASS_INFO.SUMMONER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE_EXPANDED))) { rClassInfo = CLASS_INFO.SUPER_NOVICE_EXPANDED; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SURA))) { rClassInfo = CLASS_INFO.SURA; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN_CROSS))) { rClassInfo = CLASS_INFO.ASSASSIN_CROSS; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CHAMPION))) { rClassInfo = CLASS_INFO.CHAMPION; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CREATOR))) { rClassInfo = CLASS_INFO.CREATOR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CLOWN))) { rClassInfo = CLASS_INFO.CLOWN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GYPSY))) { rClassInfo = CLASS_INFO.GYPSY; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_PRIEST))) { rClassInfo = CLASS_INFO.HIGH_PRIEST; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_WIZARD))) { rClassInfo = CLASS_INFO.HIGH_WIZARD; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.LORD_KNIGHT))) { rClassInfo = CLASS_INFO.LORD_KNIGHT; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PALADIN))) { rClassInfo = CLASS_INFO.PALADIN; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PROFESSOR))) { rClassInfo = CLASS_INFO.PROFESSOR; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SNIPER))) { rClassInfo = CLASS_INFO.SNIPER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STALKER))) { rClassInfo = CLASS_INFO.STALKER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WHITESMITH))) { rClassInfo = CLASS_INFO.WHITESMITH; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WANDERER))) { rClassInfo = CLASS_INFO.WANDERER; }
                else if (s.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WARLOCK))) { rClassInfo = CLASS_INFO.WARLOCK; }
                else { rClassInfo = CLASS_INFO.SUMMONER; }

                // The new object is assigned before SetClassInfo runs. If SetClassInfo throws,
                // classInfo still points to this object even though it may be only partly set.
                classInfo = new RagClassInformation();
                // Runs only once the if/else chain has settled on exactly one class.
                classInfo.SetClassInfo(rClassInfo);

                // This fallback covers a click that comes before Loaded, or a Loaded lookup that
                // returned null. In either case the window is looked up now, starting from the
                // clicked button.
                if (parentWindow == null)
                {
                    // GetWindow walks up from the button to the Window that contains it, and
                    // returns null if there is none. This cast cannot fail here, because the
                    // earlier cast to Button has already passed.
                    parentWindow = Window.GetWindow((DependencyObject)sender);
                }

                // If no hosting window is found, this throws and the catch reports it. By then
                // classInfo has already been set, so the choice is kept even though nothing
                // closes.
                parentWindow.Close();
            }
            catch (Exception ex)
            {
                // The message means "Failed to select the class." It is shown together with the
                // exception. Nothing in this path closes the window, so the user can click another
                // button and try again.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }
        #endregion

        #region ON LOADED
        /// <summary>
        /// Caches the hosting window so that a later click need not look it up. WPF can raise
        /// Loaded more than once, for example when the page is hosted again, and each time it
        /// overwrites the cached window.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Here sender is the page itself. If the page is not yet inside a Window, parentWindow
            // becomes null and the click handler looks it up again.
            parentWindow = Window.GetWindow((DependencyObject)sender);
        }
        #endregion
    }
}
