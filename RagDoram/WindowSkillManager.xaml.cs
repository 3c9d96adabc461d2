/*
 * A window that puts a skill-search page and a skill-setting page into two frames. It exposes the
 * search page's current selection, switches to the settings tab to edit a given skill, and can be
 * dragged by holding the left mouse button anywhere on it.
 */
using RagDoram;
using RagDoramSimulator;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RagDoram
{
	/// <summary>
	/// WindowSkillManager.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class WindowSkillManager : Window
	{
		private bool isDraging = false;
		private Point anchorPoint;
		/// <summary>
		/// Both pages are created once with the window and assigned to the frames in InitData, so
		/// their state lasts while the window is hidden and shown again.
		/// </summary>
		public PageSkillSearch pageSkillSearch = new PageSkillSearch();
		private PageSkillSetting pageSkillSetting = new PageSkillSetting();

		public WindowSkillManager()
		{
			InitializeComponent();
			InitData();
		}
		public void InitData()
		{
			try
			{
				frameSearch.Content = pageSkillSearch;
				frameSkillSetting.Content = pageSkillSetting;
			}
			catch (Exception) { }
		}
		private void buttonClose_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				DialogResult = false;
				this.Visibility = Visibility.Hidden;
			}
			catch (Exception) { }
		}
		/// <summary>
		/// The anchor is kept in screen coordinates, which do not shift when the window itself
		/// moves; capturing the mouse keeps move events coming when the cursor outruns the window.
		/// </summary>
		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
			isDraging = true;
			this.CaptureMouse();
			e.Handled = true;
		}
		private void Window_MouseMove(object sender, MouseEventArgs e)
		{
			if (isDraging)
			{
				Point currentPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));

				// Applies only the movement since the last event: an anchor of (100,50) and a
				// current point of (110,47) move the window 10 right and 3 up, and the current
				// point then becomes the anchor.
				this.Left += (currentPoint.X - anchorPoint.X);
				this.Top += (currentPoint.Y - anchorPoint.Y);

				anchorPoint = currentPoint;
			}
		}
		private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (isDraging)
			{
				this.ReleaseMouseCapture();
				isDraging = false;
				e.Handled = true;
			}
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key == Key.Escape)
				{
					Close();
				}
			}
			catch (Exception) { }
		}
		public SkillDamage GetSelectedItem()
		{
			return pageSkillSearch.selectedItem;
		}
		public void ModifySkillInfo(SkillDamage skill)
		{
			try
			{
				// A null skill first selects the modify page; the calculator page is then selected
				// with the same argument in either case.
				if (skill == null) { pageSkillSetting.SelectPage(SELECT_PAGE.SKILL_MODIFY); }

				tabitem_skill_setting.IsSelected = true;
				pageSkillSetting.SelectPage(SELECT_PAGE.SKILL_CALCULATOR, skill);
			}
			catch (Exception) { }
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{

		}
	}
}
