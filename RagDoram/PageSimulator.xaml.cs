/*
 * Runs the character simulator page: it sets up the page's shared calculation state, sets the
 * starting look of its collapsible panels and loads its data, then lets the user move base and
 * attribute stat points with plus and minus buttons. Each stat button handler reads the stat and
 * the remaining points from on-screen text, gets the new value from CalculateStatusChanged or
 * CalculateAttrStatusChanged, writes it into g_statusCalc, updates the remaining-points text and
 * calls UpdateAllInfo. The text blocks are the input for each click, while g_statusCalc holds the
 * values the calculation uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using GlobalRagInfo;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// Interaction logic for PageSimulator.xaml
    /// </summary>
    public partial class PageSimulator : Page
    {
        #region Constructor
        /// <summary>
        /// InitializeComponent must run before InitData, because InitData writes to named elements
        /// from the markup, such as panelBuffOnOff and imageEquipOnoff, which are null until the
        /// markup is loaded.
        /// </summary>
        public PageSimulator()
        {
            InitializeComponent();

            InitData();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Set in InitData to the folder of the entry executable with "\_data\image\" appended.
        /// </summary>
        string imagePrePath;
        /// <summary>
        /// The page starts with class info built for CLASS_INFO.SUMMONER; InitData passes this
        /// object to SetAllData as its last step.
        /// </summary>
        GlobalRagInfo.RagClassInformation CurrentClassInfo = new GlobalRagInfo.RagClassInformation(CLASS_INFO.SUMMONER);
        /// <summary>
        /// Both sub-pages are created with this page, before the constructor body and InitData run.
        /// </summary>
        PageSelectBuff pageSelectBuff = new PageSelectBuff();
        PageCalcSkillDamage pageCalcSkill = new PageCalcSkillDamage();
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        List<GlobalRagInfo.RagStatusPointInfo> StatusPoint = new List<GlobalRagInfo.RagStatusPointInfo>();
        List<GlobalRagInfo.RagStatusPointWeightInfo> StatusPointWeight = new List<GlobalRagInfo.RagStatusPointWeightInfo>();
        /// <summary>
        /// The shared calculation state: every stat button handler writes its new value into status
        /// or attr_status here before calling UpdateAllInfo.
        /// </summary>
        StatusCalc g_statusCalc = new StatusCalc();
        RagDoramSimulator.EquipmentSetting g_ItemList = new RagDoramSimulator.EquipmentSetting();
        RagDoramSimulator.BuffSetting g_buff = new RagDoramSimulator.BuffSetting();
        ObservableCollection<GlobalRagInfo.JobLevelStatusWeightInfo> g_jobLvStatWeight = new ObservableCollection<GlobalRagInfo.JobLevelStatusWeightInfo>();
        ObservableCollection<GlobalRagInfo.JobLevelAttrStatusWeightInfo> g_jobLvAttrStatWeight = new ObservableCollection<GlobalRagInfo.JobLevelAttrStatusWeightInfo>();
        /// <summary>
        /// These flags match the starting layout: equipment and status panels shown, while InitData
        /// collapses the buff and attribute-status panels and sets their icons to the off image.
        /// </summary>
        bool bEquipVisibility = true;
        bool bStatusVisibility = true;
        bool bBuffVisibility = false;
        bool bAttrStatusVisibility = false;
        
        /// <summary>
        /// The on and off icons are swapped onto the panel toggle images to show whether each panel
        /// is shown.
        /// </summary>
        BitmapImage onlineImage = new BitmapImage(new Uri("image/icon/circle.png", UriKind.Relative));
        BitmapImage offlineImage = new BitmapImage(new Uri("image/icon/circle_off.png", UriKind.Relative));
        BitmapImage emptyEquipImage = new BitmapImage(new Uri("image/icon/item_empty.bmp", UriKind.Relative));
        bool IsGenderMan = true;
        #endregion

        #region Shows & Draws
        /// <summary>
        /// Called once from the constructor, after the markup is loaded.
        /// </summary>
        public void InitData()
        {
            // A single try block covers all of setup, so an exception from any step skips every
            // step after it, including SetAllData, and shows a failure window instead of letting
            // the exception leave the constructor.
            try
            {
                // GetDirectoryName drops the file name from the executable path, so an executable
                // at C:\Sim\App.exe gives C:\Sim\_data\image\ here.
                imagePrePath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";
                // buff
                panelBuffOnOff.Visibility = Visibility.Collapsed;
                // The buff panel starts collapsed, so its icon starts on the off image.
                imageBuffOnOff.Source = offlineImage;

                // The attribute-status panel also starts collapsed with its icon off.
                panelAttrStatusInfo.Visibility = Visibility.Collapsed;
                imageAttrStatusOnOff.Source = offlineImage;

                // Both icon fields get new instances here; the two icons set above keep the
                // instances made by the field initializers, and later assignments use these new
                // ones.
                onlineImage = new BitmapImage(new Uri("image/icon/circle.png", UriKind.Relative));
                offlineImage = new BitmapImage(new Uri("image/icon/circle_off.png", UriKind.Relative));
                // The equipment and status panels start shown, so their icons start on.
                imageEquipOnoff.Source = onlineImage;
                imageStatusOnOff.Source = onlineImage;
                // The add-buff button image is set here rather than in a field.
                imageAddBuff.Source = new BitmapImage(new Uri("image/icon/add.png", UriKind.Relative));
                
                // The load and init calls run in this order, and all of them run before SetAllData
                // applies CurrentClassInfo to the page; if one throws, the rest are skipped.
                LoadStatusPointInfo();
                LoadStatusPointWeightInfo();
                InitBuffInfo();
                LoadBuffInfo();
                InitSkillDamageInfo();

                SetAllData(CurrentClassInfo);
            }
            catch (Exception ex)
            {
                // The exception goes to the failure window with the message, and the page stays in
                // whatever state setup had reached.
                WindowErrorMessage.ShowFailure("시뮬레이터 초기화에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Nothing runs on load; all setup happens in the constructor through InitData.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Passes mouse-wheel scrolling to this ScrollViewer so it scrolls even when the cursor is
        /// over a child control that would otherwise take the wheel.
        /// </summary>
        private void MainScroll_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            try
            {
                // A new args object is needed because the incoming one belongs to the preview
                // event; copying device, timestamp and delta keeps the scroll amount, so one wheel
                // notch of 120 scrolls the same distance as before.
                var previewWheelEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                // Switching to the bubbling MouseWheel event makes the ScrollViewer's own wheel
                // handling scroll the content.
                previewWheelEvent.RoutedEvent = UIElement.MouseWheelEvent;
                previewWheelEvent.Source = e.Source;

                ((ScrollViewer)sender).RaiseEvent(previewWheelEvent);
                // Marking the preview as handled stops the original wheel event from reaching the
                // controls under the cursor, so only this ScrollViewer scrolls; if the sender is
                // not a ScrollViewer the cast throws and the catch ignores it.
                e.Handled = true;
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers STR by 1, or by 10 while either Shift key is held, and gives the freed points
        /// back to the remaining pool.
        /// </summary>
        private void ButtonStrDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The current value comes from the on-screen text, not from g_statusCalc; text
                // that is not a number makes Convert.ToInt32 throw, the catch ignores it, and
                // nothing changes.
                int str = Convert.ToInt32(textBlock_Str.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                // Either Shift key selects a step of 10, so one click with Shift held does the
                // work of ten plain clicks.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // False asks CalculateStatusChanged for a decrease; it returns the new stat
                    // value in CurrentStatus and the change to the remaining points in
                    // StatusPoint.
                    statusChangeInfo = CalculateStatusChanged(str, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(str, 1, false);
                }

                // Only the model field changes here; the handler never writes textBlock_Str.
                g_statusCalc.status.Str = statusChangeInfo.CurrentStatus;
                // StatusPoint is added to the remaining count as it comes back, so for example 48
                // remaining with a StatusPoint of 3 shows 51.
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                // The weight shown next to STR is looked up for the new value, not the old one.
                textBlock_StrWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                // UpdateAllInfo runs last, after g_statusCalc and the point texts hold the new
                // values.
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises STR by 1, or by 10 with Shift held, following the same read, calculate, write and
        /// refresh order as the decrease handler.
        /// </summary>
        private void ButtonStrIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int str = Convert.ToInt32(textBlock_Str.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // True asks for an increase; the cost comes back in StatusPoint and is added
                    // to the remaining count, so a cost must already carry its sign.
                    statusChangeInfo = CalculateStatusChanged(str, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(str, 1, true);
                }

                g_statusCalc.status.Str = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                textBlock_StrWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                // If any step above throws, the steps before it stay applied and the later ones,
                // including this refresh, are skipped.
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers AGI by 1, or by 10 with Shift held, giving the freed points back to the remaining
        /// pool.
        /// </summary>
        private void ButtonAgiDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int agi = Convert.ToInt32(textBlock_Agi.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(agi, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(agi, 1, false);
                }

                // The new AGI goes into g_statusCalc.status.Agi; textBlock_Agi is not written by
                // this handler.
                g_statusCalc.status.Agi = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                textBlock_AgiWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises AGI by 1, or by 10 with Shift held, paying from the same remaining pool as the
        /// other base stats.
        /// </summary>
        private void ButtonAgiIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int agi = Convert.ToInt32(textBlock_Agi.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(agi, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(agi, 1, true);
                }

                g_statusCalc.status.Agi = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                // The AGI weight is refreshed from the new AGI value.
                textBlock_AgiWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers VIT by 1, or by 10 with Shift held, and returns the points to the shared pool.
        /// </summary>
        private void ButtonVitDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int vit = Convert.ToInt32(textBlock_Vit.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(vit, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(vit, 1, false);
                }

                // The new VIT goes into g_statusCalc.status.Vit before the pool text is updated.
                g_statusCalc.status.Vit = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                textBlock_VitWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises VIT by 1, or by 10 with Shift held, paying from the shared remaining pool.
        /// </summary>
        private void ButtonVitIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int vit = Convert.ToInt32(textBlock_Vit.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(vit, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(vit, 1, true);
                }

                g_statusCalc.status.Vit = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                // The VIT weight is refreshed from the new VIT value.
                textBlock_VitWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers INT by 1, or by 10 with Shift held; the value is kept in a local named intel
        /// because int is a C# keyword.
        /// </summary>
        private void ButtonIntDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int intel = Convert.ToInt32(textBlock_Int.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(intel, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(intel, 1, false);
                }

                // The new INT goes into g_statusCalc.status.Int.
                g_statusCalc.status.Int = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                textBlock_IntWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises INT by 1, or by 10 with Shift held, paying from the shared remaining pool.
        /// </summary>
        private void ButtonIntIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int intel = Convert.ToInt32(textBlock_Int.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(intel, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(intel, 1, true);
                }

                g_statusCalc.status.Int = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                // The INT weight is refreshed from the new INT value.
                textBlock_IntWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers DEX by 1, or by 10 with Shift held, and returns the points to the shared pool.
        /// </summary>
        private void ButtonDexDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int dex = Convert.ToInt32(textBlock_Dex.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(dex, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(dex, 1, false);
                }

                // The new DEX goes into g_statusCalc.status.Dex.
                g_statusCalc.status.Dex = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                textBlock_DexWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises DEX by 1, or by 10 with Shift held, paying from the shared remaining pool.
        /// </summary>
        private void ButtonDexIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int dex = Convert.ToInt32(textBlock_Dex.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(dex, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(dex, 1, true);
                }

                g_statusCalc.status.Dex = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                // The DEX weight is refreshed from the new DEX value.
                textBlock_DexWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers LUK by 1, or by 10 with Shift held, and returns the points to the shared pool.
        /// </summary>
        private void ButtonLukDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int luk = Convert.ToInt32(textBlock_Luk.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(luk, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(luk, 1, false);
                }

                // The new LUK goes into g_statusCalc.status.Luk.
                g_statusCalc.status.Luk = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                textBlock_LukWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises LUK by 1, or by 10 with Shift held, paying from the shared remaining pool.
        /// </summary>
        private void ButtonLukIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int luk = Convert.ToInt32(textBlock_Luk.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateStatusChanged(luk, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateStatusChanged(luk, 1, true);
                }

                g_statusCalc.status.Luk = statusChangeInfo.CurrentStatus;
                textBlock_StatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                // The LUK weight is refreshed from the new LUK value.
                textBlock_LukWeight.Text = FindStatusWeight(statusChangeInfo.CurrentStatus).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        #region AttrStatus
        /// <summary>
        /// Attribute-stat handlers draw on their own pool in textBlock_AttrStatusPoint, use
        /// CalculateAttrStatusChanged and write into g_statusCalc.attr_status; unlike the base
        /// stats, they update no weight text. This one lowers POW by 1, or by 10 with Shift held.
        /// </summary>
        private void ButtonPowDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int pow = Convert.ToInt32(textBlock_Pow.Text);
                // The remaining count comes from the attribute pool, so attribute changes never
                // move the base stat pool.
                int nRemainPoint = Convert.ToInt32(textBlock_AttrStatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateAttrStatusChanged(pow, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateAttrStatusChanged(pow, 1, false);
                }

                // The new POW goes into g_statusCalc.attr_status.Pow; textBlock_Pow is not written
                // by this handler.
                g_statusCalc.attr_status.Pow = statusChangeInfo.CurrentStatus;
                textBlock_AttrStatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises POW by 1, or by 10 with Shift held, paying from the attribute pool.
        /// </summary>
        private void ButtonPowIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int pow = Convert.ToInt32(textBlock_Pow.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_AttrStatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateAttrStatusChanged(pow, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateAttrStatusChanged(pow, 1, true);
                }

                g_statusCalc.attr_status.Pow = statusChangeInfo.CurrentStatus;
                // StatusPoint is added to the attribute pool as it comes back, so 20 remaining
                // with a StatusPoint of -10 shows 10.
                textBlock_AttrStatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers STA by 1, or by 10 with Shift held, and returns the points to the attribute pool.
        /// </summary>
        private void ButtonStaDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int sta = Convert.ToInt32(textBlock_Sta.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_AttrStatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateAttrStatusChanged(sta, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateAttrStatusChanged(sta, 1, false);
                }

                // The new STA goes into g_statusCalc.attr_status.Sta.
                g_statusCalc.attr_status.Sta = statusChangeInfo.CurrentStatus;
                textBlock_AttrStatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises STA by 1, or by 10 with Shift held, paying from the attribute pool.
        /// </summary>
        private void ButtonStaIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int sta = Convert.ToInt32(textBlock_Sta.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_AttrStatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateAttrStatusChanged(sta, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateAttrStatusChanged(sta, 1, true);
                }

                g_statusCalc.attr_status.Sta = statusChangeInfo.CurrentStatus;
                textBlock_AttrStatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers WIS by 1, or by 10 with Shift held, and returns the points to the attribute pool.
        /// </summary>
        private void ButtonWisDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int wis = Convert.ToInt32(textBlock_Wis.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_AttrStatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateAttrStatusChanged(wis, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateAttrStatusChanged(wis, 1, false);
                }

                // The new WIS goes into g_statusCalc.attr_status.Wis.
                g_statusCalc.attr_status.Wis = statusChangeInfo.CurrentStatus;
                textBlock_AttrStatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Raises WIS by 1, or by 10 with Shift held, paying from the attribute pool.
        /// </summary>
        private void ButtonWisIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int wis = Convert.ToInt32(textBlock_Wis.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_AttrStatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateAttrStatusChanged(wis, 10, true);
                }
                else
                {
                    statusChangeInfo = CalculateAttrStatusChanged(wis, 1, true);
                }

                g_statusCalc.attr_status.Wis = statusChangeInfo.CurrentStatus;
                textBlock_AttrStatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lowers SPL by 1, or by 10 with Shift held, and returns the points to the attribute pool.
        /// </summary>
        private void ButtonSplDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int spl = Convert.ToInt32(textBlock_Spl.Text);
                int nRemainPoint = Convert.ToInt32(textBlock_AttrStatusPoint.Text);
                StatusChangeInfo statusChangeInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusChangeInfo = CalculateAttrStatusChanged(spl, 10, false);
                }
                else
                {
                    statusChangeInfo = CalculateAttrStatusChanged(spl, 1, false);
                }

                // The new SPL goes into g_statusCalc.attr_status.Spl before the pool text and the
                // refresh.
                g_statusCalc.attr_status.Spl = statusChangeInfo.CurrentStatus;
                textBlock_AttrStatusPoint.Text = (nRemainPoint + statusChangeInfo.StatusPoint).ToString();
                UpdateAllInfo();
            }
            catch (Exception ex) { }
        }
        #endregion
        #endregion
    }
}
