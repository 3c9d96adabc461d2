/*
 * Searches options by name and shows the matches in a grid, ten rows per page. Numbered page
 * buttons come in groups of ten, and previous/next buttons move between groups. A search stores
 * its keyword, counts the matching rows, loads the first page and builds the first group of
 * buttons. Page, previous and next clicks then query further pages with that stored keyword. Row
 * buttons send the user to the parent page's edit form or delete an option, and after a save the
 * parent calls SearchOption to show the saved option.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using RagDoramSimulator;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageEquipmentOptionSettingSearch.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageEquipmentOptionSettingSearch : Page
    {
        /// <summary>
        /// Set in Page_Loaded; Button_Click looks it up again if it is still null.
        /// </summary>
        PageEquipmentOptionSetting parentWnd = null;
        SQLiteWrapHelper db;
        string imagePrePath;
        /// <summary>
        /// Number of rows matching the last search keyword.
        /// </summary>
        int dataTotalCount;
        /// <summary>
        /// 1-based number of the page shown in the grid; 0 until a search has loaded results.
        /// </summary>
        int currPageNum = 0;
        /// <summary>
        /// First page number of the button group on screen, e.g. 11 for buttons 11 to 20.
        /// </summary>
        int currPageStartIndex = 0;
        /// <summary>
        /// Pages needed for dataTotalCount rows, rounded up.
        /// </summary>
        int searchTotalPage = 0;
        /// <summary>
        /// The highlighted page button; its background is reset to transparent when another page is
        /// chosen.
        /// </summary>
        Button btnCurrSelectPage = null;
        /// <summary>
        /// Used both as rows per page and as the number of page buttons per group.
        /// </summary>
        const int RESULT_PAGE_SIZE = 10;
        /// <summary>
        /// Keyword of the last search, kept apart from the text box so paging keeps querying the
        /// same matches even after the box is edited.
        /// </summary>
        string currSearchKeyword = null;

        public PageEquipmentOptionSettingSearch()
        {
            // UI초기화
            InitializeComponent();

            // UI 데이터 초기화
            this.InitData();

            try
            {
                // Image folder _data\image\ next to the entry assembly.
                imagePrePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";
                db = new SQLiteWrapHelper(string.Empty);
                this.textBoxSearchKeyword.Text = "";
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 데이터 초기화
        /// </summary>
        public void InitData()
        {
            // Resets the grid, the keyword box, the paging buttons and the page counters to the
            // state shown before any search; searchTotalPage and currSearchKeyword are left as
            // they were.
            this.buttonPreviousPage.Visibility = Visibility.Hidden;
            this.buttonNextPage.Visibility = Visibility.Hidden;
            this.dataGridItemList.ItemsSource = null;
            this.textBoxSearchKeyword.Text = "";
            this.stackPanelPaging.Children.Clear();
            this.currPageNum = 0;
            this.currPageStartIndex = 0;
        }

        /// <summary>
        /// 옵션 검색
        /// </summary>
        /// <param name="keyword"></param>
        public void SearchOption(string keyword)
        {
            try
            {
                // Clears first so no buttons or rows from the previous search remain while the new
                // one loads.
                this.InitData();
                this.textBoxSearchKeyword.Text = keyword;
                // Not awaited, so this returns before the grid is filled.
                this.btnItemSearch_Click(null, null);
            }
            catch(Exception ex)
            {

            }
        }
        
        /// <summary>
        /// 옵션 검색 버튼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPreviousPage.Visibility = Visibility.Hidden;
                this.buttonNextPage.Visibility = Visibility.Hidden;

                // Captured here on the UI thread before the work is queued; all later paging
                // queries use this value.
                this.currSearchKeyword = this.textBoxSearchKeyword.Text;

                // The task only queues the load; LoadItemInfoFromDatabase posts its work back to
                // the grid's dispatcher, so the database calls themselves run on the UI thread.
                await Task.Run(() =>
                {
                    this.LoadItemInfoFromDatabase();
                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// DB에서 아이템 정보 불러오기
        /// </summary>
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                // Queued at Background priority so it runs after pending input and rendering; the
                // grid and buttons may only be touched on this dispatcher's thread.
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new Action(delegate()
                    {
                        // Runs later on the dispatcher, outside the try around BeginInvoke, so
                        // it catches and reports its own errors.
                        try
                        {
                            this.dataTotalCount = db.SelectInstanceCount("option_info", "option_name", this.currSearchKeyword, true);

                            // Ceiling division: 23 rows give 3 pages, 20 rows give 2, 0 rows give
                            // 0.
                            if (this.dataTotalCount % PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE == 0)
                            {
                                this.searchTotalPage = this.dataTotalCount / PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE;
                            }
                            else
                            {
                                this.searchTotalPage = (this.dataTotalCount / PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE) + 1;
                            }

                            this.currPageNum = 1;
                            // A fresh search always starts at page 1 of the first button group.
                            this.currPageStartIndex = 1;

                            List<OptionInfo> option_list = new List<OptionInfo>();
                            // Offset (1 - 1) * 10 = 0, so the first ten matching rows.
                            option_list = db.SelectInstanceByPaging<OptionInfo>("option_info", "option_name", this.currSearchKeyword, "option_code", (this.currPageNum - 1) * PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE, PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE);

                            this.dataGridItemList.ItemsSource = option_list;

                            this.stackPanelPaging.Children.Clear();
                            int createButtonNum = PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE;

                            // At most one group of ten buttons; e.g. 3 pages give buttons 1 to 3,
                            // and 0 pages give none because the loop in CreatePageButtons would
                            // run from 1 to 0.
                            if (this.searchTotalPage < createButtonNum)
                            {
                                createButtonNum = this.searchTotalPage;
                            }

                            this.CreatePageButtons(this.currPageStartIndex, createButtonNum, this.currPageNum);

                            // Previous and next only matter when there is more than one group,
                            // i.e. more than ten pages.
                            if (this.searchTotalPage > PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE)
                            {
                                this.buttonPreviousPage.Visibility = Visibility.Visible;
                                this.buttonNextPage.Visibility = Visibility.Visible;
                            }
                        }
                        catch (Exception ex)
                        {
                            WindowErrorMessage.ShowFailure("옵션 검색에 실패하였습니다.", ex);
                        }
                    }));
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 검색 텍스트 박스에서 엔터누르면 검색 버튼이벤트 호출
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs the same search as the button.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.btnItemSearch_Click(sender, e);
            }
        }

        /// <summary>
        /// 데이터 페이지 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag holds the page number as a boxed int set by CreatePageButtons; the row
                // offset is (page - 1) * 10, e.g. page 3 starts at row 20.
                this.currPageNum = (int)((Button)sender).Tag;

                List<OptionInfo> option_list = new List<OptionInfo>();
                option_list = db.SelectOptionByPaging(this.currSearchKeyword, (this.currPageNum - 1) * PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE, PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE);

                this.dataGridItemList.ItemsSource = option_list;

                // Only the highlight moves; the buttons are not rebuilt, since the clicked page
                // lies in the group already on screen.
                if (this.btnCurrSelectPage != null)
                {
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }

                this.btnCurrSelectPage = sender as Button;
                this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                
                this.dataGridItemList.ItemsSource = option_list;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 이전 페이지 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int currTotalStartIndex = 0;

                // Finds the last page of the previous group: page 15 gives 15 / 10 * 10 = 10, and
                // page 20, itself a group end, gives 20 - 10 = 10.
                if (this.currPageNum % PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE == 0)
                {
                    currTotalStartIndex = this.currPageNum - PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE;
                }
                else
                {
                    currTotalStartIndex = this.currPageNum / PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE * PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE;
                }

                // 0 means the current page is in the first group, e.g. page 7 gives 0, so nothing
                // changes.
                if (currTotalStartIndex > 0)
                {
                    // From the previous group's last page to its first: 10 - 9 = 1, so the grid
                    // jumps to that group's first page.
                    this.currPageStartIndex = currTotalStartIndex - 9;
                    this.currPageNum = this.currPageStartIndex;

                    List<OptionInfo> option_list = new List<OptionInfo>();
                    option_list = db.SelectOptionByPaging(this.currSearchKeyword, (this.currPageNum - 1) * PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE, PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE);

                    this.dataGridItemList.ItemsSource = option_list;

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    this.stackPanelPaging.Children.Clear();

                    this.dataGridItemList.ItemsSource = option_list;

                    // Rebuilds the buttons from the new current page to the previous group's end,
                    // e.g. 1 to 10, highlighting the first.
                    this.CreatePageButtons(this.currPageNum, currTotalStartIndex, this.currPageNum);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 다음 페이지 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                
                int nextPageNumMin = 0;

                // Finds the last page of the current group: page 15 gives 15 / 10 * 10 + 10 = 20,
                // and page 20 gives 20.
                if (this.currPageNum % PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE == 0)
                {
                    nextPageNumMin = this.currPageNum;
                }
                else
                {
                    nextPageNumMin = this.currPageNum / PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE * PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE + PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE;
                }

                // Only moves if a page exists past this group; with 20 total pages and current
                // page 15, nothing happens.
                if (this.searchTotalPage > nextPageNumMin)
                {
                    // First page of the next group, e.g. 21.
                    this.currPageStartIndex = nextPageNumMin + 1;
                    this.currPageNum = this.currPageStartIndex;

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    
                    this.stackPanelPaging.Children.Clear();

                    List<OptionInfo> option_list = new List<OptionInfo>();
                    option_list = db.SelectOptionByPaging(this.currSearchKeyword, (this.currPageNum - 1) * PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE, PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE);

                    this.dataGridItemList.ItemsSource = option_list;

                    // A full next group gets ten buttons, otherwise the buttons stop at the last
                    // page: with 25 pages, 25 - 20 = 5 < 10 gives buttons 21 to 25; with 35 pages,
                    // 21 to 30.
                    if (this.searchTotalPage - nextPageNumMin >= PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE)
                    {
                        this.CreatePageButtons(this.currPageNum, nextPageNumMin + PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE, this.currPageNum);
                    }
                    else
                    {
                        this.CreatePageButtons(this.currPageNum, this.searchTotalPage, this.currPageNum);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 페이지 버튼 생성
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="selectedIndex"></param>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            // Both ends inclusive; each button's Tag carries its page number for
            // btnPageClickEvent.
            for (int i = startIndex; i <= endIndex; i++)
            {
                // Holds for every call here, since the callers pass ends that differ by at most
                // nine.
                if (endIndex - startIndex <= PageEquipmentOptionSettingSearch.RESULT_PAGE_SIZE)
                {
                    Button btn = new Button
                    {
                        Content = i.ToString(),
                        Tag = i
                    };

                    btn.MinWidth = 25;
                    btn.Margin = new Thickness(3, 0, 3, 0);
                    btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    btn.BorderThickness = new Thickness(0);
                    btn.Background = new SolidColorBrush(Colors.White);
                    btn.IsTabStop = false;

                    btn.Click += btnPageClickEvent;

                    this.stackPanelPaging.Children.Add(btn);

                    // The selected page's button is remembered so the next page click can remove
                    // its highlight.
                    if (i == selectedIndex)
                    {
                        this.btnCurrSelectPage = btn;
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    }
                }
            }
        }

        /// <summary>
        /// 내부 버튼 클릭 이벤트 (추가, 수정, 삭제)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;

                // Tag holds the strings "Add", "Modify" and "Delete" set in the XAML. The row
                // buttons act on the row that holds the clicked button.
                if (btn.Tag.Equals("Add") == true)
                {
                    if (this.parentWnd == null)
                    {
                        this.parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentOptionSetting;
                    }
                    this.parentWnd.SelectPage(SELECT_PAGE.ADD_OPTION, new OptionInfo());
                }
                else if (btn.Tag.Equals("Modify") == true)
                {
                    if (this.parentWnd == null)
                    {
                        this.parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentOptionSetting;
                    }

                    // The row button's DataContext is the OptionInfo of its grid row.
                    OptionInfo selectedItem = (sender as FrameworkElement).DataContext as OptionInfo;

                    WindowErrorMessage wnd = new WindowErrorMessage();
                    wnd.SetImage("../image/icon/notification.png");
                    wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowInTaskbar = false;

                    // Codes below the number of OPTION enum names are protected: if the enum had 5
                    // names, codes 0 to 4 could not be edited, and the message names that range.
                    if(selectedItem.option_code < Enum.GetNames(typeof(OPTION)).Length)
                    {
                        wnd.ErrorMessage = "(ID) 0 ~ " + ((Enum.GetNames(typeof(OPTION)).Length)-1).ToString() + " 옵션은 수정 할 수 없습니다.";
                        wnd.ShowDialog();
                        return;
                    }

                    this.parentWnd.SelectPage(SELECT_PAGE.MODIFY_OPTION, selectedItem);
                }
                else if (btn.Tag.Equals("Delete") == true)
                {
                    OptionInfo selectedItem = (sender as FrameworkElement).DataContext as OptionInfo;

                    WindowErrorMessage wnd = new WindowErrorMessage();
                    wnd.SetImage("../image/icon/notification.png");
                    wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowInTaskbar = false;

                    // Same protected range as for editing.
                    if (selectedItem.option_code < Enum.GetNames(typeof(OPTION)).Length)
                    {
                        wnd.ErrorMessage = "(ID) 0 ~ " + ((Enum.GetNames(typeof(OPTION)).Length) - 1).ToString() + " 옵션은 삭제 할 수 없습니다.";
                        wnd.ShowDialog();
                        return;
                    }

                    // A return of 0 is taken as the delete having failed, and nothing else is
                    // touched.
                    if (db.DeleteItemOptionInfo(selectedItem) == 0)
                    {
                        wnd.ErrorMessage = "옵션 삭제에 실패하였습니다.";
                        wnd.ShowDialog();
                        return;
                    }

                    // Then asks the database to delete the equipment_option_list rows keyed by
                    // this option's code; its result is not checked.
                    db.DeleteInstance("equipment_option_list", "option_code", selectedItem.option_code.ToString(), false);
                    
                    if (this.parentWnd == null)
                    {
                        this.parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentOptionSetting;
                    }
                    // Clears the edit form in case it still shows the deleted option, then
                    // searches again with the text box's current keyword to refresh the grid.
                    this.parentWnd.SelectPage(SELECT_PAGE.SETTING_INIT, null);
                    this.btnItemSearch_Click(null, null);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 페이지 로드됨, 최초 실행
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // This runs on every Loaded event, so the parent is read again and a search with
                // the box's current text is rerun each time.
                this.parentWnd = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentOptionSetting;
                this.btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {
                
            }
        }
    }
}
