/*
 * Handles the simulator page's level buttons and the point arithmetic behind them. Left and right
 * mouse presses on the base and job level buttons raise or lower the level by one, or by ten while
 * Shift is held. Base-level changes run through CalculateStatusPointByLevelChanged and, for
 * CLASS_DIMENTION_4TH classes, CalculateAttrStatusPointByLevelChanged, and the point deltas they
 * return are added to the counters shown in textBlock_StatusPoint and textBlock_AttrStatusPoint.
 * Each level handler stores the new level in g_statusCalc and then calls UpdateAllInfo. The
 * lookups scan the StatusPoint and StatusPointWeight tables with the inclusive IsWithin check and
 * take their limits from CurrentClassInfo, so both must be set before the buttons are used.
 */
using RagDoramSelectClassWindow;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GlobalRagInfo;
namespace RagDoram
{
    /// <summary>
    /// PageSimulator에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSimulator : Page
    {
        #region 버튼 이벤트 함수
        /// <summary>
        /// Raises the base level. The starting level is parsed from the displayed text, so a
        /// non-numeric value makes Convert.ToInt32 throw, and the empty catch then leaves the
        /// counters and g_statusCalc untouched.
        /// </summary>
        private void Button_BaseLevelMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int currLevel = Convert.ToInt32(textBlock_BaseLv.Text);
                StatusChangeInfo statusPointInfo = new StatusChangeInfo();
                StatusChangeInfo attrStatusPointInfo = new StatusChangeInfo();


                // Shift on either side selects a step of 10 levels; otherwise the step is 1.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // The level is clamped inside the calculation, so statusPointInfo.CurrentLevel can be
                    // lower than currLevel + 10 near MaxLevelBoundary. The point delta covers only
                    // the levels really crossed.
                    statusPointInfo = this.CalculateStatusPointByLevelChanged(currLevel, 10, true);
                }
                else
                {
                    statusPointInfo = this.CalculateStatusPointByLevelChanged(currLevel, 1, true);
                }

