/*
 * Implements a WPF page where clicking a button picks a character class, then closes the window
 * that hosts the page. Every class button shares one click handler, which compares the button's
 * Tag with the string value of each CLASS_INFO member in turn. The match is turned into a new
 * RagClassInformation and stored in the public classInfo field before the window is closed, so the
 * choice is already in place when closing begins. Page_Loaded caches the hosting window, and the
 * click handler looks it up again only if that cache is still empty. Any exception in the click
 * path is caught and shown through WindowErrorMessage.ShowFailure with a fixed failure message.
 */
using GlobalRagInfo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelect0W.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect0W : System.Windows.Controls.Page
    {
        /// <summary>
        /// Window that hosts this page. It is set by Page_Loaded, or on the first click if loading
        /// left it null, and it is the window closed after a selection.
        /// </summary>
        private Window parentWindow;
        /// <summary>
        /// Holds the selected class. It stays null until a click reaches the assignment in
        /// button_Click, and each later click replaces it with a fresh object. Because it is
        /// assigned before SetClassInfo runs, an exception from SetClassInfo leaves this field
        /// holding the new object.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// Builds the controls declared in the page's markup. No class is chosen and no window is
        /// cached until the page loads and a button is clicked.
        /// </summary>
        public PageClassSelect0W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared click handler for every class button. It maps the button's Tag to a CLASS_INFO
        /// value through the if/else chain, records that value in classInfo, and then closes the
        /// host window. The order of these steps matters: classInfo is filled before Close, so the
        /// selection is set by the time the window closes.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the sender is not a Button, btn is null. The following btn.Tag access then
                // throws, and the catch block reports the error, so no class is stored and the
                // window stays open. A button whose Tag is null fails the same way.
                Button btn = sender as Button;

                // This starting value is never what gets stored. Every Tag either matches a branch
                // or falls through to the final else, so one branch always assigns classtype.
                CLASS_INFO classtype = CLASS_INFO.NOVICE;


                // Tag is typed as object, so Equals is the object's own override. A string Tag
                // matches only when it is exactly equal to the member's string value, with case
                // counting. A Tag of any other type never matches. The branches are tested from
                // top to bottom and the first match wins. If two members ever returned the same
                // string, the member listed earlier would be chosen.
                if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.NOVICE)))
                {
                    classtype = CLASS_INFO.NOVICE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ACOLYTE)))
                {
                    classtype = CLASS_INFO.ACOLYTE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ARCHER)))
                {
                    classtype = CLASS_INFO.ARCHER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GUNSLINGER)))
                {
                    classtype = CLASS_INFO.GUNSLINGER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MAGICIAN)))
                {
                    classtype = CLASS_INFO.MAGICIAN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MERCHANT)))
                {
                    classtype = CLASS_INFO.MERCHANT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.NINJA)))
                {
                    classtype = CLASS_INFO.NINJA;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SWORDMAN)))
                {
                    classtype = CLASS_INFO.SWORDMAN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.TAEKWON)))
                {
                    classtype = CLASS_INFO.TAEKWON;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.THIEF)))
                {
                    classtype = CLASS_INFO.THIEF;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ALCHEMIST)))
                {
                    classtype = CLASS_INFO.ALCHEMIST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ASSASSIN)))
                {
                    classtype = CLASS_INFO.ASSASSIN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.BARD)))
                {
                    classtype = CLASS_INFO.BARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.BLACKSMITH)))
                {
                    classtype = CLASS_INFO.BLACKSMITH;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CRUSADER)))
                {
                    classtype = CLASS_INFO.CRUSADER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.DANCER)))
                {
                    classtype = CLASS_INFO.DANCER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HUNTER)))
                {
                    classtype = CLASS_INFO.HUNTER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.KNIGHT)))
                {
                    classtype = CLASS_INFO.KNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MONK)))
                {
                    classtype = CLASS_INFO.MONK;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PRIEST)))
                {
                    classtype = CLASS_INFO.PRIEST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ROGUE)))
                {
                    classtype = CLASS_INFO.ROGUE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SAGE)))
                {
                    classtype = CLASS_INFO.SAGE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SOUL_LINKER)))
                {
                    classtype = CLASS_INFO.SOUL_LINKER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE)))
                {
                    classtype = CLASS_INFO.SUPER_NOVICE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STAR_GLADIATOR)))
                {
                    classtype = CLASS_INFO.STAR_GLADIATOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WIZARD)))
                {
                    classtype = CLASS_INFO.WIZARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ARCH_BISHOP)))
                {
                    classtype = CLASS_INFO.ARCH_BISHOP;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GENETIC)))
                {
                    classtype = CLASS_INFO.GENETIC;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GUILLOTINE_CROSS)))
                {
                    classtype = CLASS_INFO.GUILLOTINE_CROSS;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.KAGEROU)))
                {
                    classtype = CLASS_INFO.KAGEROU;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MINSTREL)))
                {
                    classtype = CLASS_INFO.MINSTREL;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.MECHANIC)))
                {
                    classtype = CLASS_INFO.MECHANIC;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.OBORO)))
                {
                    classtype = CLASS_INFO.OBORO;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RANGER)))
                {
                    classtype = CLASS_INFO.RANGER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.REBELLION)))
                {
                    classtype = CLASS_INFO.REBELLION;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ROYAL_GUARD)))
                {
                    classtype = CLASS_INFO.ROYAL_GUARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RUNE_KNIGHT)))
                {
                    classtype = CLASS_INFO.RUNE_KNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SHADOW_CHASER)))
                {
                    classtype = CLASS_INFO.SHADOW_CHASER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SORCERER)))
                {
                    classtype = CLASS_INFO.SORCERER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SOUL_REAPER)))
                {
                    classtype = CLASS_INFO.SOUL_REAPER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STAR_EMPEROR)))
                {
                    classtype = CLASS_INFO.STAR_EMPEROR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUMMONER)))
                {
                    // This explicit SUMMONER branch and the final else both produce SUMMONER. A
                    // button tagged for SUMMONER and a button with an unrecognised string Tag
                    // therefore give the same result.
                    classtype = CLASS_INFO.SUMMONER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SUPER_NOVICE_EXPANDED)))
                {
                    classtype = CLASS_INFO.SUPER_NOVICE_EXPANDED;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SURA)))
                {
                    classtype = CLASS_INFO.SURA;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ASSASSIN_CROSS)))
                {
                    classtype = CLASS_INFO.ASSASSIN_CROSS;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHAMPION)))
                {
                    classtype = CLASS_INFO.CHAMPION;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CREATOR)))
                {
                    classtype = CLASS_INFO.CREATOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLOWN)))
                {
                    classtype = CLASS_INFO.CLOWN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GYPSY)))
                {
                    classtype = CLASS_INFO.GYPSY;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HIGH_PRIEST)))
                {
                    classtype = CLASS_INFO.HIGH_PRIEST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HIGH_WIZARD)))
                {
                    classtype = CLASS_INFO.HIGH_WIZARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.LORD_KNIGHT)))
                {
                    classtype = CLASS_INFO.LORD_KNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PALADIN)))
                {
                    classtype = CLASS_INFO.PALADIN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.PROFESSOR)))
                {
                    classtype = CLASS_INFO.PROFESSOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SNIPER)))
                {
                    classtype = CLASS_INFO.SNIPER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.STALKER)))
                {
                    classtype = CLASS_INFO.STALKER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WHITESMITH)))
                {
                    classtype = CLASS_INFO.WHITESMITH;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WANDERER)))
                {
                    classtype = CLASS_INFO.WANDERER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.WARLOCK)))
                {
                    classtype = CLASS_INFO.WARLOCK;
                }
                else
                {
                    // Any string Tag that matches none of the values above lands here and becomes
                    // SUMMONER. No error is reported, so a mistyped Tag on a button silently
                    // selects this class.
                    classtype = CLASS_INFO.SUMMONER;
                }

                // A new RagClassInformation is created on every click, so nothing from an earlier
                // selection carries over into this one.
                classInfo = new RagClassInformation();
                classInfo.SetClassInfo(classtype);

                // The lookup runs only when Page_Loaded did not find a window, for example when a
                // click arrives while the page was not yet inside a window. It starts from the
                // clicked button and walks up to the window that contains it.
                if ( parentWindow == null )
                {
                    // If the page is not inside a Window, GetWindow returns null. Close then
                    // throws and the exception is reported by the catch below.
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                // Closing the host window ends the selection. By this point classInfo already
                // holds the chosen class, so anything that reacts to the window closing can read
                // it.
                parentWindow.Close();
            }
            catch ( Exception ex )
            {

                // Catches failures from the Tag lookup, SetClassInfo, GetWindow and Close. The
                // message is shown together with the exception. If the failure happened before
                // Close, the window stays open and the user can click again.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Caches the window containing this page once the page is loaded. The sender here is the
        /// page itself, so GetWindow walks up from the page to its host window, which may hold the
        /// page directly or through a frame. If the page is not inside any window, the field is set
        /// to null and button_Click tries the lookup again.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
