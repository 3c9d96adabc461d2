using System;
using System.Windows;
using System.Windows.Controls;

using GlobalRagInfo;


using Microsoft.Win32;

namespace RagDoram {
    /// <summary>
    /// PageClassSelect2W.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect2W : Page {
        /// <summary>
        /// Set on Loaded, or lazily on the first click. It is only used to close the host after a
        /// choice is made.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// Holds the chosen class for the caller to read after the window closes. It is null until
        /// a click gets past the class lookup.
        /// </summary>
        public RagClassInformation classInfo = null;

        public PageClassSelect2W() {
            InitializeComponent();
        }

        /// <summary>
        /// Maps the clicked button's Tag to a class, publishes it in classInfo, then closes the
        /// hosting window. Any exception is swallowed, so a failed click leaves the window open
        /// with no visible error.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e) {
            try {
                Button btn = sender as Button;

                // This starting value is always overwritten, because every path through the chain
                // below assigns cInfo.
                CLASS_INFO cInfo = CLASS_INFO.JOB_NOVICE;
                // Tag is compared through object.Equals. A string Tag is matched ordinally and
                // case-sensitively against the StringEnum value. A Tag of another type matches
                // nothing and falls through to the final else. A null Tag throws here, and the
                // catch below swallows it.
                if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_NOVICE))) {
                    cInfo = CLASS_INFO.JOB_NOVICE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ACOLYTE))) {
                    cInfo = CLASS_INFO.JOB_ACOLYTE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ARCHER))) {
                    cInfo = CLASS_INFO.JOB_ARCHER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_GUNSLINGER))) {
                    cInfo = CLASS_INFO.JOB_GUNSLINGER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_MAGE))) {
                    cInfo = CLASS_INFO.JOB_MAGE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_MERCHANT))) {
                    cInfo = CLASS_INFO.JOB_MERCHANT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_NINJA))) {
                    cInfo = CLASS_INFO.JOB_NINJA;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SWORDMAN))) {
                    cInfo = CLASS_INFO.JOB_SWORDMAN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_TAEKWON))) {
                    cInfo = CLASS_INFO.JOB_TAEKWON;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_THIEF))) {
                    cInfo = CLASS_INFO.JOB_THIEF;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ALCHEMIST))) {
                    cInfo = CLASS_INFO.JOB_ALCHEMIST;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ASSASSIN))) {
                    cInfo = CLASS_INFO.JOB_ASSASSIN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_BARD))) {
                    cInfo = CLASS_INFO.JOB_BARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_BLACKSMITH))) {
                    cInfo = CLASS_INFO.JOB_BLACKSMITH;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_CRUSADER))) {
                    cInfo = CLASS_INFO.JOB_CRUSADER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_DANCER))) {
                    cInfo = CLASS_INFO.JOB_DANCER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_HUNTER))) {
                    cInfo = CLASS_INFO.JOB_HUNTER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_KNIGHT))) {
                    cInfo = CLASS_INFO.JOB_KNIGHT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_MONK))) {
                    cInfo = CLASS_INFO.JOB_MONK;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_PRIEST))) {
                    cInfo = CLASS_INFO.JOB_PRIEST;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ROGUE))) {
                    cInfo = CLASS_INFO.JOB_ROGUE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SAGE))) {
                    cInfo = CLASS_INFO.JOB_SAGE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SOUL_LINKER))) {
                    cInfo = CLASS_INFO.JOB_SOUL_LINKER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SUPERNOVICE))) {
                    cInfo = CLASS_INFO.JOB_SUPERNOVICE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_STAR))) {
                    cInfo = CLASS_INFO.JOB_STAR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_WIZARD))) {
                    cInfo = CLASS_INFO.JOB_WIZARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ARCH_BISHOP))) {
                    cInfo = CLASS_INFO.JOB_ARCH_BISHOP;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_GENETIC))) {
                    cInfo = CLASS_INFO.JOB_GENETIC;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_GUILLOTINE_CROSS))) {
                    cInfo = CLASS_INFO.JOB_GUILLOTINE_CROSS;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_KAGEROU))) {
                    cInfo = CLASS_INFO.JOB_KAGEROU;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_MINSTREL))) {
                    cInfo = CLASS_INFO.JOB_MINSTREL;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_MECHANIC))) {
                    cInfo = CLASS_INFO.JOB_MECHANIC;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_OBORO))) {
                    cInfo = CLASS_INFO.JOB_OBORO;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_RANGER))) {
                    cInfo = CLASS_INFO.JOB_RANGER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_REBELLION))) {
                    cInfo = CLASS_INFO.JOB_REBELLION;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ROYAL_GUARD))) {
                    cInfo = CLASS_INFO.JOB_ROYAL_GUARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_RUNE_KNIGHT))) {
                    cInfo = CLASS_INFO.JOB_RUNE_KNIGHT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SHADOW_CHASER))) {
                    cInfo = CLASS_INFO.JOB_SHADOW_CHASER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SORCERER))) {
                    cInfo = CLASS_INFO.JOB_SORCERER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SOUL_REAPER))) {
                    cInfo = CLASS_INFO.JOB_SOUL_REAPER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_STAR_EMPEROR))) {
                    cInfo = CLASS_INFO.JOB_STAR_EMPEROR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SUMMONER))) {
                    cInfo = CLASS_INFO.JOB_SUMMONER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SUPERNOVICE_E))) {
                    cInfo = CLASS_INFO.JOB_SUPERNOVICE_E;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SURA))) {
                    cInfo = CLASS_INFO.JOB_SURA;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_ASSASSIN_CROSS))) {
                    cInfo = CLASS_INFO.JOB_ASSASSIN_CROSS;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_CHAMPION))) {
                    cInfo = CLASS_INFO.JOB_CHAMPION;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_CREATOR))) {
                    cInfo = CLASS_INFO.JOB_CREATOR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_CLOWN))) {
                    cInfo = CLASS_INFO.JOB_CLOWN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_GYPSY))) {
                    cInfo = CLASS_INFO.JOB_GYPSY;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_HIGH_PRIEST))) {
                    cInfo = CLASS_INFO.JOB_HIGH_PRIEST;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_HIGH_WIZARD))) {
                    cInfo = CLASS_INFO.JOB_HIGH_WIZARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_LORD_KNIGHT))) {
                    cInfo = CLASS_INFO.JOB_LORD_KNIGHT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_PALADIN))) {
                    cInfo = CLASS_INFO.JOB_PALADIN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_PROFESSOR))) {
                    cInfo = CLASS_INFO.JOB_PROFESSOR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_SNIPER))) {
                    cInfo = CLASS_INFO.JOB_SNIPER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_STALKER))) {
                    cInfo = CLASS_INFO.JOB_STALKER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_WHITESMITH))) {
                    cInfo = CLASS_INFO.JOB_WHITESMITH;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_WANDERER))) {
                    cInfo = CLASS_INFO.JOB_WANDERER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.JOB_WARLOCK))) {
                    cInfo = CLASS_INFO.JOB_WARLOCK;
                } else {
                    cInfo = CLASS_INFO.JOB_SUMMONER;
                }

                // A fresh instance is created on each click rather than mutating the old one. Any
                // reference the caller took earlier keeps its previous class.
                this.classInfo = new RagClassInformation();
                // classInfo must be fully set before the window closes. The caller typically reads
                // it once the window has closed, and closing first would hand back the previous
                // selection.
                this.classInfo.SetClassInfo(cInfo);

                // Page_Loaded normally fills parentWindow. It can still be null if the page was
                // not yet attached to a Window when Loaded fired. The button's own tree is then
                // used to find the window.
                if(this.parentWindow == null) {
                    this.parentWindow = Window.GetWindow(sender as DependencyObject);
                }

                // If no hosting Window is found, this throws inside the try. The selection stays
                // stored but the window stays open.
                this.parentWindow.Close();
            }
            catch(Exception) {
            }
        }

        /// <summary>
        /// Caches the hosting Window for the click handler. GetWindow returns null when the page is
        /// shown outside a Window, for example in a Frame whose root is not a Window.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e) {
            this.parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
