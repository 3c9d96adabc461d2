/*
 * A movable dialog in which the user picks a character class from six tabs, each holding one frame
 * that shows either a male (M) or a female (W) selection page. Constructors set the starting
 * gender and preselect a tab, and Window_Loaded fills the frames to match. The gender toggle swaps
 * all six frames at once and records which set is showing. Every way of closing runs
 * Window_Closing, which copies classInfo from the page matching the current tab and gender and
 * stamps its isMan flag. The caller then reads classInfo and g_bForcedClose.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using GlobalRagInfo;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RagDoram
{
    public partial class RagDoramSelectClassWindow : Window
    {
        /// <summary>
        /// The result read by the caller after the window closes. It stays null if the chosen page
        /// has no classInfo or if the tab index is outside 0 to 5.
        /// </summary>
        public RagClassInformation classInfo = null;
        /// <summary>
        /// Set by the close button and by Escape but not by ClassSelectFinish. Nothing here clears
        /// it again.
        /// </summary>
        public bool g_bForcedClose = false;
        /// <summary>
        /// Mirrors the gender toggle: true means the W pages are in the frames. Window_Closing
        /// reads this rather than isGenderMan, so a gender change made after opening decides which
        /// page set is read back.
        /// </summary>
        public bool isToggleButtonChecked = false;
        /// <summary>
        /// Read only in Window_Loaded. It keeps its default of true when the parameterless
        /// constructor is used.
        /// </summary>
        private bool isGenderMan = true;
        private bool isDraging = false;
        /// <summary>
        /// The pointer position at the last drag step, in screen device-independent units.
        /// </summary>
        private Point anchorPoint;
        /// <summary>
        /// All twelve pages are created once with the window and reused on every toggle. Whatever
        /// each page holds in classInfo is therefore kept when the user switches gender and back.
        /// </summary>
        PageClassSelect4M classSelect4M = new PageClassSelect4M();
        PageClassSelect4W classSelect4W = new PageClassSelect4W();
        PageClassSelect3M classSelect3M = new PageClassSelect3M();
        PageClassSelect3W classSelect3W = new PageClassSelect3W();
        PageClassSelectT2M classSelectT2M = new PageClassSelectT2M();
        PageClassSelectT2W classSelectT2W = new PageClassSelectT2W();
        PageClassSelect2M classSelect2M = new PageClassSelect2M();
        PageClassSelect2W classSelect2W = new PageClassSelect2W();
        PageClassSelect1M classSelect1M = new PageClassSelect1M();
        PageClassSelect1W classSelect1W = new PageClassSelect1W();
        PageClassSelect0M classSelect0M = new PageClassSelect0M();
        PageClassSelect0W classSelect0W = new PageClassSelect0W();

        public RagDoramSelectClassWindow()
        {
            InitializeComponent();
        }

        public RagDoramSelectClassWindow(bool IsMan)
        {
            InitializeComponent();

            isGenderMan = IsMan;
        }

        /// <summary>
        /// Window_Closing maps SelectedIndex 0 to 5 onto the pages in the order 4, 3, T2, 2, 1, 0.
        /// The tab items must sit in that order for the tab preselected here to be the one read
        /// back.
        /// </summary>
        public RagDoramSelectClassWindow(bool IsMan, CLASS_DIMENTION_INFO dimentionInfo)
        {
            InitializeComponent();

            isGenderMan = IsMan;

            // EACHTRANS2ND has no tab of its own and shares class_3 with 3RD. 4TH and any value
            // not listed fall to class_4.
            switch (dimentionInfo)
            {
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_TRANS2ND:
                    class_t2.IsSelected = true;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_3RD:
                    class_3.IsSelected = true;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_2ND:
                    class_2.IsSelected = true;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_1ST:
                    class_1.IsSelected = true;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_0ST:
                    class_0.IsSelected = true;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_EACHTRANS2ND:
                    class_3.IsSelected = true;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH:
                default:
                    class_4.IsSelected = true;
                    break;
            }
        }

        void InitData()
        {
           
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Positions relative to the window shift as the window itself moves. Converting to
            // screen coordinates gives a fixed frame in which drag deltas stay correct.
            this.anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            this.isDraging = true;
            // Capturing keeps MouseMove and MouseLeftButtonUp arriving here even when a fast drag
            // carries the pointer outside the window.
            this.CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDraging)
            {
                Point movePoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
                // Example: with the anchor at (100, 50) and the pointer now at (110, 45), Left
                // grows by 10 and Top shrinks by 5. Moving the anchor afterwards means the next
                // event adds only its own new delta.
                this.Left = this.Left + movePoint.X - this.anchorPoint.X;
                this.Top = this.Top + movePoint.Y - this.anchorPoint.Y;
                this.anchorPoint = movePoint;
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The guard ignores a button release that had no matching press on this window, so
            // capture is released only when it was taken.
            if (this.isDraging)
            {
                this.ReleaseMouseCapture();
                this.isDraging = false;
                e.Handled = true;
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Marks a cancel for the caller. Set first, because setting DialogResult below
                // already starts closing the window, and Closing still runs and reads a selection.
                g_bForcedClose = true;
                this.DialogResult = false;
                this.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
                
            }
        }

        public void ClassSelectFinish()
        {
            // Setting DialogResult closes a window shown with ShowDialog, which runs
            // Window_Closing to collect the selection. g_bForcedClose stays false on this path.
            this.DialogResult = true;
        }

        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // Raised when the toggle is switched on, including when Window_Loaded sets IsChecked
            // to true. It puts the W page of each dimension into its frame.
            isToggleButtonChecked = true;

            FrameClass4.Content = classSelect4W;
            FrameClass3.Content = classSelect3W;
            FrameClassT2.Content = classSelectT2W;
            FrameClass2.Content = classSelect2W;
            FrameClass1.Content = classSelect1W;
            FrameClass0.Content = classSelect0W;
        }

        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // The reverse of the Checked handler: it restores the M page in all six frames.
            isToggleButtonChecked = false;

            FrameClass4.Content = classSelect4M;
            FrameClass3.Content = classSelect3M;
            FrameClassT2.Content = classSelectT2M;
            FrameClass2.Content = classSelect2M;
            FrameClass1.Content = classSelect1M;
            FrameClass0.Content = classSelect0M;

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The frames are also assigned here directly. Setting IsChecked to the value it
                // already has raises no Checked or Unchecked event, so the handlers cannot be
                // relied on to fill the frames.
                if (isGenderMan)
                {
                    isToggleButtonChecked = false;

                    ToggleButtonGender.IsChecked = false;
                    FrameClass4.Content = classSelect4M;
                    FrameClass3.Content = classSelect3M;
                    FrameClassT2.Content = classSelectT2M;
                    FrameClass2.Content = classSelect2M;
                    FrameClass1.Content = classSelect1M;
                    FrameClass0.Content = classSelect0M;
                }
                else if (!isGenderMan)
                {
                    isToggleButtonChecked = true;

                    ToggleButtonGender.IsChecked = true;
                    FrameClass4.Content = classSelect4W;
                    FrameClass3.Content = classSelect3W;
                    FrameClassT2.Content = classSelectT2W;
                    FrameClass2.Content = classSelect2W;
                    FrameClass1.Content = classSelect1W;
                    FrameClass0.Content = classSelect0W;
                }
            }
            catch (Exception)
            {

            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                this.DialogResult = true;

                // The page set is chosen by the current toggle state, and isMan is stamped from
                // that set rather than from the constructor argument. classInfo refers to the same
                // object the page holds, so stamping isMan also changes that page's copy.
                if (!isToggleButtonChecked)
                {
                    // Any other index, such as -1 when no tab is selected, matches no branch.
                    // classInfo then keeps whatever it held before.
                    if (tabControl.SelectedIndex == 0)
                    {
                        classInfo = classSelect4M.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = true;
                        }
                    }
                    else if (tabControl.SelectedIndex == 1)
                    {
                        classInfo = classSelect3M.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = true;
                        }
                    }
                    else if (tabControl.SelectedIndex == 2)
                    {
                        classInfo = classSelectT2M.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = true;
                        }
                    }
                    else if (tabControl.SelectedIndex == 3)
                    {
                        classInfo = classSelect2M.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = true;
                        }
                    }
                    else if (tabControl.SelectedIndex == 4)
                    {
                        classInfo = classSelect1M.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = true;
                        }
                    }
                    else if (tabControl.SelectedIndex == 5)
                    {
                        classInfo = classSelect0M.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = true;
                        }
                    }
                }
                else
                {
                    if (tabControl.SelectedIndex == 0)
                    {
                        classInfo = classSelect4W.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = false;
                        }
                    }
                    else if (tabControl.SelectedIndex == 1)
                    {
                        classInfo = classSelect3W.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = false;
                        }
                    }
                    else if (tabControl.SelectedIndex == 2)
                    {
                        classInfo = classSelectT2W.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = false;
                        }
                    }
                    else if (tabControl.SelectedIndex == 3)
                    {
                        classInfo = classSelect2W.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = false;
                        }
                    }
                    else if (tabControl.SelectedIndex == 4)
                    {
                        classInfo = classSelect1W.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = false;
                        }
                    }
                    else if (tabControl.SelectedIndex == 5)
                    {
                        classInfo = classSelect0W.classInfo;
                        if (classInfo != null)
                        {
                            classInfo.isMan = false;
                        }
                    }
                }

            }
            catch (Exception)
            {
                
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // Escape raises the cancel flag before Close, which still runs Window_Closing.
                    // Unlike the close button, it does not set DialogResult to false here.
                    g_bForcedClose = true;
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