                // Only third-dimension classes earn attribute points. For other classes attrStatusPointInfo
                // stays as constructed above and line 50 adds its StatusPoint unchanged.
                if (CurrentClassInfo != null && CurrentClassInfo.ClassDimention == GlobalRagInfo.CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH)
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        // This is computed from the same starting level as statusPointInfo and stops at the
                        // same MaxLevelBoundary, so both point totals cover the same span of
                        // levels.
                        attrStatusPointInfo = this.CalculateAttrStatusPointByLevelChanged(currLevel, 10, true);
                    }
                    else
                    {
                        attrStatusPointInfo = this.CalculateAttrStatusPointByLevelChanged(currLevel, 1, true);
                    }
                }

                // The deltas are added to the totals already on screen rather than recomputed from
                // the level, so each press only shifts the counters by the points for the levels
                // crossed.
                textBlock_StatusPoint.Text = (Convert.ToInt32(textBlock_StatusPoint.Text) + statusPointInfo.StatusPoint).ToString();
                textBlock_AttrStatusPoint.Text = (Convert.ToInt32(textBlock_AttrStatusPoint.Text) + attrStatusPointInfo.StatusPoint).ToString();
                // The level goes into g_statusCalc, not into textBlock_BaseLv. It is the level
                // after clamping at the class boundaries, and UpdateAllInfo runs only after it is
                // stored.
                g_statusCalc.level = statusPointInfo.CurrentLevel;
                this.UpdateAllInfo();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Lowers the base level. It mirrors the left-button handler but passes isIncrease false,
        /// so the calculations subtract table points and the same additions below lower the
        /// displayed totals.
        /// </summary>
        private void Button_BaseLevelMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int currLevel = Convert.ToInt32(textBlock_BaseLv.Text);
                StatusChangeInfo statusPointInfo = new StatusChangeInfo();
                StatusChangeInfo attrStatusPointInfo = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    statusPointInfo = this.CalculateStatusPointByLevelChanged(currLevel, 10, false);
                }
                else
                {
                    statusPointInfo = this.CalculateStatusPointByLevelChanged(currLevel, 1, false);
                }

                // Attribute points are only recalculated for CLASS_DIMENTION_4TH classes; for any
                // other class the freshly constructed attrStatusPointInfo is used.
                if (CurrentClassInfo != null && CurrentClassInfo.ClassDimention == GlobalRagInfo.CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH)
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        attrStatusPointInfo = this.CalculateAttrStatusPointByLevelChanged(currLevel, 10, false);
                    }
                    else
                    {
                        attrStatusPointInfo = this.CalculateAttrStatusPointByLevelChanged(currLevel, 1, false);
                    }
                }

                textBlock_StatusPoint.Text = (Convert.ToInt32(textBlock_StatusPoint.Text) + statusPointInfo.StatusPoint).ToString();
                textBlock_AttrStatusPoint.Text = (Convert.ToInt32(textBlock_AttrStatusPoint.Text) + attrStatusPointInfo.StatusPoint).ToString();
                g_statusCalc.level = statusPointInfo.CurrentLevel;
                this.UpdateAllInfo();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Raises the job level, but only for CLASS_DIMENTION_4TH classes; for other classes, or
        /// when CurrentClassInfo is null, the press does nothing.
        /// </summary>
        private void Button_JobLevelMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (CurrentClassInfo != null && CurrentClassInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH)
                {
                    int currLevel = Convert.ToInt32(textBlock_JobLv.Text);

                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        currLevel += 10;
                    }
                    else
                    {
                        currLevel += 1;
                    }
                    // The result is clamped to both job boundaries. For example, with job level
                    // 45, Shift held and MaxJobLevelBoundary 50, 55 becomes 50. The lower clamp
                    // also corrects a displayed value that was already below the minimum.
                    if (currLevel > CurrentClassInfo.MaxJobLevelBoundary)
                    {
                        currLevel = CurrentClassInfo.MaxJobLevelBoundary;
                    }
                    if (currLevel < CurrentClassInfo.MinJobLevelBoundary)
                    {
                        currLevel = CurrentClassInfo.MinJobLevelBoundary;
                    }
                    // Only g_statusCalc.job_level changes; no point counters are touched by job
                    // level changes.
                    g_statusCalc.job_level = currLevel;
                    this.UpdateAllInfo();
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Lowers the job level with the same class check and clamping as the left-button handler.
        /// </summary>
        private void Button_JobLevelMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (CurrentClassInfo != null && CurrentClassInfo.ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH)
                {
                    int currLevel = Convert.ToInt32(textBlock_JobLv.Text);

                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        currLevel -= 10;
                    }
                    else
                    {
                        currLevel -= 1;
                    }
                    if (currLevel > CurrentClassInfo.MaxJobLevelBoundary)
                    {
                        currLevel = CurrentClassInfo.MaxJobLevelBoundary;
                    }
                    // For example, from job level 5 with Shift held and MinJobLevelBoundary 1, the
                    // value -5 is raised to 1.
                    if (currLevel < CurrentClassInfo.MinJobLevelBoundary)
                    {
                        currLevel = CurrentClassInfo.MinJobLevelBoundary;
                    }
                    g_statusCalc.job_level = currLevel;
                    this.UpdateAllInfo();
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region 계산부분

        /// <summary>
        /// Sums the StatusPoint table rows for each level crossed. When going up, it adds the row
        /// for the level being left and then steps. When going down, it steps first and subtracts
        /// the row for the new level, so going up N levels and back down N levels cancels. Example:
        /// from 10 up by 1 adds the row covering 10 and ends at 11; from 11 down by 1 subtracts
        /// that same row and ends at 10. A level that no row covers adds nothing.
        /// </summary>
        private StatusChangeInfo CalculateStatusPointByLevelChanged(int currentLevel, int changeLevel, bool isIncrease)
        {
            StatusChangeInfo result = new StatusChangeInfo();
            int changeLevelCount = changeLevel;
            // If the calculation fails, the result keeps the starting level, so the caller does
            // not move the level to 0.
            result.CurrentLevel = currentLevel;

            try
            {
                //10렙업
                if (isIncrease)
                {
                    // The loop ends after changeLevelCount steps or on reaching MaxLevelBoundary.
                    // For example, from 95 with boundary 99 and a step of 10, only 4 levels are
                    // counted and the result ends at 99.
                    for (int count = 0; count < changeLevelCount && currentLevel < CurrentClassInfo.MaxLevelBoundary; currentLevel++, count++)
                    {
                        foreach (var statuspoint in this.StatusPoint)
                        {
                            if (IsWithin<int>(currentLevel, statuspoint.MinLevelBoundary, statuspoint.MaxLevelBoundary) == true)
                            {
                                result.StatusPoint += statuspoint.StatusPoint;
                                // The first row whose range contains the level wins, so with
                                // overlapping ranges the earlier row in the table is used.
                                break;
                            }//in range
                        }
                    }
                }
                //10렙다운
                else
                {
                    // The decrement comes before the lookup, which charges the row of the level
                    // being returned to, matching what the increase branch added.
                    for (int count = 0; count < changeLevelCount && currentLevel > CurrentClassInfo.MinLevelBoundary; count++)
                    {
                        currentLevel--;
                        foreach (var statuspoint in this.StatusPoint)
                        {
                            if (IsWithin<int>(currentLevel, statuspoint.MinLevelBoundary, statuspoint.MaxLevelBoundary) == true)
                            {
                                result.StatusPoint -= statuspoint.StatusPoint;
                                break;
                            }//in range
                        }
                    }
                }
                // These fields are written only when the loops finish without throwing.
                result.IsIncrease = isIncrease;
                result.CurrentLevel = currentLevel;
            }
            catch (Exception ex)
            {
            }

            return result;
        }
        /// <summary>
        /// Works out the point cost of moving a stat value with the StatusPointWeight table. The
        /// signs are the reverse of the level calculation: raising a stat gives a negative
        /// StatusPoint (points spent), and lowering it gives a positive refund. Example: raising
        /// from 20 by 2 subtracts the weight of the row covering 20 and then the row covering 21.
        /// </summary>
        private StatusChangeInfo CalculateStatusChanged(int currentStatus, int changeStatusCount, bool isIncrease)
        {
            StatusChangeInfo result = new StatusChangeInfo();
            // If the calculation fails, the result keeps the starting value, so the caller does
            // not move the stat to 0.
            result.CurrentStatus = currentStatus;

            try
            {
                //+10
                if (isIncrease)
                {
                    // Raising stops at MaxStatusBoundary, and the weight is taken at the value
                    // before it is raised.
                    for (int count = 0; count < changeStatusCount && currentStatus < CurrentClassInfo.MaxStatusBoundary; currentStatus++, count++)
                    {
                        foreach (var statuspointweight in this.StatusPointWeight)
                        {
                            if (IsWithin<int>(currentStatus, statuspointweight.MinStatusBoundary, statuspointweight.MaxStatusBoundary) == true)
                            {
                                result.StatusPoint -= statuspointweight.StatusPointWeight;
                                break;
                            }//in range
                        }
                    }
                }
                //-10
                else
                {
                    // Lowering stops at MinStatusBoundary and looks up the weight after the
                    // decrement, so it refunds exactly what the matching increase charged.
                    for (int count = 0; count < changeStatusCount && currentStatus > CurrentClassInfo.MinStatusBoundary; count++)
                    {
                        currentStatus--;
                        foreach (var statuspointweight in this.StatusPointWeight)
                        {
                            if (IsWithin<int>(currentStatus, statuspointweight.MinStatusBoundary, statuspointweight.MaxStatusBoundary) == true)
                            {
                                result.StatusPoint += statuspointweight.StatusPointWeight;
                                break;
                            }//in range
                        }
                    }
                }
                result.IsIncrease = isIncrease;
                result.CurrentStatus = currentStatus;
            }
            catch (Exception ex)
            {
            }
            return result;
        }
        #region 3차 속성 계산
        /// <summary>
        /// Attribute stats cost a flat 1 point per step within MinAttrStatusBoundary and
        /// MaxAttrStatusBoundary. For example, raising from 3 by 10 with a maximum of 10 gives
        /// StatusPoint -7 and CurrentStatus 10.
        /// </summary>
        private StatusChangeInfo CalculateAttrStatusChanged(int currentStatus, int changeStatusCount, bool isIncrease)
        {
            StatusChangeInfo result = new StatusChangeInfo();
            // If the calculation fails, the result keeps the starting value, so the caller does
            // not move the stat to 0.
            result.CurrentStatus = currentStatus;

            try
            {
                //+10
                if (isIncrease)
                {
                    for (int count = 0; count < changeStatusCount && currentStatus < CurrentClassInfo.MaxAttrStatusBoundary; currentStatus++, count++)
                    {
                        result.StatusPoint -= 1;
                    }
                }
                //-10
                else
                {
                    for (int count = 0; count < changeStatusCount && currentStatus > CurrentClassInfo.MinAttrStatusBoundary; count++)
                    {
                        currentStatus--;
                        result.StatusPoint += 1;
                    }
                }
                result.IsIncrease = isIncrease;
                result.CurrentStatus = currentStatus;
            }
            catch (Exception ex)
            {
            }
            return result;
        }

        /// <summary>
        /// Attribute points per base level: 3 for every level gained, plus 4 more each time the
        /// level reached is a multiple of 5. Example: from 3 up 10 (boundary not hit) reaches
        /// levels 4 to 13, which include 5 and 10, giving 30 + 8 = 38. Unlike the other
        /// calculations, CurrentLevel is only set on success, and the callers take the new level
        /// from the other result.
        /// </summary>
        private StatusChangeInfo CalculateAttrStatusPointByLevelChanged(int currentLevel, int changeLevel, bool isIncrease)
        {
            StatusChangeInfo result = new StatusChangeInfo();
            int changeLevelCount = changeLevel;

            try
            {
                //10렙업
                if (isIncrease)
                {
                    for (int count = 0; count < changeLevelCount && currentLevel < CurrentClassInfo.MaxLevelBoundary; count++)
                    {
                        result.StatusPoint += 3;
                        currentLevel++;
                        // The bonus is tested after the increment, so it depends on the level
                        // reached.
                        if (currentLevel % 5 == 0)
                        {
                            result.StatusPoint += 4;
                        }
                    }
                }
                //10렙다운
                else
                {
                    for (int count = 0; count < changeLevelCount && currentLevel > CurrentClassInfo.MinLevelBoundary; count++)
                    {
                        // The bonus is tested before the decrement, so stepping down from a
                        // multiple of 5 removes the bonus that reaching it had granted; down 10
                        // from 13 gives -38 and ends at 3.
                        if (currentLevel % 5 == 0)
                        {
                            result.StatusPoint -= 4;
                        }
                        currentLevel--;
                        result.StatusPoint -= 3;
                    }
                }
                result.IsIncrease = isIncrease;
                result.CurrentLevel = currentLevel;
            }
            catch (Exception ex)
            {
            }

            return result;
        }
        #endregion
        /// <summary>
        /// Returns the weight of the first StatusPointWeight row whose range contains currStatus,
        /// or 0 when no row matches or the table access throws.
        /// </summary>
        private int FindStatusWeight(int currStatus)
        {
            int result = 0;
            try
            {
                //Statuspoint weight 찾기.
                foreach (var statuspointweight in this.StatusPointWeight)
                {
                    if (IsWithin<int>(currStatus, statuspointweight.MinStatusBoundary, statuspointweight.MaxStatusBoundary) == true)
                    {
                        result = statuspointweight.StatusPointWeight;
                        break;
                    }//in range
                }
            }
            catch (Exception ex)
            {
            }
            return result;
        }

        /// <summary>
        /// min 이상 max 이하인지 (양 끝 포함)
        /// </summary>
        private static bool IsWithin<T>(T value, T min, T max) where T : IComparable<T>
        {
            // Both ends are inclusive: IsWithin(5, 1, 5) is true and IsWithin(6, 1, 5) is false.
            // If min is greater than max, nothing matches.
            return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
        }
        #endregion //계산

        #region 정보파일 로드
        private void LoadStatusPointInfo()
        {
            try
            {
                // The point tables come from the database. If loading fails, the previous value of
                // StatusPoint is kept and the user is told.
                this.StatusPoint = db.SelectStatusPointInfo();
            }
            catch (Exception ex)
            {
                WindowErrorMessage.ShowFailure("스테이터스 포인트 정보 로드에 실패하였습니다.", ex);
            }
        }
        private void LoadStatusPointWeightInfo()
        {
            try
            {
                // On failure StatusPointWeight keeps its previous value, and the error is shown to
                // the user.
                this.StatusPointWeight = db.SelectStatusPointWeightInfo();
            }
            catch (Exception ex)
            {
                WindowErrorMessage.ShowFailure("스테이터스 포인트 가중치 정보 로드에 실패하였습니다.", ex);
            }
        }
        #endregion

        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // The checked state maps to IsGenderMan false. The flag is set before SetImageData so
            // the image uses the new value, and the flag stays set even if the image update
            // throws.
            IsGenderMan = false;
            try
            {
                this.SetImageData(CurrentClassInfo);
            }
            catch (Exception ex)
            {
            }
        }

        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // The unchecked state maps back to IsGenderMan true before the image is redrawn.
            IsGenderMan = true;
            try
            {
                this.SetImageData(CurrentClassInfo);
            }
            catch (Exception ex)
            {
            }
        }

        private void buttonEquipSetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is owned by the application's main window and is kept out of the
                // taskbar.
                RagDoramEquipmentSettingWindow equipmentWindow = new RagDoramEquipmentSettingWindow
                {
                    WindowStartupLocation = System.Windows.WindowStartupLocation.Manual,
                    Owner = System.Windows.Application.Current.MainWindow,
                    ShowInTaskbar = false
                };
                equipmentWindow.SetWindowTitle("전체");
                // ShowDialog blocks until the window closes, so UpdateAllInfo runs only after the
                // equipment settings have been edited.
                equipmentWindow.ShowDialog();
                this.UpdateAllInfo();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
