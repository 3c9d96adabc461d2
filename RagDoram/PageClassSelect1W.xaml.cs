/*
 * Lets the user pick a character class by clicking one of the page's buttons, then records the
 * choice and closes the hosting window. Page_Loaded caches the window that contains the page.
 * button_Click turns the clicked button's Tag into a CLASS_INFO value by testing it against each
 * member's string value in turn, stores a new RagClassInformation set to that value in the public
 * classInfo field, and closes the cached window. Only a click that gets that far writes the field,
 * so it stays null if the window closes any other way. A failure during a click is shown to the
 * user instead of being thrown.
 */
namespace RagDoram
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using GlobalRagInfo;


    /// <summary>
    /// PageClassSelect1W.xaml の相互作用ロジック
    /// </summary>
    public partial class PageClassSelect1W : Page
    {

        /// <summary>Parent window.</summary>
        private Window parentWindow;

        /// <summary>Class information.</summary>
        public RagClassInformation classInfo;



        /// <summary>Initializes a new instance of the <see cref="PageClassSelect1W"/> class.</summary>
        public PageClassSelect1W()
        {
            // Builds the controls declared in the page's markup; nothing on the page exists to be
            // clicked or loaded before this call returns.
            this.InitializeComponent();
        }


        /// <summary>Button Click event.</summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception, including a null Tag, a non-Button sender or a failed Close, is
            // reported in an error message, and the window stays open.
            try
            {
                // The as cast yields null rather than throwing when the sender is not a Button, so
                // that failure only appears at the first Tag access below.
                Button btn = sender as Button;

                // Placeholder only: every branch of the chain below, including the final else,
                // assigns ci, so this value never reaches the SetClassInfo call.
                CLASS_INFO ci = CLASS_INFO.NOVICE;
                // Each button's Tag is compared against the string value attached to a CLASS_INFO
                // member, so the Tag text set on a button must equal that string exactly; Equals
                // is case-sensitive and does no trimming. A null Tag throws here, which the
                // catch reports, so the click records nothing and the window stays open.
                if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NOVICE)))
                {
                    // Tag is typed object, so Equals runs on the Tag's runtime type. A string Tag
                    // is compared ordinally, character by character, while a boxed number matches
                    // no branch and reaches the final else. Branches are tested top to bottom and
                    // the first match wins. For example, a Tag equal to ARCHER's string fails the
                    // NOVICE and ACOLYTE tests and is chosen at the third.
                    ci = CLASS_INFO.NOVICE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ACOLYTE)))
                {
                    ci = CLASS_INFO.ACOLYTE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCHER)))
                {
                    ci = CLASS_INFO.ARCHER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUNSLINGER)))
                {
                    ci = CLASS_INFO.GUNSLINGER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MAGICIAN)))
                {
                    ci = CLASS_INFO.MAGICIAN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MERCHANT)))
                {
                    ci = CLASS_INFO.MERCHANT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NINJA)))
                {
                    ci = CLASS_INFO.NINJA;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SWORDMAN)))
                {
                    ci = CLASS_INFO.SWORDMAN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.TAEKWON)))
                {
                    ci = CLASS_INFO.TAEKWON;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.THIEF)))
                {
                    ci = CLASS_INFO.THIEF;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ALCHEMIST)))
                {
                    ci = CLASS_INFO.ALCHEMIST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN)))
                {
                    ci = CLASS_INFO.ASSASSIN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BARD)))
                {
                    ci = CLASS_INFO.BARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BLACKSMITH)))
                {
                    ci = CLASS_INFO.BLACKSMITH;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CRUSADER)))
                {
                    ci = CLASS_INFO.CRUSADER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.DANCER)))
                {
                    ci = CLASS_INFO.DANCER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HUNTER)))
                {
                    ci = CLASS_INFO.HUNTER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KNIGHT)))
                {
                    ci = CLASS_INFO.KNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MONK)))
                {
                    ci = CLASS_INFO.MONK;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PRIEST)))
                {
                    ci = CLASS_INFO.PRIEST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROGUE)))
                {
                    ci = CLASS_INFO.ROGUE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SAGE)))
                {
                    ci = CLASS_INFO.SAGE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_LINKER)))
                {
                    ci = CLASS_INFO.SOUL_LINKER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE)))
                {
                    // Whole values are compared, so this branch and the SUPER_NOVICE_EXPANDED one
                    // further down never catch each other's Tags, whatever characters their
                    // strings share.
                    ci = CLASS_INFO.SUPER_NOVICE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_GLADIATOR)))
                {
                    ci = CLASS_INFO.STAR_GLADIATOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WIZARD)))
                {
                    ci = CLASS_INFO.WIZARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCH_BISHOP)))
                {
                    ci = CLASS_INFO.ARCH_BISHOP;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GENETIC)))
                {
                    ci = CLASS_INFO.GENETIC;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUILLOTINE_CROSS)))
                {
                    ci = CLASS_INFO.GUILLOTINE_CROSS;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KAGEROU)))
                {
                    ci = CLASS_INFO.KAGEROU;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MINSTREL)))
                {
                    ci = CLASS_INFO.MINSTREL;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MECHANIC)))
                {
                    ci = CLASS_INFO.MECHANIC;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.OBORO)))
                {
                    ci = CLASS_INFO.OBORO;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RANGER)))
                {
                    ci = CLASS_INFO.RANGER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.REBELLION)))
                {
                    ci = CLASS_INFO.REBELLION;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROYAL_GUARD)))
                {
                    ci = CLASS_INFO.ROYAL_GUARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RUNE_KNIGHT)))
                {
                    ci = CLASS_INFO.RUNE_KNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SHADOW_CHASER)))
                {
                    ci = CLASS_INFO.SHADOW_CHASER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SORCERER)))
                {
                    ci = CLASS_INFO.SORCERER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_REAPER)))
                {
                    ci = CLASS_INFO.SOUL_REAPER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_EMPEROR)))
                {
                    ci = CLASS_INFO.STAR_EMPEROR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUMMONER)))
                {
                    // The final else also yields SUMMONER, so a Tag naming SUMMONER and a Tag
                    // matching no member produce the same selection.
                    ci = CLASS_INFO.SUMMONER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE_EXPANDED)))
                {
                    ci = CLASS_INFO.SUPER_NOVICE_EXPANDED;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SURA)))
                {
                    ci = CLASS_INFO.SURA;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN_CROSS)))
                {
                    ci = CLASS_INFO.ASSASSIN_CROSS;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CHAMPION)))
                {
                    ci = CLASS_INFO.CHAMPION;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CREATOR)))
                {
                    ci = CLASS_INFO.CREATOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CLOWN)))
                {
                    ci = CLASS_INFO.CLOWN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GYPSY)))
                {
                    ci = CLASS_INFO.GYPSY;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_PRIEST)))
                {
                    ci = CLASS_INFO.HIGH_PRIEST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_WIZARD)))
                {
                    ci = CLASS_INFO.HIGH_WIZARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.LORD_KNIGHT)))
                {
                    ci = CLASS_INFO.LORD_KNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PALADIN)))
                {
                    ci = CLASS_INFO.PALADIN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PROFESSOR)))
                {
                    ci = CLASS_INFO.PROFESSOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SNIPER)))
                {
                    ci = CLASS_INFO.SNIPER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STALKER)))
                {
                    ci = CLASS_INFO.STALKER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WHITESMITH)))
                {
                    ci = CLASS_INFO.WHITESMITH;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WANDERER)))
                {
                    ci = CLASS_INFO.WANDERER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WARLOCK)))
                {
                    ci = CLASS_INFO.WARLOCK;
                }
                else
                {
                    // A Tag that matches none of the tested values, for example one with a typo or
                    // different casing, still ends in a selection here, and the window closes with
                    // no error shown.
                    ci = CLASS_INFO.SUMMONER;
                }

                // A fresh object replaces any earlier one before SetClassInfo runs, so if that
                // call throws, classInfo holds the new object rather than the previous selection.
                classInfo = new RagClassInformation();
                // classInfo is set before the window is closed, so a failure in Close below still
                // leaves the chosen class recorded.
                classInfo.SetClassInfo(ci);

                // parentWindow is normally cached by Page_Loaded. This fallback covers a click
                // that arrives while the field is still null, such as when no window was found at
                // load time.
                if (null == this.parentWindow)
                {
                    // GetWindow on the clicked button finds the Window that hosts it. If the page
                    // is not inside a Window it returns null, and the Close call below throws,
                    // which the catch reports.
                    this.parentWindow = Window.GetWindow((sender as DependencyObject));
                }

                // Close acts on whichever window was cached, and that cache is refreshed only when
                // the field is null, so the window found at load time is the one closed.
                this.parentWindow.Close();

            }
            catch (Exception ex)
            {
                // Shows the failure message together with the exception. The window stays open,
                // and any classInfo already assigned above is kept.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>Page loaded event.</summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The sender here is the page itself. The result is cached for button_Click and is
            // null if the page is not hosted in a Window, in which case the click handler looks
            // the window up again from the button.
            this.parentWindow = Window.GetWindow((sender as DependencyObject));
        }
    }
}
