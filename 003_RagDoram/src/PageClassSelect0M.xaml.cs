using GlobalRagInfo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelect0M.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect0M : Page
    {
        /// <summary>
        /// Window that hosts this page. It is captured on Loaded and also resolved again on click
        /// if still null, so the click handler can close it either way.
        /// </summary>
        private Window parentWindow;
        /// <summary>
        /// Left null until a button click gets as far as the mapping. The caller reads it after the
        /// window closes. It stays null if the dialog was closed without a successful click.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;
        public PageClassSelect0M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps the clicked button's Tag to a class, stores that class's details in classInfo, then
        /// closes the hosting window. Every exception in this handler is swallowed, so a failing
        /// click leaves the window open and classInfo as it was.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any failure lands in the empty catch with no report. Examples are a sender that is
            // not a Button, a null Tag, or no hosting window.
            try
            {
                // The hard cast means only Button senders reach the mapping. Any other sender
                // throws here, and the throw is swallowed below.
                Button btn = (Button)sender;
                // This default is overwritten on every path through the chain below. An unmatched
                // Tag ends as CLASS_SUMMONER, not CLASS_NOVICE.
                GlobalRagInfo.CLASS_INFO applyClass = GlobalRagInfo.CLASS_INFO.CLASS_NOVICE;
                // Tag is compared through object.Equals against each class's string value, so it
                // only matches when Tag holds an equal string. A null Tag throws here and nothing
                // is stored. The first match wins, so if two classes ever shared a string value
                // the earlier branch would take it. A Tag matching none of the strings falls
                // through to the final else and selects CLASS_SUMMONER.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_NOVICE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_NOVICE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ACOLYTE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ACOLYTE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCHER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ARCHER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUNSLINGER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_GUNSLINGER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAGICIAN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_MAGICIAN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MERCHANT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_MERCHANT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_NINJA)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_NINJA;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SWORDMAN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SWORDMAN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_TAEKWON)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_TAEKWON;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_THIEF)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_THIEF;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ALCHEMIST)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ALCHEMIST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ASSASIN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ASSASIN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_BARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_BARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_BLACKSMITH)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_BLACKSMITH;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_CRUSADER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_CRUSADER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_DANCER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_DANCER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_HUNTER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_HUNTER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KNIGHT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MONK)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_MONK;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_PRIEST)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_PRIEST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROGUE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ROGUE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SAGE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SAGE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_LINKER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_LINKER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WIZARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_WIZARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETIC)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_GENETIC;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MINSTREL)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_MINSTREL;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REBEL)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_REBEL;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_EMPEROR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_STAR_EMPEROR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_E)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_E;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ASSASIN_CROSS)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_ASSASIN_CROSS;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_CHAMPION)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_CHAMPION;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_CREATOR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_CREATOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_CLOWN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_CLOWN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GYPSY)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_GYPSY;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_HIGH_PRIEST)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_HIGH_PRIEST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_HIGH_WIZARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_HIGH_WIZARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_LORD_KNIGHT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_LORD_KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_PALADIN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_PALADIN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_PROFESSOR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_PROFESSOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SNIPER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SNIPER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STALKER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_STALKER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WHITESMITH)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_WHITESMITH;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                else applyClass = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;

                // A fresh instance is made on each click rather than reusing the old one. Callers
                // holding a previous classInfo reference keep the old data.
                this.classInfo = new GlobalRagInfo.RagClassInformation();
                // Set before the window is closed, so the details are in place when the caller
                // resumes after Close.
                this.classInfo.SetClassInfo(applyClass);
                // Covers a click that arrives when Loaded did not yield a window. The button's own
                // window is looked up instead.
                if (this.parentWindow == null)
                {
                    // Resolves the window from the clicked button. If the page has no hosting
                    // Window this yields null, and Close below throws into the catch after
                    // classInfo has already been set.
                    this.parentWindow = Window.GetWindow(((DependencyObject)sender));
                }
                // Closing ends the dialog. The window is not cleared, so a later click on the same
                // page would target the same, already closed, window.
                this.parentWindow.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Caches the hosting window once the page is in the visual tree, since before loading
        /// there may be no window to find.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Here sender is the page itself. Window.GetWindow returns null if the page is not
            // hosted inside a Window yet, and the click handler then retries the lookup.
            this.parentWindow = Window.GetWindow(((DependencyObject)sender));
        }
    }
}
