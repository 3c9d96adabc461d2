/*
 * Hosts the skill pick page and the skill option page in two frames and switches between their
 * tabs. Both child pages are created once with this page and reused, so SelectPage always feeds
 * the skill to the same option page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RagDoramSimulator;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace RagDoram
{
    /// <summary>
    /// PageSkillSetting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSkillSetting : Page
    {
        private PageSkillSettingSelectInfo pageSkillSelectInfo = new PageSkillSettingSelectInfo();
        private PageSkillSettingSelectOption pageSkillSelectOption = new PageSkillSettingSelectOption();

        public PageSkillSetting()
        {
            this.InitializeComponent();

            this.InitData();
        }

        public void InitData()
        {
            try
            {
                this.frameSkillSelect.Content = pageSkillSelectInfo;
                this.frameSkillSetting.Content = pageSkillSelectOption;
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// SKILL_MODIFY hands the skill to SetSelectedItem and SKILL_CALCULATOR hands it to
        /// SetModifyItemInfo, and both then open the setting tab; SKILL_SELECT only opens the pick
        /// tab and ignores skillInfo.
        /// </summary>
        public void SelectPage(SELECT_PAGE page, SkillDamage skillInfo = null)
        {
            try
            {
                if (page == SELECT_PAGE.SKILL_SELECT)
                {
                    tabitem_skill_select.IsSelected = true;
                }
                else if (page == SELECT_PAGE.SKILL_MODIFY)
                {
                    this.pageSkillSelectOption.SetSelectedItem(skillInfo);
                    tabitem_skill_setting.IsSelected = true;
                }
                else if (page == SELECT_PAGE.SKILL_CALCULATOR)
                {
                    this.pageSkillSelectOption.SetModifyItemInfo(skillInfo);
                    tabitem_skill_setting.IsSelected = true;
                }
            }
            catch (System.Exception e)
            {
            }
        }
    }

}
