/*
 * Lets the user pick a character class from a page of buttons and hands the choice back through
 * the public classInfo field. All the buttons share one click handler. It compares the button's
 * Tag with the string form of each CLASS_INFO value in a fixed order, builds a RagClassInformation
 * from the match, and closes the window that hosts the page. The hosting window is looked up when
 * the page loads and cached in parentWindow. If that first lookup found nothing, the click handler
 * tries again. Exceptions raised during a click are shown to the user instead of propagating.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelect4W.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect4W : Page
    {
        /// <summary>
        /// Caches the Window that hosts this page, so each click can close it without searching
        /// again. It is filled by Page_Loaded, or lazily by button_Click if still null. Once it is
        /// set, it is never refreshed, so it keeps pointing at the first window found even if the
        /// page later moves.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// Holds the result of the last successful selection for code that keeps a reference to
        /// this page. It stays null until a click gets as far as the assignment in button_Click,
        /// and each later click replaces it with a new object.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// The constructor only builds the elements declared in the page's XAML. Nothing here sets
        /// classInfo or parentWindow.
        /// </summary>
        public PageClassSelect4W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared click handler for every class button. It maps the button's Tag to a CLASS_INFO
        /// value, stores it in classInfo and closes the hosting window. Tags that match no entry
        /// fall through to SUMMONER.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in the lookup, the GetWindow call or Close is reported here and produces
            // no result. The window then stays open, and classInfo is only replaced if the failure
            // happened after it was assigned.
            try
            {
                // If the sender is not a Button, the cast yields null and the first Tag access
                // below throws NullReferenceException, which is caught and reported like any other
                // failure.
                Button button = sender as Button;

                GlobalRagInfo.CLASS_INFO classValue = GlobalRagInfo.CLASS_INFO.NOVICE;

                // Tag is typed as object, so Equals runs on Tag's runtime type. A string Tag is
                // compared character by character and case-sensitively with each GetStringValue
                // result. A null Tag throws and lands in the catch block. Because the first match
                // wins, the order of this chain matters if two values ever share a string. For
                // example, a Tag equal to KNIGHT's string fails the seventeen earlier tests and
                // matches on the eighteenth, assuming those earlier strings differ.
                if (button.Tag.Equals(CLASS_INFO.NOVICE.GetStringValue()))
                    classValue = CLASS_INFO.NOVICE;

                else if (button.Tag.Equals(CLASS_INFO.ACOLYTE.GetStringValue()))
                    classValue = CLASS_INFO.ACOLYTE;

                else if (button.Tag.Equals(CLASS_INFO.ARCHER.GetStringValue()))
                    classValue = CLASS_INFO.ARCHER;

                else if (button.Tag.Equals(CLASS_INFO.GUNSLINGER.GetStringValue()))
                    classValue = CLASS_INFO.GUNSLINGER;

                else if (button.Tag.Equals(CLASS_INFO.MAGICIAN.GetStringValue()))
                    classValue = CLASS_INFO.MAGICIAN;

                else if (button.Tag.Equals(CLASS_INFO.MERCHANT.GetStringValue()))
                    classValue = CLASS_INFO.MERCHANT;

                else if (button.Tag.Equals(CLASS_INFO.NINJA.GetStringValue()))
                    classValue = CLASS_INFO.NINJA;

                else if (button.Tag.Equals(CLASS_INFO.SWORDMAN.GetStringValue()))
                    classValue = CLASS_INFO.SWORDMAN;

                else if (button.Tag.Equals(CLASS_INFO.TAEKWON.GetStringValue()))
                    classValue = CLASS_INFO.TAEKWON;

                else if (button.Tag.Equals(CLASS_INFO.THIEF.GetStringValue()))
                    classValue = CLASS_INFO.THIEF;

                else if (button.Tag.Equals(CLASS_INFO.ALCHEMIST.GetStringValue()))
                    classValue = CLASS_INFO.ALCHEMIST;

                else if (button.Tag.Equals(CLASS_INFO.ASSASSIN.GetStringValue()))
                    classValue = CLASS_INFO.ASSASSIN;

                else if (button.Tag.Equals(CLASS_INFO.BARD.GetStringValue()))
                    classValue = CLASS_INFO.BARD;

                else if (button.Tag.Equals(CLASS_INFO.BLACKSMITH.GetStringValue()))
                    classValue = CLASS_INFO.BLACKSMITH;

                else if (button.Tag.Equals(CLASS_INFO.CRUSADER.GetStringValue()))
                    classValue = CLASS_INFO.CRUSADER;

                else if (button.Tag.Equals(CLASS_INFO.DANCER.GetStringValue()))
                    classValue = CLASS_INFO.DANCER;

                else if (button.Tag.Equals(CLASS_INFO.HUNTER.GetStringValue()))
                    classValue = CLASS_INFO.HUNTER;

                else if (button.Tag.Equals(CLASS_INFO.KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.MONK.GetStringValue()))
                    classValue = CLASS_INFO.MONK;

                else if (button.Tag.Equals(CLASS_INFO.PRIEST.GetStringValue()))
                    classValue = CLASS_INFO.PRIEST;

                else if (button.Tag.Equals(CLASS_INFO.ROGUE.GetStringValue()))
                    classValue = CLASS_INFO.ROGUE;

                else if (button.Tag.Equals(CLASS_INFO.SAGE.GetStringValue()))
                    classValue = CLASS_INFO.SAGE;

                else if (button.Tag.Equals(CLASS_INFO.SOUL_LINKER.GetStringValue()))
                    classValue = CLASS_INFO.SOUL_LINKER;

                else if (button.Tag.Equals(CLASS_INFO.SUPER_NOVICE.GetStringValue()))
                    classValue = CLASS_INFO.SUPER_NOVICE;

                else if (button.Tag.Equals(CLASS_INFO.STAR_GLADIATOR.GetStringValue()))
                    classValue = CLASS_INFO.STAR_GLADIATOR;

                else if (button.Tag.Equals(CLASS_INFO.WIZARD.GetStringValue()))
                    classValue = CLASS_INFO.WIZARD;

                else if (button.Tag.Equals(CLASS_INFO.ARCH_BISHOP.GetStringValue()))
                    classValue = CLASS_INFO.ARCH_BISHOP;

                else if (button.Tag.Equals(CLASS_INFO.GENETIC.GetStringValue()))
                    classValue = CLASS_INFO.GENETIC;

                else if (button.Tag.Equals(CLASS_INFO.GUILLOTINE_CROSS.GetStringValue()))
                    classValue = CLASS_INFO.GUILLOTINE_CROSS;

                else if (button.Tag.Equals(CLASS_INFO.KAGEROU.GetStringValue()))
                    classValue = CLASS_INFO.KAGEROU;

                else if (button.Tag.Equals(CLASS_INFO.MINSTREL.GetStringValue()))
                    classValue = CLASS_INFO.MINSTREL;

                else if (button.Tag.Equals(CLASS_INFO.MECHANIC.GetStringValue()))
                    classValue = CLASS_INFO.MECHANIC;

                else if (button.Tag.Equals(CLASS_INFO.OBORO.GetStringValue()))
                    classValue = CLASS_INFO.OBORO;

                else if (button.Tag.Equals(CLASS_INFO.RANGER.GetStringValue()))
                    classValue = CLASS_INFO.RANGER;

                else if (button.Tag.Equals(CLASS_INFO.REBELLION.GetStringValue()))
                    classValue = CLASS_INFO.REBELLION;

                else if (button.Tag.Equals(CLASS_INFO.ROYAL_GUARD.GetStringValue()))
                    classValue = CLASS_INFO.ROYAL_GUARD;

                else if (button.Tag.Equals(CLASS_INFO.RUNE_KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.RUNE_KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.SHADOW_CHASER.GetStringValue()))
                    classValue = CLASS_INFO.SHADOW_CHASER;

                else if (button.Tag.Equals(CLASS_INFO.SORCERER.GetStringValue()))
                    classValue = CLASS_INFO.SORCERER;

                else if (button.Tag.Equals(CLASS_INFO.SOUL_REAPER.GetStringValue()))
                    classValue = CLASS_INFO.SOUL_REAPER;

                else if (button.Tag.Equals(CLASS_INFO.STAR_EMPEROR.GetStringValue()))
                    classValue = CLASS_INFO.STAR_EMPEROR;

                else if (button.Tag.Equals(CLASS_INFO.SUMMONER.GetStringValue()))
                    classValue = CLASS_INFO.SUMMONER;

                else if (button.Tag.Equals(CLASS_INFO.SUPER_NOVICE_EXPANDED.GetStringValue()))
                    classValue = CLASS_INFO.SUPER_NOVICE_EXPANDED;

                else if (button.Tag.Equals(CLASS_INFO.SURA.GetStringValue()))
                    classValue = CLASS_INFO.SURA;

                else if (button.Tag.Equals(CLASS_INFO.ASSASSIN_CROSS.GetStringValue()))
                    classValue = CLASS_INFO.ASSASSIN_CROSS;

                else if (button.Tag.Equals(CLASS_INFO.CHAMPION.GetStringValue()))
                    classValue = CLASS_INFO.CHAMPION;

                else if (button.Tag.Equals(CLASS_INFO.CREATOR.GetStringValue()))
                    classValue = CLASS_INFO.CREATOR;

                else if (button.Tag.Equals(CLASS_INFO.CLOWN.GetStringValue()))
                    classValue = CLASS_INFO.CLOWN;

                else if (button.Tag.Equals(CLASS_INFO.GYPSY.GetStringValue()))
                    classValue = CLASS_INFO.GYPSY;

                else if (button.Tag.Equals(CLASS_INFO.HIGH_PRIEST.GetStringValue()))
                    classValue = CLASS_INFO.HIGH_PRIEST;

                else if (button.Tag.Equals(CLASS_INFO.HIGH_WIZARD.GetStringValue()))
                    classValue = CLASS_INFO.HIGH_WIZARD;

                else if (button.Tag.Equals(CLASS_INFO.LORD_KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.LORD_KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.PALADIN.GetStringValue()))
                    classValue = CLASS_INFO.PALADIN;

                else if (button.Tag.Equals(CLASS_INFO.PROFESSOR.GetStringValue()))
                    classValue = CLASS_INFO.PROFESSOR;

                else if (button.Tag.Equals(CLASS_INFO.SNIPER.GetStringValue()))
                    classValue = CLASS_INFO.SNIPER;

                else if (button.Tag.Equals(CLASS_INFO.STALKER.GetStringValue()))
                    classValue = CLASS_INFO.STALKER;

                else if (button.Tag.Equals(CLASS_INFO.WHITESMITH.GetStringValue()))
                    classValue = CLASS_INFO.WHITESMITH;

                else if (button.Tag.Equals(CLASS_INFO.WANDERER.GetStringValue()))
                    classValue = CLASS_INFO.WANDERER;

                else if (button.Tag.Equals(CLASS_INFO.WARLOCK.GetStringValue()))
                    classValue = CLASS_INFO.WARLOCK;

                else if (button.Tag.Equals(CLASS_INFO.ABYSS_CHASER.GetStringValue()))
                    classValue = CLASS_INFO.ABYSS_CHASER;

                else if (button.Tag.Equals(CLASS_INFO.ARCH_MAGE.GetStringValue()))
                    classValue = CLASS_INFO.ARCH_MAGE;

                else if (button.Tag.Equals(CLASS_INFO.BIOLO.GetStringValue()))
                    classValue = CLASS_INFO.BIOLO;

                else if (button.Tag.Equals(CLASS_INFO.CARDINAL.GetStringValue()))
                    classValue = CLASS_INFO.CARDINAL;

                else if (button.Tag.Equals(CLASS_INFO.DRAGON_KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.DRAGON_KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.ELEMENTAL_MASTER.GetStringValue()))
                    classValue = CLASS_INFO.ELEMENTAL_MASTER;

                else if (button.Tag.Equals(CLASS_INFO.IMPERIAL_GUARD.GetStringValue()))
                    classValue = CLASS_INFO.IMPERIAL_GUARD;

                else if (button.Tag.Equals(CLASS_INFO.INQUISITOR.GetStringValue()))
                    classValue = CLASS_INFO.INQUISITOR;

                else if (button.Tag.Equals(CLASS_INFO.MEISTER.GetStringValue()))
                    classValue = CLASS_INFO.MEISTER;

                else if (button.Tag.Equals(CLASS_INFO.SHADOW_CROSS.GetStringValue()))
                    classValue = CLASS_INFO.SHADOW_CROSS;

                else if (button.Tag.Equals(CLASS_INFO.TROUBADOUR.GetStringValue()))
                    classValue = CLASS_INFO.TROUBADOUR;

                else if (button.Tag.Equals(CLASS_INFO.TROUVERE.GetStringValue()))
                    classValue = CLASS_INFO.TROUVERE;

                else if (button.Tag.Equals(CLASS_INFO.WINDHAWK.GetStringValue()))
                    classValue = CLASS_INFO.WINDHAWK;

                else
                    classValue = CLASS_INFO.SUMMONER;

                // A fresh object is created on every successful match instead of reusing the old
                // one. SetClassInfo fills it from the chosen enum value. This happens before the
                // window is closed, so the selection is already stored by the time anything reacts
                // to the close.
                classInfo = new RagClassInformation();
                classInfo.SetClassInfo(classValue);

				// Covers the case where Page_Loaded has not run yet or found no window. The lookup
				// then starts from the clicked button, which sits inside the same page.
				if(parentWindow == null)
				{
					parentWindow = Window.GetWindow(sender as DependencyObject);
				}

                // If Window.GetWindow returned null because the page is not hosted in a window,
                // this call throws NullReferenceException. In that case the catch block reports
                // it, while classInfo keeps the value just assigned.
                parentWindow.Close();
            }
            catch (Exception ex)
            {
                // Reports the failure through WindowErrorMessage.ShowFailure with a Korean message
                // about class selection and the caught exception. Nothing is rethrown, so the
                // click handler returns normally after the message.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Resolves the hosting window as soon as the page is part of the visual tree. In WPF,
        /// Loaded can be raised more than once, and the null check keeps the window found the first
        /// time. Window.GetWindow returns null when the sender is not inside a Window, and
        /// parentWindow then stays null until a click retries.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
			if(parentWindow == null)
			{
				parentWindow = Window.GetWindow(sender as DependencyObject);
			}
        }
    }
}
