/*
 * Lets the user pick a character class by clicking one of the page's buttons, then closes the
 * window that hosts the page. The clicked button's Tag is compared with the string form of each
 * CLASS_INFO value. The match is wrapped in a new RagClassInformation and stored in the public
 * classInfo field. The hosting window is looked up when the page loads, and looked up again on a
 * click if that first lookup gave nothing. Any failure in the click path is shown through
 * WindowErrorMessage and goes no further.
 */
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
        /// Cached window that hosts this page. It is set in Page_Loaded and again in button_Click
        /// only while it is still null. Once found, every later click closes this same window.
        /// </summary>
        Window parentWindow = null;
        /// <summary>
        /// Public result of the selection. It is null until a click gets as far as creating a
        /// RagClassInformation, and each such click replaces it with a new object.
        /// </summary>
        public RagClassInformation classInfo;

        public PageClassSelect1M()
        {
            // Builds the XAML-defined content, including the buttons whose Click events reach
            // button_Click and whose Tag values drive the matching.
            InitializeComponent();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception thrown here is caught and reported. The window then stays open, and
            // classInfo keeps whatever it held before, or stays null.
            try
            {
                // The as-cast gives null when the sender is not a Button, and a button can also
                // have a null Tag. In both cases b.Tag.Equals throws, and the catch below reports
                // it.
                Button b = sender as Button;
                // Only a starting value: every branch of the chain below assigns Class_Info,
                // including the final else, so this value never reaches SetClassInfo.
                CLASS_INFO Class_Info = CLASS_INFO.NOVICE;
               
                // Tag is typed as object, so this uses the Tag's own Equals and matches when Tag
                // is a string equal to the enum's string form. Checks run top to bottom and the
                // first match wins. If two values shared a string form, the one listed earlier
                // would be chosen. A Tag that matches none of them reaches the final else and
                // selects SUMMONER. For example, a button whose Tag is misspelled quietly selects
                // SUMMONER instead of raising an error.
                if (b.Tag.Equals(CLASS_INFO.NOVICE.GetStringValue()))
                { Class_Info = CLASS_INFO.NOVICE; }
                else if (b.Tag.Equals(CLASS_INFO.ACOLYTE.GetStringValue()))
                { Class_Info = CLASS_INFO.ACOLYTE; }
                else if (b.Tag.Equals(CLASS_INFO.ARCHER.GetStringValue()))
                { Class_Info = CLASS_INFO.ARCHER; }
                else if (b.Tag.Equals(CLASS_INFO.GUNSLINGER.GetStringValue()))
                { Class_Info = CLASS_INFO.GUNSLINGER; }
                else if (b.Tag.Equals(CLASS_INFO.MAGICIAN.GetStringValue()))
                { Class_Info = CLASS_INFO.MAGICIAN; }
                else if (b.Tag.Equals(CLASS_INFO.MERCHANT.GetStringValue()))
                { Class_Info = CLASS_INFO.MERCHANT; }
                else if (b.Tag.Equals(CLASS_INFO.NINJA.GetStringValue()))
                { Class_Info = CLASS_INFO.NINJA; }
                else if (b.Tag.Equals(CLASS_INFO.SWORDMAN.GetStringValue()))
                { Class_Info = CLASS_INFO.SWORDMAN; }
                else if (b.Tag.Equals(CLASS_INFO.TAEKWON.GetStringValue()))
                { Class_Info = CLASS_INFO.TAEKWON; }
                else if (b.Tag.Equals(CLASS_INFO.THIEF.GetStringValue()))
                { Class_Info = CLASS_INFO.THIEF; }
                else if (b.Tag.Equals(CLASS_INFO.ALCHEMIST.GetStringValue()))
                { Class_Info = CLASS_INFO.ALCHEMIST; }
                else if (b.Tag.Equals(CLASS_INFO.ASSASSIN.GetStringValue()))
                { Class_Info = CLASS_INFO.ASSASSIN; }
                else if (b.Tag.Equals(CLASS_INFO.BARD.GetStringValue()))
                { Class_Info = CLASS_INFO.BARD; }
                else if (b.Tag.Equals(CLASS_INFO.BLACKSMITH.GetStringValue()))
                { Class_Info = CLASS_INFO.BLACKSMITH; }
                else if (b.Tag.Equals(CLASS_INFO.CRUSADER.GetStringValue()))
                { Class_Info = CLASS_INFO.CRUSADER; }
                else if (b.Tag.Equals(CLASS_INFO.DANCER.GetStringValue()))
                { Class_Info = CLASS_INFO.DANCER; }
                else if (b.Tag.Equals(CLASS_INFO.HUNTER.GetStringValue()))
                { Class_Info = CLASS_INFO.HUNTER; }
                else if (b.Tag.Equals(CLASS_INFO.KNIGHT.GetStringValue()))
                { Class_Info = CLASS_INFO.KNIGHT; }
                else if (b.Tag.Equals(CLASS_INFO.MONK.GetStringValue()))
                { Class_Info = CLASS_INFO.MONK; }
                else if (b.Tag.Equals(CLASS_INFO.PRIEST.GetStringValue()))
                { Class_Info = CLASS_INFO.PRIEST; }
                else if (b.Tag.Equals(CLASS_INFO.ROGUE.GetStringValue()))
                { Class_Info = CLASS_INFO.ROGUE; }
                else if (b.Tag.Equals(CLASS_INFO.SAGE.GetStringValue()))
                { Class_Info = CLASS_INFO.SAGE; }
                else if (b.Tag.Equals(CLASS_INFO.SOUL_LINKER.GetStringValue()))
                { Class_Info = CLASS_INFO.SOUL_LINKER; }
                else if (b.Tag.Equals(CLASS_INFO.SUPER_NOVICE.GetStringValue()))
                { Class_Info = CLASS_INFO.SUPER_NOVICE; }
                else if (b.Tag.Equals(CLASS_INFO.STAR_GLADIATOR.GetStringValue()))
                { Class_Info = CLASS_INFO.STAR_GLADIATOR; }
                else if (b.Tag.Equals(CLASS_INFO.WIZARD.GetStringValue()))
                { Class_Info = CLASS_INFO.WIZARD; }
                else if (b.Tag.Equals(CLASS_INFO.ARCH_BISHOP.GetStringValue()))
                { Class_Info = CLASS_INFO.ARCH_BISHOP; }
                else if (b.Tag.Equals(CLASS_INFO.GENETIC.GetStringValue()))
                { Class_Info = CLASS_INFO.GENETIC; }
                else if (b.Tag.Equals(CLASS_INFO.GUILLOTINE_CROSS.GetStringValue()))
                { Class_Info = CLASS_INFO.GUILLOTINE_CROSS; }
                else if (b.Tag.Equals(CLASS_INFO.KAGEROU.GetStringValue()))
                { Class_Info = CLASS_INFO.KAGEROU; }
                else if (b.Tag.Equals(CLASS_INFO.MINSTREL.GetStringValue()))
                { Class_Info = CLASS_INFO.MINSTREL; }
                else if (b.Tag.Equals(CLASS_INFO.MECHANIC.GetStringValue()))
                { Class_Info = CLASS_INFO.MECHANIC; }
                else if (b.Tag.Equals(CLASS_INFO.OBORO.GetStringValue()))
                { Class_Info = CLASS_INFO.OBORO; }
                else if (b.Tag.Equals(CLASS_INFO.RANGER.GetStringValue()))
                { Class_Info = CLASS_INFO.RANGER; }
                else if (b.Tag.Equals(CLASS_INFO.REBELLION.GetStringValue()))
                { Class_Info = CLASS_INFO.REBELLION; }
                else if (b.Tag.Equals(CLASS_INFO.ROYAL_GUARD.GetStringValue()))
                { Class_Info = CLASS_INFO.ROYAL_GUARD; }
                else if (b.Tag.Equals(CLASS_INFO.RUNE_KNIGHT.GetStringValue()))
                { Class_Info = CLASS_INFO.RUNE_KNIGHT; }
                else if (b.Tag.Equals(CLASS_INFO.SHADOW_CHASER.GetStringValue()))
                { Class_Info = CLASS_INFO.SHADOW_CHASER; }
                else if (b.Tag.Equals(CLASS_INFO.SORCERER.GetStringValue()))
                { Class_Info = CLASS_INFO.SORCERER; }
                else if (b.Tag.Equals(CLASS_INFO.SOUL_REAPER.GetStringValue()))
                { Class_Info = CLASS_INFO.SOUL_REAPER; }
                else if (b.Tag.Equals(CLASS_INFO.STAR_EMPEROR.GetStringValue()))
                { Class_Info = CLASS_INFO.STAR_EMPEROR; }
                else if (b.Tag.Equals(CLASS_INFO.SUMMONER.GetStringValue()))
                { Class_Info = CLASS_INFO.SUMMONER; }
                else if (b.Tag.Equals(CLASS_INFO.SUPER_NOVICE_EXPANDED.GetStringValue()))
                { Class_Info = CLASS_INFO.SUPER_NOVICE_EXPANDED; }
                else if (b.Tag.Equals(CLASS_INFO.SURA.GetStringValue()))
                { Class_Info = CLASS_INFO.SURA; }
                else if (b.Tag.Equals(CLASS_INFO.ASSASSIN_CROSS.GetStringValue()))
                { Class_Info = CLASS_INFO.ASSASSIN_CROSS; }
                else if (b.Tag.Equals(CLASS_INFO.CHAMPION.GetStringValue()))
                { Class_Info = CLASS_INFO.CHAMPION; }
                else if (b.Tag.Equals(CLASS_INFO.CREATOR.GetStringValue()))
                { Class_Info = CLASS_INFO.CREATOR; }
                else if (b.Tag.Equals(CLASS_INFO.CLOWN.GetStringValue()))
                { Class_Info = CLASS_INFO.CLOWN; }
                else if (b.Tag.Equals(CLASS_INFO.GYPSY.GetStringValue()))
                { Class_Info = CLASS_INFO.GYPSY; }
                else if (b.Tag.Equals(CLASS_INFO.HIGH_PRIEST.GetStringValue()))
                { Class_Info = CLASS_INFO.HIGH_PRIEST; }
                else if (b.Tag.Equals(CLASS_INFO.HIGH_WIZARD.GetStringValue()))
                { Class_Info = CLASS_INFO.HIGH_WIZARD; }
                else if (b.Tag.Equals(CLASS_INFO.LORD_KNIGHT.GetStringValue()))
                { Class_Info = CLASS_INFO.LORD_KNIGHT; }
                else if (b.Tag.Equals(CLASS_INFO.PALADIN.GetStringValue()))
                { Class_Info = CLASS_INFO.PALADIN; }
                else if (b.Tag.Equals(CLASS_INFO.PROFESSOR.GetStringValue()))
                { Class_Info = CLASS_INFO.PROFESSOR; }
                else if (b.Tag.Equals(CLASS_INFO.SNIPER.GetStringValue()))
                { Class_Info = CLASS_INFO.SNIPER; }
                else if (b.Tag.Equals(CLASS_INFO.STALKER.GetStringValue()))
                { Class_Info = CLASS_INFO.STALKER; }
                else if (b.Tag.Equals(CLASS_INFO.WHITESMITH.GetStringValue()))
                { Class_Info = CLASS_INFO.WHITESMITH; }
                else if (b.Tag.Equals(CLASS_INFO.WANDERER.GetStringValue()))
                { Class_Info = CLASS_INFO.WANDERER; }
                else if (b.Tag.Equals(CLASS_INFO.WARLOCK.GetStringValue()))
                { Class_Info = CLASS_INFO.WARLOCK; }
                else { Class_Info = CLASS_INFO.SUMMONER; }

                // A fresh object on every successful click, so a repeated click replaces classInfo
                // rather than changing the object stored earlier.
                classInfo = new RagClassInformation();
                // Stored before the window is closed, so the selection is already in classInfo
                // once the close runs.
                classInfo.SetClassInfo(Class_Info);

                // Covers the case where the lookup in Page_Loaded returned null. This tries again,
                // starting from the clicked button.
                if (parentWindow == null)
                {
                    // sender is the clicked button, which sits inside this page. GetWindow finds
                    // the window that contains it, or returns null when there is none.
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                // If no window can be found, this throws. The catch reports it, and the selection
                // is stored but nothing closes.
                parentWindow.Close();
            }
            catch (System.Exception ex)
            {
              
                // The message text says that choosing the class failed. The exception is passed
                // along so its details can be shown with it.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
            
        }

        /// <summary>
        /// Runs once the page has loaded. It caches the hosting window so a click can close it
        /// without searching again.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // sender here is the page itself. A null result is allowed, because button_Click
            // repeats the lookup from the clicked button.
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
