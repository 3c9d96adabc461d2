/*
 * Runs the stat controls of the simulator page. Each click or mouse-down handler reads one stat
 * and its point pool from text blocks, asks CalculateStatusChanged or CalculateAttrStatusChanged
 * for the new value, and writes the result back. Str, Agi, Vit, Int, Dex and Luk use
 * textBlock_StatusPoint and also refresh a weight text through FindStatusWeight; Pow, Sta, Wis,
 * Spl, Con and Crt use textBlock_AttrStatusPoint and have no weight text. Holding either Shift key
 * turns a step of 1 into 10, and each change is stored in the shared g_statusCalc before
 * UpdateAllInfo runs. Exceptions are swallowed, so a failure leaves whatever had already been
 * written.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SQLiteWrapHelper;
using GlobalRagInfo;
using RagDoram;

namespace RagDoram
{
    /// <summary>
    /// PageSimulator.xaml 的互動邏輯
    /// </summary>
    public partial class PageSimulator : Page
    {

        /// <summary>
        /// Raises Spl by 1, or by 10 with Shift held, through CalculateAttrStatusChanged. It does
        /// the same work as Button_SplMouseLeftButtonDown but is wired as a Click handler.
        /// </summary>
        private void ButtonSplIncrease_Click(object sender, RoutedEventArgs e)
        {
            // Both Convert.ToInt32 calls run before anything is written. Empty or non-numeric text
            // throws there, and the catch then leaves g_statusCalc and the pool text unchanged. A
            // null Text converts to 0 instead of throwing.
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Spl.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                // Keyboard.IsKeyDown reads the live keyboard state when this handler runs, so
                // Shift must be down at that moment, not when the pointer entered the button.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // The new value is stored only in g_statusCalc. textBlock_Spl is not written in
                // this handler.
                this.g_statusCalc.attr_status.Spl = status_change_info.CurrentStatus;
                // The returned StatusPoint is added to the pool as it is, so its sign carries the
                // direction of the change. For example, a pool of "20" plus a StatusPoint of -3
                // shows "17".
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Lowers Con by 1 or 10 by passing false to CalculateAttrStatusChanged. This handler
        /// applies CurrentStatus and StatusPoint without any check, so any floor on Con or on the
        /// pool has to come from that method.
        /// </summary>
        private void ButtonConDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The step is measured from the text shown in textBlock_Con, not from
                // g_statusCalc.attr_status.Con. If the two ever differ, the text wins.
                int current_status_value = Convert.ToInt32(this.textBlock_Con.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                // Only the step differs between the two branches. The direction flag stays false
                // for a decrease.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // Con and the pool are both set before UpdateAllInfo, so it sees the new value and
                // the new pool together.
                this.g_statusCalc.attr_status.Con = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                // UpdateAllInfo is reached only if every earlier step succeeded. A parse failure
                // above skips the refresh entirely.
                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Raises Con by passing true. It does the same work as Button_ConMouseLeftButtonDown, so
        /// the button and the mouse-down route give equal results for the same input.
        /// </summary>
        private void ButtonConIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The pool comes from textBlock_AttrStatusPoint, the attribute pool, and not from
                // the basic textBlock_StatusPoint.
                int current_status_value = Convert.ToInt32(this.textBlock_Con.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                // The step is 10 while either Shift key is down, otherwise 1.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                this.g_statusCalc.attr_status.Con = status_change_info.CurrentStatus;
                // The pool's new text is the parsed old value plus the signed StatusPoint from
                // CalculateAttrStatusChanged.
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Lowers Crt through the attribute calculation, following the same sequence as
        /// ButtonConDecrease_Click: parse, calculate, store, update the pool, then refresh.
        /// </summary>
        private void ButtonCrtDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the parse fails here, nothing about Crt changes and the click has no visible
                // effect.
                int current_status_value = Convert.ToInt32(this.textBlock_Crt.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // Only attr_status.Crt in g_statusCalc changes. textBlock_Crt is not assigned
                // here.
                this.g_statusCalc.attr_status.Crt = status_change_info.CurrentStatus;
                // The pool text is rebuilt from the value parsed at the start, not read again, so
                // it reflects exactly one change.
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Raises Crt by 1 or 10. It does the same work as Button_CrtMouseLeftButtonDown.
        /// </summary>
        private void ButtonCrtIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Crt.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // The stored value is whatever CurrentStatus the calculation returns, including
                // any cap it applies.
                this.g_statusCalc.attr_status.Crt = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Str through CalculateStatusChanged, which works against the basic
        /// pool rather than the attribute pool used by Pow and the others.
        /// </summary>
        private void Button_StrMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Str.Text);
                // The basic stats share the textBlock_StatusPoint pool. A change to any of the six
                // moves this same number.
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                // Shift with a left press asks for a step of 10, otherwise 1. The direction flag
                // is true for a raise.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, true);

                // Storing into g_statusCalc.status.Str is what later code sees. The Str text block
                // itself is not written in this handler.
                this.g_statusCalc.status.Str = status_change_info.CurrentStatus;
                // For example, if the pool reads "48" and the calculation reports a StatusPoint of
                // -15, the pool becomes "33".
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                // The weight is looked up from the new value after the change, so the weight text
                // matches the Str just stored in g_statusCalc.
                this.textBlock_StrWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Str, calling CalculateStatusChanged with false and the same
        /// Shift-based step.
        /// </summary>
        private void Button_StrMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Str is read again from its text block, so a right press undoes a left press only
                // if the calculation is symmetric for that value.
                int current_status_value = Convert.ToInt32(this.textBlock_Str.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, false);

                // Lowering can free points; the returned StatusPoint is added to the pool below
                // without any sign check.
                this.g_statusCalc.status.Str = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                // The weight is recomputed for the lowered value in the same way as for a raise.
                this.textBlock_StrWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Agi against the basic pool. It is identical to the Str handler
        /// except for the text blocks and the field in g_statusCalc.
        /// </summary>
        private void Button_AgiMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Agi.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, true);

                // Only status.Agi in g_statusCalc changes. The other basic stats keep their stored
                // values.
                this.g_statusCalc.status.Agi = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                // textBlock_AgiWeight follows the new Agi through FindStatusWeight.
                this.textBlock_AgiWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Agi, passing false with a step of 1, or 10 under Shift.
        /// </summary>
        private void Button_AgiMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Agi.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, false);

                // Any lower bound on Agi is whatever CurrentStatus reports. This handler stores it
                // unchecked.
                this.g_statusCalc.status.Agi = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                this.textBlock_AgiWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Vit through CalculateStatusChanged and the basic pool.
        /// </summary>
        private void Button_VitMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Unparsable Vit text throws before the pool is read, leaving everything
                // unchanged.
                int current_status_value = Convert.ToInt32(this.textBlock_Vit.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, true);

                // The new Vit is stored before the pool and weight texts are updated.
                this.g_statusCalc.status.Vit = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                // The Vit weight is computed from the new value, not from the old text.
                this.textBlock_VitWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Vit against the basic pool.
        /// </summary>
        private void Button_VitMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

            // The whole sequence is guarded. An exception from FindStatusWeight or UpdateAllInfo
            // leaves the stored Vit and the pool text already changed.
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Vit.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, false);

                // The lowered Vit returned by the calculation replaces status.Vit directly.
                this.g_statusCalc.status.Vit = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                this.textBlock_VitWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Int. The pool, weight and refresh steps match the other basic stats.
        /// </summary>
        private void Button_IntMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Int.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                // The step is chosen from Shift, and true marks the raise.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, true);

                // Only status.Int changes in g_statusCalc.
                this.g_statusCalc.status.Int = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                // textBlock_IntWeight is refreshed from the new Int.
                this.textBlock_IntWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Int through CalculateStatusChanged with false.
        /// </summary>
        private void Button_IntMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Int.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, false);

                // Whatever CurrentStatus comes back becomes status.Int, with no extra limit
                // applied here.
                this.g_statusCalc.status.Int = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                this.textBlock_IntWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Dex against the basic pool.
        /// </summary>
        private void Button_DexMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The current Dex is taken from its text block, so that text must hold a plain
                // integer.
                int current_status_value = Convert.ToInt32(this.textBlock_Dex.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, true);

                // Only status.Dex changes. UpdateAllInfo below sees the new value.
                this.g_statusCalc.status.Dex = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                // textBlock_DexWeight is refreshed from the new Dex.
                this.textBlock_DexWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Dex, with a step of 1 or 10 by Shift.
        /// </summary>
        private void Button_DexMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Dex.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, false);

                // The lowered Dex from the calculation is stored without any check.
                this.g_statusCalc.status.Dex = status_change_info.CurrentStatus;
                // The pool grows or shrinks by the returned StatusPoint, whatever its sign.
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                this.textBlock_DexWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Luk, the last of the six basic stats that use textBlock_StatusPoint.
        /// </summary>
        private void Button_LukMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Luk.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, true);

                // Only status.Luk changes in g_statusCalc.
                this.g_statusCalc.status.Luk = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                // The Luk weight comes from FindStatusWeight on the new value.
                this.textBlock_LukWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Luk through CalculateStatusChanged with false.
        /// </summary>
        private void Button_LukMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Luk.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateStatusChanged(current_status_value, 1, false);

                // The returned Luk is stored as it is. Any floor is up to the calculation.
                this.g_statusCalc.status.Luk = status_change_info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();
                this.textBlock_LukWeight.Text = FindStatusWeight(status_change_info.CurrentStatus).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Pow through CalculateAttrStatusChanged, drawing on the attribute
        /// pool. Unlike the basic stats, there is no weight text to refresh.
        /// </summary>
        private void Button_PowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Pow.Text);
                // Pow shares textBlock_AttrStatusPoint with Sta, Wis, Spl, Con and Crt.
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // Only attr_status.Pow changes. The basic status fields are untouched.
                this.g_statusCalc.attr_status.Pow = status_change_info.CurrentStatus;
                // The attribute pool text is the parsed old pool plus the signed StatusPoint.
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Pow, passing false with a step of 1 or 10.
        /// </summary>
        private void Button_PowMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Pow.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // The lowered Pow is stored unchecked, and the attribute pool absorbs the returned
                // StatusPoint.
                this.g_statusCalc.attr_status.Pow = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Sta against the attribute pool.
        /// </summary>
        private void Button_StaMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Empty or non-numeric Sta text throws here, and the catch makes the press do
                // nothing.
                int current_status_value = Convert.ToInt32(this.textBlock_Sta.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // Only attr_status.Sta changes in g_statusCalc.
                this.g_statusCalc.attr_status.Sta = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Sta through CalculateAttrStatusChanged with false.
        /// </summary>
        private void Button_StaMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Sta.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // Whatever Sta the calculation reports replaces the stored value.
                this.g_statusCalc.attr_status.Sta = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Wis against the attribute pool.
        /// </summary>
        private void Button_WisMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Wis.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // Only attr_status.Wis changes. textBlock_Wis is not written here.
                this.g_statusCalc.attr_status.Wis = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Wis, with a step of 10 under Shift and 1 otherwise.
        /// </summary>
        private void Button_WisMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Wis.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // The lowered Wis is stored directly from CurrentStatus.
                this.g_statusCalc.attr_status.Wis = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Spl. It does the same work as ButtonSplIncrease_Click, so both
        /// controls change the same field and pool.
        /// </summary>
        private void Button_SplMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Spl.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // Spl is stored into attr_status.Spl before the attribute pool text changes.
                this.g_statusCalc.attr_status.Spl = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Spl through the attribute calculation with false.
        /// </summary>
        private void Button_SplMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Spl.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // The lowered Spl from the calculation replaces attr_status.Spl.
                this.g_statusCalc.attr_status.Spl = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Con. It does the same work as ButtonConIncrease_Click.
        /// </summary>
        private void Button_ConMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Con.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // Only attr_status.Con changes, and the attribute pool follows on the next line.
                this.g_statusCalc.attr_status.Con = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Con. It does the same work as ButtonConDecrease_Click.
        /// </summary>
        private void Button_ConMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Con.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);
                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // The stored Con is whatever the calculation returns for the decrease.
                this.g_statusCalc.attr_status.Con = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A left press raises Crt. It does the same work as ButtonCrtIncrease_Click.
        /// </summary>
        private void Button_CrtMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Crt.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, true);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, true);

                // Only attr_status.Crt changes in g_statusCalc.
                this.g_statusCalc.attr_status.Crt = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// A right press lowers Crt. It does the same work as ButtonCrtDecrease_Click.
        /// </summary>
        private void Button_CrtMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Crt.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo status_change_info = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 10, false);
                else
                    status_change_info = CalculateAttrStatusChanged(current_status_value, 1, false);

                // The lowered Crt from the calculation is stored without any further check.
                this.g_statusCalc.attr_status.Crt = status_change_info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + status_change_info.StatusPoint).ToString();

                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Turns each wheel event into one base-level step. Any positive Delta steps up, and zero
        /// or negative steps down. The size is 1, or 10 with Shift, so a 120 notch and a larger
        /// Delta move the level the same amount.
        /// </summary>
        private void textBlock_BaseLv_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {

            try
            {
                // The base level is parsed first. Bad text in textBlock_BaseLv ends the handler in
                // the catch before either pool changes.
                int current_level_value = Convert.ToInt32(this.textBlock_BaseLv.Text);
                StatusChangeInfo status_point_info = new StatusChangeInfo();
                StatusChangeInfo attr_status_point_info = new StatusChangeInfo();

                // Only the sign of Delta is used. A Delta of exactly 0 falls into the decrease
                // branch.
                if (e.Delta > 0)
                {
                    // The basic-pool change is always calculated, whatever the class, so every
                    // class gains or loses basic points with level.
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        status_point_info = CalculateStatusPointByLevelChanged(current_level_value, 10, true);
                    else
                        status_point_info = CalculateStatusPointByLevelChanged(current_level_value, 1, true);
                }
                else
                {
                    // A step down asks the calculation to take back the points for the levels
                    // removed.
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        status_point_info = CalculateStatusPointByLevelChanged(current_level_value, 10, false);
                    else
                        status_point_info = CalculateStatusPointByLevelChanged(current_level_value, 1, false);
                }

                // Attribute points only change for a CLASS_DIMENTION_4TH class. For other classes, or when
                // no class is set, attr_status_point_info stays as freshly constructed and its
                // StatusPoint is added to the attribute pool as it is.
                if (null != CurrentClassInfo)
                {
                    if (CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH == CurrentClassInfo.ClassDimention)
                    {
                        // The attribute calculation gets the same current level and step as the
                        // basic one, so both pools move for the same level change.
                        if (e.Delta > 0)
                        {
                            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                                attr_status_point_info = CalculateAttrStatusPointByLevelChanged(current_level_value, 10, true);
                            else
                                attr_status_point_info = CalculateAttrStatusPointByLevelChanged(current_level_value, 1, true);
                        }
                        else
                        {
                            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                                attr_status_point_info = CalculateAttrStatusPointByLevelChanged(current_level_value, 10, false);
                            else
                                attr_status_point_info = CalculateAttrStatusPointByLevelChanged(current_level_value, 1, false);
                        }
                    }
                }

                // Both pool texts are parsed inline, and the basic pool is written first. If the
                // attribute pool text cannot be parsed, the basic pool has already changed while
                // the level store and UpdateAllInfo are skipped.
                this.textBlock_StatusPoint.Text = (Convert.ToInt32(this.textBlock_StatusPoint.Text) + status_point_info.StatusPoint).ToString();
                this.textBlock_AttrStatusPoint.Text = (Convert.ToInt32(this.textBlock_AttrStatusPoint.Text) + attr_status_point_info.StatusPoint).ToString();

                // The level comes only from the basic calculation's CurrentLevel, so any limit it
                // applies decides the stored level. The attribute result's CurrentLevel is not
                // read, and textBlock_BaseLv is not written here.
                g_statusCalc.level = status_point_info.CurrentLevel;

                // The refresh runs after the two pools and the level are all set.
                UpdateAllInfo();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// The wheel changes the job level, but only for a CLASS_DIMENTION_4TH class. For any other class,
        /// or with no class set, the wheel does nothing here.
        /// </summary>
        private void textBlock_JobLv_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {

            // textBlock_JobLv is parsed only inside the 4th-class branch. For other classes, bad
            // job-level text never throws.
            try
            {
                if (null != CurrentClassInfo)
                {
                    if (CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH == CurrentClassInfo.ClassDimention)
                    {
                        int current_job_value = Convert.ToInt32(this.textBlock_JobLv.Text);

                        // A positive Delta adds 1 or 10. Zero or negative subtracts the same
                        // amount, and the size of Delta does not matter.
                        if (e.Delta > 0)
                        {
                            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                                current_job_value += 10;
                            else
                                current_job_value += 1;
                        }
                        else
                        {
                            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                                current_job_value -= 10;
                            else
                                current_job_value -= 1;
                        }

                        // The maximum is applied before the minimum, so if MinJobLevelBoundary
                        // were above MaxJobLevelBoundary the minimum would win. For example, 48
                        // with Shift and a maximum of 50 gives 58, which is cut to 50.
                        if (current_job_value > CurrentClassInfo.MaxJobLevelBoundary)
                            current_job_value = CurrentClassInfo.MaxJobLevelBoundary;

                        // For example, 3 with Shift down gives -7, which rises to a minimum of 1.
                        // The result always stays inside the class's boundaries.
                        if (current_job_value < CurrentClassInfo.MinJobLevelBoundary)
                            current_job_value = CurrentClassInfo.MinJobLevelBoundary;

                        // Unlike the base level, the job level changes no point pool. Only
                        // g_statusCalc.job_level is set before the refresh.
                        g_statusCalc.job_level = current_job_value;
                        UpdateAllInfo();
                    }
                }
            }
            catch (System.Exception)
            {

            }


        }
    }
}
