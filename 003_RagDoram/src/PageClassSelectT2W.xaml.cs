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
        /// Cached at Page_Loaded so that each click does not need to walk the visual tree. It stays
        /// null if the page is shown outside a Window.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// Written only by button_Click, and each successful click replaces it with a new instance.
        /// </summary>
        public RagClassInformation classInfo;

        public PageClassSelectT2W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared Click handler for every button in the grid. The button's Tag string is mapped to
        /// a CLASS_INFO value; an unmatched Tag falls back to CLASS_SUMMONER. The choice is then
        /// stored and the hosting window is closed. Any exception is swallowed, so a failure leaves
        /// the page open with no visible error.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            object judgeMent;

            try {
                //클래스의 Tag로 무슨 버튼을 눌렀는지 판단.
                Button thisButton = sender as Button;

                // Assigned on every path of the chain below, including the final else, so the
                // compiler sees it as definitely assigned.
                CLASS_INFO newClassInfo;
                judgeMent = thisButton.Tag;
                // Tag is compared as an object, so a branch matches only when Tag is a string
                // equal to that class's string value. If Tag is null, this call throws, the empty
                // catch swallows it, no class is recorded and the window stays open. The first
                // matching branch wins, so if two enum members share a string value, the later one
                // is never chosen.
                if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_NOVICE))) { newClassInfo = CLASS_INFO.CLASS_NOVICE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_ACOLYTE))) { newClassInfo = CLASS_INFO.CLASS_ACOLYTE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SNIPPER))) { newClassInfo = CLASS_INFO.CLASS_SNIPPER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_GUNSLINGER))) { newClassInfo = CLASS_INFO.CLASS_GUNSLINGER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_MAGGICIAN))) { newClassInfo = CLASS_INFO.CLASS_MAGGICIAN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_MERCHANT))) { newClassInfo = CLASS_INFO.CLASS_MERCHANT; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_NINJA))) { newClassInfo = CLASS_INFO.CLASS_NINJA; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SWORDSMAN))) { newClassInfo = CLASS_INFO.CLASS_SWORDSMAN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_TAEKWON))) { newClassInfo = CLASS_INFO.CLASS_TAEKWON; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_THIEF))) { newClassInfo = CLASS_INFO.CLASS_THIEF; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_ALCHEMIST))) { newClassInfo = CLASS_INFO.CLASS_ALCHEMIST; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_ASSASSIN))) { newClassInfo = CLASS_INFO.CLASS_ASSASSIN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_BARD))) { newClassInfo = CLASS_INFO.CLASS_BARD; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_BLACKSMITH))) { newClassInfo = CLASS_INFO.CLASS_BLACKSMITH; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_CRUSADER))) { newClassInfo = CLASS_INFO.CLASS_CRUSADER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_DANCER))) { newClassInfo = CLASS_INFO.CLASS_DANCER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_HUNTER))) { newClassInfo = CLASS_INFO.CLASS_HUNTER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_KNIGHT))) { newClassInfo = CLASS_INFO.CLASS_KNIGHT; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_MONK))) { newClassInfo = CLASS_INFO.CLASS_MONK; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_PRIEST))) { newClassInfo = CLASS_INFO.CLASS_PRIEST; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_ROGUE))) { newClassInfo = CLASS_INFO.CLASS_ROGUE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SAGE))) { newClassInfo = CLASS_INFO.CLASS_SAGE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SOULLINKER))) { newClassInfo = CLASS_INFO.CLASS_SOULLINKER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SUPERNOVICE))) { newClassInfo = CLASS_INFO.CLASS_SUPERNOVICE; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_STAR))) { newClassInfo = CLASS_INFO.CLASS_STAR; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_WIZARD))) { newClassInfo = CLASS_INFO.CLASS_WIZARD; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.APP_ARCHBISHOP))) { newClassInfo = CLASS_INFO.APP_ARCHBISHOP; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_GENETIC))) { newClassInfo = CLASS_INFO.CLASS_APP_GENETIC; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.APP_GUILLOTINE_CROSS))) { newClassInfo = CLASS_INFO.APP_GUILLOTINE_CROSS; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_KAGEROU))) { newClassInfo = CLASS_INFO.CLASS_KAGEROU; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_MINSTREL))) { newClassInfo = CLASS_INFO.CLASS_APP_MINSTREL; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.APP_MECHANIC))) { newClassInfo = CLASS_INFO.APP_MECHANIC; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_OBORO))) { newClassInfo = CLASS_INFO.CLASS_OBORO; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_RANGER))) { newClassInfo = CLASS_INFO.CLASS_APP_RANGER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_REBELLION))) { newClassInfo = CLASS_INFO.CLASS_REBELLION; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_ROYAL_GUARD))) { newClassInfo = CLASS_INFO.CLASS_APP_ROYAL_GUARD; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_RUNE_KNIGHT))) { newClassInfo = CLASS_INFO.CLASS_APP_RUNE_KNIGHT; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_SHADOW_CHASER))) { newClassInfo = CLASS_INFO.CLASS_APP_SHADOW_CHASER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_SOCERER))) { newClassInfo = CLASS_INFO.CLASS_APP_SOCERER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SOUL_REAPER))) { newClassInfo = CLASS_INFO.CLASS_SOUL_REAPER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_STAR_EMPEROR))) { newClassInfo = CLASS_INFO.CLASS_STAR_EMPEROR; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SUMMONER))) { newClassInfo = CLASS_INFO.CLASS_SUMMONER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_SUPERNOVICE2))) { newClassInfo = CLASS_INFO.CLASS_APP_SUPERNOVICE2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_SURA))) { newClassInfo = CLASS_INFO.CLASS_APP_SURA; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_ASSASSIN2))) { newClassInfo = CLASS_INFO.CLASS_ASSASSIN2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_MONK2))) { newClassInfo = CLASS_INFO.CLASS_MONK2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_ALCHEMIST2))) { newClassInfo = CLASS_INFO.CLASS_ALCHEMIST2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_CLOWN))) { newClassInfo = CLASS_INFO.CLASS_CLOWN; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_GYPSY))) { newClassInfo = CLASS_INFO.CLASS_GYPSY; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_PRIEST2))) { newClassInfo = CLASS_INFO.CLASS_PRIEST2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_WIZARD2))) { newClassInfo = CLASS_INFO.CLASS_WIZARD2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_KNIGHT2))) { newClassInfo = CLASS_INFO.CLASS_KNIGHT2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_CRUSADER2))) { newClassInfo = CLASS_INFO.CLASS_CRUSADER2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_SAGE2))) { newClassInfo = CLASS_INFO.CLASS_SAGE2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_HUNTER2))) { newClassInfo = CLASS_INFO.CLASS_HUNTER2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_STALKER))) { newClassInfo = CLASS_INFO.CLASS_STALKER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_BLACKSMITH2))) { newClassInfo = CLASS_INFO.CLASS_BLACKSMITH2; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_WANDERER))) { newClassInfo = CLASS_INFO.CLASS_APP_WANDERER; }
                else if (judgeMent.Equals(StringEnum.GetStringValue(CLASS_INFO.CLASS_APP_WARLOCK))) { newClassInfo = CLASS_INFO.CLASS_APP_WARLOCK; }
                else                                                                                    { newClassInfo = CLASS_INFO.CLASS_SUMMONER; }

                // The choice is stored on a fresh RagClassInformation before the window closes, so
                // a caller reading classInfo after Close returns sees the new selection. Until
                // some button succeeds, classInfo keeps whatever it held before, which may be
                // null.
                this.classInfo = new RagClassInformation();
                this.classInfo.SetClassInfo(newClassInfo);

                //창 종료
                if (parentWindow == null)
                {
                    // This is a fallback for a click that arrives before Page_Loaded has cached
                    // the window. Window.GetWindow returns null when the page is not hosted in a
                    // Window. In that case Close throws and the catch swallows it, but classInfo
                    // has already been set.
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                // Closing the hosting window is what ends the selection. The window is closed even
                // when the Tag matched nothing and the fallback class was used.
                parentWindow.Close();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Records the window hosting this page. If the page is reloaded into another window, this
        /// updates the cache to that window.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
