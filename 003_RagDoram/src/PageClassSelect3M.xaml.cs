using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelect3M.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect3M : Page
    {
        /// <summary>
        /// This is cached when the page loads so that a click does not have to search the visual
        /// tree again.
        /// </summary>
        Window parentWindow = null;
        /// <summary>
        /// The caller reads the chosen job here after the hosting window closes. It stays null
        /// until a button click gets this far.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// The grid is built in InitializeComponent, and each button is wired to button_Click
        /// there. classInfo is not set until a click.
        /// </summary>
        public PageClassSelect3M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All the picture buttons share this handler, and their XAML Tag text picks the job. A tag
        /// must match a job's string value exactly, or the click is treated as Summoner.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in this handler is caught and dropped, including a sender that is not
            // a Button or a button with no Tag. In that case the window stays open. classInfo
            // keeps whatever was set before the failure, which may be its earlier value or the
            // new, partly set one.
            try
            {
                // The cast gives null for a sender that is not a Button. The next line then
                // throws, and the catch below absorbs it.
                Button btn = sender as Button;
                // Novice is only the starting value. A tag that matches nothing ends at the final
                // else and becomes Summoner, not Novice.
                GlobalRagInfo.CLASS_INFO type = GlobalRagInfo.CLASS_INFO.Novice;
                // Tags are tested in this order and the first match wins, so two jobs whose string
                // values are the same would always resolve to the earlier one. Tag is compared as
                // an object, so it only matches when its value equals the string value given for
                // that job.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Novice)))
                    type = GlobalRagInfo.CLASS_INFO.Novice;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Acolyte)))
                    type = GlobalRagInfo.CLASS_INFO.Acolyte;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Archer)))
                    type = GlobalRagInfo.CLASS_INFO.Archer;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Gunslinger)))
                    type = GlobalRagInfo.CLASS_INFO.Gunslinger;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Magician)))
                    type = GlobalRagInfo.CLASS_INFO.Magician;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Merchant)))
                    type = GlobalRagInfo.CLASS_INFO.Merchant;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Ninja)))
                    type = GlobalRagInfo.CLASS_INFO.Ninja;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Swordman)))
                    type = GlobalRagInfo.CLASS_INFO.Swordman;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Taekwon)))
                    type = GlobalRagInfo.CLASS_INFO.Taekwon;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Thief)))
                    type = GlobalRagInfo.CLASS_INFO.Thief;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Alchemist)))
                    type = GlobalRagInfo.CLASS_INFO.Alchemist;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Assassin)))
                    type = GlobalRagInfo.CLASS_INFO.Assassin;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Bard)))
                    type = GlobalRagInfo.CLASS_INFO.Bard;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Blacksmith)))
                    type = GlobalRagInfo.CLASS_INFO.Blacksmith;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Crusader)))
                    type = GlobalRagInfo.CLASS_INFO.Crusader;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Dancer)))
                    type = GlobalRagInfo.CLASS_INFO.Dancer;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Hunter)))
                    type = GlobalRagInfo.CLASS_INFO.Hunter;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Knight)))
                    type = GlobalRagInfo.CLASS_INFO.Knight;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Monk)))
                    type = GlobalRagInfo.CLASS_INFO.Monk;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Priest)))
                    type = GlobalRagInfo.CLASS_INFO.Priest;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Rogue)))
                    type = GlobalRagInfo.CLASS_INFO.Rogue;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Sage)))
                    type = GlobalRagInfo.CLASS_INFO.Sage;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SoulLinker)))
                    type = GlobalRagInfo.CLASS_INFO.SoulLinker;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SuperNovice)))
                    type = GlobalRagInfo.CLASS_INFO.SuperNovice;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.StarGladiator)))
                    type = GlobalRagInfo.CLASS_INFO.StarGladiator;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Wizard)))
                    type = GlobalRagInfo.CLASS_INFO.Wizard;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ArchBishop)))
                    type = GlobalRagInfo.CLASS_INFO.ArchBishop;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Geneticist)))
                    type = GlobalRagInfo.CLASS_INFO.Geneticist;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.GuillotineCross)))
                    type = GlobalRagInfo.CLASS_INFO.GuillotineCross;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Kagerou)))
                    type = GlobalRagInfo.CLASS_INFO.Kagerou;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Maestro)))
                    type = GlobalRagInfo.CLASS_INFO.Maestro;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Mechanic)))
                    type = GlobalRagInfo.CLASS_INFO.Mechanic;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Oboro)))
                    type = GlobalRagInfo.CLASS_INFO.Oboro;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Ranger)))
                    type = GlobalRagInfo.CLASS_INFO.Ranger;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Revel)))
                    type = GlobalRagInfo.CLASS_INFO.Revel;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RoyalGuard)))
                    type = GlobalRagInfo.CLASS_INFO.RoyalGuard;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.RuneKnight)))
                    type = GlobalRagInfo.CLASS_INFO.RuneKnight;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.ShadowChaser)))
                    type = GlobalRagInfo.CLASS_INFO.ShadowChaser;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Sorcerer)))
                    type = GlobalRagInfo.CLASS_INFO.Sorcerer;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SoulReaper)))
                    type = GlobalRagInfo.CLASS_INFO.SoulReaper;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.StarEmperor)))
                    type = GlobalRagInfo.CLASS_INFO.StarEmperor;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Summoner)))
                    type = GlobalRagInfo.CLASS_INFO.Summoner;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.SuperNoviceEx)))
                    type = GlobalRagInfo.CLASS_INFO.SuperNoviceEx;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Shura)))
                    type = GlobalRagInfo.CLASS_INFO.Shura;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.AssassinCross)))
                    type = GlobalRagInfo.CLASS_INFO.AssassinCross;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Champion)))
                    type = GlobalRagInfo.CLASS_INFO.Champion;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Creator)))
                    type = GlobalRagInfo.CLASS_INFO.Creator;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Clown)))
                    type = GlobalRagInfo.CLASS_INFO.Clown;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Gypsy)))
                    type = GlobalRagInfo.CLASS_INFO.Gypsy;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HighPriest)))
                    type = GlobalRagInfo.CLASS_INFO.HighPriest;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.HighWizard)))
                    type = GlobalRagInfo.CLASS_INFO.HighWizard;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.LordKnight)))
                    type = GlobalRagInfo.CLASS_INFO.LordKnight;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Paladin)))
                    type = GlobalRagInfo.CLASS_INFO.Paladin;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Professor)))
                    type = GlobalRagInfo.CLASS_INFO.Professor;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Sniper)))
                    type = GlobalRagInfo.CLASS_INFO.Sniper;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Stalker)))
                    type = GlobalRagInfo.CLASS_INFO.Stalker;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Whitesmith)))
                    type = GlobalRagInfo.CLASS_INFO.Whitesmith;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Wanderer)))
                    type = GlobalRagInfo.CLASS_INFO.Wanderer;
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.Warlock)))
                    type = GlobalRagInfo.CLASS_INFO.Warlock;
                else
                    type = GlobalRagInfo.CLASS_INFO.Summoner;

                // A new instance is built on every click, so the caller sees only the job from the
                // last click before the window closed.
                classInfo = new GlobalRagInfo.RagClassInformation();
                // The job details are filled here, before Close, so the caller can read classInfo
                // as soon as the hosting window has shut.
                classInfo.SetClassInfo(type);

                // If a click arrives before Page_Loaded, the window has not been cached yet, so it
                // is looked up from the clicked button instead.
                if (parentWindow == null)
                {
                    // The button sits inside this page, so the window found from it is the same
                    // one that hosts the page.
                    parentWindow = Window.GetWindow((DependencyObject)sender);
                }

                // Closing the window is the last step, so the job is already stored in classInfo
                // when the caller resumes.
                parentWindow.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// This stores the hosting window once the page is in the tree. Before that point,
        /// GetWindow has no window to find.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The sender here is the page itself, so this finds the window that hosts the page.
            parentWindow = Window.GetWindow((DependencyObject)sender);
        }
    }
}
