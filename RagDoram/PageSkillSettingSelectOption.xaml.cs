/*
 * Hosts the editor for a skill's damage formula at one skill level. A skill arrives through
 * SetSelectedItem, which starts a blank level and formulas, or SetModifyItemInfo, which loads the
 * stored ones; both keep it in workingSkill. Saving validates the form, copies the inputs into
 * workingSkill and inserts a skill_formula row, or updates the existing row after the user
 * confirms, then clears the form through InitData. The image button asks the enclosing
 * PageSkillSetting to show its skill-selection page. The info button opens a window listing the
 * formula variables, the options read from option_info and the functions.
 */
using RagDoram;
using RagDoramSimulator;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    using SQLiteWrapHelper;
	/// <summary>
	/// Interaction logic for PageSkillSettingSelectOption.xaml
	/// </summary>
	public partial class PageSkillSettingSelectOption : Page
	{
		/// <summary>
		/// Resolved on the first image-button click by walking up to the enclosing page, then
		/// reused on later clicks.
		/// </summary>
		private PageSkillSetting parentWindow = null;
		/// <summary>
		/// The skill being edited, or null when none is chosen; the save handler requires it to be
		/// non-null with a non-zero skill_id.
		/// </summary>
		public SkillDamage workingSkill = null;
		private SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);

		public PageSkillSettingSelectOption()
		{
			InitializeComponent();
			InitData();
		}
		/// <summary>
		/// Clears workingSkill and puts the form back to its placeholder image, prompt text, level
		/// "0" and empty formulas; it runs at construction, after a save and on the new button.
		/// </summary>
		public void InitData()
		{
			try
			{
				workingSkill = null;

				imgSkill.Source = new BitmapImage(new Uri("../image/icon/no-img.gif", UriKind.Relative));
				txtSkillName.Text = "스킬을 선택해주세요";
				txtSkillLevel.Text = "0";
				txtFormulaMin.Text = "";
				txtFormulaMax.Text = "";
			}
			catch (Exception) { }
		}
		private void btnSkillImageButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// If no PageSkillSetting ancestor is found, the cast yields null, the next call
				// throws inside the try, and the click does nothing.
				if (parentWindow == null) { parentWindow = RagDoramWpfUtil.GetParent<Page>(this) as PageSkillSetting; }
				parentWindow.SelectPage(SELECT_PAGE.SKILL_SELECT);
			}
			catch (Exception) { }
		}
		/// <summary>
		/// A null skill resets the form; otherwise the image and name come from the skill while
		/// level and formulas start blank, unlike SetModifyItemInfo.
		/// </summary>
		public void SetSelectedItem(SkillDamage skill)
		{
			try
			{
				if (skill == null)
				{
					InitData();
					return;
				}

				workingSkill = skill;

				imgSkill.Source = skill.skill_image;
				txtSkillName.Text = skill.skill_name;
				txtSkillLevel.Text = "0";
				txtFormulaMin.Text = "";
				txtFormulaMax.Text = "";
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Loads the skill's stored level and both formulas into the form so an existing entry can
		/// be edited and saved again.
		/// </summary>
		public void SetModifyItemInfo(SkillDamage skill)
		{
			try
			{
				workingSkill = skill;
				imgSkill.Source = skill.skill_image;
				txtSkillName.Text = skill.skill_name;
				txtSkillLevel.Text = skill.skill_level.ToString();
				txtFormulaMin.Text = skill.skill_formula_min;
				txtFormulaMax.Text = skill.skill_formula_max;
			}
			catch { }
		}
		private void btnSkillInfoButton_Click(object sender, RoutedEventArgs e)
		{

		}
		/// <summary>
		/// Uses one message window for every validation failure and returns at the first failed
		/// check, so nothing is written until all three checks pass.
		/// </summary>
		private void btnSkillSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var msg = new WindowErrorMessage();
				msg.SetImage("../image/icon/notification.png");
				msg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				msg.Owner = Application.Current.MainWindow;
				msg.ShowInTaskbar = false;

				//유효성 검사
				if (workingSkill == null || workingSkill.skill_id == 0)
				{
					msg.ErrorMessage = "스킬을 선택 후 저장하세요.";
					msg.ShowDialog();
					return;
				}
				if (string.IsNullOrEmpty(txtSkillLevel.Text))
				{
					msg.ErrorMessage = "스킬 레벨을 넣어주세요.";
					msg.ShowDialog();
					return;
				}
				if (RagDoramUtil.IsNumeric(txtSkillLevel.Text) == false)
				{
					msg.ErrorMessage = "스킬 레벨은 숫자만 가능합니다.";
					msg.ShowDialog();
					return;
				}

				// Only digits reach this point; Convert.ToInt32 can still overflow on a very long
				// digit string, and the catch below then reports that nothing was saved.
				workingSkill.skill_level = Convert.ToInt32(txtSkillLevel.Text);
				workingSkill.skill_formula_min = txtFormulaMin.Text;
				workingSkill.skill_formula_max = txtFormulaMax.Text;

				// Doubling single quotes keeps each formula inside its quoted SQL literal, e.g.
				// a'b becomes a''b; a null formula is stored as an empty string.
				string formulaMin = (workingSkill.skill_formula_min ?? string.Empty).Replace("'", "''");
				string formulaMax = (workingSkill.skill_formula_max ?? string.Empty).Replace("'", "''");

				string insertQuery = "INSERT OR IGNORE INTO skill_formula(skill_id, skill_level, skill_formula_min, skill_formula_max) VALUES(" + workingSkill.skill_id.ToString() + ", " + workingSkill.skill_level.ToString()
					+ ", '" + formulaMin + "', '" + formulaMax + "');";

				// The code treats a result of zero or less as an existing entry for this skill and
				// level.
				int result = db.ExecuteQuery(insertQuery);

				// On confirmation the row matching skill_id and skill_level gets the new formulas;
				// on cancel the form keeps its values so the user can change them.
				if (result <= 0)
				{
					var okcancel = new WindowOkCancelMessage();
					okcancel.ErrorMessage = "기존 설정한 스킬 정보가 존재합니다." + Environment.NewLine + "기존 정보를 현재 정보로 업데이트 하시겠습니까?";
					okcancel.WindowStartupLocation = WindowStartupLocation.CenterScreen;
					okcancel.Owner = Application.Current.MainWindow;
					okcancel.ShowInTaskbar = false;
					okcancel.ShowDialog();

					if (okcancel.DialogResult == true)
					{
						string updateQuery = "UPDATE skill_formula SET skill_formula_min='" + formulaMin + "', " +
						"skill_formula_max='" + formulaMax + "' " +
						"WHERE skill_id=" + workingSkill.skill_id.ToString() + " and skill_level=" + workingSkill.skill_level.ToString() + ";";
						db.ExecuteQuery(updateQuery);
						
						InitData();
					}
				}
				else
				{
					// A positive insert result means a new row was written, so the form is cleared
					// for the next entry.
					InitData();
				}
			}
			catch (Exception ex)
			{
				WindowErrorMessage.ShowFailure("스킬 정보 저장에 실패하였습니다.", ex);
			}
		}
		private void btnSkillNew_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				InitData();
			}
			catch { }
		}
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{

		}
		/// <summary>
		/// Show is modeless, so the reference window can stay open while formulas are typed on this
		/// page.
		/// </summary>
		private void btnOptionInfo_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var windowSkillFormulaInfo = new WindowFormulaInfo();
				windowSkillFormulaInfo.SetFormulaInfo(GetFormulaVariableInfo());
				windowSkillFormulaInfo.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				windowSkillFormulaInfo.Owner = Application.Current.MainWindow;
				windowSkillFormulaInfo.ShowInTaskbar = true;
				windowSkillFormulaInfo.Show();
			}
			catch (Exception) { }
		}
		/// <summary>
		/// 옵션 변수 정보를 설정
		/// </summary>
		/// <returns></returns>
		private ObservableCollection<FormulaVariableInfo> GetFormulaVariableInfo()
		{
			// The list is built in a fixed order: basic variables, then database options, then
			// functions. Each helper catches its own errors, so a failed option query still leaves
			// the variables and functions in the list.
			ObservableCollection<FormulaVariableInfo> variableList = new ObservableCollection<FormulaVariableInfo>();

			try
			{
				DefaultVariable(ref variableList);
				DatabaseOptionVariable(ref variableList);
				DefaultFunc(ref variableList);
			}
			catch (Exception) { }

			return variableList;
		}

		/// <summary>
		/// Each option_info row becomes a variable named "opt" followed by its option_code, e.g.
		/// code 12 gives opt12, described by option_detail; a null or empty result adds nothing.
		/// </summary>
		private void DatabaseOptionVariable(ref ObservableCollection<FormulaVariableInfo> list)
		{
			try
			{
				ObservableCollection<OptionInfo> optionlist = db.SelectInstance<OptionInfo>("SELECT * FROM option_info;");

				if (optionlist != null && optionlist.Count > 0)
				{
					foreach (OptionInfo item in optionlist)
					{
						list.Add(new FormulaVariableInfo("opt" + item.option_code.ToString(), item.option_detail));
					}
				}
			}
			catch (Exception) { }
		}
		/// <summary>
		/// 기본 함수 정보
		/// </summary>
		/// <param name="list"></param>
		private void DefaultFunc(ref ObservableCollection<FormulaVariableInfo> list)
		{
			try
			{
				list.Add(new FormulaVariableInfo("+, -, *, /, %, ^", "기본 연산자"));
				list.Add(new FormulaVariableInfo("abs(x)", "절대값 반환"));
				list.Add(new FormulaVariableInfo("ceiling(x)", "올림"));
				list.Add(new FormulaVariableInfo("truncate(x)", "내림"));
				list.Add(new FormulaVariableInfo("round(x)", "반올림"));
				list.Add(new FormulaVariableInfo("max(x,y)", "큰 수 반환"));
				list.Add(new FormulaVariableInfo("min(x,y)", "작은 수 반환"));
				list.Add(new FormulaVariableInfo("pow(x,y)", "거듭제곱 반환, x^y 과 동일"));
				list.Add(new FormulaVariableInfo("sqrt(x)", "제곱근 반환"));
			}
			catch (Exception) { }
		}
		/// <summary>
		/// 기본 변수 정보
		/// </summary>
		/// <param name="list"></param>
		private void DefaultVariable(ref ObservableCollection<FormulaVariableInfo> list)
		{
			try
			{
				list.Add(new FormulaVariableInfo("baselevel", "캐릭터 베이스 레벨"));
				list.Add(new FormulaVariableInfo("joblevel", "캐릭터 잡 레벨"));
				list.Add(new FormulaVariableInfo("skilllevel", "현재 스킬의 레벨"));

				list.Add(new FormulaVariableInfo("atk1", "스텟창의 앞 Atk"));
				list.Add(new FormulaVariableInfo("atk2", "스텟창의 뒷 Atk"));
				list.Add(new FormulaVariableInfo("matk1", "스텟창의 앞 Matk"));
				list.Add(new FormulaVariableInfo("matk2", "스텟창의 뒷 Matk"));
				list.Add(new FormulaVariableInfo("atkExtra", "Str/Dex 추가 Atk"));
				list.Add(new FormulaVariableInfo("atkRandom", "랜덤 Atk"));
				list.Add(new FormulaVariableInfo("matkRandom", "랜덤 Matk"));
				list.Add(new FormulaVariableInfo("atkWeapon", "무기 Atk"));
				list.Add(new FormulaVariableInfo("matkWeapon", "무기 Matk"));
				list.Add(new FormulaVariableInfo("atkOverReinforce", "무기 오버제련 추가 Atk"));
				list.Add(new FormulaVariableInfo("matkOverReinforce", "무기 오버제련 추가 Matk"));
				list.Add(new FormulaVariableInfo("atkOpt", "Atk % 대미지 증가 "));
				list.Add(new FormulaVariableInfo("kindOpt", "종족 % 증가 물리 데미지"));
				list.Add(new FormulaVariableInfo("sizeOpt", "크기 % 증가 물리 데미지"));
				list.Add(new FormulaVariableInfo("attrOpt", "속성표 속성 % 증가 물리 데미지"));
				list.Add(new FormulaVariableInfo("bossOpt", "보스 % 증가 물리 데미지"));
				list.Add(new FormulaVariableInfo("matkOpt", "Matk % 대미지 증가"));
				list.Add(new FormulaVariableInfo("kindOptMatk", "종족 % 증가 마법 데미지"));
				list.Add(new FormulaVariableInfo("sizeOptMatk", "크기 % 증가 마법 데미지"));
				list.Add(new FormulaVariableInfo("attrOptMatk", "속성표 속성 % 증가 마법 데미지"));
				list.Add(new FormulaVariableInfo("bossOptMatk", "보스 % 증가 마법 데미지"));

				list.Add(new FormulaVariableInfo("longOpt", "원거리 % 데미지 증가"));
				list.Add(new FormulaVariableInfo("shortOpt", "근거리 % 데미지 증가"));
				list.Add(new FormulaVariableInfo("criOpt", "크리티컬 % 데미지 증가"));

				list.Add(new FormulaVariableInfo("str", "Str 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("agi", "Agi 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("vit", "Vit 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("int", "Int 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("dex", "Dex 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("luk", "Luk 스텟, 스텟 창의 앞스텟"));

				list.Add(new FormulaVariableInfo("strExtra", "Str 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("agiExtra", "Agi 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("vitExtra", "Vit 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("intExtra", "Int 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("dexExtra", "Dex 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("lukExtra", "Luk 추가 스텟, 스텟 창의 뒷스텟"));

				list.Add(new FormulaVariableInfo("atkTotalMax", "원/근거리, 크리 % 증뎀을 제외한 전체 Atk 최대"));
				list.Add(new FormulaVariableInfo("atkTotalMin", "원/근거리, 크리 % 증뎀을 제외한 전체 Atk 최소"));
				list.Add(new FormulaVariableInfo("atkFinalMax", "최종 Atk 최대"));
				list.Add(new FormulaVariableInfo("atkFinalMin", "최종 Atk 최소"));
				list.Add(new FormulaVariableInfo("matkFinalMax", "최종 Matk 최대"));
				list.Add(new FormulaVariableInfo("matkFinalMin", "최종 Matk 최소"));
				list.Add(new FormulaVariableInfo("pow", "pow 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("sta", "sta 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("wis", "wis 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("spl", "spl 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("con", "con 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("crt", "crt 스텟, 스텟 창의 앞스텟"));
				list.Add(new FormulaVariableInfo("powExtra", "pow 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("staExtra", "sta 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("wisExtra", "wis 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("splExtra", "spl 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("conExtra", "con 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("crtExtra", "crt 추가 스텟, 스텟 창의 뒷스텟"));
				list.Add(new FormulaVariableInfo("patk", "특성 물리 공격력"));
				list.Add(new FormulaVariableInfo("smatk", "특성 마법 공격력"));
				list.Add(new FormulaVariableInfo("hplus", "특성 힐 회복량"));
				list.Add(new FormulaVariableInfo("crate", "특성 크리티컬 대미지 비율"));
				list.Add(new FormulaVariableInfo("res", "물리 저항력"));
				list.Add(new FormulaVariableInfo("mres", "마법 저항력"));
			}
			catch { }
		}
	}
}
