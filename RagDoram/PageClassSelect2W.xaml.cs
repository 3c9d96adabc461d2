/*
 * A WPF page where the user picks a character class by clicking one of its buttons. Each button's
 * Tag string is compared with the StringEnum string of each CLASS_INFO value, and the match
 * becomes a new RagClassInformation stored in the public classInfo field. The page then closes the
 * window that hosts it. Page_Loaded caches that window, and button_Click looks it up itself if the
 * cache is still empty. classInfo therefore stays null until a click gets past the class lookup,
 * and it is assigned before Close is called.
 */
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
        /// Host window for this page, set by Page_Loaded and, as a fallback, by button_Click.
        /// Window.GetWindow returns null when the page is not inside a Window, and the Close call
        /// would then throw into button_Click's catch.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// Result read by whoever opened the window. It is null before the first handled click, and
        /// each handled click replaces it with a new instance rather than changing the old one.
        /// </summary>
        public RagClassInformation classInfo = null;

        /// <summary>
        /// InitializeComponent builds the controls declared in the page's markup, so it must run
        /// before any of those controls, including the buttons whose Tags are read in button_Click,
        /// are used.
        /// </summary>
        public PageClassSelect2W() {
            InitializeComponent();
        }

        /// <summary>
        /// Maps the clicked button's Tag to a class, publishes it in classInfo, then closes the
        /// hosting window. Any exception is reported in an error message, and a failed click
        /// leaves the window open.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e) {
            try {
                // The as cast yields null when the sender is not a Button, so the Tag access below
                // throws and the catch reports it instead of crashing.
                Button btn = sender as Button;

                CLASS_INFO cInfo = CLASS_INFO.NOVICE;
                // Tag is compared through object.Equals. A string Tag is matched ordinally and
                // case-sensitively against the StringEnum value. A Tag of another type matches
                // nothing and falls through to the final else. A null Tag throws here, and the
                // catch below reports it.
                if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NOVICE))) {
                    // The chain is tested from top to bottom and stops at the first match. If two
                    // CLASS_INFO values shared a string, the earlier branch would win. A Tag
                    // holding WARLOCK's string is only reached after every earlier comparison has
                    // failed.
                    cInfo = CLASS_INFO.NOVICE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ACOLYTE))) {
                    cInfo = CLASS_INFO.ACOLYTE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCHER))) {
                    cInfo = CLASS_INFO.ARCHER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUNSLINGER))) {
                    cInfo = CLASS_INFO.GUNSLINGER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MAGICIAN))) {
                    cInfo = CLASS_INFO.MAGICIAN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MERCHANT))) {
                    cInfo = CLASS_INFO.MERCHANT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NINJA))) {
                    cInfo = CLASS_INFO.NINJA;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SWORDMAN))) {
                    cInfo = CLASS_INFO.SWORDMAN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.TAEKWON))) {
                    cInfo = CLASS_INFO.TAEKWON;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.THIEF))) {
                    cInfo = CLASS_INFO.THIEF;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ALCHEMIST))) {
                    cInfo = CLASS_INFO.ALCHEMIST;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN))) {
                    cInfo = CLASS_INFO.ASSASSIN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BARD))) {
                    cInfo = CLASS_INFO.BARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.BLACKSMITH))) {
                    cInfo = CLASS_INFO.BLACKSMITH;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CRUSADER))) {
                    cInfo = CLASS_INFO.CRUSADER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.DANCER))) {
                    cInfo = CLASS_INFO.DANCER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HUNTER))) {
                    cInfo = CLASS_INFO.HUNTER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KNIGHT))) {
                    cInfo = CLASS_INFO.KNIGHT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MONK))) {
                    cInfo = CLASS_INFO.MONK;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PRIEST))) {
                    cInfo = CLASS_INFO.PRIEST;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROGUE))) {
                    cInfo = CLASS_INFO.ROGUE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SAGE))) {
                    cInfo = CLASS_INFO.SAGE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_LINKER))) {
                    cInfo = CLASS_INFO.SOUL_LINKER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE))) {
                    cInfo = CLASS_INFO.SUPER_NOVICE;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_GLADIATOR))) {
                    cInfo = CLASS_INFO.STAR_GLADIATOR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WIZARD))) {
                    cInfo = CLASS_INFO.WIZARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ARCH_BISHOP))) {
                    cInfo = CLASS_INFO.ARCH_BISHOP;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GENETIC))) {
                    cInfo = CLASS_INFO.GENETIC;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GUILLOTINE_CROSS))) {
                    cInfo = CLASS_INFO.GUILLOTINE_CROSS;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KAGEROU))) {
                    cInfo = CLASS_INFO.KAGEROU;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MINSTREL))) {
                    cInfo = CLASS_INFO.MINSTREL;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MECHANIC))) {
                    cInfo = CLASS_INFO.MECHANIC;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.OBORO))) {
                    cInfo = CLASS_INFO.OBORO;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RANGER))) {
                    cInfo = CLASS_INFO.RANGER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.REBELLION))) {
                    cInfo = CLASS_INFO.REBELLION;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ROYAL_GUARD))) {
                    cInfo = CLASS_INFO.ROYAL_GUARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RUNE_KNIGHT))) {
                    cInfo = CLASS_INFO.RUNE_KNIGHT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SHADOW_CHASER))) {
                    cInfo = CLASS_INFO.SHADOW_CHASER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SORCERER))) {
                    cInfo = CLASS_INFO.SORCERER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SOUL_REAPER))) {
                    cInfo = CLASS_INFO.SOUL_REAPER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STAR_EMPEROR))) {
                    cInfo = CLASS_INFO.STAR_EMPEROR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUMMONER))) {
                    cInfo = CLASS_INFO.SUMMONER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SUPER_NOVICE_EXPANDED))) {
                    cInfo = CLASS_INFO.SUPER_NOVICE_EXPANDED;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SURA))) {
                    cInfo = CLASS_INFO.SURA;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.ASSASSIN_CROSS))) {
                    cInfo = CLASS_INFO.ASSASSIN_CROSS;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CHAMPION))) {
                    cInfo = CLASS_INFO.CHAMPION;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CREATOR))) {
                    cInfo = CLASS_INFO.CREATOR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.CLOWN))) {
                    cInfo = CLASS_INFO.CLOWN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GYPSY))) {
                    cInfo = CLASS_INFO.GYPSY;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_PRIEST))) {
                    cInfo = CLASS_INFO.HIGH_PRIEST;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.HIGH_WIZARD))) {
                    cInfo = CLASS_INFO.HIGH_WIZARD;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.LORD_KNIGHT))) {
                    cInfo = CLASS_INFO.LORD_KNIGHT;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PALADIN))) {
                    cInfo = CLASS_INFO.PALADIN;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.PROFESSOR))) {
                    cInfo = CLASS_INFO.PROFESSOR;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SNIPER))) {
                    cInfo = CLASS_INFO.SNIPER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.STALKER))) {
                    cInfo = CLASS_INFO.STALKER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WHITESMITH))) {
                    cInfo = CLASS_INFO.WHITESMITH;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WANDERER))) {
                    cInfo = CLASS_INFO.WANDERER;
                } else if (btn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.WARLOCK))) {
                    cInfo = CLASS_INFO.WARLOCK;
                } else {
                    // An unmatched Tag, such as a string not in the list or a non-string Tag,
                    // selects SUMMONER with no error. A mistyped Tag in the markup therefore
                    // silently picks SUMMONER. Because SUMMONER also has its own branch above, the
                    // two outcomes cannot be told apart afterwards.
                    cInfo = CLASS_INFO.SUMMONER;
                }

                // A fresh object is created on every click, so a RagClassInformation handed out
                // earlier is not changed by a later selection. The field is set before
                // SetClassInfo runs.
                this.classInfo = new RagClassInformation();
                this.classInfo.SetClassInfo(cInfo);

                // This covers a click handled while parentWindow is still null, for example before
                // Page_Loaded has run. The clicked button sits in the same window as the page, so
                // searching from the sender finds the same host.
                if(this.parentWindow == null) {
                    this.parentWindow = Window.GetWindow(sender as DependencyObject);
                }

                // Closing the host ends the selection. classInfo was assigned just before this, so
                // the value is already in place when the window closes. If Close throws, classInfo
                // keeps the new selection even though the error is reported.
                this.parentWindow.Close();
            }
            catch(Exception ex) {
                // This reports a failed class selection along with the exception. No field is
                // reset here, so classInfo keeps whatever value the click reached before the
                // failure, and the window stays open for another try.
                WindowErrorMessage.ShowFailure("직업 선택에 실패하였습니다.", ex);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e) {
            // The sender here is the page itself, so this finds the Window that hosts it. The
            // lookup runs every time the page loads and overwrites any earlier cached value, so
            // after a reload the cache points at the page's current host.
            this.parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
