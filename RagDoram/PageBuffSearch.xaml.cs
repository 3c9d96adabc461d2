/*
 * Lists the buff entries stored in the database for either items or skills, filtered by a name
 * keyword and shown ten rows per page, with numbered page buttons in groups of ten. A search locks
 * in the keyword and buff type in fields. It counts the matches, resets to page 1 and rebuilds the
 * page buttons. RefreshItemInfo then loads the current page into the grid, and the page, previous
 * and next handlers change currPageNum before calling it. The row buttons let the host window
 * select, modify or delete an entry; modify and delete report back to that window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RagDoramSimulator;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageBuffSearch.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageBuffSearch : Page
    {
        /// <summary>
        /// Set only by the Select button before the host window closes; null when no row was
        /// selected with its Select button.
        /// </summary>
        public BuffOptionInfo selectedItem;
        /// <summary>
        /// Serves every count, page, option, name and delete query on this page; it is created in
        /// the constructor and never replaced.
        /// </summary>
        private SQLiteWrapHelper db;
        /// <summary>
        /// Folder for buff icons, built from the entry assembly's directory; RefreshItemInfo
        /// appends a subfolder and the buff id.
        /// </summary>
        private string imagePrePath;

        /// <summary>
        /// Number of rows matching the current keyword and type, refreshed each time the results
        /// are counted.
        /// </summary>
        private int dataTotalCount;
        /// <summary>
        /// One-based page shown in the grid; RefreshItemInfo turns it into the query OFFSET.
        /// InitData sets it to 0, meaning no page has been loaded yet.
        /// </summary>
        private int currPageNum;
        /// <summary>
        /// First page number of the button group on screen (1, 11, 21, ...).
        /// </summary>
        private int currPageStartIndex;
        /// <summary>
        /// Ceiling of dataTotalCount divided by LIST_MAX_PAGE; it is 0 when nothing matches.
        /// </summary>
        private int searchTotalPage;
        /// <summary>
        /// The page button painted SlateGray; the next page change paints it back to Transparent.
        /// </summary>
        private Button btnCurrSelectPage;

        private const int RESULT_PAGE_SIZE = 10;
        /// <summary>
        /// Used both as the number of rows per page and as the number of page buttons in one group.
        /// </summary>
        private const int LIST_MAX_PAGE = 10;

        private string currSearchKeyword;
        /// <summary>
        /// 1 selects item buffs and 2 selects skill buffs. If the combo text matches neither, the
        /// previous value is kept.
        /// </summary>
        private int currBuffType = 1;
        /// <summary>
        /// Filled on first use from the visual tree of a clicked row button, then reused.
        /// </summary>
        private Window parentWindow;

        /// <summary>
        /// Resets the controls, prepares the icon path and database, then runs an empty-keyword
        /// search so the grid starts filled. Any failure here is swallowed, so the page still
        /// opens.
        /// </summary>
        public PageBuffSearch()
        {
            this.InitializeComponent();
            this.InitData();

            
            try
            {
                imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";
                db = new SQLiteWrapHelper("");

                this.textBoxSearchKeyword.Text = "";
                // An empty keyword produces LIKE '%%', which matches every non-null name.
                this.btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Hides the previous and next buttons, empties the grid, keyword box and page buttons, and
        /// zeroes the paging fields. It does not touch dataTotalCount or searchTotalPage.
        /// </summary>
        public void InitData()
        {
            this.buttonPreviousPage.Visibility = Visibility.Hidden;
            this.buttonNextPage.Visibility = Visibility.Hidden;
            this.dataGridItemList.ItemsSource = null;
            this.textBoxSearchKeyword.Text = "";
            this.stackPanelPaging.Children.Clear();

            this.currPageNum = 0;
            this.currPageStartIndex = 0;
        }

        /// <summary>
        /// Entry point for callers that want a search with a given keyword. InitData runs first
        /// because it clears the text box, so the keyword must be set after it.
        /// </summary>
        public void SearchOption(string keyword)
        {
            try
            {
                this.InitData();
                this.textBoxSearchKeyword.Text = keyword;
                this.btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Stores the escaped keyword and buff type in fields, then hands off to
        /// LoadItemInfoFromDatabase. Navigation buttons stay hidden until the load decides there
        /// are more than ten pages. The constructor, Enter key, SearchOption and the delete action
        /// also call this method.
        /// </summary>
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPreviousPage.Visibility = Visibility.Hidden;
                this.buttonNextPage.Visibility = Visibility.Hidden;

                // Quotes are doubled here once, so every later query can splice currSearchKeyword
                // straight into its LIKE literal.
                currSearchKeyword = EscapeSqlText(this.textBoxSearchKeyword.Text);

                // The combo text decides which tables the queries join: 1 joins iteminfo and 2
                // joins skill_info.
                if (this.comboBoxSelectBuffType.Text.Equals("아이템"))
                {
                    currBuffType = 1;
                }
                else if (this.comboBoxSelectBuffType.Text.Equals("스킬"))
                {
                    currBuffType = 2;
                }

                // The background task only queues work back onto the grid's dispatcher, so the
                // queries and control updates themselves run on the UI thread.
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
        /// Doubles each single quote, so the value can sit inside a quoted SQL literal; for
        /// example, it's becomes it''s. A null value is returned as null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        // 옵션 목록을 DB에서 가져옴
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                // Runs at Background priority on the UI thread, after pending input and rendering,
                // because the body updates the grid and paging controls directly.
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    // The queued work runs after this method has returned, so its failures are
                    // caught here rather than by the try around BeginInvoke.
                    try
                    {
                        string queryCount = "";
                        if (currBuffType == 1)
                        {
                            queryCount = "SELECT COUNT(*) FROM buff_list, iteminfo WHERE buff_list.buff_id = iteminfo.ItemID and buff_list.buff_type = 1 and iteminfo.ItemName LIKE '%" + currSearchKeyword + "%';";
                        }
                        else if (currBuffType == 2)
                        {
                            queryCount = "SELECT COUNT(*) FROM buff_list, skill_info WHERE buff_list.buff_id = skill_info.skill_id and buff_list.buff_type = 2 and skill_info.skill_name LIKE '%" + currSearchKeyword + "%';";
                        }
                        // The count decides how many pages and buttons exist before any rows are
                        // loaded.
                        dataTotalCount = db.SelectInstanceByScalar(queryCount);

                        // Ceiling division: 23 matches give 2 full pages plus 1, so 3 pages; 20
                        // give exactly 2; 0 give 0.
                        if (dataTotalCount % LIST_MAX_PAGE == 0)
                        {
                            searchTotalPage = dataTotalCount / LIST_MAX_PAGE;
                        }
                        else
                        {
                            searchTotalPage = (dataTotalCount / LIST_MAX_PAGE) + 1;
                        }
                        // A new search always starts on page 1, in the group that begins at page
                        // 1.
                        currPageNum = 1;
                        currPageStartIndex = 1;

                        RefreshItemInfo();

                        // Old page buttons are removed only after the first page has been loaded.
                        this.stackPanelPaging.Children.Clear();

                        // The first group shows at most ten buttons. For 3 pages the buttons are 1
                        // to 3; for 0 pages the range 1 to 0 creates none.
                        int endIndex = LIST_MAX_PAGE;
                        if (searchTotalPage < endIndex)
                        {
                            endIndex = searchTotalPage;
                        }

                        // Also marks button 1 as the current page.
                        CreatePageButtons(currPageStartIndex, endIndex, currPageNum);

                        // Previous and next are shown only when the pages do not fit in one group
                        // of ten.
                        if (searchTotalPage > LIST_MAX_PAGE)
                        {
                            this.buttonPreviousPage.Visibility = Visibility.Visible;
                            this.buttonNextPage.Visibility = Visibility.Visible;
                        }

                    }
                    catch (Exception ex)
                    {
                        WindowErrorMessage.ShowFailure("버프 검색에 실패하였습니다.", ex);
                    }
                }));
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Pressing Enter in the keyword box runs the same search as the search button.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)  // 엔터키가 눌렸을 때 수행할 작업
            {
                this.btnItemSearch_Click(sender, e);
            }
        }

        /// <summary>
        /// Shows the page whose number was clicked, without rebuilding the button group, and moves
        /// the highlight to that button.
        /// </summary>
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Tag holds the boxed int page number set in CreatePageButtons.
                currPageNum = (int)(sender as Button).Tag;

                string queryCount = "";
                if (currBuffType == 1)
                {
                    queryCount = "SELECT COUNT(*) FROM buff_list, iteminfo WHERE buff_list.buff_id = iteminfo.ItemID and buff_list.buff_type = 1 and iteminfo.ItemName LIKE '%" + currSearchKeyword + "%';";
                }
                else if (currBuffType == 2)
                {
                    queryCount = "SELECT COUNT(*) FROM buff_list, skill_info WHERE buff_list.buff_id = skill_info.skill_id and buff_list.buff_type = 2 and skill_info.skill_name LIKE '%" + currSearchKeyword + "%';";
                }
                dataTotalCount = db.SelectInstanceByScalar(queryCount);

                if (dataTotalCount % LIST_MAX_PAGE == 0)
                {
                    searchTotalPage = dataTotalCount / LIST_MAX_PAGE;
                }
                else
                {
                    searchTotalPage = (dataTotalCount / LIST_MAX_PAGE) + 1;
                }

                // Loads rows for the new currPageNum. The grid is filled before the highlight
                // changes.
                RefreshItemInfo();
                // Unhighlights the old button; it is null only before any buttons have been
                // created.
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
        /// Moves to the first page of the previous group of ten and rebuilds the buttons for that
        /// group. Nothing happens when the current page is already in the first group.
        /// </summary>
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int tempPrev = 0;
                // tempPrev becomes the last page of the group before the current one. Page 17
                // gives 10, page 20 gives 10 and page 5 gives 0.
                if ((currPageNum % LIST_MAX_PAGE) == 0)
                {
                    tempPrev = currPageNum - LIST_MAX_PAGE;
                }
                else
                {
                    tempPrev = (currPageNum / LIST_MAX_PAGE) * LIST_MAX_PAGE;
                }

                // A result of 0 means there is no earlier group.
                if (tempPrev > 0)
                {
                    // The group runs from tempPrev minus 9 to tempPrev; for tempPrev 10 that is 1
                    // to 10, and page 1 is shown.
                    currPageStartIndex = tempPrev - (LIST_MAX_PAGE - 1);
                    currPageNum = currPageStartIndex;

                    RefreshItemInfo();

                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);


                    this.stackPanelPaging.Children.Clear();

                    // Rebuilding the buttons also highlights the new first button.
                    CreatePageButtons(currPageNum, tempPrev, currPageNum);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Moves to the first page of the next group of ten, when there is one, and builds buttons
        /// up to ten pages or up to the last page.
        /// </summary>
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int tempNext = 0;
                // tempNext becomes the last page of the current group. Page 7 or page 10 gives 10;
                // page 13 gives 20.
                if ((currPageNum % LIST_MAX_PAGE) == 0)
                {
                    tempNext = currPageNum;
                }
                else
                {
                    tempNext = ((currPageNum / LIST_MAX_PAGE) * LIST_MAX_PAGE) + LIST_MAX_PAGE;
                }

                // Continues only when pages exist beyond this group; with 23 pages and tempNext 10
                // it moves to page 11.
                if (searchTotalPage > tempNext)
                {
                    currPageStartIndex = tempNext + 1;
                    currPageNum = currPageStartIndex;

                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    this.stackPanelPaging.Children.Clear();
                    RefreshItemInfo();

                    // With 23 pages and tempNext 10, 13 pages remain, so buttons 11 to 20 are
                    // built; with 15 pages the else branch builds 11 to 15.
                    if ((searchTotalPage - tempNext) >= LIST_MAX_PAGE)
                    {
                        CreatePageButtons(currPageNum, (tempNext + LIST_MAX_PAGE), currPageNum);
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
        /// Appends one button per page from startIndex to endIndex inclusive. Each button's Tag
        /// holds its page number and its click goes to btnPageClickEvent. The button for
        /// selectedIndex is highlighted and recorded as current.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            // If the range spans more than ten (endIndex - startIndex > 10), no buttons are made.
            // When startIndex is greater than endIndex, none are made either.
            for (int cnt = startIndex; cnt <= endIndex && (endIndex - startIndex) <= LIST_MAX_PAGE; cnt++)
            {
                Button btn = new Button();
                btn.Content = cnt.ToString();
                btn.Tag = cnt;
                btn.MinWidth = 25;
                btn.Margin = new Thickness(3, 0, 3, 0);
                btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                btn.BorderThickness = new Thickness(0);
                btn.Background = new SolidColorBrush(Colors.White);
                btn.IsTabStop = false;

                btn.Click += btnPageClickEvent;
                this.stackPanelPaging.Children.Add(btn);
                // This replaces btnCurrSelectPage without unpainting the old one; callers clear
                // the panel before rebuilding.
                if (cnt == selectedIndex)
                {
                    btnCurrSelectPage = btn;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }

        /// <summary>
        /// One handler serves all row buttons, told apart by the Tag strings in the XAML. It acts
        /// on the row whose button was clicked.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                // Each row's data context is the BuffOptionInfo that RefreshItemInfo placed in the
                // grid, so the row button reads it directly.
                if (btn.Tag.Equals("Select"))
                {
                    this.selectedItem = (sender as FrameworkElement).DataContext as BuffOptionInfo;
                    if (this.parentWindow == null)
                    {
                        // Close then ends whatever window hosts this page; the caller reads
                        // selectedItem afterwards.
                        this.parentWindow = Window.GetWindow((DependencyObject)sender);
                    }

                    this.parentWindow.Close();
                }
                else if (btn.Tag.Equals("Modify"))
                {
                    // Modify and delete cast the host window to WindowBuffManager. A different
                    // host makes the cast throw, and the catch below swallows it.
                    BuffOptionInfo selectedItem = (sender as FrameworkElement).DataContext as BuffOptionInfo;
                    if (this.parentWindow == null)
                    {
                        this.parentWindow = Window.GetWindow((DependencyObject)sender);
                    }

                    ((WindowBuffManager)this.parentWindow).ModifyBuffOptionInfo(selectedItem, selectedItem.GetBuffBriefInfo());
                }
                else if (btn.Tag.Equals("Delete"))
                {
                    BuffOptionInfo selectedItem = (sender as FrameworkElement).DataContext as BuffOptionInfo;

                    WindowErrorMessage errMsg = new WindowErrorMessage();
                    errMsg.SetImage("../image/icon/notification.png");
                    errMsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    errMsg.Owner = App.Current.MainWindow;
                    errMsg.ShowInTaskbar = false;

                    // The three key columns together pick out one buff row.
                    int result = db.ExecuteQuery("DELETE FROM buff_list WHERE buff_id=" + selectedItem.buff_id + " and buff_type=" + selectedItem.buff_type + " and buff_level=" + selectedItem.buff_level + ";");
                    // Option rows are deleted and the list refreshed only when at least one buff
                    // row was removed; otherwise the error dialog built above is shown.
                    if (result > 0)
                    {
                        db.ExecuteQuery("DELETE FROM buff_option_list WHERE buff_id=" + selectedItem.buff_id + " and buff_type=" + selectedItem.buff_type + " and buff_level=" + selectedItem.buff_level + ";");
                        // Searching again resets to page 1 with the same keyword and type, so the
                        // deleted row disappears.
                        this.btnItemSearch_Click(null, null);

                        if (this.parentWindow == null)
                        {
                            this.parentWindow = Window.GetWindow((DependencyObject)sender);
                        }

                        ((WindowBuffManager)this.parentWindow).ModifyBuffOptionInfo(null, null);
                    }
                    else
                    {
                        errMsg.ErrorMessage = "옵션 삭제에 실패하였습니다.";
                        errMsg.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void buttonOptionInfo_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Fills the grid with the rows of currPageNum and recomputes the total count and page
        /// count. For each buff row it joins the option rows, the display name and an icon into a
        /// BuffOptionInfo. Callers set currPageNum first and must run it on the UI thread, since it
        /// assigns ItemsSource.
        /// </summary>
        private void RefreshItemInfo()
        {
            try
            {
                string queryResult = "";
                if (currBuffType == 1)
                {
                    // OFFSET is (page - 1) × 10, so page 3 skips 20 rows and shows rows 21 to 30
                    // in id order.
                    queryResult = "SELECT buff_id, buff_type, buff_level FROM buff_list, iteminfo WHERE buff_list.buff_id = iteminfo.ItemID and buff_list.buff_type = 1 and iteminfo.ItemName LIKE '%" + currSearchKeyword + "%' ORDER BY ItemID ASC LIMIT " + LIST_MAX_PAGE + " OFFSET " + ((currPageNum - 1) * LIST_MAX_PAGE) + ";";
                }
                else if (currBuffType == 2)
                {
                    queryResult = "SELECT buff_id, buff_type, buff_level FROM buff_list, skill_info WHERE buff_list.buff_id = skill_info.skill_id and buff_list.buff_type = 2 and skill_info.skill_name LIKE '%" + currSearchKeyword + "%' ORDER BY skill_id ASC LIMIT " + LIST_MAX_PAGE + " OFFSET " + ((currPageNum - 1) * LIST_MAX_PAGE) + ";";
                }

                List<BuffBriefInfo> buffInfoList = new List<BuffBriefInfo>();
                buffInfoList = db.SelectInstanceByPaging<BuffBriefInfo>(queryResult);

                List<BuffOptionInfo> resultList = new List<BuffOptionInfo>();
                foreach (BuffBriefInfo item in buffInfoList)
                {
                    BuffOptionInfo optionInfo = new BuffOptionInfo();

                    // Options are matched on all three key columns of the buff row.
                    var optionList = db.SelectInstance<BuffOption>("SELECT * FROM buff_option_list WHERE buff_id=" + item.buff_id + " and buff_type=" + item.buff_type + " and buff_level=" + item.buff_level);

                    optionInfo.buff_id = item.buff_id;
                    optionInfo.buff_name = item.buff_name;
                    optionInfo.buff_type = item.buff_type;
                    optionInfo.buff_level = item.buff_level;
                    optionInfo.buff_detail = item.buff_detail;


                    foreach (var option in optionList)
                    {
                        optionInfo.buff_option.Add(new BuffOption(option));
                    }

                    string loadPath = "";
                    // The type picks both the name source and the icon folder.
                    if (item.buff_type == 1)
                    {
                        // Item names come from the item table by id, replacing the name copied
                        // from the buff row.
                        DBItemInfo res = db.SelectItemByItemID(item.buff_id.ToString());
                        optionInfo.buff_name = res.ItemName;

                        // An item icon is a PNG named by id under subfolder 6; when the file is
                        // absent, the packaged no-img.gif is shown.
                        loadPath = this.imagePrePath + "6\\" + item.buff_id + ".png";
                        if (File.Exists(loadPath))
                        {
                            optionInfo.buff_Image = RagDoramUtil.BitmapFromUri(loadPath);
                        }
                        else
                        {
                            optionInfo.buff_Image = new BitmapImage(new Uri($@"pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                        }
                    }
                    else if (item.buff_type == 2)
                    {
                        var skillInfo = db.SelectInstance<RagDoramSkill>("SELECT * FROM skill_info WHERE skill_id=" + item.buff_id);
                        // The skill name is taken only when exactly one skill row matches;
                        // otherwise the name copied from the buff row stays.
                        if (skillInfo.Count == 1)
                        {
                            optionInfo.buff_name = skillInfo[0].skill_name;
                        }

                        // Skill icons are BMP files named by id under the skill subfolder.
                        loadPath = this.imagePrePath + "skill\\" + item.buff_id + ".bmp";
                        if (File.Exists(loadPath))
                        {
                            optionInfo.buff_Image = RagDoramUtil.BitmapFromUri(loadPath);
                        }
                        else
                        {
                            optionInfo.buff_Image = new BitmapImage(new Uri($@"pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                        }
                    }
                    else
                    {
                        BitmapImage src = new BitmapImage(new Uri($@"pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                        src.Freeze();
                        optionInfo.buff_Image = src;
                    }                    

                    resultList.Add(optionInfo);
                }

                // Clearing ItemsSource first makes the grid rebind even when the same list
                // instance were assigned.
                this.dataGridItemList.ItemsSource = null;
                this.dataGridItemList.ItemsSource = resultList;

                string queryCount = "";
                if (currBuffType == 1)
                {
                    queryCount = "SELECT COUNT(*) FROM buff_list, iteminfo WHERE buff_list.buff_id = iteminfo.ItemID and buff_list.buff_type = 1 and iteminfo.ItemName LIKE '%" + currSearchKeyword + "%';";
                }
                else if (currBuffType == 2)
                {
                    queryCount = "SELECT COUNT(*) FROM buff_list, skill_info WHERE buff_list.buff_id = skill_info.skill_id and buff_list.buff_type = 2 and skill_info.skill_name LIKE '%" + currSearchKeyword + "%';";
                }
                // The count is taken again after the rows, so dataTotalCount and searchTotalPage
                // match the current table.
                dataTotalCount = db.SelectInstanceByScalar(queryCount);

                if (dataTotalCount % LIST_MAX_PAGE == 0)
                {
                    searchTotalPage = dataTotalCount / LIST_MAX_PAGE;
                }
                else
                {
                    searchTotalPage = (dataTotalCount / LIST_MAX_PAGE) + 1;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
