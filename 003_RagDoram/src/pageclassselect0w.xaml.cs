using GlobalRagInfo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// pageclassselect0w.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect0W : System.Windows.Controls.Page
    {
        /// <summary>
        /// This is the Window that hosts this page. It is found at load time or on the first click,
        /// and it is closed once a class has been chosen.
        /// </summary>
        private Window parentWindow;
        /// <summary>
        /// The caller reads this public field after the hosting window closes to learn which class
        /// was picked. It is null if the window was closed without a button press.
        /// </summary>
        public RagClassInformation classInfo;

        public PageClassSelect0W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the shared Click handler for every class button. Each button's Tag must hold the
        /// string value of one CLASS_INFO member. The handler maps that string to the enum, stores
        /// the class information for the caller, and then closes the hosting window.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // If sender is not a Button, or its Tag is null, the Equals call throws. The catch
            // below then ends the handler with no selection made and the window left open. An
            // exception thrown after classInfo is assigned leaves the new classInfo in place while
            // the window stays open.
            try
            {
                Button btn = sender as Button;

                // This initial value is always overwritten, because every branch of the chain
                // below, including the final else, assigns classtype.
                CLASS_INFO classtype = CLASS_INFO.CHARACTER_NOVICE;


                // Tag is an object, so this only matches when the button's Tag is a string equal
                // to the enum value's string form, compared ordinally and case-sensitively. The
                // first branch that matches wins, so if two enum values share a string, the
                // earlier branch takes it.
                if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_NOVICE)))
                {
                    classtype = CLASS_INFO.CHARACTER_NOVICE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ACOLYTE)))
                {
                    classtype = CLASS_INFO.CHARACTER_ACOLYTE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ARCHER)))
                {
                    classtype = CLASS_INFO.CHARACTER_ARCHER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_GUNSLINGER)))
                {
                    classtype = CLASS_INFO.CHARACTER_GUNSLINGER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_MAGE)))
                {
                    classtype = CLASS_INFO.CHARACTER_MAGE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_MERCHANT)))
                {
                    classtype = CLASS_INFO.CHARACTER_MERCHANT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_NINJA)))
                {
                    classtype = CLASS_INFO.CHARACTER_NINJA;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SWORDMAN)))
                {
                    classtype = CLASS_INFO.CHARACTER_SWORDMAN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_TAEKWON)))
                {
                    classtype = CLASS_INFO.CHARACTER_TAEKWON;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_THIEF)))
                {
                    classtype = CLASS_INFO.CHARACTER_THIEF;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ALCHEMIST)))
                {
                    classtype = CLASS_INFO.CHARACTER_ALCHEMIST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ASSASSIN)))
                {
                    classtype = CLASS_INFO.CHARACTER_ASSASSIN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_BARD)))
                {
                    classtype = CLASS_INFO.CHARACTER_BARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_BLACKSMITH)))
                {
                    classtype = CLASS_INFO.CHARACTER_BLACKSMITH;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_CRUSADER)))
                {
                    classtype = CLASS_INFO.CHARACTER_CRUSADER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_DANCER)))
                {
                    classtype = CLASS_INFO.CHARACTER_DANCER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_HUNTER)))
                {
                    classtype = CLASS_INFO.CHARACTER_HUNTER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_KNIGHT)))
                {
                    classtype = CLASS_INFO.CHARACTER_KNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_MONK)))
                {
                    classtype = CLASS_INFO.CHARACTER_MONK;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_PRIEST)))
                {
                    classtype = CLASS_INFO.CHARACTER_PRIEST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ROGUE)))
                {
                    classtype = CLASS_INFO.CHARACTER_ROGUE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SAGE)))
                {
                    classtype = CLASS_INFO.CHARACTER_SAGE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SOULLINKER)))
                {
                    classtype = CLASS_INFO.CHARACTER_SOULLINKER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SUPERNOVICE)))
                {
                    classtype = CLASS_INFO.CHARACTER_SUPERNOVICE;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_STARGLADIATOR)))
                {
                    classtype = CLASS_INFO.CHARACTER_STARGLADIATOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_WIZARD)))
                {
                    classtype = CLASS_INFO.CHARACTER_WIZARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ARCHBISHOP)))
                {
                    classtype = CLASS_INFO.CHARACTER_ARCHBISHOP;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_GENETIC)))
                {
                    classtype = CLASS_INFO.CHARACTER_GENETIC;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_GUILLOTINECROSS)))
                {
                    classtype = CLASS_INFO.CHARACTER_GUILLOTINECROSS;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_KAGEROU)))
                {
                    classtype = CLASS_INFO.CHARACTER_KAGEROU;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_MINSTREL)))
                {
                    classtype = CLASS_INFO.CHARACTER_MINSTREL;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_MECHANIC)))
                {
                    classtype = CLASS_INFO.CHARACTER_MECHANIC;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_OBORO)))
                {
                    classtype = CLASS_INFO.CHARACTER_OBORO;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_RANGER)))
                {
                    classtype = CLASS_INFO.CHARACTER_RANGER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_REBELLION)))
                {
                    classtype = CLASS_INFO.CHARACTER_REBELLION;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ROYALGUARD)))
                {
                    classtype = CLASS_INFO.CHARACTER_ROYALGUARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_RUNEKNIGHT)))
                {
                    classtype = CLASS_INFO.CHARACTER_RUNEKNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SHADOWCHASER)))
                {
                    classtype = CLASS_INFO.CHARACTER_SHADOWCHASER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SORCERER)))
                {
                    classtype = CLASS_INFO.CHARACTER_SORCERER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SOULREAPER)))
                {
                    classtype = CLASS_INFO.CHARACTER_SOULREAPER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_STAREMPEROR)))
                {
                    classtype = CLASS_INFO.CHARACTER_STAREMPEROR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SUMMONER)))
                {
                    classtype = CLASS_INFO.CHARACTER_SUMMONER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SUPERNOVICE_EX)))
                {
                    classtype = CLASS_INFO.CHARACTER_SUPERNOVICE_EX;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SURA)))
                {
                    classtype = CLASS_INFO.CHARACTER_SURA;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_ASSASSINCROSS)))
                {
                    classtype = CLASS_INFO.CHARACTER_ASSASSINCROSS;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_CHAMPION)))
                {
                    classtype = CLASS_INFO.CHARACTER_CHAMPION;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_CREATOR)))
                {
                    classtype = CLASS_INFO.CHARACTER_CREATOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_CLOWN)))
                {
                    classtype = CLASS_INFO.CHARACTER_CLOWN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_GYPSY)))
                {
                    classtype = CLASS_INFO.CHARACTER_GYPSY;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_HIGHPRIEST)))
                {
                    classtype = CLASS_INFO.CHARACTER_HIGHPRIEST;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_HIGHWIZARD)))
                {
                    classtype = CLASS_INFO.CHARACTER_HIGHWIZARD;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_LORDKNIGHT)))
                {
                    classtype = CLASS_INFO.CHARACTER_LORDKNIGHT;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_PALADIN)))
                {
                    classtype = CLASS_INFO.CHARACTER_PALADIN;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_PROFESSOR)))
                {
                    classtype = CLASS_INFO.CHARACTER_PROFESSOR;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_SNIPER)))
                {
                    classtype = CLASS_INFO.CHARACTER_SNIPER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_STALKER)))
                {
                    classtype = CLASS_INFO.CHARACTER_STALKER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_WHITESMITH)))
                {
                    classtype = CLASS_INFO.CHARACTER_WHITESMITH;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_WANDERER)))
                {
                    classtype = CLASS_INFO.CHARACTER_WANDERER;
                }
                else if (btn.Tag.Equals(StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CHARACTER_WARLOCK)))
                {
                    classtype = CLASS_INFO.CHARACTER_WARLOCK;
                }
                else
                {
                    // Any Tag that matches none of the branches above ends up as SUMMONER, so a
                    // button with a mistyped or missing string value still selects a class and
                    // closes the window.
                    classtype = CLASS_INFO.CHARACTER_SUMMONER;
                }

                // A new RagClassInformation is created on every click, so a caller holding an
                // earlier reference does not see later selections. The field stays null until the
                // first successful click.
                classInfo = new RagClassInformation();
                classInfo.SetClassInfo(classtype);

                // parentWindow is normally cached by Page_Loaded. This lookup covers a click that
                // arrives before Loaded has run or when that lookup returned null.
                // Window.GetWindow walks up from the button to its hosting Window.
                if ( parentWindow == null )
                {
                    // If the page is not inside a Window, GetWindow returns null. Close then
                    // throws and the exception is swallowed by the catch below.
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                // Close runs only after classInfo has been filled in, so code that reads classInfo
                // once the window has closed sees the chosen class.
                parentWindow.Close();
            }
            catch ( Exception )
            {

            }
        }

        /// <summary>
        /// sender here is the page itself. GetWindow resolves the Window the page is hosted in.
        /// This runs again each time the page is loaded, so it always replaces any earlier value.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
