using System;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;


namespace RagDoram
{
    /// <summary>
    /// Class selection page
    /// </summary>
    public partial class PageClassSelect3W : Page
    {

        /// <summary>
        /// This is the window hosting the page. It is cached on load and closed once a class is
        /// picked.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// This holds null until a button is clicked successfully, and it is the only result the
        /// page exposes to its host.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// Constructor 
        /// </summary>
        public PageClassSelect3W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Turns the clicked button's Tag into a class code, stores the matching class details in
        /// classInfo and closes the hosting window. Every button in the grid shares this handler,
        /// so the Tag is the only thing that tells them apart.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in the lookup or the close is swallowed. In that case the window stays
            // open, and classInfo keeps whatever it held before the click.
            try
            {
                // The cast assumes this handler is only wired to Button elements. Any other sender
                // throws here and ends up in the empty catch.
                Button clickBtn = (Button)sender;
                // This starting value is always replaced by one of the branches below, including
                // the final else.
                CLASS_INFO tmpClassCode = CLASS_INFO.Nov;
                // The Tag is compared with object.Equals, so it only matches when it is a string
                // equal to the enum's string value. A Tag of another type never matches. A null
                // Tag throws here and the click is swallowed by the catch.
                if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Nov)))
                {
                    tmpClassCode = CLASS_INFO.Nov;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Swd)))
                {
                    tmpClassCode = CLASS_INFO.Swd;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Mag)))
                {
                    tmpClassCode = CLASS_INFO.Mag;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Mer)))
                {
                    tmpClassCode = CLASS_INFO.Mer;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Thi)))
                {
                    tmpClassCode = CLASS_INFO.Thi;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Aco)))
                {
                    tmpClassCode = CLASS_INFO.Aco;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Tag)))
                {
                    tmpClassCode = CLASS_INFO.Tag;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Arc)))
                {
                    tmpClassCode = CLASS_INFO.Arc;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RkW)))
                {
                    tmpClassCode = CLASS_INFO.RkW;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Acw)))
                {
                    tmpClassCode = CLASS_INFO.Acw;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Maw)))
                {
                    tmpClassCode = CLASS_INFO.Maw;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Taw)))
                {
                    tmpClassCode = CLASS_INFO.Taw;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Mew)))
                {
                    tmpClassCode = CLASS_INFO.Mew;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Thw)))
                {
                    tmpClassCode = CLASS_INFO.Thw;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Bow)))
                {
                    tmpClassCode = CLASS_INFO.Bow;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Cow)))
                {
                    tmpClassCode = CLASS_INFO.Cow;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Ncw)))
                {
                    tmpClassCode = CLASS_INFO.Ncw;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Swm)))
                {
                    tmpClassCode = CLASS_INFO.Swm;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Mam)))
                {
                    tmpClassCode = CLASS_INFO.Mam;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Tam)))
                {
                    tmpClassCode = CLASS_INFO.Tam;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Atm)))
                {
                    tmpClassCode = CLASS_INFO.Atm;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Tom)))
                {
                    tmpClassCode = CLASS_INFO.Tom;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.LkM)))
                {
                    tmpClassCode = CLASS_INFO.LkM;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Acm)))
                {
                    tmpClassCode = CLASS_INFO.Acm;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.RkM)))
                {
                    tmpClassCode = CLASS_INFO.RkM;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Arm)))
                {
                    tmpClassCode = CLASS_INFO.Arm;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Msm)))
                {
                    tmpClassCode = CLASS_INFO.Msm;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Cru)))
                {
                    tmpClassCode = CLASS_INFO.Cru;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Mom)))
                {
                    tmpClassCode = CLASS_INFO.Mom;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Cow2)))
                {
                    tmpClassCode = CLASS_INFO.Cow2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Ninja)))
                {
                    tmpClassCode = CLASS_INFO.Ninja;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Msw)))
                {
                    tmpClassCode = CLASS_INFO.Msw;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Cow3)))
                {
                    tmpClassCode = CLASS_INFO.Cow3;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.KaiSwd)))
                {
                    tmpClassCode = CLASS_INFO.KaiSwd;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Dragon)))
                {
                    tmpClassCode = CLASS_INFO.Dragon;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Rebellion)))
                {
                    tmpClassCode = CLASS_INFO.Rebellion;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Mainframe)))
                {
                    tmpClassCode = CLASS_INFO.Mainframe;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Abyss)))
                {
                    tmpClassCode = CLASS_INFO.Abyss;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Stellar)))
                {
                    tmpClassCode = CLASS_INFO.Stellar;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Summoner)))
                {
                    tmpClassCode = CLASS_INFO.Summoner;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Summoner2)))
                {
                    tmpClassCode = CLASS_INFO.Summoner2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Gunslinger)))
                {
                    tmpClassCode = CLASS_INFO.Gunslinger;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.NW)))
                {
                    tmpClassCode = CLASS_INFO.NW;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Nightmare)))
                {
                    tmpClassCode = CLASS_INFO.Nightmare;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SpiritHanbok)))
                {
                    tmpClassCode = CLASS_INFO.SpiritHanbok;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.StarHanbok)))
                {
                    tmpClassCode = CLASS_INFO.StarHanbok;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GodHanbok)))
                {
                    tmpClassCode = CLASS_INFO.GodHanbok;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MiracleHanbok)))
                {
                    tmpClassCode = CLASS_INFO.MiracleHanbok;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SagaHanbok)))
                {
                    tmpClassCode = CLASS_INFO.SagaHanbok;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GM)))
                {
                    tmpClassCode = CLASS_INFO.GM;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Wedding)))
                {
                    tmpClassCode = CLASS_INFO.Wedding;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Baby)))
                {
                    tmpClassCode = CLASS_INFO.Baby;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SpiritHanbok2)))
                {
                    tmpClassCode = CLASS_INFO.SpiritHanbok2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.StarHanbok2)))
                {
                    tmpClassCode = CLASS_INFO.StarHanbok2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.GodHanbok2)))
                {
                    tmpClassCode = CLASS_INFO.GodHanbok2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.MiracleHanbok2)))
                {
                    tmpClassCode = CLASS_INFO.MiracleHanbok2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.SagaHanbok2)))
                {
                    tmpClassCode = CLASS_INFO.SagaHanbok2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Ninja2)))
                {
                    tmpClassCode = CLASS_INFO.Ninja2;
                }
                else if (clickBtn.Tag.Equals(StringEnum.GetStringValue(CLASS_INFO.Mainframe2)))
                {
                    tmpClassCode = CLASS_INFO.Mainframe2;
                }
                else
                {
                    // A non-null Tag that matches none of the string values above falls through to
                    // Gunslinger. The picker therefore always yields a class once the Tag is
                    // non-null.
                    tmpClassCode = CLASS_INFO.Gunslinger;
                }
                // A new object is created on every click rather than the previous one being
                // reused. The caller should read classInfo after the window closes, because it is
                // only assigned on a successful selection.
                this.classInfo = new RagClassInformation();
                this.classInfo.SetClassInfo(tmpClassCode);

                // This falls back to looking up the window from the clicked button, in case
                // Page_Loaded has not run or found no window yet.
                if (this.parentWindow == null)
                    this.parentWindow = Window.GetWindow(sender as DependencyObject);
                // If no hosting window can be found, parentWindow is still null here. Close then
                // throws, and the catch leaves the window open without reporting anything.
                this.parentWindow.Close();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The hosting window is looked up here because a page has no window until it is loaded
        /// into one. The sender is the page itself.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            this.parentWindow = Window.GetWindow(sender as DependencyObject);
        }

    }

}
