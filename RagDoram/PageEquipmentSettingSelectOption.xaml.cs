/*
 * Lets the user pick an item, save it as a new equipment record, then attach numeric options to
 * that equipment and page through them five at a time. An item arrives through SetSelectedItem, or
 * SetModifyItemInfo for an existing equipment. Both fill workingItem, and workingEquipItem holds
 * the equipment whose equip_id keys every equipment_option_list query. Saving inserts an
 * EquipmentInfo with a fresh UUID. Adding or deleting an option writes to the table, then recounts
 * rows, reloads the first page and rebuilds the page-number buttons, which show at most ten
 * numbers per block. Every handler swallows exceptions, so a failure silently stops the handler at
 * the failing step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    using SQLiteWrapHelper;
	/// <summary>
	/// PageEquipmentSettingSelectOption.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageEquipmentSettingSelectOption : Page
	{
		/// <summary>
		/// Single helper instance used by every database read and write on this page.
		/// </summary>
		private SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);

		/// <summary>
		/// Found lazily in the visual tree on first load or first image click, and used to switch
		/// the parent to the item list page.
		/// </summary>
		private PageEquipmentSetting parentWindow = null;

		/// <summary>
		/// Item currently shown; null until an item is chosen and reset to null by InitData.
		/// </summary>
		public DBItemInfo workingItem = null;

		/// <summary>
		/// Equipment whose equip_id keys the option list. While it is null, SetSelectedItem writes
		/// nothing and adding an option is refused with a message.
		/// </summary>
		public RagDoramSimulator.EquipmentInfo workingEquipItem = new RagDoramSimulator.EquipmentInfo();

		/// <summary>
		/// Folder of item images, laid out as &lt;item type number&gt;\&lt;item id&gt;.png.
		/// </summary>
		private string imagePrePath = string.Empty;

		/// <summary>
		/// Filled in Page_Loaded, sorted by option_name, and bound to the option combo box.
		/// </summary>
		private ObservableCollection<RagDoramSimulator.OptionInfo> currOptionList = new ObservableCollection<RagDoramSimulator.OptionInfo>();

		#region 페이징
		/// <summary>
		/// One-based page number shown in the grid; reset to 1 whenever the list is reloaded from
		/// the start.
		/// </summary>
		private int currPageNum = 0;
		/// <summary>
		/// First page number in the current block of up to ten page buttons.
		/// </summary>
		private int currPageStartIndex = 0;
		/// <summary>
		/// Row count divided by PAGE_SIZE, rounded up; 12 options give 3 pages and 0 options give 0
		/// pages.
		/// </summary>
		private int searchTotalPage = 0;
		private const int PAGE_SIZE = 5;
		/// <summary>
		/// Button currently highlighted, re-pointed whenever a page is clicked or the buttons are
		/// rebuilt.
		/// </summary>
		private Button btnCurrSelectPage = null;
		#endregion

		public PageEquipmentSettingSelectOption()
		{
			this.InitializeComponent();

			try
			{
				this.InitData();
				// Built from the entry assembly's folder, so image lookup does not depend on the
				// working directory.
				this.imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";

				//기본 초기화
				this.panelOptionSetting.Visibility = Visibility.Collapsed;
				this.btnItemNew.Visibility = Visibility.Collapsed;
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 초기화 </summary>
		public void InitData()
		{
			// Returns the page to its empty state: no item, no equipment, no option rows or page
			// buttons, and the save button offered again.
			try
			{
				this.buttonPreviousPage.Visibility = Visibility.Hidden;
				this.buttonNextPage.Visibility = Visibility.Hidden;

				this.workingItem = null;
				// Clearing the equipment means later item choices write nothing to the database
				// until a save creates a new equipment.
				this.workingEquipItem = null;

				this.imgEquipment.Source = new BitmapImage(new Uri("../image/icon/no-img.gif", UriKind.Relative));
				this.txtItemName.Text = "아이템을 선택해주세요";
				this.panelOptionSetting.Visibility = Visibility.Collapsed;
				this.dataGridItemList.ItemsSource = null;
				this.btnItemSave.Visibility = Visibility.Visible;
				this.btnItemNew.Visibility = Visibility.Collapsed;
				this.stackPanelPaging.Children.Clear();

				this.buttonPreviousPage.Visibility = Visibility.Collapsed;
				this.buttonNextPage.Visibility = Visibility.Collapsed;
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 아이템 선택시 </summary>
		/// <param name="itemInfo"></param>
		public void SetSelectedItem(DBItemInfo itemInfo)
		{
			try
			{
				// A null item clears the page instead of showing anything.
				if (null == itemInfo)
				{
					this.InitData();
					return;
				}

				this.workingItem = itemInfo;

				// 이미지 경로 문자열 생성
				string filePath = this.imagePrePath + ((int)this.workingItem.ItemType).ToString() + "\\" + this.workingItem.ItemID.ToString() + ".png";
				// A missing image file falls back to the placeholder gif.
				if (File.Exists(filePath) == false)
				{
					// no-img 이미지 지정
					this.imgEquipment.Source = new BitmapImage(new Uri("../image/icon/no-img.gif", UriKind.Relative));
				}
				else
				{
					// 아이템 이미지 지정
					this.imgEquipment.Source = RagDoramUtil.BitmapFromUri(filePath);
				}

				// 아이템 이름 지정
				this.txtItemName.Text = this.workingItem.ItemName;

				// 장비 아이템 정보에 아이템 아이디 수정
				if (this.workingEquipItem != null)
				{
					// When an equipment already exists, choosing a different item rewrites its
					// item_id in the database immediately, without waiting for a save.
					this.workingEquipItem.item_id = itemInfo.ItemID;
					this.db.UpdateEquipmentList(this.workingEquipItem);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 장비 정보 로드시 </summary>
		public void SetModifyItemInfo(RagDoramSimulator.EquipmentOptionInfo dbEquipInfo, DBItemInfo itemInfo)
		{
			// Opens an existing equipment in edit mode: save hidden, new shown, option panel
			// visible, option inputs cleared and page 1 of its options shown.
			try
			{
				// 페이징 초기화
				this.currPageNum = 1;
				this.currPageStartIndex = 1;

				this.workingItem = itemInfo;
				this.workingEquipItem = dbEquipInfo.equip_info;

				this.imgEquipment.Source = dbEquipInfo.GetEquipImage();
				this.txtItemName.Text = this.workingItem.ItemName;
				this.btnItemSave.Visibility = Visibility.Collapsed;
				this.btnItemNew.Visibility = Visibility.Visible;
				this.panelOptionSetting.Visibility = Visibility.Visible;
				this.comboBoxSelectOption.SelectedIndex = 0;
				this.comboBoxSelectOption.Text = string.Empty;
				this.txtOptionValue.Text = string.Empty;
				this.radioButtonNV.IsChecked = true;
				this.txtOptionSpec.Text = string.Empty;
				this.dataGridItemList.ItemsSource = null;
				
				// 장비 옵션 갯수를 가지고 온다
				int searchOptionCount = this.db.SelectInstanceCount("equipment_option_list",
					"equip_id", this.workingEquipItem.equip_id, false);
				// Rounds up: 23 options give 4 + 1 = 5 pages, and 20 options give exactly 4.
				if (searchOptionCount % PAGE_SIZE == 0)
				{
					this.searchTotalPage = searchOptionCount / PAGE_SIZE;
				}
				else
				{
					this.searchTotalPage = (searchOptionCount / PAGE_SIZE) + 1;
				}

				// 첫 페이지의 장비 옵션 리스트
				List<RagDoramSimulator.ItemOption> listItemOption = null;
				// Offset 0 with PAGE_SIZE rows ordered by rowid, i.e. the first five options.
				listItemOption = this.db.SelectInstanceByPaging<RagDoramSimulator.ItemOption>("equipment_option_list",
					"equip_id", this.workingEquipItem.equip_id, "rowid", 0, PAGE_SIZE);
				this.dataGridItemList.ItemsSource = listItemOption;

				// 밑에 아이콘은 최대 10개 이므로 10개까지만 검색하게 수정
				int nextSearchPageIndex = 10;
				// Caps the button block at ten: 23 pages give buttons 1 to 10, 3 pages give 1 to
				// 3, and 0 pages give none.
				if (this.searchTotalPage < nextSearchPageIndex)
				{
					nextSearchPageIndex = this.searchTotalPage;
				}

				this.stackPanelPaging.Children.Clear();
				this.CreatePageButtons(this.currPageStartIndex, nextSearchPageIndex, this.currPageNum);

				// Arrows are only turned on here, never collapsed; InitData and delete are what
				// hide them.
				if (this.searchTotalPage > 10)
				{
					this.buttonPreviousPage.Visibility = Visibility.Visible;
					this.buttonNextPage.Visibility = Visibility.Visible;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 저장 버튼 클릭시 </summary>
		private void btnItemSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				WindowErrorMessage wem = new WindowErrorMessage();
				wem.SetImage("../image/icon/notification.png");
				wem.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				wem.Owner = Application.Current.MainWindow;
				wem.ShowInTaskbar = false;

				// 아이템이 없는 경우
				if ((null == this.workingItem) || (this.workingItem.ItemID == 0))
				{
					wem.ErrorMessage = "아이템을 선택 후 저장하세요.";
					wem.ShowDialog();
					return;
				}

				// 장비 고유 아이디 생성
				this.workingEquipItem = new RagDoramSimulator.EquipmentInfo();
				this.workingEquipItem.equip_id = RagDoramUtil.GenerateUUID();
				this.workingEquipItem.item_id = this.workingItem.ItemID;

				int result = this.db.InsertEquipmentInfo(this.workingEquipItem);
				if (result > 0)
				{
					btnItemSave.Visibility = Visibility.Collapsed;
					btnItemNew.Visibility = Visibility.Visible;
					this.panelOptionSetting.Visibility = Visibility.Visible;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 추가 버튼 클릭시 </summary>
		private void btnItemNew_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Only the page state is reset; the equipment already saved stays in the database.
				this.InitData();
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 이미지 클릭시 </summary>
		private void btnItemImageButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (this.parentWindow == null)
					this.parentWindow = (PageEquipmentSetting)RagDoramWpfUtil.GetParent<Page>(this);

				// Passes null for both extra arguments of the page switch.
				this.parentWindow.SelectPage(RagDoramSimulator.SELECT_PAGE.ITEM_LIST, null, null);
			}
			catch (Exception)
			{
			}
		}

		private void btnItemInfoButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (this.workingItem != null)
				{
					// Overwrites ItemDetail on the shared item object, so the stripped text
					// persists in workingItem afterward.
					this.workingItem.ItemDetail = RagDoramUtil.StripHTML(this.workingItem.ItemDetail);

					ItemInfoWindow infowindow = new ItemInfoWindow();
					infowindow.itemInfo = this.workingItem;

					// The image is cached on the item, so the file lookup runs only the first
					// time.
					if (this.workingItem.ItemImage == null)
					{
						// 이미지 경로 문자열 생성
						String filePath = this.imagePrePath + ((int)this.workingItem.ItemType).ToString() + "\\" + this.workingItem.ItemID.ToString() + ".png";
						if (File.Exists(filePath) == false)
						{
							this.workingItem.ItemImage = new BitmapImage(new Uri("../image/icon/no-img.gif", UriKind.Relative));
						}
						else
						{
							this.workingItem.ItemImage = RagDoramUtil.BitmapFromUri(filePath);
						}
					}

					infowindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
					infowindow.Owner = Application.Current.MainWindow;
					infowindow.ShowInTaskbar = false;
					infowindow.ShowDialog();
				}
			}
			catch (Exception)
			{
			}
		}

		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// Loaded can fire more than once for a WPF page, so the option list is re-read
				// from option_info on each load.
				if (this.parentWindow == null)
					this.parentWindow = (PageEquipmentSetting)RagDoramWpfUtil.GetParent<Page>(this);

				this.currOptionList = null;
				var optionList = this.db.SelectAllInstance<RagDoramSimulator.OptionInfo>("option_info");
				this.currOptionList = new ObservableCollection<RagDoramSimulator.OptionInfo>(optionList.OrderBy(x => x.option_name));

				this.comboBoxSelectOption.ItemsSource = this.currOptionList;
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 옵션 추가 버튼 클릭시 </summary>
		private void btnOptionAddModify_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// 페이징 초기화
				this.currPageNum = 1;
				this.currPageStartIndex = 1;

				WindowErrorMessage wem = new WindowErrorMessage();
				wem.SetImage("../image/icon/notification.png");
				wem.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				wem.Owner = Application.Current.MainWindow;
				wem.ShowInTaskbar = false;

				//숫자에 대한 체크
				if (RagDoramUtil.IsNumeric(txtOptionValue.Text) == false)
				{
					wem.ErrorMessage = "숫자를 입력하세요.";
					wem.ShowDialog();
					return;
				}

				// The option row takes the equipment's id plus the code, name and detail copied
				// from the chosen option definition.
				RagDoramSimulator.ItemOption itemOption = new RagDoramSimulator.ItemOption();
				if (this.workingEquipItem != null)
				{
					itemOption.equip_id = this.workingEquipItem.equip_id; // 고유번호

					RagDoramSimulator.OptionInfo optionInfo = null;
					optionInfo = this.comboBoxSelectOption.SelectedItem as RagDoramSimulator.OptionInfo;
					if (null != optionInfo)
					{
						// 옵션 코드
						itemOption.option_code = optionInfo.option_code;

						// 옵션 이름
						itemOption.option_name = optionInfo.option_name;

						// 옵션 설명
						itemOption.option_detail = optionInfo.option_detail;

						// NV 체크되어 있으면 1 PV 체크되어 있으면 2
						if (radioButtonNV.IsChecked == true)
						{
							// NV stores type 1 and PV stores type 2.
							itemOption.option_type = 1;
						}
						else
						{
							itemOption.option_type = 2;
						}

						// 옵션 값
						try
						{
							itemOption.option_value = Convert.ToInt32(txtOptionValue.Text);
						}
						catch (Exception)
						{
							// Digits too large for an int are refused, not saved as 0.
							wem.ErrorMessage = "숫자를 입력하세요.";
							wem.ShowDialog();
							return;
						}

						// A result of 0 or less counts as failure and shows a message.
						int result = this.db.InsertItemOptionList(itemOption);
						if (result > 0)
						{
							// Clears the inputs for the next option before reloading the grid.
							comboBoxSelectOption.SelectedIndex = 0;
							comboBoxSelectOption.Text = string.Empty;
							txtOptionValue.Text = string.Empty;
							radioButtonNV.IsChecked = true;
							txtOptionSpec.Text = string.Empty;
							dataGridItemList.ItemsSource = null;

							// 장비 옵션 갯수를 가지고 온다
							int searchOptionCount = this.db.SelectInstanceCount("equipment_option_list",
								"equip_id", itemOption.equip_id, false);
							// Recounts after the insert so the page total includes the new row,
							// e.g. 10 options becoming 11 moves from 2 to 3 pages.
							if (searchOptionCount % PAGE_SIZE == 0)
							{
								this.searchTotalPage = searchOptionCount / PAGE_SIZE;
							}
							else
							{
								this.searchTotalPage = (searchOptionCount / PAGE_SIZE) + 1;
							}

							// 갱신된 옵션 리스트
							List<RagDoramSimulator.ItemOption> newOptionlist = null;
							// Shows the first page again, so the newly added row, ordered by
							// rowid, may sit on a later page.
							newOptionlist = this.db.SelectInstanceByPaging<RagDoramSimulator.ItemOption>("equipment_option_list",
								"equip_id", itemOption.equip_id, "rowid", 0, PAGE_SIZE);
							dataGridItemList.ItemsSource = newOptionlist;

							// 밑에 아이콘은 최대 10개 이므로 10개까지만 검색하게 수정
							int nextSearchPageIndex = 10;
							if (this.searchTotalPage < nextSearchPageIndex)
							{
								nextSearchPageIndex = this.searchTotalPage;
							}

							this.stackPanelPaging.Children.Clear();
							this.CreatePageButtons(this.currPageStartIndex, nextSearchPageIndex, this.currPageNum);

							// As in SetModifyItemInfo, the arrows are switched on past ten pages
							// but never hidden here.
							if (this.searchTotalPage > 10)
							{
								this.buttonPreviousPage.Visibility = Visibility.Visible;
								this.buttonNextPage.Visibility = Visibility.Visible;
							}
						}
						else
						{
							wem.ErrorMessage = "옵션 추가에 실패하였습니다.";
							wem.ShowDialog();
							return;
						}
					}
					else
					{
						//옵션 선택 안한 경우
						wem.ErrorMessage = "옵션을 선택해 주세요.";
						wem.ShowDialog();
						return;
					}
				}
				else
				{
					//아이템 선택 안함
					wem.ErrorMessage = "먼저 장비를 선택해주세요.";
					wem.ShowDialog();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary> 옵션 콤보박스 선택시 </summary>
		private void comboBoxSelectOption_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// With no selection, SelectedItem is null, the cast yields null and the
				// description is left as is.
				RagDoramSimulator.OptionInfo selectedInfo = (RagDoramSimulator.OptionInfo)(sender as ComboBox).SelectedItem;
				if (selectedInfo != null)
				{
					this.txtOptionSpec.Text = selectedInfo.option_detail;
				}
			}
			catch (Exception)
			{
			}
		}

		private void btnPageClickEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				// Tag holds the int page number set in CreatePageButtons.
				this.currPageNum = (int)(sender as Button).Tag;
				if (this.btnCurrSelectPage != null)
				{
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
				}

				this.btnCurrSelectPage = sender as Button;
				this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

				List<RagDoramSimulator.ItemOption> optionList = null;
				// Offset is (page - 1) * PAGE_SIZE; page 3 reads rows 10 to 14 in rowid order.
				optionList = this.db.SelectInstanceByPaging<RagDoramSimulator.ItemOption>("equipment_option_list",
					"equip_id", this.workingEquipItem.equip_id, "rowid", ((currPageNum - 1) * PAGE_SIZE), PAGE_SIZE);

				this.dataGridItemList.ItemsSource = optionList;
			}
			catch (Exception)
			{
			}
		}

		private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				// 이전 페이지의 가장 마지막 숫자
				int prevPageNum = 0;

				// Finds the last page of the previous block: current 17 gives 10, current 20 gives
				// 10, and any page from 1 to 10 gives 0, so the handler does nothing in the first
				// block.
				if (currPageNum % 10 == 0)
				{
					prevPageNum = currPageNum - 10;
				}
				else
				{
					prevPageNum = (currPageNum / 10) * 10;
				}

				if (prevPageNum > 0)
				{
					// 이 현재 페이지의 첫번째 숫자를 세팅
					this.currPageStartIndex = prevPageNum - 9;

					// 기존의 현재 페이지를 갱신
					this.currPageNum = this.currPageStartIndex;

					if (this.btnCurrSelectPage != null)
					{
						this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
					}
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

					// 이전 페이지로 이동
					this.stackPanelPaging.Children.Clear();

					// 페이지 클릭에 대한 장비 옵션 리스트를 다시 채움
					List<RagDoramSimulator.ItemOption> optionList = null;
					optionList = this.db.SelectInstanceByPaging<RagDoramSimulator.ItemOption>("equipment_option_list",
						"equip_id", this.workingEquipItem.equip_id, "rowid", ((currPageNum - 1) * PAGE_SIZE), PAGE_SIZE);
					this.dataGridItemList.ItemsSource = optionList;

					// Rebuilds buttons from the block's first page to prevPageNum and highlights
					// the first one.
					this.CreatePageButtons(this.currPageNum, prevPageNum, this.currPageNum);
				}
			}
			catch (Exception)
			{
			}
		}

		private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				int nextPageNum = 0;

				// Finds the last page of the current block: 17 gives 20 and 20 stays 20. The move
				// happens only if more pages exist beyond it.
				if (this.currPageNum % 10 == 0)
				{
					nextPageNum = this.currPageNum;
				}
				else
				{
					nextPageNum = ((currPageNum / 10) * 10) + 10;
				}

				if (this.searchTotalPage > nextPageNum)
				{
					// 다음 페이지의 가장 첫번째 숫자 세팅
					this.currPageStartIndex = nextPageNum + 1;

					// 기존의 현재 페이지 숫자 갱신
					this.currPageNum = this.currPageStartIndex;

					if (this.btnCurrSelectPage != null)
					{
						this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
					}
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

					// 다음 페이지로 이동
					this.stackPanelPaging.Children.Clear();

					List<RagDoramSimulator.ItemOption> optionList = null;
					optionList = this.db.SelectInstanceByPaging<RagDoramSimulator.ItemOption>("equipment_option_list",
						"equip_id", this.workingEquipItem.equip_id, "rowid", ((currPageNum - 1) * PAGE_SIZE), PAGE_SIZE);
					this.dataGridItemList.ItemsSource = optionList;

					// 장비 옵션 갯수를 가지고 온다
					int searchOptionCount = this.db.SelectInstanceCount("equipment_option_list",
						"equip_id", this.workingEquipItem.equip_id, false);
					// Recounts so the button range reflects rows added or removed since the last
					// count.
					if (searchOptionCount % PAGE_SIZE == 0)
					{
						this.searchTotalPage = searchOptionCount / PAGE_SIZE;
					}
					else
					{
						this.searchTotalPage = (searchOptionCount / PAGE_SIZE) + 1;
					}

					// With 35 pages and nextPageNum 20, 15 remain, so buttons 21 to 30 are built;
					// with 25 pages only 21 to 25 are built.
					if ((this.searchTotalPage - nextPageNum) >= 10)
					{
						this.CreatePageButtons(this.currPageNum, nextPageNum + 10, this.currPageNum);
					}
					else
					{
						this.CreatePageButtons(this.currPageNum, this.searchTotalPage, this.currPageNum);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Appends buttons for startIndex through endIndex inclusive; callers clear the panel
		/// first. When endIndex is below startIndex, nothing is added.
		/// </summary>
		private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
		{
			for (int i = startIndex; i <= endIndex; i++)
			{
				Button btn = new Button() { Content = i.ToString(), Tag = i };
				btn.MinWidth = 25;
				btn.Margin = new Thickness(3, 0, 3, 0);
				btn.HorizontalAlignment = HorizontalAlignment.Stretch;
				btn.BorderThickness = new Thickness(0);
				btn.Background = new SolidColorBrush(Colors.White);
				// Every button shares one click handler and is told apart only by its Tag.
				btn.Click += new RoutedEventHandler(this.btnPageClickEvent);

				this.stackPanelPaging.Children.Add(btn);

				// If selectedIndex is outside the range, btnCurrSelectPage keeps pointing at the
				// previous button.
				if (i == selectedIndex)
				{
					this.btnCurrSelectPage = btn;
					this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
				}
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Button btn = sender as Button;

				// 삭제
				if (btn.Tag.Equals("Delete"))
				{
					// The row removed is the clicked button's own row. The button's Tag only picks the
					// action.
					RagDoramSimulator.ItemOption item = (sender as FrameworkElement).DataContext as RagDoramSimulator.ItemOption;
					// After a successful delete, the view returns to page 1 rather than staying on
					// the current page.
					int result = this.db.DeleteItemOptionList(item);
					if (result > 0)
					{
						// 갯수 얻어옴
						int searchOptionCount = this.db.SelectInstanceCount("equipment_option_list",
							"equip_id", this.workingEquipItem.equip_id, false);
						if (searchOptionCount % PAGE_SIZE == 0)
						{
							this.searchTotalPage = searchOptionCount / PAGE_SIZE;
						}
						else
						{
							this.searchTotalPage = (searchOptionCount / PAGE_SIZE) + 1;
						}

						// 갱신된 옵션 리스트
						List<RagDoramSimulator.ItemOption> newOptionlist = null;
						newOptionlist = this.db.SelectInstanceByPaging<RagDoramSimulator.ItemOption>("equipment_option_list",
							"equip_id", this.workingEquipItem.equip_id, "rowid", 0, PAGE_SIZE);
						dataGridItemList.ItemsSource = newOptionlist;

						// 밑에 아이콘은 최대 10개 이므로 10개까지만 검색하게 수정
						int searchIndex = 10;
						if (this.searchTotalPage < searchIndex)
						{
							searchIndex = this.searchTotalPage;
						}

						this.stackPanelPaging.Children.Clear();

						// 초기화
						this.currPageStartIndex = 1;
						this.currPageNum = 1;

						this.CreatePageButtons(this.currPageStartIndex, searchIndex, this.currPageNum);

						// Unlike adding, deleting also collapses the arrows once ten or fewer
						// pages remain.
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
						WindowErrorMessage wem = new WindowErrorMessage();
						wem.SetImage("../image/icon/notification.png");
						wem.WindowStartupLocation = WindowStartupLocation.CenterScreen;
						wem.Owner = Application.Current.MainWindow;
						wem.ShowInTaskbar = false;
						wem.ErrorMessage = "옵션 삭제에 실패하였습니다.";
						wem.ShowDialog();
						return;
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
