/*
 * A WPF page for picking a buff and attaching numeric options to it, with the options stored in
 * the buff_option_list table through SQLiteWrapHelper. A buff comes in either unsaved through
 * SetSelectedItem, which the save button then records in buff_list, or already saved through
 * SetModifyItemInfo. workingBuff is the buff on screen, and workingSavedBuff is the buff whose
 * options are listed. Adding, deleting and paging all build their queries from workingSavedBuff's
 * id, type and level. The grid shows five rows per page, with numbered page buttons created in
 * blocks of at most ten and previous/next buttons that move between blocks.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RagDoramSimulator;

namespace RagDoram
{
    using SQLiteWrapHelper;
	/// <summary>
	/// PageBuffSettingSelectOption.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageBuffSettingSelectOption : Page
	{
		/// <summary>
		/// One helper instance is shared by every query and insert on this page.
		/// </summary>
		private SQLiteWrapHelper db = new SQLiteWrapHelper(String.Empty);
		/// <summary>
		/// Buff currently displayed. It is filled by SetSelectedItem or SetModifyItemInfo and is
		/// the object the save button validates and stores.
		/// </summary>
		public BuffBriefInfo workingBuff;
		/// <summary>
		/// Buff whose options are listed and edited. It stays null until a save or
		/// SetModifyItemInfo. While it is null, adding an option is refused, and paging or deleting
		/// cannot build its query.
		/// </summary>
		public BuffBriefInfo workingSavedBuff;

		/// <summary>
		/// Option catalogue read from option_info, sorted by option_name in Page_Loaded and bound
		/// to the option combo box.
		/// </summary>
		private ObservableCollection<OptionInfo> currOptionList = new ObservableCollection<OptionInfo>();

		/// <summary>
		/// One-based page shown in the grid. The query offset is (currPageNum - 1) * PAGE_SIZE, so
		/// page 3 starts at row offset 10.
		/// </summary>
		private int currPageNum;
		/// <summary>
		/// First page number of the current block of page buttons: 1, 11, 21 and so on.
		/// </summary>
		private int currPageStartIndex;
		/// <summary>
		/// Ceiling of row count divided by PAGE_SIZE: 12 rows give 3 pages, 10 rows give 2, and 0
		/// rows give 0.
		/// </summary>
		private int searchTotalPage;
		/// <summary>
		/// Row count used as the LIMIT of every page query.
		/// </summary>
		private const int PAGE_SIZE = 5;

		/// <summary>
		/// Page button now painted SlateGray; the next page click resets it to Transparent.
		/// </summary>
		private Button btnCurrSelectPage;
		/// <summary>
		/// Host page, looked up on first need by walking up the visual parents.
		/// </summary>
		private PageBuffSetting parentWindow = null;

		private String imagePrePath = String.Empty;
		public BitmapImage imageEmpty = null;

		/// <summary>
		/// InitializeComponent must run before InitData, because InitData writes to the named
		/// controls it creates.
		/// </summary>
		public PageBuffSettingSelectOption()
		{
			this.InitializeComponent();

			try
			{
				this.InitData();

				this.imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";
				this.imageEmpty = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));

				this.panelOptionSetting.Visibility = Visibility.Hidden;
				this.btnItemNew.Visibility = Visibility.Hidden;
			}
			catch (Exception e)
			{

			}
		}

		/// <summary>
		/// Returns the page to its no-buff state: both working buffs cleared, placeholder image,
		/// level "0", option panel hidden, grid and page buttons emptied, save button shown. It is
		/// used by the constructor, by a null selection, by the New button and when leaving a saved
		/// buff.
		/// </summary>
		public void InitData()
		{
			try
			{
				// item image 이미지 처리
				this.workingBuff = null;
				this.workingSavedBuff = null;

				this.imgBuff.Source = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
				this.txtBuffName.Text = "아이템/스킬 선택해주세요";
				this.txtBuffLevel.Text = "0";
				this.panelOptionSetting.Visibility = Visibility.Hidden;
				this.dataGridItemList.ItemsSource = null;

				this.btnItemSave.Visibility = Visibility.Visible;
				this.btnItemNew.Visibility = Visibility.Hidden;

				this.stackPanelPaging.Children.Clear();
				this.buttonPreviousPage.Visibility = Visibility.Hidden;
				this.buttonNextPage.Visibility = Visibility.Hidden;
			}
			catch (Exception e)
			{

			}
		}

		/// <summary>
		/// Shows a newly chosen buff without saving it. A null buff resets the page. If a saved
		/// buff was being edited, the page is reset first, so that buff's option grid and page
		/// buttons do not stay next to the new, unsaved one. The level text is only reset in that
		/// case; otherwise it keeps what was typed.
		/// </summary>
		public void SetSelectedItem(BuffBriefInfo buffInfo)
		{
			try
			{
				if (buffInfo == null)
				{
					this.InitData();
					return;
				}

				if (this.workingSavedBuff != null)
				{
					this.InitData();
					this.workingSavedBuff = null;
				}

				this.workingBuff = buffInfo;

				this.imgBuff.Source = buffInfo.buff_image;
				this.txtBuffName.Text = buffInfo.buff_name;
			}
			catch (Exception e)
			{

			}
		}

		/// <summary>
		/// Opens an already saved buff for editing. Both working fields are filled from the same
		/// BuffOptionInfo, the page switches to edit mode (New shown, Save hidden, option panel
		/// visible), the option inputs are cleared, and page 1 of its options is loaded.
		/// </summary>
		public void SetModifyItemInfo(BuffOptionInfo buffInfo)
		{
			try
			{
				currPageNum = 1;
				currPageStartIndex = 1;

				this.workingBuff = buffInfo.GetBuffBriefInfo();
				this.workingSavedBuff = buffInfo.GetBuffBriefInfo();

				this.imgBuff.Source = buffInfo.buff_Image;
				this.txtBuffName.Text = buffInfo.buff_name;
				this.txtBuffLevel.Text = buffInfo.buff_level.ToString();

				this.btnItemSave.Visibility = Visibility.Hidden;
				this.btnItemNew.Visibility = Visibility.Visible;
				this.panelOptionSetting.Visibility = Visibility.Visible;

				this.comboBoxSelectOption.SelectedIndex = 0;
				this.comboBoxSelectOption.Text = "";
				this.txtOptionValue.Text = "";
				this.radioButtonNV.IsChecked = true;
				this.txtOptionSpec.Text = "";

				this.dataGridItemList.ItemsSource = null;
				String scriptForFindList = String.Empty;
				// Ordering by rowid within the buff lists options in insertion order. With
				// currPageNum at 1, the offset is 0.
				scriptForFindList = "SELECT * FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString() + " ORDER BY buff_id ASC, rowid ASC" + " LIMIT " + PageBuffSettingSelectOption.PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * PageBuffSettingSelectOption.PAGE_SIZE).ToString();

				var optionList = db.SelectInstanceByPaging<BuffOption>(scriptForFindList);
				int maxCount = db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString());

				// Ceiling division: 7 rows give 7 % 5 = 2, so 7 / 5 + 1 = 2 pages; 10 rows give
				// exactly 2.
				if (maxCount % PageBuffSettingSelectOption.PAGE_SIZE == 0)
				{
					searchTotalPage = maxCount / PageBuffSettingSelectOption.PAGE_SIZE;
				}
				else
				{
					searchTotalPage = (maxCount / PageBuffSettingSelectOption.PAGE_SIZE) + 1;
				}

				this.dataGridItemList.ItemsSource = optionList;

				// At most ten numbered buttons are shown. With 23 pages, buttons 1 to 10 appear
				// and previous/next become visible. With 0 rows the limit is 0, so no buttons are
				// created.
				int tempTotalPage = 10;
				if(this.searchTotalPage < tempTotalPage)
				{
					tempTotalPage = this.searchTotalPage;
				}

				this.stackPanelPaging.Children.Clear();
				// The panel is cleared just before this call because CreatePageButtons only
				// appends.
				this.CreatePageButtons(this.currPageStartIndex, tempTotalPage, this.currPageNum);

				if (this.searchTotalPage > 10)
				{
					this.buttonPreviousPage.Visibility = Visibility.Visible;
					this.buttonNextPage.Visibility = Visibility.Visible;
				}
			}
			catch (Exception e)
			{

			}
		}

		/// <summary>
		/// Validates and records the shown buff. A buff with a nonzero id and a numeric level text
		/// is required, and failures show a modal message and return. The buff is then inserted
		/// into buff_list, its options are loaded, and the page switches to edit mode.
		/// </summary>
		private void btnItemSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				WindowErrorMessage errorMsgWin = new WindowErrorMessage();
				errorMsgWin.SetImage("../image/icon/notification.png");
				errorMsgWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				errorMsgWin.Owner = Application.Current.MainWindow;
				errorMsgWin.ShowInTaskbar = false;

				if (this.workingBuff == null || this.workingBuff.buff_id == 0)
				{
					errorMsgWin.ErrorMessage = "버프를 선택 후 저장하세요.";
					errorMsgWin.ShowDialog();
					return;
				}

				if (string.IsNullOrEmpty(this.txtBuffLevel.Text))
				{
					errorMsgWin.ErrorMessage = "버프 레벨을 넣어주세요.";
					errorMsgWin.ShowDialog();
					return;
				}

				// The level text is checked even for type 1 buffs, whose level is then overwritten
				// with 0 below.
				if (!RagDoramUtil.IsNumeric(this.txtBuffLevel.Text))
				{
					errorMsgWin.ErrorMessage = "버프 레벨은 숫자만 가능합니다.";
					errorMsgWin.ShowDialog();
					return;
				}

				// 패시브 인경우 0으로 자동 설정
				if (this.workingBuff.buff_type == 1)
				{
					this.workingBuff.buff_level = 0;
				}
				else
				{
					// If this conversion throws, the outer catch ends the handler before anything
					// is inserted or shown.
					this.workingBuff.buff_level = Convert.ToInt32(this.txtBuffLevel.Text);
				}

				// Both fields now point to the same object, so the option queries from here on use
				// the level just set.
				this.workingSavedBuff = this.workingBuff;

				String scriptForBuffListUpdate = String.Empty;
				// OR IGNORE makes SQLite skip the row instead of failing when it breaks a
				// buff_list constraint. The null rowid lets SQLite assign one.
				scriptForBuffListUpdate = "INSERT OR IGNORE INTO buff_list(rowid, buff_id, buff_type, buff_level) VALUES(null, " + this.workingBuff.buff_id.ToString() + ", " + this.workingBuff.buff_type.ToString() + ", " + this.workingBuff.buff_level.ToString() + ");";
				this.db.ExecuteQuery(scriptForBuffListUpdate);

				// The count query inside LoadFullBuffDBInfo reads workingSavedBuff, so the
				// assignment above must come first.
				this.LoadFullBuffDBInfo(this.workingSavedBuff.buff_id, this.workingSavedBuff.buff_type, this.workingSavedBuff.buff_level);

				this.btnItemSave.Visibility = Visibility.Hidden;
				this.btnItemNew.Visibility = Visibility.Visible;
				this.panelOptionSetting.Visibility = Visibility.Visible;
			}
			catch (Exception e1)
			{

			}
		}

		/// <summary>
		/// Clears the page so another buff can be picked and saved.
		/// </summary>
		private void btnItemNew_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.InitData();
			}
			catch (Exception e1)
			{

			}
		}

		/// <summary>
		/// Asks the host page to switch to the buff list, where a buff is chosen and later passed
		/// back through SetSelectedItem.
		/// </summary>
		private void btnItemImageButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (this.parentWindow == null)
				{
					// GetParent<Page> returns a Page, which is cast to the host type this page
					// expects to live in.
					this.parentWindow = (PageBuffSetting)RagDoramWpfUtil.GetParent<Page>(this);
				}

				this.parentWindow.SelectPage(SELECT_PAGE.SELECT_BUFF_LIST, null, null);
			}
			catch(Exception e1)
			{

			}
		}

		/// <summary>
		/// Shows the displayed buff's detail in a modal ItemInfoWindow by copying its fields into a
		/// DBItemInfo. The id is cast to UInt32. Nothing happens when no buff is shown.
		/// </summary>
		private void btnItemInfoButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (this.workingBuff != null)
				{
					DBItemInfo itemInfoOfGenericInfo = new DBItemInfo();
					itemInfoOfGenericInfo.ItemDetail = this.workingBuff.buff_detail;
					itemInfoOfGenericInfo.ItemID = (UInt32)this.workingBuff.buff_id;
					itemInfoOfGenericInfo.ItemName = this.workingBuff.buff_name;
					itemInfoOfGenericInfo.ItemImage = this.workingBuff.buff_image;

					ItemInfoWindow itemInfoWindow = new ItemInfoWindow() { itemInfo = new DBItemInfo(itemInfoOfGenericInfo), WindowStartupLocation = WindowStartupLocation.CenterScreen, Owner = Application.Current.MainWindow, ShowInTaskbar = false };
					itemInfoWindow.ShowDialog();
				}
			}
			catch(Exception e1)
			{

			}
		}

		/// <summary>
		/// Runs on every Loaded event, so the option catalogue is re-read from option_info each
		/// time the page is shown, and the host is resolved if it still is not.
		/// </summary>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				if (this.parentWindow == null)
				{
					this.parentWindow = (PageBuffSetting)RagDoramWpfUtil.GetParent<Page>(this);
				}

				this.currOptionList = null;

				var tempOptionList = new ObservableCollection<OptionInfo>(this.db.SelectAllInstance<OptionInfo>("option_info"));
				// Sorting by option_name gives the combo box alphabetical order regardless of
				// table order.
				this.currOptionList = new ObservableCollection<OptionInfo>(tempOptionList.OrderBy(x => x.option_name));

				this.comboBoxSelectOption.ItemsSource = this.currOptionList;
			}
			catch (Exception e1)
			{

			}
		}

		/// <summary>
		/// Adds one option row to the saved buff. The value text is checked first, then a saved
		/// buff and a selected option are required, each failure showing its own message. On
		/// success the inputs reset and the list reloads at page 1; a non-positive insert result
		/// shows a failure message.
		/// </summary>
		private void btnOptionAddModify_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				WindowErrorMessage errorMsgWin = new WindowErrorMessage();
				errorMsgWin.SetImage("../image/icon/notification.png");
				errorMsgWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				errorMsgWin.Owner = Application.Current.MainWindow;
				errorMsgWin.ShowInTaskbar = false;

				// This runs before the buff and option checks, so a non-numeric value is reported
				// even when no buff is saved yet.
				if (!RagDoramUtil.IsNumeric(this.txtOptionValue.Text))
				{
					errorMsgWin.ErrorMessage = "숫자를 입력하세요.";
					errorMsgWin.ShowDialog();
					return;
				}

				BuffOption tempInfo = new BuffOption();

				if (this.workingSavedBuff != null)
				{
					tempInfo.buff_id = this.workingSavedBuff.buff_id;
					tempInfo.buff_type = this.workingSavedBuff.buff_type;
					tempInfo.buff_level = this.workingSavedBuff.buff_level;

					OptionInfo optionInfo = null;
					optionInfo = this.comboBoxSelectOption.SelectedItem as OptionInfo;
					if (optionInfo != null)
					{
						tempInfo.option_code = optionInfo.option_code;
						tempInfo.option_name = optionInfo.option_name;
						tempInfo.option_detail = optionInfo.option_detail;

						// The radio button picks the option type: 1 when radioButtonNV is checked,
						// otherwise 2.
						if (this.radioButtonNV.IsChecked == true)
						{
							tempInfo.option_type = 1;
						}
						else
						{
							tempInfo.option_type = 2;
						}

						// If the text does not convert, for example a number too large for Int32,
						// an error is shown and nothing is inserted.
						try
						{
							if (String.IsNullOrEmpty(this.txtOptionValue.Text))
							{
								tempInfo.option_value = 0;
							}
							else
							{
								tempInfo.option_value = Convert.ToInt32(this.txtOptionValue.Text);
							}
						}
						catch (Exception e1)
						{
							errorMsgWin.ErrorMessage = "옵션 값 변환에 실패하였습니다.";
							errorMsgWin.SetExtraInformation(e1.ToString());
							errorMsgWin.ShowDialog();
							return;
						}

						// Doubling single quotes keeps text such as it's inside the SQL string
						// literal as 'it''s'. A null name or detail is stored as an empty string.
						String safeOptionName = (tempInfo.option_name ?? String.Empty).Replace("'", "''");
						String safeOptionDetail = (tempInfo.option_detail ?? String.Empty).Replace("'", "''");

						String script = "INSERT INTO buff_option_list(buff_id, buff_type, buff_level, option_code, option_name, option_type, option_value, option_detail) VALUES(" + tempInfo.buff_id.ToString() + ", " + tempInfo.buff_type.ToString() + ", " + tempInfo.buff_level.ToString() + ", " + tempInfo.option_code.ToString() + ", " + "'" + safeOptionName + "', " + tempInfo.option_type.ToString() + ", " + tempInfo.option_value.ToString() + ", " + "'" + safeOptionDetail + "');";
						// A positive return from ExecuteQuery is taken as a successful insert.
						int resultChk = this.db.ExecuteQuery(script);
						if (resultChk > 0)
						{
							// After a successful add the refreshed list and its buttons start at
							// page 1.
							currPageNum = 1;
							currPageStartIndex = 1;

							// Input controls go back to the same defaults SetModifyItemInfo sets,
							// ready for the next option.
							this.comboBoxSelectOption.SelectedIndex = 0;
							this.comboBoxSelectOption.Text = "";
							this.txtOptionValue.Text = "";
							this.radioButtonNV.IsChecked = true;
							this.txtOptionSpec.Text = "";

							this.dataGridItemList.ItemsSource = null;
							String scriptForFindList = String.Empty;
							// Same page 1 refresh as SetModifyItemInfo, but keyed on the values
							// just inserted, which equal workingSavedBuff's.
							scriptForFindList = "SELECT * FROM buff_option_list WHERE buff_id=" + tempInfo.buff_id.ToString() + " and buff_type=" + tempInfo.buff_type.ToString() + " and buff_level=" + tempInfo.buff_level.ToString() + " ORDER BY buff_id ASC, rowid ASC" + " LIMIT " + PageBuffSettingSelectOption.PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * PageBuffSettingSelectOption.PAGE_SIZE).ToString();

							var optionList = this.db.SelectInstanceByPaging<BuffOption>(scriptForFindList);
							int maxCount = this.db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_option_list WHERE buff_id=" + tempInfo.buff_id.ToString() + " and buff_type=" + tempInfo.buff_type.ToString() + " and buff_level=" + tempInfo.buff_level.ToString());

							if (maxCount % PageBuffSettingSelectOption.PAGE_SIZE == 0)
							{
								this.searchTotalPage = maxCount / PageBuffSettingSelectOption.PAGE_SIZE;
							}
							else
							{
								this.searchTotalPage = (maxCount / PageBuffSettingSelectOption.PAGE_SIZE) + 1;
							}

							this.dataGridItemList.ItemsSource = optionList;

							int tempTotalPage = 10;
							if (this.searchTotalPage < tempTotalPage)
							{
								tempTotalPage = this.searchTotalPage;
							}

							this.stackPanelPaging.Children.Clear();
							this.CreatePageButtons(this.currPageStartIndex, tempTotalPage, this.currPageNum);

							if (this.searchTotalPage > 10)
							{
								this.buttonPreviousPage.Visibility = Visibility.Visible;
								this.buttonNextPage.Visibility = Visibility.Visible;
							}
						}
						else
						{
							errorMsgWin.ErrorMessage = "옵션 추가에 실패하였습니다.";
							errorMsgWin.ShowDialog();
						}
					}
					else
					{
						errorMsgWin.ErrorMessage = "옵션을 선택해 주세요.";
						errorMsgWin.ShowDialog();
					}
				}
				else
				{
					errorMsgWin.ErrorMessage = "먼저 장비를 선택해주세요.";
					errorMsgWin.ShowDialog();
				}
			}
			catch(Exception e1)
			{

			}
		}

		/// <summary>
		/// Copies the chosen option's detail text into txtOptionSpec. A null selection leaves the
		/// text as it was.
		/// </summary>
		private void comboBoxSelectOption_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				System.Windows.Controls.ComboBox combo = (sender as System.Windows.Controls.ComboBox);
				OptionInfo selectedItem = (OptionInfo)combo.SelectedItem;
				if (selectedItem != null)
				{
					this.txtOptionSpec.Text = selectedItem.option_detail;
				}
			}
			catch(Exception e1)
			{

			}
		}

		/// <summary>
		/// Shows the page whose button was clicked. Tag holds the boxed int page number set by
		/// CreatePageButtons, so the unboxing cast matches. The highlight moves from the old button
		/// to this one, and page 4, for example, loads rows from offset 15.
		/// </summary>
		private void btnPageClickEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				this.currPageNum = (int)(sender as Button).Tag;

				if (this.btnCurrSelectPage != null)
				{
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
				}
				this.btnCurrSelectPage = (sender as Button);
				this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

				String scriptForGetExceptPageList = String.Empty;
				scriptForGetExceptPageList = "SELECT * FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString() + " ORDER BY buff_id ASC, rowid ASC" + " LIMIT " + PageBuffSettingSelectOption.PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * PageBuffSettingSelectOption.PAGE_SIZE).ToString();

				var exceptPageList = this.db.SelectInstanceByPaging<BuffOption>(scriptForGetExceptPageList);
				this.dataGridItemList.ItemsSource = exceptPageList;
			}
			catch (Exception e1)
			{

			}
		}

		/// <summary>
		/// Moves to the previous block of ten pages. tempPage becomes the last page of that block:
		/// from page 23 it is 20, giving buttons 11 to 20; from page 20 it is 10, giving 1 to 10.
		/// From any page 1 to 9 it is 0 and nothing changes.
		/// </summary>
		private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				int tempPage = 0;
				if (this.currPageNum % 10 == 0)
				{
					tempPage = this.currPageNum - 10;
				}
				else
				{
					tempPage = (this.currPageNum / 10) * 10;
				}

				if (tempPage > 0)
				{
					// The first page of the target block becomes the current page, and the grid
					// shows it.
					this.currPageStartIndex = tempPage - 9;
					this.currPageNum = this.currPageStartIndex;

					if (this.btnCurrSelectPage != null)
					{
						this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
					}
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

					// Old buttons are removed here, and CreatePageButtons recreates the block with
					// its first page highlighted.
					this.stackPanelPaging.Children.Clear();

					String scriptForGetExceptPageList = String.Empty;
					scriptForGetExceptPageList = "SELECT * FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString() + " ORDER BY buff_id ASC, rowid ASC" + " LIMIT " + PageBuffSettingSelectOption.PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * PageBuffSettingSelectOption.PAGE_SIZE).ToString();

					var exceptPageList = this.db.SelectInstanceByPaging<BuffOption>(scriptForGetExceptPageList);
					this.dataGridItemList.ItemsSource = exceptPageList;

					this.CreatePageButtons(this.currPageNum, tempPage, this.currPageNum);
				}

			}
			catch (Exception e1)
			{

			}
		}

		/// <summary>
		/// Moves to the next block of ten pages. tempPage is the last page of the current block: 10
		/// from page 7 or 10, and 20 from page 13. The move only happens when more pages lie beyond
		/// it, judged by the total from before the recount.
		/// </summary>
		private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				int tempPage = 0;
				if (this.currPageNum % 10 == 0)
				{
					tempPage = this.currPageNum;
				}
				else
				{
					tempPage = (this.currPageNum / 10) * 10 + 10;
				}

				if (this.searchTotalPage > tempPage)
				{
					this.currPageStartIndex = tempPage + 1;
					this.currPageNum = this.currPageStartIndex;

					if (this.btnCurrSelectPage != null)
					{
						this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
					}
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

					this.stackPanelPaging.Children.Clear();

					String scriptForGetExceptPageList = String.Empty;
					scriptForGetExceptPageList = "SELECT * FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString() + " ORDER BY buff_id ASC, rowid ASC" + " LIMIT " + PageBuffSettingSelectOption.PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * PageBuffSettingSelectOption.PAGE_SIZE).ToString();

					var exceptPageList = this.db.SelectInstanceByPaging<BuffOption>(scriptForGetExceptPageList);
					// The total is recounted here, so the end of the new block reflects rows added
					// or removed since the last load.
					int maxCount = this.db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString());

					if (maxCount % PageBuffSettingSelectOption.PAGE_SIZE == 0)
					{
						this.searchTotalPage = maxCount / PageBuffSettingSelectOption.PAGE_SIZE;
					}
					else
					{
						this.searchTotalPage = (maxCount / PageBuffSettingSelectOption.PAGE_SIZE) + 1;
					}

					this.dataGridItemList.ItemsSource = exceptPageList;

					// With 23 pages and tempPage 10, the block is 11 to 20. With tempPage 20, only
					// 3 pages remain, so the block is 21 to 23.
					if ((searchTotalPage - tempPage) >= 10)
					{
						this.CreatePageButtons(this.currPageNum, tempPage + 10, this.currPageNum);
					}
					else
					{
						this.CreatePageButtons(this.currPageNum, searchTotalPage, this.currPageNum);
					}
				}
			}
			catch (Exception e1)
			{

			}
		}

		/// <summary>
		/// Appends one button per page from startIndex to endIndex inclusive and creates none when
		/// endIndex is smaller. The button equal to selectedIndex is painted SlateGray and becomes
		/// btnCurrSelectPage. Callers clear stackPanelPaging first, since nothing is removed here.
		/// </summary>
		private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
		{
			for (int loopIndex = startIndex; loopIndex <= endIndex; loopIndex++)
			{
				Button tempButton = new Button() { Content = loopIndex.ToString(), Tag = loopIndex };
				tempButton.MinWidth = 25;
				tempButton.Margin = new Thickness(3, 0, 3, 0);
				tempButton.HorizontalAlignment = HorizontalAlignment.Stretch;
				tempButton.BorderThickness = new Thickness(0);
				tempButton.Background = new SolidColorBrush(Colors.White);
				// Each button gets its own handler, and these buttons are dropped when the panel
				// is cleared.
				tempButton.Click += new RoutedEventHandler(btnPageClickEvent);

				this.stackPanelPaging.Children.Add(tempButton);

				if (loopIndex == selectedIndex)
				{
					this.btnCurrSelectPage = tempButton;
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
				}
			}
		}

		/// <summary>
		/// Handles buttons inside the option grid rows. Only a Delete click acts: it removes that
		/// row by rowid, reloads page 1 and rebuilds the page buttons. A non-positive delete result
		/// shows a failure message instead.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Button selectedButton = sender as Button;

				// Only the row buttons carry the "Delete" tag in the XAML. The row acted on is the
				// one whose button was clicked.
				if (selectedButton.Tag.Equals("Delete"))
				{
					// Set from the total before the delete; it is recomputed below once the delete
					// succeeds.
					this.buttonPreviousPage.Visibility = this.searchTotalPage > 10 ? Visibility.Visible : Visibility.Collapsed;
					this.buttonNextPage.Visibility = this.searchTotalPage > 10 ? Visibility.Visible : Visibility.Collapsed;

					// The row's BuffOption is taken from the clicked button's DataContext, which
					// WPF inherits from the grid row.
					BuffOption tempSelectedItem = (sender as FrameworkElement).DataContext as BuffOption;
					String script = "DELETE FROM buff_option_list WHERE rowid=" + tempSelectedItem.rowid.ToString();
					int resultChk = this.db.ExecuteQuery(script);
					if (resultChk > 0)
					{
						// After a delete the list restarts at page 1, so the rows shown match the
						// page state and the highlighted button.
						this.currPageStartIndex = 1;
						this.currPageNum = 1;

						String scriptForFindList = String.Empty;
						scriptForFindList = "SELECT * FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString() + " ORDER BY buff_id ASC, rowid ASC" + " LIMIT " + PageBuffSettingSelectOption.PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * PageBuffSettingSelectOption.PAGE_SIZE).ToString();

						var optionList = this.db.SelectInstanceByPaging<BuffOption>(scriptForFindList);
						int maxCount = this.db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString());

						if (maxCount % PageBuffSettingSelectOption.PAGE_SIZE == 0)
						{
							this.searchTotalPage = maxCount / PageBuffSettingSelectOption.PAGE_SIZE;
						}
						else
						{
							this.searchTotalPage = (maxCount / PageBuffSettingSelectOption.PAGE_SIZE) + 1;
						}

						this.dataGridItemList.ItemsSource = optionList;

						int tempTotalPage = 10;
						if (this.searchTotalPage < tempTotalPage)
						{
							tempTotalPage = this.searchTotalPage;
						}

						this.stackPanelPaging.Children.Clear();

						this.CreatePageButtons(this.currPageStartIndex, tempTotalPage, this.currPageNum);

						// This refresh, unlike the others, also collapses previous/next. Deleting
						// the 51st row, for example, drops 11 pages to 10 and hides them.
						if (this.searchTotalPage > 10)
						{
							this.buttonPreviousPage.Visibility = Visibility.Visible;
							this.buttonNextPage.Visibility = Visibility.Visible;
						}
						else
						{
							this.buttonPreviousPage.Visibility = Visibility.Collapsed;
							this.buttonNextPage.Visibility = Visibility.Collapsed;
						}
					}
					else
					{
						WindowErrorMessage errorMsgWin = new WindowErrorMessage();
						errorMsgWin.SetImage("../image/icon/notification.png");
						errorMsgWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
						errorMsgWin.Owner = Application.Current.MainWindow;
						errorMsgWin.ShowInTaskbar = false;
						errorMsgWin.ErrorMessage = "옵션 삭제에 실패하였습니다.";
						errorMsgWin.ShowDialog();
					}
				}
			}
			catch(Exception e1)
			{

			}
		}

		/// <summary>
		/// Loads page 1 of a buff's options and its page buttons. The row query uses the arguments,
		/// but the count query reads workingSavedBuff, so callers set workingSavedBuff to the same
		/// buff first, as the save button does.
		/// </summary>
		private void LoadFullBuffDBInfo(int buff_id, int buff_type, int buff_level)
		{
			try
			{
				currPageNum = 1;
				currPageStartIndex = 1;

				String scriptForFindList = String.Empty;
				scriptForFindList = "SELECT * FROM buff_option_list WHERE buff_id=" + buff_id.ToString() + " and buff_type=" + buff_type.ToString() + " and buff_level=" + buff_level.ToString() + " ORDER BY buff_id ASC, rowid ASC" + " LIMIT " + PageBuffSettingSelectOption.PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * PageBuffSettingSelectOption.PAGE_SIZE).ToString();

				var optionList = this.db.SelectInstanceByPaging<BuffOption>(scriptForFindList);
				this.dataGridItemList.ItemsSource = optionList;

				int maxCount = this.db.SelectInstanceByScalar("SELECT COUNT(*) FROM buff_option_list WHERE buff_id=" + this.workingSavedBuff.buff_id.ToString() + " and buff_type=" + this.workingSavedBuff.buff_type.ToString() + " and buff_level=" + this.workingSavedBuff.buff_level.ToString());

				if (maxCount % PageBuffSettingSelectOption.PAGE_SIZE == 0)
				{
					this.searchTotalPage = maxCount / PageBuffSettingSelectOption.PAGE_SIZE;
				}
				else
				{
					this.searchTotalPage = (maxCount / PageBuffSettingSelectOption.PAGE_SIZE) + 1;
				}

				int tempTotalPage = 10;
				if (this.searchTotalPage < tempTotalPage)
				{
					tempTotalPage = this.searchTotalPage;
				}

				this.stackPanelPaging.Children.Clear();
				this.CreatePageButtons(this.currPageStartIndex, tempTotalPage, this.currPageNum);

				if (this.searchTotalPage > 10)
				{
					this.buttonPreviousPage.Visibility = Visibility.Visible;
					this.buttonNextPage.Visibility = Visibility.Visible;
				}
			}
			catch (Exception e)
			{

			}
		}
	}
}
