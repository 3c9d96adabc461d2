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
        /// Window that hosts this page, looked up lazily and cached. It stays null until
        /// Page_Loaded or the first click finds it.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// Result of the selection, read by the code that opened the window. It is null until a
        /// button click reaches the assignment in button_Click.
        /// </summary>
        public RagClassInformation classInfo;

        public PageClassSelect4W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared click handler for every class button. It maps the button's Tag to a CLASS_INFO
        /// value, stores it in classInfo and closes the hosting window. Tags that match no entry
        /// fall through to JOB_SUMMONER.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in the lookup, the GetWindow call or Close is caught here and produces
            // no result. The window then stays open, and classInfo is only replaced if the failure
            // happened after it was assigned.
            try
            {
                // The handler expects a Button as sender. With any other sender this is null, and
                // the Tag access below throws into the catch.
                Button button = sender as Button;

                // This starting value is always overwritten, because every path through the chain
                // below assigns classValue, including the final else.
                GlobalRagInfo.CLASS_INFO classValue = GlobalRagInfo.CLASS_INFO.JOB_NOVICE;

                // Each Tag is compared with object.Equals against the string from GetStringValue,
                // so a match needs a Tag that is a string with exactly the same text and casing.
                // The first match in this chain wins, so if two entries ever returned the same
                // string, the earlier one would be chosen.
                if (button.Tag.Equals(CLASS_INFO.JOB_NOVICE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_NOVICE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ACOLYTE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ACOLYTE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ARCHER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ARCHER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_GUNSLINGER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_GUNSLINGER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_MAGE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_MAGE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_MERCHANT.GetStringValue()))
                    classValue = CLASS_INFO.JOB_MERCHANT;

                else if (button.Tag.Equals(CLASS_INFO.JOB_NINJA.GetStringValue()))
                    classValue = CLASS_INFO.JOB_NINJA;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SWORDMAN.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SWORDMAN;

                else if (button.Tag.Equals(CLASS_INFO.JOB_TAEKWON.GetStringValue()))
                    classValue = CLASS_INFO.JOB_TAEKWON;

                else if (button.Tag.Equals(CLASS_INFO.JOB_THIEF.GetStringValue()))
                    classValue = CLASS_INFO.JOB_THIEF;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ALCHEMIST.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ALCHEMIST;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ASSASSIN.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ASSASSIN;

                else if (button.Tag.Equals(CLASS_INFO.JOB_BARD.GetStringValue()))
                    classValue = CLASS_INFO.JOB_BARD;

                else if (button.Tag.Equals(CLASS_INFO.JOB_BLACKSMITH.GetStringValue()))
                    classValue = CLASS_INFO.JOB_BLACKSMITH;

                else if (button.Tag.Equals(CLASS_INFO.JOB_CRUSADER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_CRUSADER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_DANCER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_DANCER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_HUNTER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_HUNTER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.JOB_KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.JOB_MONK.GetStringValue()))
                    classValue = CLASS_INFO.JOB_MONK;

                else if (button.Tag.Equals(CLASS_INFO.JOB_PRIEST.GetStringValue()))
                    classValue = CLASS_INFO.JOB_PRIEST;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ROGUE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ROGUE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SAGE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SAGE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SOUL_LINKER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SOUL_LINKER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SUPER_NOVICE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SUPER_NOVICE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_STAR_GLADIATOR.GetStringValue()))
                    classValue = CLASS_INFO.JOB_STAR_GLADIATOR;

                else if (button.Tag.Equals(CLASS_INFO.JOB_WIZARD.GetStringValue()))
                    classValue = CLASS_INFO.JOB_WIZARD;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ARCH_BISHOP.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ARCH_BISHOP;

                else if (button.Tag.Equals(CLASS_INFO.JOB_GENETIC.GetStringValue()))
                    classValue = CLASS_INFO.JOB_GENETIC;

                else if (button.Tag.Equals(CLASS_INFO.JOB_GUILLOTINE_CROSS.GetStringValue()))
                    classValue = CLASS_INFO.JOB_GUILLOTINE_CROSS;

                else if (button.Tag.Equals(CLASS_INFO.JOB_KAGEROU.GetStringValue()))
                    classValue = CLASS_INFO.JOB_KAGEROU;

                else if (button.Tag.Equals(CLASS_INFO.JOB_MINSTREL.GetStringValue()))
                    classValue = CLASS_INFO.JOB_MINSTREL;

                else if (button.Tag.Equals(CLASS_INFO.JOB_MECHANIC.GetStringValue()))
                    classValue = CLASS_INFO.JOB_MECHANIC;

                else if (button.Tag.Equals(CLASS_INFO.JOB_OBORO.GetStringValue()))
                    classValue = CLASS_INFO.JOB_OBORO;

                else if (button.Tag.Equals(CLASS_INFO.JOB_RANGER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_RANGER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_REBELLION.GetStringValue()))
                    classValue = CLASS_INFO.JOB_REBELLION;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ROYAL_GUARD.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ROYAL_GUARD;

                else if (button.Tag.Equals(CLASS_INFO.JOB_RUNE_KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.JOB_RUNE_KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SHADOW_CHASER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SHADOW_CHASER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SORCERER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SORCERER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SOUL_REAPER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SOUL_REAPER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_STAR_EMPEROR.GetStringValue()))
                    classValue = CLASS_INFO.JOB_STAR_EMPEROR;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SUMMONER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SUMMONER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SUPER_NOVICE_E.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SUPER_NOVICE_E;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SURA.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SURA;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ASSASSIN_CROSS.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ASSASSIN_CROSS;

                else if (button.Tag.Equals(CLASS_INFO.JOB_CHAMPION.GetStringValue()))
                    classValue = CLASS_INFO.JOB_CHAMPION;

                else if (button.Tag.Equals(CLASS_INFO.JOB_CREATOR.GetStringValue()))
                    classValue = CLASS_INFO.JOB_CREATOR;

                else if (button.Tag.Equals(CLASS_INFO.JOB_CLOWN.GetStringValue()))
                    classValue = CLASS_INFO.JOB_CLOWN;

                else if (button.Tag.Equals(CLASS_INFO.JOB_GYPSY.GetStringValue()))
                    classValue = CLASS_INFO.JOB_GYPSY;

                else if (button.Tag.Equals(CLASS_INFO.JOB_HIGH_PRIEST.GetStringValue()))
                    classValue = CLASS_INFO.JOB_HIGH_PRIEST;

                else if (button.Tag.Equals(CLASS_INFO.JOB_HIGH_WIZARD.GetStringValue()))
                    classValue = CLASS_INFO.JOB_HIGH_WIZARD;

                else if (button.Tag.Equals(CLASS_INFO.JOB_LORD_KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.JOB_LORD_KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.JOB_PALADIN.GetStringValue()))
                    classValue = CLASS_INFO.JOB_PALADIN;

                else if (button.Tag.Equals(CLASS_INFO.JOB_PROFESSOR.GetStringValue()))
                    classValue = CLASS_INFO.JOB_PROFESSOR;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SNIPER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SNIPER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_STALKER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_STALKER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_WHITESMITH.GetStringValue()))
                    classValue = CLASS_INFO.JOB_WHITESMITH;

                else if (button.Tag.Equals(CLASS_INFO.JOB_WANDERER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_WANDERER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_WARLOCK.GetStringValue()))
                    classValue = CLASS_INFO.JOB_WARLOCK;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ABYSS_CHASER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ABYSS_CHASER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ARCH_MAGE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ARCH_MAGE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_BIOLO.GetStringValue()))
                    classValue = CLASS_INFO.JOB_BIOLO;

                else if (button.Tag.Equals(CLASS_INFO.JOB_Cardinal.GetStringValue()))
                    classValue = CLASS_INFO.JOB_Cardinal;

                else if (button.Tag.Equals(CLASS_INFO.JOB_DRAGON_KNIGHT.GetStringValue()))
                    classValue = CLASS_INFO.JOB_DRAGON_KNIGHT;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ELEMENTAL_MASTER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ELEMENTAL_MASTER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_ImperialGuard.GetStringValue()))
                    classValue = CLASS_INFO.JOB_ImperialGuard;

                else if (button.Tag.Equals(CLASS_INFO.JOB_INQUISITOR.GetStringValue()))
                    classValue = CLASS_INFO.JOB_INQUISITOR;

                else if (button.Tag.Equals(CLASS_INFO.JOB_MEISTER.GetStringValue()))
                    classValue = CLASS_INFO.JOB_MEISTER;

                else if (button.Tag.Equals(CLASS_INFO.JOB_SHADOW_CROSS.GetStringValue()))
                    classValue = CLASS_INFO.JOB_SHADOW_CROSS;

                else if (button.Tag.Equals(CLASS_INFO.JOB_TROUBADOUR.GetStringValue()))
                    classValue = CLASS_INFO.JOB_TROUBADOUR;

                else if (button.Tag.Equals(CLASS_INFO.JOB_TROUVERE.GetStringValue()))
                    classValue = CLASS_INFO.JOB_TROUVERE;

                else if (button.Tag.Equals(CLASS_INFO.JOB_Windhawk.GetStringValue()))
                    classValue = CLASS_INFO.JOB_Windhawk;

                else
                    classValue = CLASS_INFO.JOB_SUMMONER;

                // A fresh RagClassInformation is built on every click rather than updating an
                // existing one. It is assigned before the window closes so that code reading
                // classInfo after the window shuts down sees the new choice.
                classInfo = new RagClassInformation();
                // If lookup fails before this point, classInfo keeps whatever it held before,
                // which is null if no click ever succeeded.
                classInfo.SetClassInfo(classValue);

				// The window is normally cached by Page_Loaded. This check covers a click that
				// arrives while the cache is still empty, and finds the window from the clicked
				// button instead.
				if(parentWindow == null)
				{
					// Window.GetWindow walks up from the element to the window that hosts it. It
					// returns null when the element is not inside a window.
					parentWindow = Window.GetWindow(sender as DependencyObject);
				}

                // Closing the hosting window is how the selection is handed back. The page does
                // not raise an event of its own.
                parentWindow.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Caches the hosting window once the page is in the visual tree, which is the earliest
        /// point at which GetWindow can find it.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
			// Only look up the window if it has not been cached yet, so a later Loaded event keeps
			// the first window found.
			if(parentWindow == null)
			{
				// The sender here is the page itself, so the lookup starts from the page rather
				// than from a button.
				parentWindow = Window.GetWindow(sender as DependencyObject);
			}
        }
    }
}
