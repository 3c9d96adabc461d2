/*
 * Searches saved equipment by item name, optionally limited to the item categories that fit one
 * equipment slot, and shows the matches five per page with numbered page buttons in blocks of ten.
 * A search stores the quote-escaped keyword, then posts LoadItemInfoFromDatabase's work to the
 * dispatcher. That work resets to page one, lets RefreshItemInfo run the slot-filtered count and
 * page queries and build grid rows with options and pictures, and then rebuilds the page buttons.
 * Page, previous-block and next-block buttons change currPageNum and currPageStartIndex and call
 * RefreshItemInfo again. Row buttons pick, edit, delete or inspect one equipment, using the
 * hosting RagDoramEquipmentSettingWindow for edits and deletions. Page_Loaded reruns the search,
 * so a slot or mode set after construction but before loading is used there.
 */
using GlobalRagInfo;
using RagDoramSimulator;
using SQLiteWrapHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace RagDoram
{
    /// <summary>
    /// PageEquipmentSearch.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageEquipmentSearch : Page
    {

        /// <summary>
        /// Until SetEquipLocation is called, searches use ALL, which has no category filter.
        /// </summary>
        private EquipLocation equip_location = EquipLocation.ALL;
        /// <summary>
        /// Only SELECT_MODE lets the row's Select button store selectedItem and close the window;
        /// under the default FREE_SEARCH that button does nothing.
        /// </summary>
        private EQUIP_MODE mode = EQUIP_MODE.FREE_SEARCH;
        

        /// <summary>
        /// Filled once in Page_Loaded by walking up the visual tree to the enclosing Page.
        /// </summary>
        private PageEquipmentOptionSetting parentComponent;
        /// <summary>
        /// The one database helper behind every count, page, item, option and delete query on this
        /// page.
        /// </summary>
        private SQLiteWrapHelper.SQLiteWrapHelper db;
        /// <summary>
        /// Folder under the entry assembly's directory; RefreshItemInfo appends the item-type
        /// folder and the item file name.
        /// </summary>
        private string imagePrePath;

        // 검색결과 출력 관련 변수
        private int dataTotalCount;
        /// <summary>
        /// 1-based page shown in the grid; InitData sets it to 0 and each new search sets it to 1.
        /// </summary>
        private int currPageNum;                        // 현재 페이지 번호
        /// <summary>
        /// Page number of the leftmost button in the current row of page buttons, such as 1, 11 or
        /// 21.
        /// </summary>
        private int currPageStartIndex;
        /// <summary>
        /// Ceiling of dataTotalCount over RESULT_PAGE_SIZE, so 12 results give 3 pages and 0
        /// results give 0 pages.
        /// </summary>
        private int searchTotalPage;                    // 페이지 번호 총 개수
        /// <summary>
        /// The highlighted page button, tracked so its SlateGray background can be cleared when
        /// another page is chosen.
        /// </summary>
        private Button btnCurrSelectPage;               // 현재 선택한 페이지 버튼

        /// <summary>
        /// Used in both the page-count ceiling and the LIMIT/OFFSET of the paging query, so the two
        /// stay consistent.
        /// </summary>
        private const int RESULT_PAGE_SIZE = 5;          // 페이지 크기(한 페이지 출력 개수)
        /// <summary>
        /// Prev/next buttons jump in blocks of this many pages, and CreatePageButtons refuses
        /// ranges wider than it.
        /// </summary>
        private const int LIST_MAX_PAGE = 10;           // 한번에 리스트에 출력할 수 있는 페이지 개수
        /// <summary>
        /// Holds the keyword after EscapeSqlText, and is placed directly inside the LIKE '%...%'
        /// literal of each query.
        /// </summary>
        private string currSearchKeyword;
        /// <summary>
        /// Cached host window; looked up lazily from a page or button when first needed and then
        /// reused.
        /// </summary>
        private Window parentWindow;

        /// <summary>
        /// Set by the Select row button in SELECT_MODE just before the host window closes, so the
        /// caller can read the chosen equipment afterwards.
        /// </summary>
        public RagDoramSimulator.EquipmentOptionInfo selectedItem;

        /// <summary>
        /// Builds the controls, clears paging state, opens the database helper and runs a first
        /// search with an empty keyword; any exception here is swallowed, leaving the page empty.
        /// </summary>
        public PageEquipmentSearch()
        {
            // Must run before InitData, which touches the buttons, grid, text box and paging panel
            // that InitializeComponent creates.
            InitializeComponent();
            InitData();
            try
            {
                // A directory path ending in a backslash, so RefreshItemInfo can append
                // "type\id.png" directly.
                imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";
                // Created after InitData because InitData does no database work; the first search
                // right below needs it.
                db = new SQLiteWrapHelper.SQLiteWrapHelper(string.Empty);

                // An empty keyword makes the condition LIKE '%%', which matches every non-null
                // item name, so the first search lists all equipment for the current slot.
                textBoxSearchKeyword.Text = "";
                btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only stores the slot; nothing is requeried until the next search, such as the one in
        /// Page_Loaded.
        /// </summary>
        public void SetEquipLocation(EquipLocation location)
        {
            this.equip_location = location;
        }

        /// <summary>
        /// Only stores the mode; it is read when a row's Select button is clicked.
        /// </summary>
        public void SetMode(EQUIP_MODE _mode)
        {
            mode = _mode;
        }

        /// <summary>
        /// Hides the block buttons, unbinds the grid, empties the keyword box and page buttons, and
        /// zeroes the page counters; it does no database work.
        /// </summary>
        public void InitData()
        {
            buttonPreviousPage.Visibility = Visibility.Hidden;
            buttonNextPage.Visibility = Visibility.Hidden;
            dataGridItemList.ItemsSource = null;
            textBoxSearchKeyword.Text = "";
            stackPanelPaging.Children.Clear();

            // 0 marks that no page is selected until a search sets page 1.
            currPageNum = 0;
            currPageStartIndex = 0;
        }

        /// <summary>
        /// Entry point for other code to run a search with a given keyword: it resets the page
        /// first, then fills the box, because btnItemSearch_Click reads the keyword from the text
        /// box.
        /// </summary>
        public void SearchOption(string keyword)
        {
            try
            {
                InitData();
                textBoxSearchKeyword.Text = keyword;
                btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Doubles every single quote so the text can sit inside a single-quoted SQL literal; for
        /// example a'b becomes a''b, and null stays null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Called with null sender and args from the constructor, SearchOption, Page_Loaded and the
        /// delete path, so it must not use either parameter.
        /// </summary>
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Block buttons start hidden on every search and are shown again only when the new
                // result has more than LIST_MAX_PAGE pages.
                buttonPreviousPage.Visibility = Visibility.Hidden;
                buttonNextPage.Visibility = Visibility.Hidden;
                // 검색결과 출력 공간 초기화
                currSearchKeyword = EscapeSqlText(textBoxSearchKeyword.Text);

                // The background task only posts the real work to the dispatcher, so the await
                // finishes once the post is made, not when the queries finish.
                await Task.Run(() => {
                    // The queries themselves run later on the UI thread inside the posted
                    // delegate.
                    LoadItemInfoFromDatabase();
                });
            }
            catch (Exception ex) 
            {
            }
        }

        /// <summary>
        /// Queues the search on the UI thread, where the grid and paging panel may be changed, and
        /// returns immediately.
        /// </summary>
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                // Background priority lets pending input and rendering run before the queries
                // start.
                dataGridItemList.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    // Runs later on the dispatcher, outside the try around BeginInvoke, so it
                    // catches and reports its own errors.
                    try
                    {
                        // This count filters by name only; RefreshItemInfo below recounts with the
                        // slot filter.
                        dataTotalCount = db.SelectDataCount("SELECT COUNT(*) FROM equipment_list, iteminfo WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and equipment_list.item_id = iteminfo.ItemID ");

                        // Ceiling division: 10 results give 10 / 5 = 2 pages, while 12 give 12 / 5
                        // + 1 = 3.
                        if (dataTotalCount % RESULT_PAGE_SIZE == 0)
                        {
                            searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE;
                        }
                        else
                        {
                            searchTotalPage = (dataTotalCount / RESULT_PAGE_SIZE) + 1;
                        }
                        // Every new search starts at page 1 with the button row starting at 1.
                        currPageNum = 1;
                        currPageStartIndex = 1;

                        // When it succeeds, RefreshItemInfo replaces dataTotalCount and
                        // searchTotalPage with the slot-filtered values, so the button range below
                        // follows the filtered result.
                        RefreshItemInfo();

                        stackPanelPaging.Children.Clear();
                        // The first row shows at most LIST_MAX_PAGE buttons: 23 pages give buttons
                        // 1 to 10, 3 pages give 1 to 3, and 0 pages give none.
                        int tempEndIndex = LIST_MAX_PAGE;
                        if (searchTotalPage < tempEndIndex)
                        {
                            tempEndIndex = searchTotalPage;
                        }
                        // Also highlights page 1's button and records it as btnCurrSelectPage.
                        CreatePageButtons(currPageStartIndex, tempEndIndex, currPageNum);

                        // With 10 pages or fewer every page already has a button, so the block
                        // buttons stay hidden.
                        if (searchTotalPage > LIST_MAX_PAGE)
                        {
                            buttonPreviousPage.Visibility = Visibility.Visible;
                            buttonNextPage.Visibility = Visibility.Visible;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Shows the failure to the user, since this delegate runs outside the
                        // outer try.
                        WindowErrorMessage.ShowFailure("장비 검색에 실패하였습니다.", ex);
                    }
                }));
            }
            catch (Exception ex) 
            {
            }
        }

        /// <summary>
        /// Enter in the keyword box runs the same search as the search button.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnItemSearch_Click(sender, e);
            }
        }

        /// <summary>
        /// Shows the clicked page within the current row; the button row is not rebuilt, because
        /// the clicked page is already in it.
        /// </summary>
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // CreatePageButtons stores each page number as an int in Tag, so this unboxing
                // cast matches it.
                currPageNum = (int)(sender as Button).Tag;
                // Recomputed by name only here, then overwritten by RefreshItemInfo's
                // slot-filtered count.
                dataTotalCount = db.SelectDataCount("SELECT COUNT(*) FROM equipment_list, iteminfo WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and equipment_list.item_id = iteminfo.ItemID ");

                if (dataTotalCount % RESULT_PAGE_SIZE == 0)
                {
                    searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE;
                }
                else
                {
                    searchTotalPage = (dataTotalCount / RESULT_PAGE_SIZE) + 1;
                }

                // Queries and binds the page given by currPageNum.
                RefreshItemInfo();
                // Swaps the highlight from the previously selected button to the clicked one.
                if (btnCurrSelectPage != null)
                {
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }
                btnCurrSelectPage = (sender as Button);
                btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
            }
            catch (Exception ex) 
            {
            }
        }

        /// <summary>
        /// 이전 페이지 버튼 이벤트
        /// 리스트에 표시된 페이지 번호의 이전 페이지 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            // Moves to the previous block of ten pages and selects its first page.
            try
            {
                int tempTagIndex = 0;
                // tempTagIndex becomes the last page of the previous block: page 23 gives (23 /
                // 10) * 10 = 20, and page 20 gives 20 - 10 = 10.
                if (currPageNum % LIST_MAX_PAGE == 0)
                {
                    tempTagIndex = currPageNum - LIST_MAX_PAGE;
                }
                else
                {
                    tempTagIndex = (currPageNum / LIST_MAX_PAGE) * LIST_MAX_PAGE;
                }

                // Pages 1 to 10 give 0, so there is no earlier block and nothing changes.
                if (tempTagIndex > 0)
                {
                    // For a block ending at 20 this gives 11, so buttons 11 to 20 are drawn and
                    // page 11 is shown.
                    currPageStartIndex = tempTagIndex - LIST_MAX_PAGE + 1;
                    currPageNum = currPageStartIndex;

                    RefreshItemInfo();
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    stackPanelPaging.Children.Clear();
                    
                    // CreatePageButtons marks the new button for currPageNum as btnCurrSelectPage.
                    CreatePageButtons(currPageNum, tempTagIndex, currPageNum);
                }
            }
            catch (Exception ex) 
            {
            }
        }

        /// <summary>
        /// 다음 페이지 버튼 이벤트
        /// 리스트에 표시된 페이지 번호의 다음 페이지 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            // Moves to the next block of ten pages and selects its first page.
            try
            {

                // tempTagIndex becomes the last page of the current block: page 7 gives 0 * 10 +
                // 10 = 10, and page 20 gives 20.
                int tempTagIndex = 0;
                if (currPageNum % LIST_MAX_PAGE == 0)
                {
                    tempTagIndex = currPageNum;
                }
                else
                {
                    tempTagIndex = (currPageNum / LIST_MAX_PAGE) * LIST_MAX_PAGE + LIST_MAX_PAGE;
                }

                // Only moves when pages exist after this block; with 23 pages, page 21 gives 30,
                // so nothing happens.
                if (searchTotalPage > tempTagIndex)
                {
                    // Block ending at 10 gives start 11; the grid then shows page 11.
                    currPageStartIndex = tempTagIndex + 1;
                    currPageNum = currPageStartIndex;
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    stackPanelPaging.Children.Clear();

                    RefreshItemInfo();

                    // A full next block gets ten buttons (23 pages from block 10: 11 to 20);
                    // otherwise the row ends at the last page (from block 20: 21 to 23).
                    if (searchTotalPage - tempTagIndex >= LIST_MAX_PAGE)
                    {
                        CreatePageButtons(currPageNum, tempTagIndex + LIST_MAX_PAGE, currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(currPageNum, searchTotalPage, currPageNum);
                    }
                }
            }
            catch (Exception ex) 
            {
            }
        }

        /// <summary>
        /// 페이지 번호 버튼 추가 UI
        /// </summary>
        /// <param name="startIndex">페이지번호 시작 값</param>
        /// <param name="endIndex">페이지번호 끝 값</param>
        /// <param name="selectedIndex">선택 표시할 페이지번호</param>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            // Draws buttons startIndex..endIndex inclusive; an empty range (end below start) or
            // one spanning more than LIST_MAX_PAGE + 1 pages draws nothing.
            for (int i = startIndex; (i <= endIndex && endIndex - startIndex <= LIST_MAX_PAGE); i++)
            {
                // Content shows the number, and Tag keeps it as an int for btnPageClickEvent.
                Button btn = new Button()
                {
                    Content = i.ToString(),
                    Tag = i
                };
                btn.MinWidth = 25;

                btn.Margin = new Thickness(3, 0, 3, 0);
                btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                btn.BorderThickness = new Thickness(0);
                btn.Background = new SolidColorBrush(Colors.White);
                // Keeps page buttons out of keyboard Tab navigation.
                btn.IsTabStop = false;
                // Every page button shares one handler, which reads the page number from the
                // sender's Tag.
                btn.Click += new RoutedEventHandler(btnPageClickEvent);

                // Added in order, so the panel lists pages left to right.
                stackPanelPaging.Children.Add(btn);
                // The selected page's button gets the highlight and becomes the one cleared on the
                // next page click.
                if (i == selectedIndex)
                {
                    btnCurrSelectPage = btn;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }

        /// <summary>
        /// Shared handler for the row buttons; the button's Tag string picks Select, Modify or
        /// Delete, and the row's DataContext gives the equipment.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var tempBtn = sender as Button;
                // Tag is compared with Equals, so a button without a Tag throws and the catch
                // swallows it.
                if (tempBtn.Tag.Equals("Select"))
                {
                    // The clicked button acts on the equipment of its own row.
                    RagDoramSimulator.EquipmentOptionInfo tempSelected = (sender as FrameworkElement).DataContext as RagDoramSimulator.EquipmentOptionInfo;

                    // Outside SELECT_MODE, Select has no effect.
                    if (mode == EQUIP_MODE.SELECT_MODE)
                    {
                        // Stored before Close so the code that opened the window can read it
                        // afterwards.
                        selectedItem = tempSelected;
                        if (parentWindow == null)
                        {
                            parentWindow = Window.GetWindow(sender as Button);
                        }
                        // Closes the whole host window, not only this page.
                        parentWindow.Close();
                    }
                }
                else if (tempBtn.Tag.Equals("Modify"))
                {
                    RagDoramSimulator.EquipmentOptionInfo tempSelected = (sender as FrameworkElement).DataContext as RagDoramSimulator.EquipmentOptionInfo;
                    // Loads the catalogue entry for the row's item id, so the edit form gets both
                    // the saved equipment and its item data.
                    DBItemInfo itemInfo = db.SelectItemByItemID(tempSelected.equip_info.item_id.ToString());

                    // The host must be a RagDoramEquipmentSettingWindow, since the cast result is
                    // used for ModifyEquipOptionInfo.
                    if (parentWindow == null)
                    {
                        parentWindow = Window.GetWindow(sender as Button);
                    }
                    (parentWindow as RagDoramEquipmentSettingWindow).ModifyEquipOptionInfo(tempSelected, itemInfo);
                }
                else if (tempBtn.Tag.Equals("Delete"))
                {
                    // Equipment is deleted first, and its option rows only after that delete
                    // reports at least one affected row.
                    RagDoramSimulator.EquipmentOptionInfo tempSelected = (sender as FrameworkElement).DataContext as RagDoramSimulator.EquipmentOptionInfo;

                    // The message window is built up front but shown only when the delete fails.
                    WindowErrorMessage windowErrorMessage = new WindowErrorMessage();
                    windowErrorMessage.SetImage("../image/icon/notification.png");
                    windowErrorMessage.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    windowErrorMessage.Owner = Application.Current.MainWindow;
                    windowErrorMessage.ShowInTaskbar = false;
                    if (db.DeleteEquipmentInfo(tempSelected.equip_info) > 0)
                    {
                        // Removes every option row keyed by the deleted equip_id.
                        db.DeleteInstance("equipment_option_list", "equip_id", tempSelected.equip_info.equip_id, false);

                        // Reruns the search so the grid and page buttons reflect the deletion,
                        // starting again at page 1.
                        btnItemSearch_Click(null, null);

                        // Passing nulls to ModifyEquipOptionInfo below clears the host's edit
                        // form, which might still show the deleted equipment.
                        if (parentWindow == null)
                        {
                            parentWindow = Window.GetWindow(sender as Button);
                        }
                        (parentWindow as RagDoramEquipmentSettingWindow).ModifyEquipOptionInfo(null, null);

                    }
                    else
                    {
                        // Shown when the equipment delete affected no rows; no option rows are
                        // touched in that case.
                        windowErrorMessage.ErrorMessage = "옵션 삭제에 실패하였습니다.";
                        windowErrorMessage.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs once the page is in the visual tree, the first point where the parent page and
        /// window can be found.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (parentComponent == null)
                {
                    // The enclosing Page is cast to PageEquipmentOptionSetting, so hosting this
                    // page elsewhere makes the cast throw and the catch skip the rest of this
                    // handler.
                    parentComponent = (PageEquipmentOptionSetting)RagDoramWpfUtil.GetParent<Page>(this);
                }
                if (parentWindow == null)
                {
                    // Caches the window here so later row buttons do not need to look it up.
                    parentWindow = Window.GetWindow(sender as Page);
                }

                // Searches again with the slot and mode set since construction, because the
                // constructor's search used the defaults.
                btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens a modal dialog with the full option details of the clicked row's equipment.
        /// </summary>
        private void buttonOptionInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 누른 버튼이 있는 줄의 장비
                RagDoramSimulator.EquipmentOptionInfo tempSelected = (sender as Button).DataContext as RagDoramSimulator.EquipmentOptionInfo;

                // Owned by the application's main window and centred on screen, so it stays above
                // that window and out of the taskbar.
                WindowItemOptionInfo dlg = new WindowItemOptionInfo
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = Application.Current.MainWindow,
                    ShowInTaskbar = false,
                };
                dlg.SetInfo(tempSelected);
                // ShowDialog blocks until the dialog is closed.
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the slot filter, loads page currPageNum as grid rows with options, refine weight
        /// and picture, then recounts the matches so searchTotalPage reflects the slot filter.
        /// </summary>
        private void RefreshItemInfo()
        {
            try
            {
                // The count query and the paging query get the same WHERE clause, so the page
                // count and the rows agree.
                string sql = "SELECT COUNT(*) FROM equipment_list, iteminfo ";
                string pagingSql = "SELECT equipment_list.equip_id, equipment_list.item_id FROM equipment_list, iteminfo ";

                // Built per slot below: each branch keeps the name LIKE test and the join on item
                // id, and adds the allowed ItemCategory values.
                string dynamic_condition = "";

                // The slot decides which ItemCategory values are allowed. ALL, the default, adds
                // no category filter and matches every equipped item by name. Both the count query
                // and the paging query get the same condition, so they always agree.
                if(equip_location == EquipLocation.ALL)
                {
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.ACCL)
                {
                    // The left accessory slot accepts left-only accessories and accessories
                    // without a side.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.ACCESSORY_LEFT) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.ACCESSORY) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.ACCR)
                {
                    // Mirrors the left slot: right-only accessories plus accessories without a
                    // side.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.ACCESSORY_RIGHT) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.ACCESSORY) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.BODY)
                {
                    // A single category, so no parentheses are needed around this OR-free test.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.ARMOR) + "' and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.HEAD_TOP)
                {
                    // Any headgear whose category includes the upper position, alone or combined
                    // with the middle or lower positions.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_MIDDLE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.HEAD_MIDDLE)
                {
                    // Any headgear category covering the middle position.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_MIDDLE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_MIDDLE_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_MIDDLE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.HEAD_BOTTOM)
                {
                    // Any headgear category covering the lower position.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_MIDDLE_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.HEAD_UPPER_MIDDLE_LOWER) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.LHAND)
                {
                    // Shields plus the listed weapon categories.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.SHIELD) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.DAGGER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.ONEHANDSWORD) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.MACE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.SPEAR) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.ARROW) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.AXE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_AXE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_BLADE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_SPEAR) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.SARASA) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.STAR) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.STAFF) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.BOOK) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.BOWGUN) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_AXE) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.ROBE)
                {
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.GARMENT) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.RHAND)
                {
                    // Weapon categories only, including the two-handed, knuckle and firearm kinds;
                    // shields are not listed.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.KNUCKLE_2H) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.DAGGER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.ONEHANDSWORD) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.ARROW) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.AXE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_AXE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_BLADE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.BULLET) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.CANNONBALL) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.KNUCKLE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.MACE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.MACE_2H) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.KATAR) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.SPEAR) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_SPEAR) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.SARASA) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.STAR) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.STAFF) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.BOOK) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.BOWGUN) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.TWO_HAND_AXE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_WEAPON.RIFLE) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;

                }
                else if (equip_location == EquipLocation.SHOES)
                {
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_ARMOR.SHOES) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if (equip_location == EquipLocation.ACCL_S)
                {
                    // Both shadow accessory slots accept shadow earrings and shadow pendants.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_EARRING) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_PENDANT) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if (equip_location == EquipLocation.ACCR_S)
                {
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_EARRING) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_PENDANT) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.RHAND_S)
                {
                    // The shadow weapon slot accepts only the shadow weapon category.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_WEAPON) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.HEADTOP_S)
                {
                    // CATEGORY_CLOTH headgear covering the upper position, matching HEAD_TOP's
                    // four combinations in the other category set.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER_MIDDLE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.HEADMIDDLE_S)
                {
                    // CATEGORY_CLOTH headgear covering the middle position.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_MIDDLE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER_MIDDLE) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_MIDDLE_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if (equip_location == EquipLocation.HEADBOTTOM_S)
                {
                    // CATEGORY_CLOTH headgear covering the lower position.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_MIDDLE_LOWER) + "' or iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.HEAD_UPPER_MIDDLE_LOWER) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.ROBE_S)
                {
                    // Only the CATEGORY_CLOTH garment category.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_CLOTH.GARMENT) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.LHAND_S)
                {
                    // Only the shadow shield category.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_SHIELD) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.SHOES_S)
                {
                    // Only the shadow shoes category.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_SHOES) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }
                else if(equip_location == EquipLocation.BODY_S)
                {
                    // Only the shadow armor category.
                    dynamic_condition = "WHERE iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' and (iteminfo.ItemCategory = '" + StringEnum.GetStringValue(CATEGORY_SHADOW.CATEGORY_SHADOW_ARMOR) + "') and equipment_list.item_id = iteminfo.ItemID ";
                    sql += dynamic_condition;
                    pagingSql += dynamic_condition;
                }

                // Orders by item id for stable pages; page 3 gives LIMIT 5 OFFSET 10, that is rows
                // 11 to 15.
                pagingSql += "ORDER BY iteminfo.ItemID ASC LIMIT " + RESULT_PAGE_SIZE.ToString() + " OFFSET " + ((currPageNum - 1) * RESULT_PAGE_SIZE).ToString();
                // Returns at most RESULT_PAGE_SIZE equipment rows, each carrying equip_id and
                // item_id.
                List<EquipmentInfo> equipmentInfoList = db.SelectInstanceByPaging<EquipmentInfo>(pagingSql);
                // Rebuilt from scratch for every page and then bound to the grid.
                List<RagDoramSimulator.EquipmentOptionInfo> searchResultPageList = new List<RagDoramSimulator.EquipmentOptionInfo>();
                foreach (EquipmentInfo eInfo in equipmentInfoList)
                {
                    // One display row per equipment on the page.
                    RagDoramSimulator.EquipmentOptionInfo equipmentOptionInfo = new RagDoramSimulator.EquipmentOptionInfo();
                    // equip 옵션 조회
                    List<ItemOption> itemOptionList = db.SelectInstance<ItemOption>("equipment_option_list", "equip_id", eInfo.equip_id, false);
                    
                    // Set before the options are added, so the row has its equipment data first.
                    equipmentOptionInfo.SetEquipInfo(eInfo);
                    // 제련 시 방어구 무게가 늘어나는 옵션(id 20)의 값 설정
                    foreach (ItemOption iOption in itemOptionList)
                    {
                        // An option value of 3 gives "+3"; with several matches, the last one in
                        // the list is kept.
                        if(iOption.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE))
                        {
                            equipmentOptionInfo.reinforce_weight = "+" + (iOption.option_value).ToString();
                        }
                        // Every option is added, including the one just read for the weight text.
                        equipmentOptionInfo.AddEquipOptionList(iOption);
                    }

                    // If the total options contain this option code more than once, the last one wins.
                    ItemOption tempSelected = equipmentOptionInfo.GetTotalOption().LastOrDefault(x => x.option_code == Convert.ToInt32(OPTION.ARMOR_WEIGHT_UP_BY_REFINE));
                    // When the combined option list has the weight option, its value replaces the
                    // text set in the loop above.
                    if (tempSelected != null)
                    {
                        equipmentOptionInfo.reinforce_weight = "+" + (tempSelected.option_value).ToString();
                    }

                    // Supplies the catalogue data, such as ItemType, that the image path uses on
                    // the next line.
                    equipmentOptionInfo.SetDbItemInfo(db.SelectItemByItemID(eInfo.item_id.ToString()));
                    // For example, ItemType 4 and item id 1201 give imagePrePath + "4\1201.png".
                    string tempPath = imagePrePath + ((int)(equipmentOptionInfo.item_info.ItemType)).ToString() + "\\" + eInfo.item_id.ToString() + ".png";
                    // A missing file gets the packaged no-img icon instead.
                    if (File.Exists(tempPath))
                    {
                        // An unreadable picture gets the no-img icon too, so the other rows still
                        // fill the grid.
                        try
                        {
                            equipmentOptionInfo.SetEquipImage(RagDoramUtil.BitmapFromUri(tempPath));
                        }
                        catch (Exception)
                        {
                            equipmentOptionInfo.SetEquipImage(new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif")));
                        }
                    }
                    else
                    {
                        equipmentOptionInfo.SetEquipImage(new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif")));
                    }
                    // Rows keep the paging query's item-id order.
                    searchResultPageList.Add(equipmentOptionInfo);

                }
                
                
                // Clearing first drops the old binding before the new page's list is attached.
                dataGridItemList.ItemsSource = null;
                dataGridItemList.ItemsSource = searchResultPageList;

                // Uses the slot-filtered count query, replacing the name-only counts made by the
                // callers.
                dataTotalCount = db.SelectInstanceCount(sql);
                // Same ceiling division as elsewhere, such as 12 results giving 3 pages.
                if (dataTotalCount % RESULT_PAGE_SIZE == 0)
                {
                    searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE;
                }
                else
                {
                    searchTotalPage = (dataTotalCount / RESULT_PAGE_SIZE) + 1;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the queries or row building ends here, and the grid keeps
                // whatever was last bound.
                WindowErrorMessage.ShowFailure("장비 검색에 실패하였습니다.", ex);
            }
        }

    }
}
