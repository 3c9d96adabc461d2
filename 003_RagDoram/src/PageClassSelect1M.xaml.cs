using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    /// <summary>
    ///   PageClassSelect1M.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect1M : Page
    {
        /// <summary>
        /// Cached by Page_Loaded so a click can close the hosting window without looking it up
        /// again. It stays null if the page is not hosted in a window.
        /// </summary>
        Window parentWindow = null;
        /// <summary>
        /// Result for the caller. It is null until a button is clicked, and is replaced with a new
        /// object on every click rather than updated in place.
        /// </summary>
        public RagClassInformation classInfo;

        public PageClassSelect1M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared handler for every button on the grid. The clicked button's Tag picks the class,
        /// the result goes into classInfo, and then the hosting window closes. The caller reads
        /// classInfo after the window has closed.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception thrown here is caught and dropped. The window then stays open, and
            // classInfo keeps whatever it held before, or stays null.
            try
            {
                // The handler is only wired to Buttons in the XAML, so the cast is expected to
                // succeed.
                Button b = sender as Button;
                // This starting value is always overwritten by the chain below, because the final
                // else also assigns a value.
                CLASS_INFO Class_Info = CLASS_INFO.Novice;
               
                // Tag is an object, so Equals only matches when the Tag holds a string equal to
                // that class's string value. A non-string Tag matches nothing and ends in the
                // final else. The first match in this chain wins, so two classes with the same
                // string value would resolve to the earlier one. A new class needs its own branch
                // here, or its button falls through to Summoner.
                if (b.Tag.Equals(CLASS_INFO.Novice.GetStringValue()))
                { Class_Info = CLASS_INFO.Novice; }
                else if (b.Tag.Equals(CLASS_INFO.Acolyte.GetStringValue()))
                { Class_Info = CLASS_INFO.Acolyte; }
                else if (b.Tag.Equals(CLASS_INFO.Archer.GetStringValue()))
                { Class_Info = CLASS_INFO.Archer; }
                else if (b.Tag.Equals(CLASS_INFO.Gunslinger.GetStringValue()))
                { Class_Info = CLASS_INFO.Gunslinger; }
                else if (b.Tag.Equals(CLASS_INFO.Mage.GetStringValue()))
                { Class_Info = CLASS_INFO.Mage; }
                else if (b.Tag.Equals(CLASS_INFO.Merchant.GetStringValue()))
                { Class_Info = CLASS_INFO.Merchant; }
                else if (b.Tag.Equals(CLASS_INFO.Ninja.GetStringValue()))
                { Class_Info = CLASS_INFO.Ninja; }
                else if (b.Tag.Equals(CLASS_INFO.Swordsman.GetStringValue()))
                { Class_Info = CLASS_INFO.Swordsman; }
                else if (b.Tag.Equals(CLASS_INFO.Taekwon.GetStringValue()))
                { Class_Info = CLASS_INFO.Taekwon; }
                else if (b.Tag.Equals(CLASS_INFO.Thief.GetStringValue()))
                { Class_Info = CLASS_INFO.Thief; }
                else if (b.Tag.Equals(CLASS_INFO.Alchemist.GetStringValue()))
                { Class_Info = CLASS_INFO.Alchemist; }
                else if (b.Tag.Equals(CLASS_INFO.Assassin.GetStringValue()))
                { Class_Info = CLASS_INFO.Assassin; }
                else if (b.Tag.Equals(CLASS_INFO.Bard.GetStringValue()))
                { Class_Info = CLASS_INFO.Bard; }
                else if (b.Tag.Equals(CLASS_INFO.Blacksmith.GetStringValue()))
                { Class_Info = CLASS_INFO.Blacksmith; }
                else if (b.Tag.Equals(CLASS_INFO.Crusader.GetStringValue()))
                { Class_Info = CLASS_INFO.Crusader; }
                else if (b.Tag.Equals(CLASS_INFO.Dancer.GetStringValue()))
                { Class_Info = CLASS_INFO.Dancer; }
                else if (b.Tag.Equals(CLASS_INFO.Hunter.GetStringValue()))
                { Class_Info = CLASS_INFO.Hunter; }
                else if (b.Tag.Equals(CLASS_INFO.Knight.GetStringValue()))
                { Class_Info = CLASS_INFO.Knight; }
                else if (b.Tag.Equals(CLASS_INFO.Monk.GetStringValue()))
                { Class_Info = CLASS_INFO.Monk; }
                else if (b.Tag.Equals(CLASS_INFO.Priest.GetStringValue()))
                { Class_Info = CLASS_INFO.Priest; }
                else if (b.Tag.Equals(CLASS_INFO.Rogue.GetStringValue()))
                { Class_Info = CLASS_INFO.Rogue; }
                else if (b.Tag.Equals(CLASS_INFO.Sage.GetStringValue()))
                { Class_Info = CLASS_INFO.Sage; }
                else if (b.Tag.Equals(CLASS_INFO.Soul_Linker.GetStringValue()))
                { Class_Info = CLASS_INFO.Soul_Linker; }
                else if (b.Tag.Equals(CLASS_INFO.Super_Novice.GetStringValue()))
                { Class_Info = CLASS_INFO.Super_Novice; }
                else if (b.Tag.Equals(CLASS_INFO.Star_Gladiator.GetStringValue()))
                { Class_Info = CLASS_INFO.Star_Gladiator; }
                else if (b.Tag.Equals(CLASS_INFO.Wizard.GetStringValue()))
                { Class_Info = CLASS_INFO.Wizard; }
                else if (b.Tag.Equals(CLASS_INFO.Arch_Bishop.GetStringValue()))
                { Class_Info = CLASS_INFO.Arch_Bishop; }
                else if (b.Tag.Equals(CLASS_INFO.Genetic.GetStringValue()))
                { Class_Info = CLASS_INFO.Genetic; }
                else if (b.Tag.Equals(CLASS_INFO.Guillotine_Cross.GetStringValue()))
                { Class_Info = CLASS_INFO.Guillotine_Cross; }
                else if (b.Tag.Equals(CLASS_INFO.Kagerou.GetStringValue()))
                { Class_Info = CLASS_INFO.Kagerou; }
                else if (b.Tag.Equals(CLASS_INFO.Minstrel.GetStringValue()))
                { Class_Info = CLASS_INFO.Minstrel; }
                else if (b.Tag.Equals(CLASS_INFO.Mechanic.GetStringValue()))
                { Class_Info = CLASS_INFO.Mechanic; }
                else if (b.Tag.Equals(CLASS_INFO.Oboro.GetStringValue()))
                { Class_Info = CLASS_INFO.Oboro; }
                else if (b.Tag.Equals(CLASS_INFO.Ranger.GetStringValue()))
                { Class_Info = CLASS_INFO.Ranger; }
                else if (b.Tag.Equals(CLASS_INFO.Rebellion.GetStringValue()))
                { Class_Info = CLASS_INFO.Rebellion; }
                else if (b.Tag.Equals(CLASS_INFO.Royal_Guard.GetStringValue()))
                { Class_Info = CLASS_INFO.Royal_Guard; }
                else if (b.Tag.Equals(CLASS_INFO.Rune_Knight.GetStringValue()))
                { Class_Info = CLASS_INFO.Rune_Knight; }
                else if (b.Tag.Equals(CLASS_INFO.Shadow_Chaser.GetStringValue()))
                { Class_Info = CLASS_INFO.Shadow_Chaser; }
                else if (b.Tag.Equals(CLASS_INFO.Sorcerer.GetStringValue()))
                { Class_Info = CLASS_INFO.Sorcerer; }
                else if (b.Tag.Equals(CLASS_INFO.Soul_Reaper.GetStringValue()))
                { Class_Info = CLASS_INFO.Soul_Reaper; }
                else if (b.Tag.Equals(CLASS_INFO.Star_Emperor.GetStringValue()))
                { Class_Info = CLASS_INFO.Star_Emperor; }
                else if (b.Tag.Equals(CLASS_INFO.Summoner.GetStringValue()))
                { Class_Info = CLASS_INFO.Summoner; }
                else if (b.Tag.Equals(CLASS_INFO.Super_Novice_Expanded.GetStringValue()))
                { Class_Info = CLASS_INFO.Super_Novice_Expanded; }
                else if (b.Tag.Equals(CLASS_INFO.Sura.GetStringValue()))
                { Class_Info = CLASS_INFO.Sura; }
                else if (b.Tag.Equals(CLASS_INFO.Assassin_Cross.GetStringValue()))
                { Class_Info = CLASS_INFO.Assassin_Cross; }
                else if (b.Tag.Equals(CLASS_INFO.Champion.GetStringValue()))
                { Class_Info = CLASS_INFO.Champion; }
                else if (b.Tag.Equals(CLASS_INFO.Creator.GetStringValue()))
                { Class_Info = CLASS_INFO.Creator; }
                else if (b.Tag.Equals(CLASS_INFO.Clown.GetStringValue()))
                { Class_Info = CLASS_INFO.Clown; }
                else if (b.Tag.Equals(CLASS_INFO.Gypsy.GetStringValue()))
                { Class_Info = CLASS_INFO.Gypsy; }
                else if (b.Tag.Equals(CLASS_INFO.High_Priest.GetStringValue()))
                { Class_Info = CLASS_INFO.High_Priest; }
                else if (b.Tag.Equals(CLASS_INFO.High_Wizard.GetStringValue()))
                { Class_Info = CLASS_INFO.High_Wizard; }
                else if (b.Tag.Equals(CLASS_INFO.Lord_Knight.GetStringValue()))
                { Class_Info = CLASS_INFO.Lord_Knight; }
                else if (b.Tag.Equals(CLASS_INFO.Paladin.GetStringValue()))
                { Class_Info = CLASS_INFO.Paladin; }
                else if (b.Tag.Equals(CLASS_INFO.Professor.GetStringValue()))
                { Class_Info = CLASS_INFO.Professor; }
                else if (b.Tag.Equals(CLASS_INFO.Sniper.GetStringValue()))
                { Class_Info = CLASS_INFO.Sniper; }
                else if (b.Tag.Equals(CLASS_INFO.Stalker.GetStringValue()))
                { Class_Info = CLASS_INFO.Stalker; }
                else if (b.Tag.Equals(CLASS_INFO.Whitesmith.GetStringValue()))
                { Class_Info = CLASS_INFO.Whitesmith; }
                else if (b.Tag.Equals(CLASS_INFO.Wanderer.GetStringValue()))
                { Class_Info = CLASS_INFO.Wanderer; }
                else if (b.Tag.Equals(CLASS_INFO.Warlock.GetStringValue()))
                { Class_Info = CLASS_INFO.Warlock; }
                else { Class_Info = CLASS_INFO.Summoner; }

                // The new object is created only after the class has been resolved, so a failure
                // while matching leaves the previous classInfo in place.
                classInfo = new RagClassInformation();
                classInfo.SetClassInfo(Class_Info);

                // This is a fallback for a click that arrives when Page_Loaded did not find a
                // window, for example before the page was attached to one.
                if (parentWindow == null)
                {
                    // The lookup starts from the button itself, because any element inside the
                    // page leads to the same hosting window.
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                // If no window can be found, this throws. The catch swallows it, so the selection
                // is stored but nothing closes.
                parentWindow.Close();
            }
            catch (System.Exception)
            {
              
            }
            
        }

        /// <summary>
        /// Runs once the page is in the visual tree. Window.GetWindow finds the hosting window only
        /// after that point, so the lookup cannot be done in the constructor.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
