/*
 * Lets the user choose a character class by clicking one of several buttons, each identified by a
 * string in its Tag. The shared click handler turns that Tag into a CLASS_INFO value and builds a
 * new RagClassInformation from it. It stores the result in the public classInfo field and then
 * closes the window that hosts the page. Page_Loaded records the hosting window in parentWindow
 * ahead of time, and the click handler looks the window up itself if that has not happened.
 * Failures during the mapping or the close are shown to the user through WindowErrorMessage and
 * are not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;


namespace RagDoram
{
    /// <summary>
    /// Class selection page
    /// </summary>
    public partial class PageClassSelect3W : Page
    {

        /// <summary>
        /// Window that hosts this page. It is null until Page_Loaded runs or a click has to look it
        /// up, and Close is called on it once a class has been chosen.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// Holds the chosen class. It stays null until a click reaches the assignment in
        /// button_Click, and each later click replaces it with a fresh instance instead of changing
        /// the old one. It is public, so code holding a reference to this page can read the choice
        /// after the window closes.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// Constructor 
        /// </summary>
        public PageClassSelect3W()
        {
            // Loads the page's XAML, which creates the buttons and attaches their handlers. No
            // element exists before this call.
            InitializeComponent();
        }

        /// <summary>
        /// Handles a click on any class button. The Tag is tested against one enum string after
        /// another, and the first match decides the class. If two enum members returned the same
        /// string, the earlier branch would always win. GetStringValue is called again for every
        /// comparison until a match is found.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in the lookup or the close is reported. In that case the window stays
            // open, and classInfo keeps whatever it held before the click.
            try
            {
                // The cast assumes this handler is only wired to Button elements. Any other sender
                // throws here and ends up in the catch.
                Button clickBtn = (Button)sender;
                // Every branch below, including the final else, overwrites this value. NOVICE only
                // satisfies the compiler's definite-assignment rule and is never the result by
                // default.
                CLASS_INFO tmpClassCode = CLASS_INFO.NOVICE;
                // The Tag is compared with object.Equals, so it only matches when it is a string
                // equal to the enum's string value. A Tag of another type never matches. A null
                // Tag throws here and the error is reported by the catch.
                if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NOVICE)))
                {
                    // Worked case: a button whose Tag equals the string that StringEnum returns
                    // for NOVICE matches the first test, and the chain stops here.
                    tmpClassCode = CLASS_INFO.NOVICE;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ACOLYTE)))
                {
                    tmpClassCode = CLASS_INFO.ACOLYTE;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCHER)))
                {
                    tmpClassCode = CLASS_INFO.ARCHER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUNSLINGER)))
                {
                    tmpClassCode = CLASS_INFO.GUNSLINGER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MAGICIAN)))
                {
                    tmpClassCode = CLASS_INFO.MAGICIAN;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MERCHANT)))
                {
                    tmpClassCode = CLASS_INFO.MERCHANT;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NINJA)))
                {
                    tmpClassCode = CLASS_INFO.NINJA;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SWORDMAN)))
                {
                    tmpClassCode = CLASS_INFO.SWORDMAN;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.TAEKWON)))
                {
                    tmpClassCode = CLASS_INFO.TAEKWON;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.THIEF)))
                {
                    tmpClassCode = CLASS_INFO.THIEF;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ALCHEMIST)))
                {
                    tmpClassCode = CLASS_INFO.ALCHEMIST;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN)))
                {
                    tmpClassCode = CLASS_INFO.ASSASSIN;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BARD)))
                {
                    tmpClassCode = CLASS_INFO.BARD;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BLACKSMITH)))
                {
                    tmpClassCode = CLASS_INFO.BLACKSMITH;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CRUSADER)))
                {
                    tmpClassCode = CLASS_INFO.CRUSADER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.DANCER)))
                {
                    tmpClassCode = CLASS_INFO.DANCER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HUNTER)))
                {
                    tmpClassCode = CLASS_INFO.HUNTER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KNIGHT)))
                {
                    tmpClassCode = CLASS_INFO.KNIGHT;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MONK)))
                {
                    tmpClassCode = CLASS_INFO.MONK;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PRIEST)))
                {
                    tmpClassCode = CLASS_INFO.PRIEST;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROGUE)))
                {
                    tmpClassCode = CLASS_INFO.ROGUE;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SAGE)))
                {
                    tmpClassCode = CLASS_INFO.SAGE;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_LINKER)))
                {
                    tmpClassCode = CLASS_INFO.SOUL_LINKER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE)))
                {
                    tmpClassCode = CLASS_INFO.SUPER_NOVICE;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_GLADIATOR)))
                {
                    tmpClassCode = CLASS_INFO.STAR_GLADIATOR;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WIZARD)))
                {
                    tmpClassCode = CLASS_INFO.WIZARD;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCH_BISHOP)))
                {
                    // The chain follows no alphabetical order. A new class can be added as another
                    // else-if anywhere before the final else, as long as its string differs from
                    // every string tested before it.
                    tmpClassCode = CLASS_INFO.ARCH_BISHOP;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GENETIC)))
                {
                    tmpClassCode = CLASS_INFO.GENETIC;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUILLOTINE_CROSS)))
                {
                    tmpClassCode = CLASS_INFO.GUILLOTINE_CROSS;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KAGEROU)))
                {
                    tmpClassCode = CLASS_INFO.KAGEROU;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MINSTREL)))
                {
                    tmpClassCode = CLASS_INFO.MINSTREL;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MECHANIC)))
                {
                    tmpClassCode = CLASS_INFO.MECHANIC;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.OBORO)))
                {
                    tmpClassCode = CLASS_INFO.OBORO;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RANGER)))
                {
                    tmpClassCode = CLASS_INFO.RANGER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.REBELLION)))
                {
                    tmpClassCode = CLASS_INFO.REBELLION;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROYAL_GUARD)))
                {
                    tmpClassCode = CLASS_INFO.ROYAL_GUARD;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RUNE_KNIGHT)))
                {
                    tmpClassCode = CLASS_INFO.RUNE_KNIGHT;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SHADOW_CHASER)))
                {
                    tmpClassCode = CLASS_INFO.SHADOW_CHASER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SORCERER)))
                {
                    tmpClassCode = CLASS_INFO.SORCERER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_REAPER)))
                {
                    tmpClassCode = CLASS_INFO.SOUL_REAPER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_EMPEROR)))
                {
                    tmpClassCode = CLASS_INFO.STAR_EMPEROR;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUMMONER)))
                {
                    tmpClassCode = CLASS_INFO.SUMMONER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE_EXPANDED)))
                {
                    tmpClassCode = CLASS_INFO.SUPER_NOVICE_EXPANDED;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SURA)))
                {
                    tmpClassCode = CLASS_INFO.SURA;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN_CROSS)))
                {
                    tmpClassCode = CLASS_INFO.ASSASSIN_CROSS;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CHAMPION)))
                {
                    tmpClassCode = CLASS_INFO.CHAMPION;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CREATOR)))
                {
                    tmpClassCode = CLASS_INFO.CREATOR;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CLOWN)))
                {
                    tmpClassCode = CLASS_INFO.CLOWN;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GYPSY)))
                {
                    tmpClassCode = CLASS_INFO.GYPSY;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_PRIEST)))
                {
                    tmpClassCode = CLASS_INFO.HIGH_PRIEST;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_WIZARD)))
                {
                    tmpClassCode = CLASS_INFO.HIGH_WIZARD;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.LORD_KNIGHT)))
                {
                    tmpClassCode = CLASS_INFO.LORD_KNIGHT;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PALADIN)))
                {
                    tmpClassCode = CLASS_INFO.PALADIN;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PROFESSOR)))
                {
                    tmpClassCode = CLASS_INFO.PROFESSOR;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SNIPER)))
                {
                    tmpClassCode = CLASS_INFO.SNIPER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STALKER)))
                {
                    tmpClassCode = CLASS_INFO.STALKER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WHITESMITH)))
                {
                    tmpClassCode = CLASS_INFO.WHITESMITH;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WANDERER)))
                {
                    tmpClassCode = CLASS_INFO.WANDERER;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WARLOCK)))
                {
                    tmpClassCode = CLASS_INFO.WARLOCK;
                }
                else
                {
                    // A Tag that matches none of the strings above selects GUNSLINGER. This
                    // includes a string with a typo and a Tag of another type. No error is shown
                    // in that case. GUNSLINGER also has its own branch earlier, so this value
                    // alone does not show whether the Tag actually matched.
                    tmpClassCode = CLASS_INFO.GUNSLINGER;
                }
                // A new object is created for each click, so a previous selection never carries
                // over into this one.
                this.classInfo = new RagClassInformation();
                // Passes the code picked above. The class information comes only from this call,
                // since the constructor above receives no arguments.
                this.classInfo.SetClassInfo(tmpClassCode);

                // The window cached by Page_Loaded is reused when present. Otherwise the window is
                // found from the clicked button, which sits inside this page and therefore in the
                // same window. Window.GetWindow returns null when the element is not hosted in a
                // Window.
                if (this.parentWindow == null)
                    this.parentWindow = Window.GetWindow(sender as DependencyObject);
                // If no hosting window can be found, parentWindow is still null here. Close then
                // throws, and the catch reports it and leaves the window open.
                this.parentWindow.Close();
            }
            catch (Exception ex)
            {
                // Shows a class-selection failure message together with the exception. Because the
                // exception is handled here, the click event completes normally and the user can
                // click again.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Records the hosting window once the page has been loaded into the element tree. The cast
        /// turns a sender that is not a DependencyObject into null, and Window.GetWindow throws
        /// ArgumentNullException for a null argument. Nothing in this handler catches that
        /// exception.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The value is assigned on every load rather than only once. Loaded can fire again
            // after the page is removed and re-added, and the cached window then follows the
            // page's current host.
            this.parentWindow = Window.GetWindow(sender as DependencyObject);
        }

    }

}
