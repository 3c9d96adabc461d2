/*
 * Lets the user pick a character class from a page of buttons. A click reads the button's Tag and
 * matches it against the string value of each class. It then builds a RagClassInformation for the
 * matched class, stores it in the public classInfo field and closes the hosting window.
 * Page_Loaded caches that window in parentWindow first, and the click handler falls back to
 * looking it up from the button if the cache is null. Any exception in the click handler is caught
 * and shown through WindowErrorMessage instead of leaving the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelectT2M.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelectT2M : Page
    {
        /// <summary>
        /// Hosting window, cached when the page loads. It stays null if the page is not inside a
        /// Window; then Close in the click handler throws, the catch reports it, and nothing
        /// closes.
        /// </summary>
        System.Windows.Window parentWindow = null;
        /// <summary>
        /// Selection result. It stays null until a click gets through the tag matching, and each
        /// later click that gets that far replaces it with a new object, so it reflects only the
        /// last such click.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo = null;

        /// <summary>
        /// InitializeComponent builds the controls declared in the page's markup. Neither handler
        /// below is attached anywhere in this class's code, so they run only through wiring in that
        /// markup.
        /// </summary>
        public PageClassSelectT2M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Turns a click into a class choice in three steps: tag to enum, enum to a new
        /// RagClassInformation, then closing the window. The result is assigned before Close, so it
        /// already exists when the window goes away. Swapping those steps would close the window
        /// while classInfo still held the previous value, or null.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Every failure here is reported: a non-Button sender, a null Tag, an error from
            // SetClassInfo, or a missing window. The window then stays open, and classInfo keeps
            // whatever it held before.
            try
            {
                // as yields null rather than throwing when the sender is not a Button, so that
                // failure shows up at the first Tag access below, not on this line.
                Button btnSelected = sender as Button;
                // This starting value never survives, because every branch of the chain below
                // assigns, the final else included. The chain makes 59 comparisons, and each one
                // calls GetStringValue anew. A Tag that matches none of them, for example, runs
                // all 59 before landing on SUMMONER. SUMMONER also has its own branch, so a
                // SUMMONER tag and an unknown tag give the same result.
                GlobalRagInfo.CLASS_INFO selectCharacter = GlobalRagInfo.CLASS_INFO.NOVICE;

                // Tag is set as a string in the XAML, so Equals is an exact, case-sensitive string
                // match against each class's string value. The XAML Tags must be spelled exactly
                // like those values, e.g. "RoyalGuard" must equal ROYAL_GUARD's string value; the
                // enum member's own spelling does not matter. The first match wins, so if two
                // classes shared a string value the earlier branch would always be taken. Any tag
                // that matches nothing, including a typo, silently becomes SUMMONER rather than an
                // error.
                if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.NOVICE.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.NOVICE;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ACOLYTE.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ACOLYTE;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ARCHER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ARCHER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.GUNSLINGER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.GUNSLINGER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.MAGICIAN.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.MAGICIAN;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.MERCHANT.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.MERCHANT;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.NINJA.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.NINJA;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SWORDMAN.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SWORDMAN;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.TAEKWON.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.TAEKWON;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.THIEF.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.THIEF;

                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ALCHEMIST.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ALCHEMIST;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ASSASSIN.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ASSASSIN;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.BARD.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.BARD;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.BLACKSMITH.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.BLACKSMITH;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.CRUSADER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.CRUSADER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.DANCER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.DANCER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.HUNTER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.HUNTER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.KNIGHT.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.KNIGHT;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.MONK.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.MONK;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.PRIEST.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.PRIEST;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ROGUE.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ROGUE;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SAGE.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SAGE;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SOUL_LINKER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SOUL_LINKER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SUPER_NOVICE;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.STAR_GLADIATOR.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.STAR_GLADIATOR;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.WIZARD.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.WIZARD;

                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ARCH_BISHOP.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ARCH_BISHOP;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.GENETIC.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.GENETIC;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.GUILLOTINE_CROSS.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.GUILLOTINE_CROSS;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.KAGEROU.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.KAGEROU;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.MINSTREL.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.MINSTREL;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.MECHANIC.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.MECHANIC;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.OBORO.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.OBORO;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.RANGER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.RANGER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.REBELLION.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.REBELLION;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ROYAL_GUARD.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ROYAL_GUARD;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.RUNE_KNIGHT.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.RUNE_KNIGHT;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SHADOW_CHASER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SHADOW_CHASER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SORCERER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SORCERER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SOUL_REAPER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SOUL_REAPER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.STAR_EMPEROR.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.STAR_EMPEROR;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SUMMONER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SUMMONER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE_EXPANDED.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SUPER_NOVICE_EXPANDED;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SURA.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SURA;

                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.ASSASSIN_CROSS.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.ASSASSIN_CROSS;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.CHAMPION.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.CHAMPION;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.CREATOR.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.CREATOR;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.CLOWN.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.CLOWN;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.GYPSY.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.GYPSY;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.HIGH_PRIEST.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.HIGH_PRIEST;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.HIGH_WIZARD.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.HIGH_WIZARD;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.LORD_KNIGHT.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.LORD_KNIGHT;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.PALADIN.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.PALADIN;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.PROFESSOR.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.PROFESSOR;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.SNIPER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SNIPER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.STALKER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.STALKER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.WHITESMITH.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.WHITESMITH;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.WANDERER.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.WANDERER;
                else if (btnSelected.Tag.Equals(GlobalRagInfo.CLASS_INFO.WARLOCK.GetStringValue()))
                    selectCharacter = GlobalRagInfo.CLASS_INFO.WARLOCK;
                else
                    selectCharacter = GlobalRagInfo.CLASS_INFO.SUMMONER;


                // A fresh object is created on each click and stored in the field before it is
                // filled. If SetClassInfo then throws, classInfo already refers to this new object
                // rather than the earlier one.
                classInfo = new GlobalRagInfo.RagClassInformation();
                // The enum chosen above is the only input passed on; the Tag string itself goes no
                // further than this method.
                classInfo.SetClassInfo(selectCharacter);

                // Page_Loaded normally fills the cache. When it is null, as when the page found no
                // window at load time, the window is looked up from the clicked button instead.
                // The cast cannot fail here, since a non-Button sender would already have thrown
                // at the Tag access. A successful lookup stays cached for later clicks.
                if (parentWindow == null)
                    parentWindow = Window.GetWindow((DependencyObject)sender);
                parentWindow.Close();
            }
            catch (Exception ex)
            {
                // The exception is passed along with the message and not rethrown, so it stops
                // here instead of propagating out of the event handler.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Loaded can fire again when the page is added back into an element tree. Each time, the
        /// cache is overwritten, with null if the page is then outside any Window, and the click
        /// handler then repeats the lookup itself.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow returns the Window hosting the element, or null when there is none.
            // The cast assumes the sender is a DependencyObject, which holds when this runs for a
            // page's Loaded event.
            parentWindow = Window.GetWindow((DependencyObject)sender);
        }
    }
}
