/*
 * A WPF page that turns a click on one of its class buttons into a chosen class, stores it, and
 * closes the window that hosts the page. Page_Loaded looks up and caches the hosting window, and
 * button_Click uses that cached window, looking it up itself if the cache is still null.
 * button_Click maps the button's Tag to a CLASS_INFO value, builds a new RagClassInformation from
 * it in the public classInfo field, and then closes the window. classInfo is public so it can be
 * read after the window closes, and it keeps its default value until a click gets as far as
 * assigning it. Failures in the click path are shown through WindowErrorMessage.ShowFailure
 * instead of escaping the handler.
 */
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
        /// Window that hosts this page, cached so a click can close it. Page_Loaded fills it, and
        /// button_Click fills it only when it is still null. It can stay null if Window.GetWindow
        /// found no window when the page loaded.
        /// </summary>
        private Window parentWindow;
        /// <summary>
        /// Result of the selection. Each successful mapping replaces it with a new
        /// RagClassInformation, so nothing from an earlier click is kept in the object. It is
        /// assigned before the window lookup and Close, so it already holds the new value by the
        /// time the window closes.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;
        /// <summary>
        /// Only builds the page's controls, and sets neither field. parentWindow waits for
        /// Page_Loaded, and classInfo waits for a button click.
        /// </summary>
        public PageClassSelect0M()
        {
            // Builds the controls declared in the page's XAML. It must run before any of those
            // controls exist or can raise events.
            InitializeComponent();
        }

        /// <summary>
        /// Maps the clicked button's Tag to a class, stores that class's details in classInfo, then
        /// closes the hosting window. Every exception in this handler is reported, and a failing
        /// click leaves the window open and classInfo as it was.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any failure lands in the catch, which reports it. Examples are a sender that is
            // not a Button, a null Tag, or no hosting window.
            try
            {
                // The hard cast means only Button senders reach the mapping. Any other sender
                // throws here, and the throw is reported below.
                Button btn = (Button)sender;
                // This default is overwritten on every path through the chain below. An unmatched
                // Tag ends as SUMMONER, not NOVICE.
                GlobalRagInfo.CLASS_INFO applyClass = GlobalRagInfo.CLASS_INFO.NOVICE;
                // Tag is compared through object.Equals against each class's string value, so it
                // only matches when Tag holds an equal string. A null Tag throws here and nothing
                // is stored. The first match wins, so if two classes ever shared a string value
                // the earlier branch would take it. A Tag matching none of the strings falls
                // through to the final else and selects SUMMONER.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.NOVICE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.NOVICE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ACOLYTE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ACOLYTE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ARCHER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ARCHER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GUNSLINGER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.GUNSLINGER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MAGICIAN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.MAGICIAN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MERCHANT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.MERCHANT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.NINJA)))
                    applyClass = GlobalRagInfo.CLASS_INFO.NINJA;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SWORDMAN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SWORDMAN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.TAEKWON)))
                    applyClass = GlobalRagInfo.CLASS_INFO.TAEKWON;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.THIEF)))
                    applyClass = GlobalRagInfo.CLASS_INFO.THIEF;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ALCHEMIST)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ALCHEMIST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ASSASSIN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ASSASSIN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.BARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.BARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.BLACKSMITH)))
                    applyClass = GlobalRagInfo.CLASS_INFO.BLACKSMITH;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CRUSADER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CRUSADER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.DANCER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.DANCER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HUNTER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.HUNTER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.KNIGHT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MONK)))
                    applyClass = GlobalRagInfo.CLASS_INFO.MONK;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PRIEST)))
                    applyClass = GlobalRagInfo.CLASS_INFO.PRIEST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ROGUE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ROGUE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SAGE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SAGE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SOUL_LINKER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SOUL_LINKER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SUPER_NOVICE;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STAR_GLADIATOR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.STAR_GLADIATOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WIZARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.WIZARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ARCH_BISHOP)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ARCH_BISHOP;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GENETIC)))
                    applyClass = GlobalRagInfo.CLASS_INFO.GENETIC;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GUILLOTINE_CROSS)))
                    applyClass = GlobalRagInfo.CLASS_INFO.GUILLOTINE_CROSS;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.KAGEROU)))
                    applyClass = GlobalRagInfo.CLASS_INFO.KAGEROU;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MINSTREL)))
                    applyClass = GlobalRagInfo.CLASS_INFO.MINSTREL;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MECHANIC)))
                    applyClass = GlobalRagInfo.CLASS_INFO.MECHANIC;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.OBORO)))
                    applyClass = GlobalRagInfo.CLASS_INFO.OBORO;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RANGER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.RANGER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.REBELLION)))
                    applyClass = GlobalRagInfo.CLASS_INFO.REBELLION;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ROYAL_GUARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ROYAL_GUARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RUNE_KNIGHT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.RUNE_KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SHADOW_CHASER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SHADOW_CHASER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SORCERER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SORCERER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SOUL_REAPER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SOUL_REAPER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STAR_EMPEROR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.STAR_EMPEROR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUMMONER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SUMMONER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE_EXPANDED)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SUPER_NOVICE_EXPANDED;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SURA)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SURA;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ASSASSIN_CROSS)))
                    applyClass = GlobalRagInfo.CLASS_INFO.ASSASSIN_CROSS;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHAMPION)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CHAMPION;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CREATOR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CREATOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLOWN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.CLOWN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GYPSY)))
                    applyClass = GlobalRagInfo.CLASS_INFO.GYPSY;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HIGH_PRIEST)))
                    applyClass = GlobalRagInfo.CLASS_INFO.HIGH_PRIEST;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HIGH_WIZARD)))
                    applyClass = GlobalRagInfo.CLASS_INFO.HIGH_WIZARD;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.LORD_KNIGHT)))
                    applyClass = GlobalRagInfo.CLASS_INFO.LORD_KNIGHT;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PALADIN)))
                    applyClass = GlobalRagInfo.CLASS_INFO.PALADIN;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PROFESSOR)))
                    applyClass = GlobalRagInfo.CLASS_INFO.PROFESSOR;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SNIPER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.SNIPER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STALKER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.STALKER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WHITESMITH)))
                    applyClass = GlobalRagInfo.CLASS_INFO.WHITESMITH;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WANDERER)))
                    applyClass = GlobalRagInfo.CLASS_INFO.WANDERER;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WARLOCK)))
                    applyClass = GlobalRagInfo.CLASS_INFO.WARLOCK;
                else applyClass = GlobalRagInfo.CLASS_INFO.SUMMONER;

                // A new object per click, instead of reusing the previous one, so class data from
                // an earlier selection cannot leak into this one.
                this.classInfo = new GlobalRagInfo.RagClassInformation();
                // Passes the mapped enum value to the new object. If this call throws, classInfo
                // already refers to the new object and the window stays open, because the catch is
                // reached before Close.
                this.classInfo.SetClassInfo(applyClass);
                // Fallback for when the cache is empty, for example if the click arrives before
                // Page_Loaded has run, or if Page_Loaded found no hosting window. A window cached
                // earlier is reused without a new lookup.
                if (this.parentWindow == null)
                {
                    // The cast to DependencyObject cannot fail here, because sender already passed
                    // the Button cast above. Window.GetWindow walks up from the button to its
                    // enclosing Window and returns null when there is none. In that case the Close
                    // call below throws a NullReferenceException, which the catch reports.
                    this.parentWindow = Window.GetWindow(((DependencyObject)sender));
                }
                // Closing the window is the last step, so it only happens after classInfo has been
                // set for the chosen class. Nothing in this handler runs after Close.
                this.parentWindow.Close();
            }
            catch (Exception ex)
            {
                // Shows the failure text ("Failed to select the class.") together with the caught
                // exception. Because the exception is handled here, it never leaves the click
                // event. The page stays as it is, so the user can click again.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Caches the hosting window once the page is part of a loaded visual tree, which is when
        /// Window.GetWindow can first find it. WPF can raise Loaded more than once, for example
        /// when the page is re-added to a tree. Each time, this handler overwrites the cache with
        /// the current window.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Looks up the window from the sender of the Loaded event. The result may be null if
            // no Window encloses it, and button_Click then tries the lookup again from the clicked
            // button. This handler has no catch, so a sender that is not a DependencyObject throws
            // here.
            this.parentWindow = Window.GetWindow(((DependencyObject)sender));
        }
    }
}
