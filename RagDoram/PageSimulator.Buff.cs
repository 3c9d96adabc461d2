/*
 * Loads buff definitions from database tables into a BuffSetting, gives each buff a display name
 * and an icon, and applies the flat-add option totals from g_buff to the character's stats and
 * on-screen combat values. LoadBuffInfo fills g_buff from scratch. ReloadBuffInfo builds a fresh
 * set, carries over the activation flags from the current g_buff, and only then swaps it in; both
 * hand the result to pageSelectBuff. RefreshBuffInfo rebinds the option list box to
 * g_buff.GetTotalOption(), and its one-argument overload also replaces g_buff and calls
 * UpdateAllInfo. The four toggle handlers show or hide a panel and switch its on/off icon. Every
 * method ends in an empty catch, so a failure part-way leaves earlier changes in place without any
 * notice.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.RightsManagement;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using RagDoramSimulator;

namespace RagDoram
{
	/// <summary>
	/// PageSimulator.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageSimulator : Page
	{
		/// <summary>
		/// Each target is increased, not assigned, so the result depends on what it held before the
		/// call; for example StrExtra 3 plus a STR ADD total of 5 becomes 8, and a second call
		/// without resetting it would give 13.
		/// </summary>
		void UpdateBuffInfo()
		{
			try
			{
				ObservableCollection<BuffOption> totalOptions = g_buff.GetTotalOption();
				// SingleOrDefault returns null when no option has this code with type ADD, leaving
				// the bonus at 0. Options of any other VALUE_TYPE are ignored here. More than one
				// match makes it throw, and the catch then skips every update after this point.
				var optionStr = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.STR) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionStrValue = 0;
				if (optionStr != null) iOptionStrValue += optionStr.option_value;
				g_statusCalc.status.StrExtra += iOptionStrValue;

				var optionAgi = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.AGI) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionAgiValue = 0;
				if (optionAgi != null) iOptionAgiValue += optionAgi.option_value;
				g_statusCalc.status.AgiExtra += iOptionAgiValue;

				var optionVit = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.VIT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionVitValue = 0;
				if (optionVit != null) iOptionVitValue += optionVit.option_value;
				g_statusCalc.status.VitExtra += iOptionVitValue;

				var optionInt = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.INT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionIntValue = 0;
				if (optionInt != null) iOptionIntValue += optionInt.option_value;
				g_statusCalc.status.IntExtra += iOptionIntValue;

				var optionDex = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.DEX) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionDexValue = 0;
				if (optionDex != null) iOptionDexValue += optionDex.option_value;
				g_statusCalc.status.DexExtra += iOptionDexValue;

				var optionLuk = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.LUK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionLukValue = 0;
				if (optionLuk != null) iOptionLukValue += optionLuk.option_value;
				g_statusCalc.status.LukExtra += iOptionLukValue;

				// ALLSTAT is added to all six base stats on top of their own bonuses; for example
				// STR +2 with ALLSTAT +3 raises StrExtra by 5 in total.
				var optionAllstat = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ALLSTAT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionAllstatValue = 0;
				if (optionAllstat != null) iOptionAllstatValue += optionAllstat.option_value;
				g_statusCalc.status.StrExtra += iOptionAllstatValue;
				g_statusCalc.status.AgiExtra += iOptionAllstatValue;
				g_statusCalc.status.VitExtra += iOptionAllstatValue;
				g_statusCalc.status.IntExtra += iOptionAllstatValue;
				g_statusCalc.status.DexExtra += iOptionAllstatValue;
				g_statusCalc.status.LukExtra += iOptionAllstatValue;

				// POW, STA, WIS, SPL, CON and CRT go to attr_status rather than status.
				var optionPow = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.POW) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionPowValue = 0;
				if (optionPow != null) iOptionPowValue += optionPow.option_value;
				g_statusCalc.attr_status.PowExtra += iOptionPowValue;

				var optionSta = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.STA) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionStaValue = 0;
				if (optionSta != null) iOptionStaValue += optionSta.option_value;
				g_statusCalc.attr_status.StaExtra += iOptionStaValue;

				var optionWis = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.WIS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionWisValue = 0;
				if (optionWis != null) iOptionWisValue += optionWis.option_value;
				g_statusCalc.attr_status.WisExtra += iOptionWisValue;

				var optionSpl = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.SPL) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionSplValue = 0;
				if (optionSpl != null) iOptionSplValue += optionSpl.option_value;
				g_statusCalc.attr_status.SplExtra += iOptionSplValue;

				var optionCon = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CON) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionConValue = 0;
				if (optionCon != null) iOptionConValue += optionCon.option_value;
				g_statusCalc.attr_status.ConExtra += iOptionConValue;

				var optionCrt = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CRT) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionCrtValue = 0;
				if (optionCrt != null) iOptionCrtValue += optionCrt.option_value;
				g_statusCalc.attr_status.CrtExtra += iOptionCrtValue;

				// From here the bonus is added to the number already shown. The text is parsed,
				// the bonus added and the sum written back, so the text blocks must already hold
				// whole numbers. Text that does not parse makes Convert.ToInt32 throw and ends the
				// remaining updates.
				var optionAtk2 = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionAtk2Value = 0;
				if (optionAtk2 != null) iOptionAtk2Value += optionAtk2.option_value;
				textBlock_Atk2.Text = (Convert.ToInt32(textBlock_Atk2.Text) + iOptionAtk2Value).ToString();

				var optionMatk2 = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionMatk2Value = 0;
				if (optionMatk2 != null) iOptionMatk2Value += optionMatk2.option_value;
				textBlock_Matk2.Text = (Convert.ToInt32(textBlock_Matk2.Text) + iOptionMatk2Value).ToString();

				var optionDef2 = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.DEF) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionDef2Value = 0;
				if (optionDef2 != null) iOptionDef2Value += optionDef2.option_value;
				textBlock_Def2.Text = (Convert.ToInt32(textBlock_Def2.Text) + iOptionDef2Value).ToString();

				var optionMdef2 = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MDEF) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionMdef2Value = 0;
				if (optionMdef2 != null) iOptionMdef2Value += optionMdef2.option_value;
				textBlock_Mdef2.Text = (Convert.ToInt32(textBlock_Mdef2.Text) + iOptionMdef2Value).ToString();


				var optionCri2 = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CRI) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionCri2Value = 0;
				if (optionCri2 != null) iOptionCri2Value += optionCri2.option_value;
				textBlock_Cri2.Text = (Convert.ToInt32(textBlock_Cri2.Text) + iOptionCri2Value).ToString();

				var optionPAtk2 = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.P_ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionPAtk2Value = 0;
				if (optionPAtk2 != null) iOptionPAtk2Value += optionPAtk2.option_value;
				textBlock_PAtk.Text = (Convert.ToInt32(textBlock_PAtk.Text) + iOptionPAtk2Value).ToString();

				var optionSMatk2 = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.S_ATK) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionSMatk2Value = 0;
				if (optionSMatk2 != null) iOptionSMatk2Value += optionSMatk2.option_value;
				textBlock_SMatk.Text = (Convert.ToInt32(textBlock_SMatk.Text) + iOptionSMatk2Value).ToString();

				var optionHPlus = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.HP_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionHPlusValue = 0;
				if (optionHPlus != null) iOptionHPlusValue += optionHPlus.option_value;
				textBlock_HPlus.Text = (Convert.ToInt32(textBlock_HPlus.Text) + iOptionHPlusValue).ToString();

				// CRIT_PLUS goes to textBlock_CriRate, separately from CRI, which goes to
				// textBlock_Cri2 above.
				var optionCriRate = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.CRIT_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionCriRateValue = 0;
				if (optionCriRate != null) iOptionCriRateValue += optionCriRate.option_value;
				textBlock_CriRate.Text = (Convert.ToInt32(textBlock_CriRate.Text) + iOptionCriRateValue).ToString();

				var optionRes = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.RES_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionResValue = 0;
				if (optionRes != null) iOptionResValue += optionRes.option_value;
				textBlock_Res.Text = (Convert.ToInt32(textBlock_Res.Text) + iOptionResValue).ToString();

				var optionMres = totalOptions.SingleOrDefault(x => x.option_code == Convert.ToInt32(OPTION.MRES_PLUS) && x.option_type == Convert.ToInt32(VALUE_TYPE.ADD));
				int iOptionMresValue = 0;
				if (optionMres != null) iOptionMresValue += optionMres.option_value;
				textBlock_Mres.Text = (Convert.ToInt32(textBlock_Mres.Text) + iOptionMresValue).ToString();

			}
			catch (Exception ex)
			{
				
			}
		}

		/// <summary>
		/// bBuffVisibility tracks the panel state, so each click flips it. Visibility.Hidden keeps
		/// the panel's layout space, unlike Collapsed, so the surrounding layout does not shift.
		/// </summary>
		void btnBuffOnOff_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!bBuffVisibility)
				{
					bBuffVisibility = true;

					panelBuffOnOff.Visibility = Visibility.Visible;
					imageBuffOnOff.Source = onlineImage;
				}
				else
				{
					bBuffVisibility = false;

					panelBuffOnOff.Visibility = Visibility.Hidden;
					imageBuffOnOff.Source = offlineImage;
				}
			}
			catch (Exception ex)
			{
				
			}
		}

		/// <summary>
		/// Same toggle pattern as the buff panel, driven by bEquipVisibility for the equipment
		/// panel.
		/// </summary>
		void btnEquipOnOff_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!bEquipVisibility)
				{
					bEquipVisibility = true;

					panelEquipInfo.Visibility = Visibility.Visible;
					imageEquipOnoff.Source = onlineImage;
				}
				else
				{
					bEquipVisibility = false;

					panelEquipInfo.Visibility = Visibility.Hidden;
					imageEquipOnoff.Source = offlineImage;
				}
			}
			catch (Exception ex)
			{
				
			}
		}

		/// <summary>
		/// Same toggle pattern, driven by bStatusVisibility for the status panel.
		/// </summary>
		void btnStatusOnOff_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!bStatusVisibility)
				{
					bStatusVisibility = true;

					panelStatusInfo.Visibility = Visibility.Visible;
					imageStatusOnOff.Source = onlineImage;
				}
				else
				{
					bStatusVisibility = false;

					panelStatusInfo.Visibility = Visibility.Hidden;
					imageStatusOnOff.Source = offlineImage;
				}
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Same toggle pattern, driven by bAttrStatusVisibility for the attribute status panel.
		/// </summary>
		void btnAttrStatusOnOff_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!bAttrStatusVisibility)
				{
					bAttrStatusVisibility = true;

					panelAttrStatusInfo.Visibility = Visibility.Visible;
					imageAttrStatusOnOff.Source = onlineImage;
				}
				else
				{
					bAttrStatusVisibility = false;

					panelAttrStatusInfo.Visibility = Visibility.Hidden;
					imageAttrStatusOnOff.Source = offlineImage;
				}
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Rebuilds g_buff in place from buff_list. Because it clears first, no buff keeps an
		/// activation flag, unlike ReloadBuffInfo. If an exception occurs, g_buff stays partly
		/// filled.
		/// </summary>
		void LoadBuffInfo()
		{
			try
			{
				g_buff.Clear();
				ObservableCollection<Buff> arrBuff = new ObservableCollection<Buff>();
				arrBuff = db.SelectInstance<Buff>("SELECT * FROM buff_list");
				foreach (Buff buff in arrBuff)
				{
					BuffOptionInfo buff_item = new BuffOptionInfo();
					ObservableCollection<BuffOption> option_list = new ObservableCollection<BuffOption>();
					buff_item.buff_id = buff.buff_id;
					buff_item.buff_type = buff.buff_type;
					buff_item.buff_level = buff.buff_level;
					// Options belong to a buff by the three-part key buff_id, buff_type and
					// buff_level, formatted as numbers straight into the SQL text.
					option_list = db.SelectInstance<BuffOption>("SELECT * FROM buff_option_list WHERE buff_id=" + buff.buff_id.ToString() + " and buff_type=" + buff.buff_type.ToString() + " and buff_level=" + buff.buff_level.ToString());

					buff_item.buff_option = option_list;
					
					// This skill .bmp path is the default. Type 1 replaces it with an item icon,
					// type 2 sets the same skill path again, and any other type keeps this
					// default.
					string strBuffImagePath = imagePrePath + @"skill\" + buff.buff_id.ToString() + ".bmp";

					if (buff.buff_type == 1)
					{
						DBItemInfo itemInfo = db.SelectItemByItemID(buff.buff_id.ToString());
						if (itemInfo != null)
						{
							// Item icons sit in a folder named after the numeric item type; for
							// example ItemType 4 with ItemID 1201 gives imagePrePath +
							// "4\1201.png". If no item is found, the skill path and an unset name
							// remain.
							strBuffImagePath = imagePrePath + Convert.ToInt32(itemInfo.ItemType).ToString() + @"\" + itemInfo.ItemID.ToString() + ".png";
							buff_item.buff_name = itemInfo.ItemName;
						}
					}
					else if (buff.buff_type == 2)
					{
						strBuffImagePath = imagePrePath + @"skill\" + buff.buff_id.ToString() + ".bmp";
						ObservableCollection<RagDoramSkill> skillInfo = db.SelectInstance<RagDoramSkill>("SELECT * FROM skill_info WHERE skill_id=" + buff.buff_id.ToString());
						// The name is set only when exactly one skill row matches; zero or several
						// rows leave buff_name unset.
						if (skillInfo.Count == 1)
						{
							buff_item.buff_name = skillInfo[0].skill_name;
						}
					}

					// Missing files fall back to the packaged no-img icon. Freezing the
					// BitmapImage makes it read-only and usable from any thread.
					if (!File.Exists(strBuffImagePath))
					{
						BitmapImage bitmap = new BitmapImage(new Uri(@"pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
						bitmap.Freeze();
						buff_item.buff_Image = bitmap;
					}
					else
					{
						buff_item.buff_Image = RagDoramUtil.BitmapFromUri(strBuffImagePath);
					}

					g_buff.AddBuff(new BuffOptionInfo(buff_item));
				}
				
				// The selection page receives the same g_buff instance that was just filled.
				pageSelectBuff.SetBuffList(g_buff);
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Like LoadBuffInfo, but it also fills buff_detail and builds into a separate BuffSetting.
		/// The old g_buff therefore stays intact for copying activation flags, and it stays
		/// unchanged if the rebuild throws.
		/// </summary>
		void ReloadBuffInfo()
		{
			try
			{
				BuffSetting fullBuffInfo = new BuffSetting();

				ObservableCollection<Buff> arrBuff = new ObservableCollection<Buff>();
				arrBuff = db.SelectInstance<Buff>("SELECT * FROM buff_list");
				foreach (Buff buff in arrBuff)
				{
					BuffOptionInfo buff_item = new BuffOptionInfo();
					ObservableCollection<BuffOption> option_list = new ObservableCollection<BuffOption>();
					buff_item.buff_id = buff.buff_id;
					buff_item.buff_type = buff.buff_type;
					buff_item.buff_level = buff.buff_level;
					option_list = db.SelectInstance<BuffOption>("SELECT * FROM buff_option_list WHERE buff_id=" + buff.buff_id.ToString() + " and buff_type=" + buff.buff_type.ToString() + " and buff_level=" + buff.buff_level.ToString());

					buff_item.buff_option = option_list;
					
					string strBuffImagePath = imagePrePath + @"skill\" + buff.buff_id.ToString() + ".bmp";

					if (buff.buff_type == 1)
					{
						DBItemInfo itemInfo = db.SelectItemByItemID(buff.buff_id.ToString());
						if (itemInfo != null)
						{
							strBuffImagePath = imagePrePath + Convert.ToInt32(itemInfo.ItemType).ToString() + @"\" + itemInfo.ItemID.ToString() + ".png";
							buff_item.buff_name = itemInfo.ItemName;
							buff_item.buff_detail = itemInfo.ItemDetail;
						}
					}
					else if (buff.buff_type == 2)
					{
						strBuffImagePath = imagePrePath + @"skill\" + buff.buff_id.ToString() + ".bmp";
						ObservableCollection<RagDoramSkill> skillInfo = db.SelectInstance<RagDoramSkill>("SELECT * FROM skill_info WHERE skill_id=" + buff.buff_id.ToString());
						if (skillInfo.Count == 1)
						{
							buff_item.buff_name = skillInfo[0].skill_name;
							buff_item.buff_detail = skillInfo[0].skill_detail;
						}
					}

					if (!File.Exists(strBuffImagePath))
					{
						BitmapImage bitmap = new BitmapImage(new Uri(@"pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
						bitmap.Freeze();
						buff_item.buff_Image = bitmap;
					}
					else
					{
						buff_item.buff_Image = RagDoramUtil.BitmapFromUri(strBuffImagePath);
					}

					fullBuffInfo.AddBuff(new BuffOptionInfo(buff_item));
				}

				// Activation flags are matched between the old and new lists by buff_id, buff_type
				// and buff_level. Active buffs that no longer exist in the database are dropped.
				// Duplicate keys in the new list make SingleOrDefault throw, which leaves g_buff
				// unchanged because the swap comes later.
				var arrActivateBuffIteminfo = g_buff.buff_item_list.Where(x => x.bIsActivate).ToArray();
				foreach(var v in arrActivateBuffIteminfo)
				{
					var item = fullBuffInfo.buff_item_list.SingleOrDefault(x => x.buff_id == v.buff_id && x.buff_type == v.buff_type && x.buff_level == v.buff_level);
					if (item != null)
					{
						item.bIsActivate = true;
					}
				}
				
				// Skill buffs are matched the same way as item buffs, in their own list.
				var arrActivateBuffSkillinfo = g_buff.buff_skill_list.Where(x => x.bIsActivate).ToArray();
				foreach (var v in arrActivateBuffSkillinfo)
				{
					var item = fullBuffInfo.buff_skill_list.SingleOrDefault(x => x.buff_id == v.buff_id && x.buff_type == v.buff_type && x.buff_level == v.buff_level);
					if (item != null)
					{
						item.bIsActivate = true;
					}
				}

				
				// The swap happens only after both flag passes, so g_buff never points at a
				// half-flagged set.
				g_buff = fullBuffInfo;
				pageSelectBuff.SetBuffList(g_buff);
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Takes the given setting as the new g_buff, rebinds the option list, and then calls
		/// UpdateAllInfo so the rest of the page follows the new buff set.
		/// </summary>
		public void RefreshBuffInfo(BuffSetting fullBuffInfo)
		{
			try
			{
				g_buff = fullBuffInfo;
				// Clearing ItemsSource first detaches the old totals before the new collection is
				// attached.
				listboxBuffOption.ItemsSource = null;
				listboxBuffOption.ItemsSource = g_buff.GetTotalOption();
				// The shown options are sorted by option_name in ascending order.
				listboxBuffOption.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("option_name", System.ComponentModel.ListSortDirection.Ascending));
				UpdateAllInfo();
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Rebinds the option list from the current g_buff only; unlike the overload, it neither
		/// replaces g_buff nor calls UpdateAllInfo.
		/// </summary>
		public void RefreshBuffInfo()
		{
			try
			{
				listboxBuffOption.ItemsSource = null;
				listboxBuffOption.ItemsSource = g_buff.GetTotalOption();
				listboxBuffOption.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("option_name", System.ComponentModel.ListSortDirection.Ascending));
			}
			catch (Exception ex)
			{

			}
		}

		void btnAddBuff_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The manager window is modal and owned by the main window. ShowDialog blocks
				// until it closes, so ReloadBuffInfo reads the tables after any edits made there,
				// keeping active buffs. UpdateAllInfo then runs on the reloaded set.
				WindowBuffManager wnd = new WindowBuffManager() { WindowStartupLocation = WindowStartupLocation.Manual, Owner = Application.Current.MainWindow, ShowInTaskbar = false };
				wnd.ShowDialog();
				ReloadBuffInfo();
				UpdateAllInfo();
			}
			catch (Exception ex)
			{
			}
		}

	}
}
