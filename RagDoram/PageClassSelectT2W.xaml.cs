/*
 * A WPF page for choosing a character class. Clicking a button maps that button's Tag to a
 * CLASS_INFO value, stores it in a new RagClassInformation in the public classInfo field, and
 * closes the window that hosts the page. Page_Loaded caches the hosting window in parentWindow so
 * the click handler can close it. If a click arrives before that, the handler looks the window up
 * itself. Code that opened the window can read classInfo once the window closes; classInfo stays
 * null until a click gets as far as creating it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelectT2W.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelectT2W : Page
    {
        /// <summary>
        /// The window that hosts this page, set by Page_Loaded or, if a click comes first, by
        /// button_Click. It is null until one of them runs, and it is the window that a successful
        /// selection closes.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// The result of the selection, replaced by a new instance on every click whose Tag mapping
        /// succeeds. It is set before the window is closed, so a failure in Close still leaves it
        /// set.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// Only builds the controls; no class is chosen and classInfo is still null when the
        /// constructor returns.
        /// </summary>
        public PageClassSelectT2W()
        {
            // Generated from the page's XAML; it must run before any control on the page is
            // touched.
            InitializeComponent();
        }

        /// <summary>
        /// Shared Click handler for every button in the grid. The button's Tag string is mapped to
        /// a CLASS_INFO value; an unmatched Tag falls back to SUMMONER. The choice is then
        /// stored and the hosting window is closed. Any exception is reported in an error message,
        /// and a failure leaves the page open.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Declared outside the try but only read inside it.
            object judgeMent;

            // One try covers mapping, storing and closing, so an exception from any of these steps
            // ends up in the single error report below.
            try {
                //클래스의 Tag로 무슨 버튼을 눌렀는지 판단.
                Button thisButton = sender as Button;

                // Every branch of the chain below assigns this, including the final else, so it is
                // always set by the time it is passed to SetClassInfo.
                CLASS_INFO newClassInfo;
                // `sender as Button` gives null when the sender is not a Button, and reading Tag
                // then throws into the catch. Example: a Tag equal to ARCHER's string value fails
                // the NOVICE and ACOLYTE tests and matches on the third branch, giving ARCHER. A
                // Tag of "xyz" matches nothing and becomes SUMMONER.
                judgeMent = thisButton.Tag;
                // Tag is compared as an object, so a branch matches only when Tag is a string
                // equal to that class's string value. If Tag is null, this call throws, the
                // catch reports it, no class is recorded and the window stays open. The first
                // matching branch wins, so if two enum members share a string value, the later one
                // is never chosen.
                if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.NOVICE))) { newClassInfo = CLASS_INFO.NOVICE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ACOLYTE))) { newClassInfo = CLASS_INFO.ACOLYTE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCHER))) { newClassInfo = CLASS_INFO.ARCHER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.GUNSLINGER))) { newClassInfo = CLASS_INFO.GUNSLINGER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.MAGICIAN))) { newClassInfo = CLASS_INFO.MAGICIAN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.MERCHANT))) { newClassInfo = CLASS_INFO.MERCHANT; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.NINJA))) { newClassInfo = CLASS_INFO.NINJA; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SWORDMAN))) { newClassInfo = CLASS_INFO.SWORDMAN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.TAEKWON))) { newClassInfo = CLASS_INFO.TAEKWON; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.THIEF))) { newClassInfo = CLASS_INFO.THIEF; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ALCHEMIST))) { newClassInfo = CLASS_INFO.ALCHEMIST; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN))) { newClassInfo = CLASS_INFO.ASSASSIN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.BARD))) { newClassInfo = CLASS_INFO.BARD; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.BLACKSMITH))) { newClassInfo = CLASS_INFO.BLACKSMITH; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CRUSADER))) { newClassInfo = CLASS_INFO.CRUSADER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.DANCER))) { newClassInfo = CLASS_INFO.DANCER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.HUNTER))) { newClassInfo = CLASS_INFO.HUNTER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.KNIGHT))) { newClassInfo = CLASS_INFO.KNIGHT; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.MONK))) { newClassInfo = CLASS_INFO.MONK; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.PRIEST))) { newClassInfo = CLASS_INFO.PRIEST; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ROGUE))) { newClassInfo = CLASS_INFO.ROGUE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SAGE))) { newClassInfo = CLASS_INFO.SAGE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_LINKER))) { newClassInfo = CLASS_INFO.SOUL_LINKER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE))) { newClassInfo = CLASS_INFO.SUPER_NOVICE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_GLADIATOR))) { newClassInfo = CLASS_INFO.STAR_GLADIATOR; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.WIZARD))) { newClassInfo = CLASS_INFO.WIZARD; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCH_BISHOP))) { newClassInfo = CLASS_INFO.ARCH_BISHOP; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.GENETIC))) { newClassInfo = CLASS_INFO.GENETIC; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.GUILLOTINE_CROSS))) { newClassInfo = CLASS_INFO.GUILLOTINE_CROSS; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.KAGEROU))) { newClassInfo = CLASS_INFO.KAGEROU; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.MINSTREL))) { newClassInfo = CLASS_INFO.MINSTREL; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.MECHANIC))) { newClassInfo = CLASS_INFO.MECHANIC; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.OBORO))) { newClassInfo = CLASS_INFO.OBORO; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.RANGER))) { newClassInfo = CLASS_INFO.RANGER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.REBELLION))) { newClassInfo = CLASS_INFO.REBELLION; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ROYAL_GUARD))) { newClassInfo = CLASS_INFO.ROYAL_GUARD; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.RUNE_KNIGHT))) { newClassInfo = CLASS_INFO.RUNE_KNIGHT; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SHADOW_CHASER))) { newClassInfo = CLASS_INFO.SHADOW_CHASER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SORCERER))) { newClassInfo = CLASS_INFO.SORCERER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_REAPER))) { newClassInfo = CLASS_INFO.SOUL_REAPER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_EMPEROR))) { newClassInfo = CLASS_INFO.STAR_EMPEROR; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SUMMONER))) { newClassInfo = CLASS_INFO.SUMMONER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE_EXPANDED))) { newClassInfo = CLASS_INFO.SUPER_NOVICE_EXPANDED; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SURA))) { newClassInfo = CLASS_INFO.SURA; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN_CROSS))) { newClassInfo = CLASS_INFO.ASSASSIN_CROSS; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CHAMPION))) { newClassInfo = CLASS_INFO.CHAMPION; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CREATOR))) { newClassInfo = CLASS_INFO.CREATOR; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLOWN))) { newClassInfo = CLASS_INFO.CLOWN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.GYPSY))) { newClassInfo = CLASS_INFO.GYPSY; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_PRIEST))) { newClassInfo = CLASS_INFO.HIGH_PRIEST; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_WIZARD))) { newClassInfo = CLASS_INFO.HIGH_WIZARD; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.LORD_KNIGHT))) { newClassInfo = CLASS_INFO.LORD_KNIGHT; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.PALADIN))) { newClassInfo = CLASS_INFO.PALADIN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.PROFESSOR))) { newClassInfo = CLASS_INFO.PROFESSOR; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.SNIPER))) { newClassInfo = CLASS_INFO.SNIPER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.STALKER))) { newClassInfo = CLASS_INFO.STALKER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.WHITESMITH))) { newClassInfo = CLASS_INFO.WHITESMITH; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.WANDERER))) { newClassInfo = CLASS_INFO.WANDERER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.WARLOCK))) { newClassInfo = CLASS_INFO.WARLOCK; }
                else                                                                                    { newClassInfo = CLASS_INFO.SUMMONER; }

                // A fresh object on each click, so an earlier selection is replaced rather than
                // changed in place.
                this.classInfo = new RagClassInformation();
                // Hands the chosen enum value to the new object; anything it derives from that
                // value is up to RagClassInformation.
                this.classInfo.SetClassInfo(newClassInfo);

                //창 종료
                if (parentWindow == null)
                {
                    // This is a fallback for a click that arrives before Page_Loaded has cached
                    // the window. Window.GetWindow returns null when the page is not hosted in a
                    // Window. In that case Close throws and the catch reports it, but classInfo
                    // has already been set.
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                // Closing the hosting window is what ends the selection. For a window opened with
                // ShowDialog, this makes that call return, and the caller can then read classInfo.
                parentWindow.Close();
            }
            catch (Exception ex) {
                // Shows a fixed class-selection failure message together with the exception.
                // Because Close was not reached, the page stays open and the user can click
                // another button.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Runs when the page is loaded into its host; each time it fires, it refreshes the cached
        /// window.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow walks up from the page to the Window that contains it, including
            // through a Frame, and returns null when there is none. In that case button_Click
            // retries the lookup on the first click.
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
