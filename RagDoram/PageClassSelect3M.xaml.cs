/*
 * A WPF page that lets the user pick a character class by clicking one of its buttons and then
 * closes the window that hosts it. The click handler reads the clicked button's Tag and compares
 * it with the string value of each CLASS_INFO member in turn. It stores the matching member in a
 * new RagClassInformation held in the public classInfo field, then closes the window. Page_Loaded
 * caches the hosting window in parentWindow ahead of time; the click handler looks the window up
 * itself only if that cache is still null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelect3M.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect3M : Page
    {
        /// <summary>
        /// Holds the window that contains this page, so a click can close it. It is null until
        /// Page_Loaded runs, or until the first click fills it. It also stays null if
        /// Window.GetWindow finds no enclosing window.
        /// </summary>
        Window parentWindow = null;
        /// <summary>
        /// Holds the result of the most recent successful lookup in button_Click. It stays null
        /// until a click gets past the Tag comparison. Each later click replaces it with a fresh
        /// object rather than changing the old one.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// Builds the page's XAML-defined content, including the buttons whose Click events are
        /// expected to reach button_Click.
        /// </summary>
        public PageClassSelect3M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Turns the clicked button's Tag into a CLASS_INFO member, then closes the hosting window.
        /// The steps are: the Tag lookup, then creating and filling classInfo, then closing.
        /// Because of that order, classInfo already holds the new selection even if finding or
        /// closing the window fails afterwards.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in this handler is caught and reported, including a sender that is not
            // a Button or a button with no Tag. In that case the window stays open. classInfo
            // keeps whatever was set before the failure, which may be its earlier value or the
            // new, partly set one.
            try
            {
                // The cast gives null for a sender that is not a Button. The next line then
                // throws, and the catch below reports it.
                Button btn = sender as Button;
                // This starting value never survives. Every branch of the chain below, including
                // the final else, assigns type.
                GlobalRagInfo.CLASS_INFO type = GlobalRagInfo.CLASS_INFO.NOVICE;
                // The chain compares the Tag with each member's string value from
                // StringEnum.GetStringValue, one call per member, until one matches. The first
                // match wins, so if two members share a string value, the one earlier in the chain
                // is chosen. Tag.Equals is object equality, so a Tag that is a string equal to the
                // ARCHER value yields ARCHER, while a Tag of another type never matches. A Tag
                // that matches nothing falls through to SUMMONER rather than keeping NOVICE. A
                // null Tag throws here, before classInfo is touched.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.NOVICE)))
                    type = GlobalRagInfo.CLASS_INFO.NOVICE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ACOLYTE)))
                    type = GlobalRagInfo.CLASS_INFO.ACOLYTE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ARCHER)))
                    type = GlobalRagInfo.CLASS_INFO.ARCHER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GUNSLINGER)))
                    type = GlobalRagInfo.CLASS_INFO.GUNSLINGER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MAGICIAN)))
                    type = GlobalRagInfo.CLASS_INFO.MAGICIAN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MERCHANT)))
                    type = GlobalRagInfo.CLASS_INFO.MERCHANT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.NINJA)))
                    type = GlobalRagInfo.CLASS_INFO.NINJA;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SWORDMAN)))
                    type = GlobalRagInfo.CLASS_INFO.SWORDMAN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.TAEKWON)))
                    type = GlobalRagInfo.CLASS_INFO.TAEKWON;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.THIEF)))
                    type = GlobalRagInfo.CLASS_INFO.THIEF;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ALCHEMIST)))
                    type = GlobalRagInfo.CLASS_INFO.ALCHEMIST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ASSASSIN)))
                    type = GlobalRagInfo.CLASS_INFO.ASSASSIN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.BARD)))
                    type = GlobalRagInfo.CLASS_INFO.BARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.BLACKSMITH)))
                    type = GlobalRagInfo.CLASS_INFO.BLACKSMITH;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CRUSADER)))
                    type = GlobalRagInfo.CLASS_INFO.CRUSADER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.DANCER)))
                    type = GlobalRagInfo.CLASS_INFO.DANCER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HUNTER)))
                    type = GlobalRagInfo.CLASS_INFO.HUNTER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.KNIGHT)))
                    type = GlobalRagInfo.CLASS_INFO.KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MONK)))
                    type = GlobalRagInfo.CLASS_INFO.MONK;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PRIEST)))
                    type = GlobalRagInfo.CLASS_INFO.PRIEST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ROGUE)))
                    type = GlobalRagInfo.CLASS_INFO.ROGUE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SAGE)))
                    type = GlobalRagInfo.CLASS_INFO.SAGE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SOUL_LINKER)))
                    type = GlobalRagInfo.CLASS_INFO.SOUL_LINKER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE)))
                    type = GlobalRagInfo.CLASS_INFO.SUPER_NOVICE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STAR_GLADIATOR)))
                    type = GlobalRagInfo.CLASS_INFO.STAR_GLADIATOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WIZARD)))
                    type = GlobalRagInfo.CLASS_INFO.WIZARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ARCH_BISHOP)))
                    type = GlobalRagInfo.CLASS_INFO.ARCH_BISHOP;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GENETIC)))
                    type = GlobalRagInfo.CLASS_INFO.GENETIC;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GUILLOTINE_CROSS)))
                    type = GlobalRagInfo.CLASS_INFO.GUILLOTINE_CROSS;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.KAGEROU)))
                    type = GlobalRagInfo.CLASS_INFO.KAGEROU;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MINSTREL)))
                    type = GlobalRagInfo.CLASS_INFO.MINSTREL;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MECHANIC)))
                    type = GlobalRagInfo.CLASS_INFO.MECHANIC;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.OBORO)))
                    type = GlobalRagInfo.CLASS_INFO.OBORO;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RANGER)))
                    type = GlobalRagInfo.CLASS_INFO.RANGER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.REBELLION)))
                    type = GlobalRagInfo.CLASS_INFO.REBELLION;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ROYAL_GUARD)))
                    type = GlobalRagInfo.CLASS_INFO.ROYAL_GUARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RUNE_KNIGHT)))
                    type = GlobalRagInfo.CLASS_INFO.RUNE_KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SHADOW_CHASER)))
                    type = GlobalRagInfo.CLASS_INFO.SHADOW_CHASER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SORCERER)))
                    type = GlobalRagInfo.CLASS_INFO.SORCERER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SOUL_REAPER)))
                    type = GlobalRagInfo.CLASS_INFO.SOUL_REAPER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STAR_EMPEROR)))
                    type = GlobalRagInfo.CLASS_INFO.STAR_EMPEROR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUMMONER)))
                    type = GlobalRagInfo.CLASS_INFO.SUMMONER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE_EXPANDED)))
                    type = GlobalRagInfo.CLASS_INFO.SUPER_NOVICE_EXPANDED;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SURA)))
                    type = GlobalRagInfo.CLASS_INFO.SURA;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ASSASSIN_CROSS)))
                    type = GlobalRagInfo.CLASS_INFO.ASSASSIN_CROSS;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHAMPION)))
                    type = GlobalRagInfo.CLASS_INFO.CHAMPION;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CREATOR)))
                    type = GlobalRagInfo.CLASS_INFO.CREATOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLOWN)))
                    type = GlobalRagInfo.CLASS_INFO.CLOWN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GYPSY)))
                    type = GlobalRagInfo.CLASS_INFO.GYPSY;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HIGH_PRIEST)))
                    type = GlobalRagInfo.CLASS_INFO.HIGH_PRIEST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HIGH_WIZARD)))
                    type = GlobalRagInfo.CLASS_INFO.HIGH_WIZARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.LORD_KNIGHT)))
                    type = GlobalRagInfo.CLASS_INFO.LORD_KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PALADIN)))
                    type = GlobalRagInfo.CLASS_INFO.PALADIN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PROFESSOR)))
                    type = GlobalRagInfo.CLASS_INFO.PROFESSOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SNIPER)))
                    type = GlobalRagInfo.CLASS_INFO.SNIPER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STALKER)))
                    type = GlobalRagInfo.CLASS_INFO.STALKER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WHITESMITH)))
                    type = GlobalRagInfo.CLASS_INFO.WHITESMITH;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WANDERER)))
                    type = GlobalRagInfo.CLASS_INFO.WANDERER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WARLOCK)))
                    type = GlobalRagInfo.CLASS_INFO.WARLOCK;
                else
                    type = GlobalRagInfo.CLASS_INFO.SUMMONER;

                // A new instance is made on every click, so nothing set by an earlier selection
                // carries over into this one.
                classInfo = new GlobalRagInfo.RagClassInformation();
                // The object is filled only after it is assigned to classInfo. If SetClassInfo
                // throws, classInfo is left pointing at the new, partly filled object.
                classInfo.SetClassInfo(type);

                // The cached window is normally set by Page_Loaded. This fallback covers a click
                // that arrives while the cache is still null.
                if (parentWindow == null)
                {
                    // Looks up the window from the clicked button rather than from the page.
                    // Window.GetWindow returns null when the element is not inside a Window. In
                    // that case the Close call below throws, the catch reports it, and classInfo
                    // keeps the new selection even though the window stays open.
                    parentWindow = Window.GetWindow((DependencyObject)sender);
                }

                // Closing the window is the last step, and it happens only after classInfo has
                // been set.
                parentWindow.Close();
            }
            catch (Exception ex)
            {
                // Shows a fixed message together with the exception. Nothing is rethrown, so the
                // page stays usable and the user can click another button.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Fills the window cache ahead of any click. A WPF Loaded event can fire more than once,
        /// for example when the element is reattached, so each firing refreshes the cache with the
        /// current host.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast assumes the sender derives from DependencyObject. If GetWindow returns null
            // here, the cache is cleared, and the click handler repeats the lookup through the
            // button.
            parentWindow = Window.GetWindow((DependencyObject)sender);
        }
    }
}
