/*
 * Edits a simulated character's stats. Mouse-wheel handlers change six base stats and six trait
 * stats, buttons change the base and job level, and a class picker resets everything to a newly
 * chosen class. The wheel and base-level handlers follow one path: they read the current value and
 * point pool back from the displayed text blocks, ask a Calculate method for the new value and the
 * signed change in points, and write the value into g_statusCalc. They then add the change to the
 * pool text and call UpdateAllInfo. The text blocks and g_statusCalc are therefore shared state
 * that has to stay in step. SetAllData has to run for a class before the level handlers make
 * sense, because it sets the starting levels and pools and loads the per-class job-level bonus
 * tables that InitExtraStatus later looks up by g_statusCalc.job_level.
 */
namespace RagDoram
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Linq;
    using System.Linq.Expressions;
    using Microsoft.Win32;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using GlobalRagInfo;
    using static RagDoramInfo;

    public partial class PageSimulator : System.Windows.Controls.Page
    {
        /// <summary>
        /// Wheel up raises Str and wheel down lowers it, by 10 with either Shift key held and by 1
        /// otherwise. A Delta of exactly 0 takes the lowering branch. CalculateStatusChanged
        /// returns the new value in CurrentStatus and the signed change to the base pool in
        /// StatusPoint.
        /// </summary>
        private void textBlock_Str_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Both values are parsed before anything is written. If either text is not a whole
                // number, Convert throws, the empty catch swallows it, and the model, pool and
                // weight display stay exactly as they were.
                int current_status_value = Convert.ToInt32(this.textBlock_Str.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);

                // Every branch below replaces this instance, so its initial contents are never
                // read.
                StatusChangeInfo info = new StatusChangeInfo();

                // A positive Delta means the wheel rolled away from the user. Only the sign is
                // used, so a fast scroll with a large Delta still moves by one step per event.
                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateStatusChanged(current_status_value, 1, false);
                    }
                }

                // The model takes the calculated value rather than current_status_value plus the
                // step, so any limit applied inside CalculateStatusChanged is kept. The Str text
                // block itself is not written in this method.
                this.g_statusCalc.status.Str = info.CurrentStatus;
                // The signed change is added to the shown pool. For example, with 20 points shown
                // and a result of -2 for a raise, the pool shows 18. A lowering step returns a
                // positive change and refunds points the same way.
                this.textBlock_StatusPoint.Text = (status_point + info.StatusPoint).ToString();
                // The weight display is recomputed from the new value through FindStatusWeight, so
                // it follows the stat even when the calculation clamped it.
                this.textBlock_StrWeight.Text = this.FindStatusWeight(info.CurrentStatus).ToString();

                // UpdateAllInfo runs last, after the model and both displays hold the new values.
                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same flow as the Str handler, for Agi: same step rules, base pool, and weight display in
        /// textBlock_AgiWeight.
        /// </summary>
        private void textBlock_Agi_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Parsing comes first here too, so bad text in either block leaves everything
                // unchanged.
                int current_status_value = Convert.ToInt32(this.textBlock_Agi.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateStatusChanged(current_status_value, 1, false);
                    }
                }

                // Only g_statusCalc.status.Agi changes in the model; the other five base stats are
                // untouched.
                this.g_statusCalc.status.Agi = info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + info.StatusPoint).ToString();
                // The Agi weight comes from the calculated value, not the value before the step.
                this.textBlock_AgiWeight.Text = this.FindStatusWeight(info.CurrentStatus).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same flow as the Str handler, for Vit, with its weight shown in textBlock_VitWeight.
        /// </summary>
        private void textBlock_Vit_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Vit.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateStatusChanged(current_status_value, 1, false);
                    }
                }

                // The calculated Vit value is stored; the pool then gets the signed change, as for
                // Str.
                this.g_statusCalc.status.Vit = info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + info.StatusPoint).ToString();
                this.textBlock_VitWeight.Text = this.FindStatusWeight(info.CurrentStatus).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Gives the same result as the Str handler, for Int. Here the wheel direction is first
        /// folded into one flag, so only the step size needs a branch.
        /// </summary>
        private void textBlock_Int_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Int.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                // The starting value is always overwritten by the if/else below. A Delta of 0
                // gives false, which is a decrease.
                bool direction = true;

                if (e.Delta > 0)
                {
                    direction = true;
                }
                else
                {
                    direction = false;
                }

                // Shiftキーが押されているか?
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // Shift gives a step of 10 in either direction; the flag passes the direction
                    // through unchanged.
                    info = this.CalculateStatusChanged(current_status_value, 10, direction);
                }
                else
                {
                    info = this.CalculateStatusChanged(current_status_value, 1, direction);
                }

                // The stored value is the calculated one, so a clamp in CalculateStatusChanged is
                // respected.
                this.g_statusCalc.status.Int = info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + info.StatusPoint).ToString();
                this.textBlock_IntWeight.Text = this.FindStatusWeight(info.CurrentStatus).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same single-flag form as the Int handler, for Dex, with the weight shown in
        /// textBlock_DexWeight.
        /// </summary>
        private void textBlock_Dex_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Dex.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                // The starting true is replaced below; only the sign of Delta decides the
                // direction.
                bool direction = true;

                if (e.Delta > 0)
                {
                    direction = true;
                }
                else
                {
                    direction = false;
                }

                // Shiftキーが押されているか?
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    info = this.CalculateStatusChanged(current_status_value, 10, direction);
                }
                else
                {
                    info = this.CalculateStatusChanged(current_status_value, 1, direction);
                }

                // The Dex value, the base pool and the Dex weight are updated in that order before
                // the refresh.
                this.g_statusCalc.status.Dex = info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + info.StatusPoint).ToString();
                this.textBlock_DexWeight.Text = this.FindStatusWeight(info.CurrentStatus).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same single-flag form as the Int handler, for Luk, with the weight shown in
        /// textBlock_LukWeight.
        /// </summary>
        private void textBlock_Luk_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Luk.Text);
                int status_point = Convert.ToInt32(this.textBlock_StatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                // The starting true is replaced below; Delta 0 counts as a decrease.
                bool direction = true;

                if (e.Delta > 0)
                {
                    direction = true;
                }
                else
                {
                    direction = false;
                }

                // Shiftキーが押されているか?
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    info = this.CalculateStatusChanged(current_status_value, 10, direction);
                }
                else
                {
                    info = this.CalculateStatusChanged(current_status_value, 1, direction);
                }

                // Only Luk changes in the model; the pool takes the signed change from the same
                // result.
                this.g_statusCalc.status.Luk = info.CurrentStatus;
                this.textBlock_StatusPoint.Text = (status_point + info.StatusPoint).ToString();
                this.textBlock_LukWeight.Text = this.FindStatusWeight(info.CurrentStatus).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Trait version of the base-stat handlers. The step and direction rules are the same, but
        /// the new value goes to g_statusCalc.attr_status.Pow, CalculateAttrStatusChanged does the
        /// calculation, and the change is added to textBlock_AttrStatusPoint. Trait stats have no
        /// weight display to update.
        /// </summary>
        private void textBlock_Pow_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Pow.Text);
                // Trait stats draw on their own pool in textBlock_AttrStatusPoint, separate from
                // the base pool in textBlock_StatusPoint.
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, false);
                    }
                }

                // The calculated value is stored, so any limit set by CalculateAttrStatusChanged
                // is kept.
                this.g_statusCalc.attr_status.Pow = info.CurrentStatus;
                // The signed change is added to the trait pool. For example, with 7 shown and a
                // result of -1 for a raise, the pool shows 6.
                this.textBlock_AttrStatusPoint.Text = (status_point + info.StatusPoint).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same trait flow as the Pow handler, for Sta.
        /// </summary>
        private void textBlock_Sta_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Sta.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, false);
                    }
                }

                // Only Sta changes in the model; the trait pool takes the signed change.
                this.g_statusCalc.attr_status.Sta = info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + info.StatusPoint).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same trait flow as the Pow handler, for Wis.
        /// </summary>
        private void textBlock_Wis_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Wis.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, false);
                    }
                }

                // Only Wis changes in the model; the trait pool takes the signed change.
                this.g_statusCalc.attr_status.Wis = info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + info.StatusPoint).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same trait flow as the Pow handler, for Spl.
        /// </summary>
        private void textBlock_Spl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Spl.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, false);
                    }
                }

                // Only Spl changes in the model; the trait pool takes the signed change.
                this.g_statusCalc.attr_status.Spl = info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + info.StatusPoint).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same trait flow as the Pow handler, for Con.
        /// </summary>
        private void textBlock_Con_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Con.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, false);
                    }
                }

                // Only Con changes in the model; the trait pool takes the signed change.
                this.g_statusCalc.attr_status.Con = info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + info.StatusPoint).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same trait flow as the Pow handler, for Crt.
        /// </summary>
        private void textBlock_Crt_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int current_status_value = Convert.ToInt32(this.textBlock_Crt.Text);
                int status_point = Convert.ToInt32(this.textBlock_AttrStatusPoint.Text);

                StatusChangeInfo info = new StatusChangeInfo();

                if (e.Delta > 0)
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, true);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, true);
                    }
                }
                else
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 10, false);
                    }
                    else
                    {
                        info = this.CalculateAttrStatusChanged(current_status_value, 1, false);
                    }
                }

                // Only Crt changes in the model; the trait pool takes the signed change.
                this.g_statusCalc.attr_status.Crt = info.CurrentStatus;
                this.textBlock_AttrStatusPoint.Text = (status_point + info.StatusPoint).ToString();

                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens the class picker as a modal dialog and passes it the current gender and class
        /// dimension. CurrentClassInfo has to be set already, because a null there throws before
        /// the dialog opens, and the catch turns the click into a no-op.
        /// </summary>
        private void ButtonCharacterSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RagDoramSelectClassWindow window = new RagDoramSelectClassWindow(this.IsGenderMan, CurrentClassInfo.ClassDimention);
                window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                window.Owner = System.Windows.Application.Current.MainWindow;
                window.ShowInTaskbar = false;
                // ShowDialog blocks until the picker closes, so classInfo and g_bForcedClose are
                // read only after the user has finished.
                window.ShowDialog();

                // A null classInfo keeps the previous class. A non-null one is adopted even when
                // the window was force-closed; in that case only the reset below is skipped.
                if (window.classInfo != null)
                {
                    CurrentClassInfo = window.classInfo;
                }

                if (this.CurrentClassInfo != null && !window.g_bForcedClose)
                {
                    // SetAllData puts the page into the new class's starting state before the job
                    // buttons are shown or hidden.
                    this.SetAllData(this.CurrentClassInfo);

                    // Job level buttons are shown only for CLASS_DIMENTION_4TH classes, matching
                    // the guard inside the job level handlers.
                    if (this.CurrentClassInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH)
                    {
                        this.buttonJobDecrease.Visibility = Visibility.Visible;
                        this.buttonJobIncrease.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.buttonJobDecrease.Visibility = Visibility.Hidden;
                        this.buttonJobIncrease.Visibility = Visibility.Hidden;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Clicking the class name does exactly what the select button does.
        /// </summary>
        private void ButtonClassName_Click(object sender, RoutedEventArgs e)
        {
            ButtonCharacterSelect_Click(sender, e);
        }

        /// <summary>
        /// Resets the page to a new character of classInfo: base stats at 1, and all trait stats
        /// and Extra bonuses at 0. The base level starts at its minimum and the job level at its
        /// maximum, the base pool is InitialStatusPoint plus the points earned up to that level,
        /// and equipment is cleared. A null classInfo changes nothing.
        /// </summary>
        private void SetAllData(RagClassInformation classInfo)
        {
            try
            {
                if (classInfo != null)
                {
                    // Both the displayed text and g_statusCalc are reset, because the wheel and
                    // level handlers read their starting values from the text blocks while the
                    // stats are stored in the model.
                    this.textBlock_Str.Text = "1";
                    this.textBlock_Agi.Text = "1";
                    this.textBlock_Vit.Text = "1";
                    this.textBlock_Dex.Text = "1";
                    this.textBlock_Int.Text = "1";
                    this.textBlock_Luk.Text = "1";

                    this.textBlock_StrExtra.Text = "0";
                    this.textBlock_AgiExtra.Text = "0";
                    this.textBlock_VitExtra.Text = "0";
                    this.textBlock_DexExtra.Text = "0";
                    this.textBlock_IntExtra.Text = "0";
                    this.textBlock_LukExtra.Text = "0";

                    this.textBlock_Pow.Text = "0";
                    this.textBlock_Sta.Text = "0";
                    this.textBlock_Wis.Text = "0";
                    this.textBlock_Spl.Text = "0";
                    this.textBlock_Con.Text = "0";
                    this.textBlock_Crt.Text = "0";

                    this.textBlock_PowExtra.Text = "0";
                    this.textBlock_StaExtra.Text = "0";
                    this.textBlock_WisExtra.Text = "0";
                    this.textBlock_SplExtra.Text = "0";
                    this.textBlock_ConExtra.Text = "0";
                    this.textBlock_CrtExtra.Text = "0";

                    // The derived combat figures are zeroed here, before UpdateAllInfo runs at the
                    // end of this method.
                    this.textBlock_Hit.Text = "0";

                    this.textBlock_Atk1.Text = "0"; // 物理攻撃力1
                    this.textBlock_Matk1.Text = "0"; // 魔法攻撃力1
                    this.textBlock_Cri1.Text = "0"; // クリティカル率1
                    this.textBlock_Def1.Text = "0"; // 物理防御1
                    this.textBlock_Mdef1.Text = "0"; // 魔法防御1
                    this.textBlock_Flee1.Text = "0"; // 避け力1
                    this.textBlock_Atk2.Text = "0"; // 物理攻撃力2
                    this.textBlock_Matk2.Text = "0"; // 魔法攻撃力2
                    this.textBlock_Cri2.Text = "0"; // クリティカル率2
                    this.textBlock_Def2.Text = "0"; // 物理防御2
                    this.textBlock_Mdef2.Text = "0"; // 魔法防御2
                    this.textBlock_Flee2.Text = "0"; // 避け力2
                    this.textBlock_PAtk.Text = "0"; // 物理攻撃力(物理+武器+ステータス)
                    this.textBlock_SMatk.Text = "0";
                    this.textBlock_HPlus.Text = "0";
                    this.textBlock_CriRate.Text = "0";
                    this.textBlock_Res.Text = "0";
                    this.textBlock_Mres.Text = "0";

                    // The weight displays are set directly to "2" here rather than computed
                    // through FindStatusWeight as the wheel handlers do.
                    this.textBlock_StrWeight.Text = "2";
                    this.textBlock_AgiWeight.Text = "2";
                    this.textBlock_VitWeight.Text = "2";
                    this.textBlock_IntWeight.Text = "2";
                    this.textBlock_DexWeight.Text = "2";
                    this.textBlock_LukWeight.Text = "2";

                    // These model values match the text reset above, so both sources agree before
                    // any handler reads them.
                    this.g_statusCalc.status.Str = 1;
                    this.g_statusCalc.status.Agi = 1;
                    this.g_statusCalc.status.Vit = 1;
                    this.g_statusCalc.status.Int = 1;
                    this.g_statusCalc.status.Dex = 1;
                    this.g_statusCalc.status.Luk = 1;
                    this.g_statusCalc.status.StrExtra = 0;
                    this.g_statusCalc.status.AgiExtra = 0;
                    this.g_statusCalc.status.VitExtra = 0;
                    this.g_statusCalc.status.IntExtra = 0;
                    this.g_statusCalc.status.DexExtra = 0;
                    this.g_statusCalc.status.LukExtra = 0;

                    this.g_statusCalc.attr_status.Pow = 0;
                    this.g_statusCalc.attr_status.Sta = 0;
                    this.g_statusCalc.attr_status.Wis = 0;
                    this.g_statusCalc.attr_status.Spl = 0;
                    this.g_statusCalc.attr_status.Con = 0;
                    this.g_statusCalc.attr_status.Crt = 0;
                    this.g_statusCalc.attr_status.PowExtra = 0;
                    this.g_statusCalc.attr_status.StaExtra = 0;
                    this.g_statusCalc.attr_status.WisExtra = 0;
                    this.g_statusCalc.attr_status.SplExtra = 0;
                    this.g_statusCalc.attr_status.ConExtra = 0;
                    this.g_statusCalc.attr_status.CrtExtra = 0;

                    // レベル下限設定
                    this.g_statusCalc.level = classInfo.MinLevelBoundary;
                    // The job level starts at the class's maximum boundary, unlike the base level,
                    // which starts at its minimum.
                    this.g_statusCalc.job_level = classInfo.MaxJobLevelBoundary;

                    // The level text is set to the same boundaries, because the level buttons read
                    // their starting values back from these text blocks.
                    this.textBlock_BaseLv.Text = classInfo.MinLevelBoundary.ToString();
                    this.textBlock_JobLv.Text = classInfo.MaxJobLevelBoundary.ToString();

                    // Simulates levelling up from 1 by MinLevelBoundary - 1 steps so the result
                    // lands on the minimum. A minimum of 99 gives one step of 98 from level 1. A
                    // minimum of 1 gives a step of 0.
                    StatusChangeInfo info = this.CalculateStatusPointByLevelChanged(1, classInfo.MinLevelBoundary - 1, true);

                    // ステータスポイント
                    this.textBlock_StatusPoint.Text = (classInfo.InitialStatusPoint + info.StatusPoint).ToString();

                    // Only CLASS_DIMENTION_4TH classes start with trait points (7). Every other
                    // class starts with 0.
                    if (classInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH)
                    {
                        this.textBlock_AttrStatusPoint.Text = "7";
                    }
                    else
                    {
                        this.textBlock_AttrStatusPoint.Text = "0";
                    }

                    // Loads this class's job-level bonus rows. InitExtraStatus later picks the row
                    // whose JobLevel equals g_statusCalc.job_level. The class enum is cast to its
                    // integer value for the WHERE clause.
                    this.g_jobLvStatWeight = this.db.SelectInstance<JobLevelStatusWeightInfo>("SELECT * FROM job_level_status_weight WHERE ClassType=" + Convert.ToInt32(classInfo.Class).ToString()); // 転職レベル毎のステータス追加分

                    // Same as above for trait bonuses. These are used only by CLASS_DIMENTION_4TH
                    // classes.
                    this.g_jobLvAttrStatWeight = this.db.SelectInstance<JobLevelAttrStatusWeightInfo>("SELECT * FROM job_level_attr_status_weight WHERE ClassType=" + Convert.ToInt32(classInfo.Class).ToString()); // 転職レベル毎のステータス追加分

                    // ラグドーラムカウンターで取得した画像を表示
                    this.ImageClass.Source = new BitmapImage(new Uri(ImageResourcePath.GetClassImagePath(classInfo.Class, classInfo.isMan), UriKind.Relative));

                    // ジョブネーム
                    this.textBlock_ClassName.Text = StringEnum.GetStringValue<CLASS_INFO>(classInfo.Class);

                    // 性別
                    if (classInfo.isMan)
                    {
                        // The toggle is unchecked for a male character and checked for a female
                        // one.
                        this.ToggleButtonGender.IsChecked = false;
                    }
                    else
                    {
                        this.ToggleButtonGender.IsChecked = true;
                    }

                    // アイテム装備初期化
                    this.g_ItemList = new RagDoramSimulator.EquipmentSetting();

                    // The hosted skill damage page is reinitialised along with the equipment when
                    // the class changes.
                    this.pageCalcSkill.InitData();

                    // ステータス更新と各種表示
                    this.UpdateAllInfo();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Shows the existing pageSelectBuff instance in frameBuffInfo. The same page object is
        /// reused, not created here.
        /// </summary>
        private void InitBuffInfo()
        {
            try
            {
                this.frameBuffInfo.Content = this.pageSelectBuff;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Shows the existing pageCalcSkill instance in frame_skill_damage, the same object that
        /// SetAllData reinitialises.
        /// </summary>
        private void InitSkillDamageInfo()
        {
            try
            {
                this.frame_skill_damage.Content = this.pageCalcSkill;
            }
            catch (System.Exception)
            {
            }
        }



        /// <summary>
        /// 現在のレベルによる拡張ゲージ情報をセットします。
        /// </summary>
        private void InitExtraStatus()
        {
            // Copies the bonus row for the current job level into the Extra fields. If no row
            // exists, the Extra values are reset to 0.
            try
            {
                #region "ステータス拡張ゲージ"
                // Each lookup has its own try, so a failure in the base lookup still lets the
                // trait lookup run. SingleOrDefault throws when more than one row has the current
                // job level, and the catch then leaves the previous StrExtra to LukExtra values in
                // place.
                try
                {
                    // With exactly one matching row, its six bonuses are copied. With none, a new
                    // JobLevelStatusWeightInfo supplies the field values it is constructed with.
                    GlobalRagInfo.JobLevelStatusWeightInfo weightInfo = (from x in this.g_jobLvStatWeight where x.JobLevel == g_statusCalc.job_level select x).SingleOrDefault() ?? new GlobalRagInfo.JobLevelStatusWeightInfo();

                    if (weightInfo != null)
                    {
                        // These are bonus fields kept apart from Str to Luk; no point pool is
                        // touched here.
                        this.g_statusCalc.status.StrExtra = weightInfo.statusStr;
                        this.g_statusCalc.status.AgiExtra = weightInfo.statusAgi;
                        this.g_statusCalc.status.VitExtra = weightInfo.statusVit;
                        this.g_statusCalc.status.IntExtra = weightInfo.statusInt;
                        this.g_statusCalc.status.DexExtra = weightInfo.statusDex;
                        this.g_statusCalc.status.LukExtra = weightInfo.statusLuk;
                    }
                }
                catch (System.Exception)
                {
                }
                #endregion

                #region "属性拡張ゲージ"
                // Trait bonus rows exist only for CLASS_DIMENTION_4TH classes; other classes get 0.
                if (this.CurrentClassInfo != null)
                {
                    try
                    {
                        // Same rule as the base lookup: no row resets the values, and duplicate
                        // rows throw and are ignored.
                        GlobalRagInfo.JobLevelAttrStatusWeightInfo weightInfo = (from x in this.g_jobLvAttrStatWeight where x.JobLevel == g_statusCalc.job_level select x).SingleOrDefault() ?? new GlobalRagInfo.JobLevelAttrStatusWeightInfo();

                        if (weightInfo != null)
                        {
                            // The table field names differ from the stat names: statusPower goes
                            // to Pow, statusStamina to Sta, statusWisdom to Wis, statusSpell to
                            // Spl, statusConcentration to Con and statusCreative to Crt.
                            this.g_statusCalc.attr_status.PowExtra = weightInfo.statusPower;
                            this.g_statusCalc.attr_status.StaExtra = weightInfo.statusStamina;
                            this.g_statusCalc.attr_status.WisExtra = weightInfo.statusWisdom;
                            this.g_statusCalc.attr_status.SplExtra = weightInfo.statusSpell;
                            this.g_statusCalc.attr_status.ConExtra = weightInfo.statusConcentration;
                            this.g_statusCalc.attr_status.CrtExtra = weightInfo.statusCreative;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                #endregion
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Copies IsGenderMan into the given classInfo, changing that object, and reloads the
        /// portrait for its class and the new gender. Stats, levels and pools are left as they are.
        /// </summary>
        private void SetImageData(RagClassInformation classInfo)
        {
            try
            {
                if (classInfo != null)
                {
                    classInfo.isMan = this.IsGenderMan;

                    // ラグドーラムカウンターで取得した画像を表示
                    this.ImageClass.Source = new BitmapImage(new Uri(ImageResourcePath.GetClassImagePath(classInfo.Class, classInfo.isMan), UriKind.Relative));
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Baseレベルダウン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonBaseLevelDecrease_Click(object sender, RoutedEventArgs e)
        {
            // Both calculations start from the level shown in textBlock_BaseLv, not from
            // g_statusCalc.level, so that text must match the model.
            try
            {
                // Bad text here throws before anything is written, so neither pool nor the level
                // changes.
                int current_level_value = Convert.ToInt32(this.textBlock_BaseLv.Text);
                StatusChangeInfo status_point_info = new StatusChangeInfo();
                StatusChangeInfo attr_status_point_info = new StatusChangeInfo();

                // Shiftキーが押されているか?
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // Lowers the level by 1, or by 10 with Shift. status_point_info holds the resulting level
                    // and the signed change to the base pool.
                    status_point_info = this.CalculateStatusPointByLevelChanged(current_level_value, 10, false);
                }
                else
                {
                    // Without Shift the level drops by one step, and the returned StatusPoint is
                    // the signed change for that step.
                    status_point_info = this.CalculateStatusPointByLevelChanged(current_level_value, 1, false);
                }

                // The trait pool changes only for CLASS_DIMENTION_4TH. For any other class attr_status_point_info
                // stays as constructed, and its StatusPoint is still added below.
                if ((this.CurrentClassInfo != null) && (this.CurrentClassInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH))
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        // The trait calculation receives the same starting level and step as the
                        // base calculation, so both pools move for the same level change.
                        attr_status_point_info = this.CalculateAttrStatusPointByLevelChanged(current_level_value, 10, false);
                    }
                    else
                    {
                        attr_status_point_info = this.CalculateAttrStatusPointByLevelChanged(current_level_value, 1, false);
                    }
                }
                // The signed change is added to the base pool. For example, with 45 shown and a
                // result of -3, the pool shows 42.
                this.textBlock_StatusPoint.Text = (Convert.ToInt32(this.textBlock_StatusPoint.Text) + status_point_info.StatusPoint).ToString();
                // For classes other than CLASS_DIMENTION_4TH this adds whatever StatusPoint the
                // newly constructed info carries.
                this.textBlock_AttrStatusPoint.Text = (Convert.ToInt32(this.textBlock_AttrStatusPoint.Text) + attr_status_point_info.StatusPoint).ToString();

                // The level comes from the calculation's result rather than current_level_value - step, so any
                // clamping done there is kept.
                this.g_statusCalc.level = status_point_info.CurrentLevel;

                // ステータス更新と各種表示
                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Baseレベルアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonBaseLevelIncrease_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of the decrease handler with the direction set to true. The trait pool again
            // changes only for CLASS_DIMENTION_4TH.
            try
            {
                int current_level_value = Convert.ToInt32(this.textBlock_BaseLv.Text);
                StatusChangeInfo status_point_info = new StatusChangeInfo();
                StatusChangeInfo attr_status_point_info = new StatusChangeInfo();

                // Shiftキーが押されているか?
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // With Shift held the calculation covers ten levels in one call, and its
                    // StatusPoint is the total gained over that span.
                    status_point_info = this.CalculateStatusPointByLevelChanged(current_level_value, 10, true);
                }
                else
                {
                    status_point_info = this.CalculateStatusPointByLevelChanged(current_level_value, 1, true);
                }

                // The same class guard as in the decrease handler decides whether trait points are
                // gained.
                if ((this.CurrentClassInfo != null) && (this.CurrentClassInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH))
                {
                    // Shiftキーが押されているか?
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        attr_status_point_info = this.CalculateAttrStatusPointByLevelChanged(current_level_value, 10, true);
                    }
                    else
                    {
                        attr_status_point_info = this.CalculateAttrStatusPointByLevelChanged(current_level_value, 1, true);
                    }
                }

                // The gain is added to the base pool. For example, with 10 shown and a result of
                // +5, the pool shows 15.
                this.textBlock_StatusPoint.Text = (Convert.ToInt32(this.textBlock_StatusPoint.Text) + status_point_info.StatusPoint).ToString();
                // The trait pool is updated from the same starting level, so both pools reflect
                // one level change.
                this.textBlock_AttrStatusPoint.Text = (Convert.ToInt32(this.textBlock_AttrStatusPoint.Text) + attr_status_point_info.StatusPoint).ToString();

                // Same as above: the level is taken from status_point_info, not worked out here.
                this.g_statusCalc.level = status_point_info.CurrentLevel;

                // ステータス更新と各種表示
                this.UpdateAllInfo();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Job level can be changed only for CLASS_DIMENTION_4TH classes. The button is also hidden
        /// for other classes. No point pool changes here; only the Extra bonuses follow the job
        /// level through the refresh.
        /// </summary>
        private void ButtonJobLevelDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((this.CurrentClassInfo != null) && (this.CurrentClassInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH))
                {
                    // Reads the job level from textBlock_JobLv, not from g_statusCalc.job_level.
                    int current_job_value = Convert.ToInt32(this.textBlock_JobLv.Text);

                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        current_job_value -= 10;
                    }
                    else
                    {
                        current_job_value -= 1;
                    }

                    // The maximum is applied first and the minimum second, so if
                    // MinJobLevelBoundary were above MaxJobLevelBoundary the minimum would win.
                    // For example, job 5 with a minimum of 1 and Shift held gives -5, which is
                    // clamped to 1.
                    if (current_job_value > CurrentClassInfo.MaxJobLevelBoundary)
                    {
                        current_job_value = CurrentClassInfo.MaxJobLevelBoundary;
                    }

                    if (current_job_value < CurrentClassInfo.MinJobLevelBoundary)
                    {
                        current_job_value = CurrentClassInfo.MinJobLevelBoundary;
                    }

                    // The clamped value is stored in the model only; the text block is not written
                    // in this method.
                    this.g_statusCalc.job_level = current_job_value;

                    // ステータス更新と各種表示
                    this.UpdateAllInfo();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Raises the job level by 1, or by 10 with Shift, under the same CLASS_DIMENTION_4TH guard
        /// and clamping as the decrease handler. For example, job 45 with a maximum of 50 and Shift
        /// held gives 55, which is clamped to 50.
        /// </summary>
        private void ButtonJobLevelIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((this.CurrentClassInfo != null) && (this.CurrentClassInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH))
                {
                    int current_job_value = Convert.ToInt32(this.textBlock_JobLv.Text);

                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        current_job_value += 10;
                    }
                    else
                    {
                        current_job_value += 1;
                    }

                    // Clamping to the maximum is what limits a Shift step near the top; the check
                    // against the minimum only matters for a starting value below it.
                    if (current_job_value > CurrentClassInfo.MaxJobLevelBoundary)
                    {
                        current_job_value = CurrentClassInfo.MaxJobLevelBoundary;
                    }

                    if (current_job_value < CurrentClassInfo.MinJobLevelBoundary)
                    {
                        current_job_value = CurrentClassInfo.MinJobLevelBoundary;
                    }

                    // Only the model's job level changes; neither point pool is touched by job
                    // level steps.
                    this.g_statusCalc.job_level = current_job_value;

                    // ステータス更新と各種表示
                    this.UpdateAllInfo();
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
