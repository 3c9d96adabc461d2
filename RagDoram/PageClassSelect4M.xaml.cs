/*
 * Lets the user pick a character class by clicking a button, then closes the window hosting this
 * page. Each button's Tag is checked against the string forms of the CLASS_INFO values. The
 * matching value is loaded into a new RagClassInformation, stored in the public classInfo field,
 * and then the hosting Window is closed. The host window is looked up when the page loads and kept
 * in parentWindow. If that lookup found nothing, the click tries again. Failures anywhere in the
 * click path go to a shared error dialog instead of escaping the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelect4M.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect4M : Page
    {
        /// <summary>
        /// Window that hosts this page, stored by Page_Loaded or by the first click that finds it
        /// null. Both places look it up only while it is null, so once set it is never looked up
        /// again.
        /// </summary>
        Window parentWindow;

        /// <summary>
        /// Result of the selection. It stays null until a click gets past the Tag mapping, and each
        /// such click replaces it with a fresh instance. Code reading it after the window closes
        /// therefore sees the class from the last click that reached the assignment.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// Builds the page's elements from its XAML and sets up nothing else, so parentWindow and
        /// classInfo both start out null.
        /// </summary>
        public PageClassSelect4M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps the clicked button's Tag to a CLASS_INFO by comparing it with each value's string
        /// form. Tag is compared with object.Equals, so it only matches when it holds an equal
        /// string; a Tag of any other type never matches, and a Tag that matches nothing falls
        /// through to SUMMONER. Every exception inside is reported in an error message, and a
        /// failed click leaves the window open.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // One try block covers both the Tag mapping and the window close. A failure at either
            // stage, including a missing host window, ends in the error dialog instead of an
            // unhandled exception on the UI thread.
            try
            {
                // The as-cast gives null when the sender is not a Button. The first Tag.Equals
                // call then throws NullReferenceException, as it also does when the button's Tag
                // itself is null, and the catch below reports it.
                var button = sender as Button;

                // This starting value is never kept: every branch of the chain below, including
                // the final else, assigns class4MId. The initializer only gives the variable a
                // definite value before the chain.
                CLASS_INFO class4MId = CLASS_INFO.NOVICE;

                // Checks run top to bottom and the first equal string wins. If two CLASS_INFO
                // values shared a string form, the one earlier in this chain would be chosen. For
                // example, a Tag equal to the string form of ARCHER fails the NOVICE and ACOLYTE
                // checks, matches the third test, and skips the rest. A new class needs its own
                // branch here, before the else; without one, its button lands on SUMMONER.
                if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NOVICE)))
                    class4MId = CLASS_INFO.NOVICE;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ACOLYTE)))
                    class4MId = CLASS_INFO.ACOLYTE;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCHER)))
                    class4MId = CLASS_INFO.ARCHER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUNSLINGER)))
                    class4MId = CLASS_INFO.GUNSLINGER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MAGICIAN)))
                    class4MId = CLASS_INFO.MAGICIAN;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MERCHANT)))
                    class4MId = CLASS_INFO.MERCHANT;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NINJA)))
                    class4MId = CLASS_INFO.NINJA;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SWORDMAN)))
                    class4MId = CLASS_INFO.SWORDMAN;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.TAEKWON)))
                    class4MId = CLASS_INFO.TAEKWON;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.THIEF)))
                    class4MId = CLASS_INFO.THIEF;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ALCHEMIST)))
                    class4MId = CLASS_INFO.ALCHEMIST;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN)))
                    class4MId = CLASS_INFO.ASSASSIN;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BARD)))
                    class4MId = CLASS_INFO.BARD;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BLACKSMITH)))
                    class4MId = CLASS_INFO.BLACKSMITH;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CRUSADER)))
                    class4MId = CLASS_INFO.CRUSADER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.DANCER)))
                    class4MId = CLASS_INFO.DANCER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HUNTER)))
                    class4MId = CLASS_INFO.HUNTER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KNIGHT)))
                    class4MId = CLASS_INFO.KNIGHT;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MONK)))
                    class4MId = CLASS_INFO.MONK;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PRIEST)))
                    class4MId = CLASS_INFO.PRIEST;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROGUE)))
                    class4MId = CLASS_INFO.ROGUE;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SAGE)))
                    class4MId = CLASS_INFO.SAGE;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_LINKER)))
                    class4MId = CLASS_INFO.SOUL_LINKER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE)))
                    class4MId = CLASS_INFO.SUPER_NOVICE;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_GLADIATOR)))
                    class4MId = CLASS_INFO.STAR_GLADIATOR;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WIZARD)))
                    class4MId = CLASS_INFO.WIZARD;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCH_BISHOP)))
                    class4MId = CLASS_INFO.ARCH_BISHOP;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GENETIC)))
                    class4MId = CLASS_INFO.GENETIC;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUILLOTINE_CROSS)))
                    class4MId = CLASS_INFO.GUILLOTINE_CROSS;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KAGEROU)))
                    class4MId = CLASS_INFO.KAGEROU;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MINSTREL)))
                    class4MId = CLASS_INFO.MINSTREL;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MECHANIC)))
                    class4MId = CLASS_INFO.MECHANIC;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.OBORO)))
                    class4MId = CLASS_INFO.OBORO;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RANGER)))
                    class4MId = CLASS_INFO.RANGER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.REBELLION)))
                    class4MId = CLASS_INFO.REBELLION;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROYAL_GUARD)))
                    class4MId = CLASS_INFO.ROYAL_GUARD;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RUNE_KNIGHT)))
                    class4MId = CLASS_INFO.RUNE_KNIGHT;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SHADOW_CHASER)))
                    class4MId = CLASS_INFO.SHADOW_CHASER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SORCERER)))
                    class4MId = CLASS_INFO.SORCERER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_REAPER)))
                    class4MId = CLASS_INFO.SOUL_REAPER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_EMPEROR)))
                    class4MId = CLASS_INFO.STAR_EMPEROR;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUMMONER)))
                    class4MId = CLASS_INFO.SUMMONER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE_EXPANDED)))
                    class4MId = CLASS_INFO.SUPER_NOVICE_EXPANDED;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SURA)))
                    class4MId = CLASS_INFO.SURA;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN_CROSS)))
                    class4MId = CLASS_INFO.ASSASSIN_CROSS;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CHAMPION)))
                    class4MId = CLASS_INFO.CHAMPION;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CREATOR)))
                    class4MId = CLASS_INFO.CREATOR;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CLOWN)))
                    class4MId = CLASS_INFO.CLOWN;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GYPSY)))
                    class4MId = CLASS_INFO.GYPSY;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_PRIEST)))
                    class4MId = CLASS_INFO.HIGH_PRIEST;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_WIZARD)))
                    class4MId = CLASS_INFO.HIGH_WIZARD;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.LORD_KNIGHT)))
                    class4MId = CLASS_INFO.LORD_KNIGHT;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PALADIN)))
                    class4MId = CLASS_INFO.PALADIN;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PROFESSOR)))
                    class4MId = CLASS_INFO.PROFESSOR;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SNIPER)))
                    class4MId = CLASS_INFO.SNIPER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STALKER)))
                    class4MId = CLASS_INFO.STALKER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WHITESMITH)))
                    class4MId = CLASS_INFO.WHITESMITH;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WANDERER)))
                    class4MId = CLASS_INFO.WANDERER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WARLOCK)))
                    class4MId = CLASS_INFO.WARLOCK;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ABYSS_CHASER)))
                    class4MId = CLASS_INFO.ABYSS_CHASER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCH_MAGE)))
                    class4MId = CLASS_INFO.ARCH_MAGE;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BIOLO)))
                    class4MId = CLASS_INFO.BIOLO;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CARDINAL)))
                    class4MId = CLASS_INFO.CARDINAL;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.DRAGON_KNIGHT)))
                    class4MId = CLASS_INFO.DRAGON_KNIGHT;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ELEMENTAL_MASTER)))
                    class4MId = CLASS_INFO.ELEMENTAL_MASTER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.IMPERIAL_GUARD)))
                    class4MId = CLASS_INFO.IMPERIAL_GUARD;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.INQUISITOR)))
                    class4MId = CLASS_INFO.INQUISITOR;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MEISTER)))
                    class4MId = CLASS_INFO.MEISTER;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SHADOW_CROSS)))
                    class4MId = CLASS_INFO.SHADOW_CROSS;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.TROUBADOUR)))
                    class4MId = CLASS_INFO.TROUBADOUR;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.TROUVERE)))
                    class4MId = CLASS_INFO.TROUVERE;
                else if (button.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WINDHAWK)))
                    class4MId = CLASS_INFO.WINDHAWK;
                else
                    class4MId = CLASS_INFO.SUMMONER;

                // The field is assigned before SetClassInfo runs. If that call throws, classInfo
                // still holds the new instance in whatever state SetClassInfo left it, not the
                // result of an earlier click.
                classInfo = new RagClassInformation();

                // The window is closed only after this returns, so when the close succeeds,
                // classInfo has already been loaded with class4MId.
                classInfo.SetClassInfo(class4MId);

                // Falls back to a lookup from the clicked button when Page_Loaded did not find a
                // host window. GetWindow walks up from the button to the Window that contains it,
                // which is the same window that hosts this page.
                if (parentWindow == null)
                    parentWindow = Window.GetWindow(sender as DependencyObject);

                // If the page is not hosted in a Window, GetWindow gives null and this call
                // throws. The catch below reports it, and classInfo is already set while the
                // window stays open.
                parentWindow.Close();
            }
            catch (Exception ex)
            {
                // Shows a message saying that class selection failed, along with the exception.
                // Nothing is rethrown, so the Click event completes normally, and the user can
                // click another button to try again.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Stores the host window as soon as the page has loaded, so a later click can close it
        /// without another lookup.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // sender is cast to DependencyObject before the lookup. Window.GetWindow returns null
            // when the page has no hosting Window, which leaves parentWindow null for button_Click
            // to retry. Because the lookup only runs while the field is null, a second Loaded
            // event keeps the first window found.
            if (parentWindow == null)
                parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
