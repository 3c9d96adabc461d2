/*
 * Searches skills by name and shows the joined skill_formula and skill_info rows ten at a time in
 * a grid, with numbered page buttons in blocks of up to ten. A search saves the keyword, then
 * queues the count and first-page load on the dispatcher. Page, previous and next clicks move
 * currPageNum and the block of buttons. Each reload goes through RefreshItemInfo, which builds the
 * LIMIT/OFFSET query from currPageNum and the saved keyword, while btnCurrSelectPage tracks the
 * highlighted page button across these handlers. Row buttons select a skill and close the host
 * window, hand it to WindowSkillManager for editing, or delete it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RagDoramSimulator;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media;
using GlobalRagInfo;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageSkillSearch.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSkillSearch : Page
    {
        /// <summary>
        /// Folder holding skill images, built from the entry assembly's folder in the constructor;
        /// RefreshItemInfo appends skill\&lt;id&gt;.bmp to it.
        /// </summary>
        private string imagePrePath;

        /// <summary>
        /// Row count for the current keyword, recomputed on each load; searchTotalPage is its
        /// ceiling over RESULT_PAGE_SIZE.
        /// </summary>
        private int dataTotalCount = 0;

        /// <summary>
        /// 1-based page shown in the grid once a search has run, and 0 after InitData;
        /// RefreshItemInfo derives the OFFSET from it.
        /// </summary>
        private int currPageNum = 0;
        /// <summary>
        /// First page number of the block of page buttons now on screen.
        /// </summary>
        private int currPageStartIndex = 0;
        /// <summary>
        /// Number of pages for the current keyword; it decides whether a next block exists and
        /// whether the previous/next buttons are shown.
        /// </summary>
        private int searchTotalPage = 0;

        /// <summary>
        /// Page button drawn as selected; handlers reset its background before highlighting
        /// another, and CreatePageButtons replaces it when it rebuilds the row.
        /// </summary>
        private Button btnCurrSelectPage = null;
        
        /// <summary>
        /// Rows per page.
        /// </summary>
        private const int RESULT_PAGE_SIZE = 10;
        /// <summary>
        /// Most page buttons shown at once; previous and next move between blocks of this many
        /// pages, such as 1-10 and 11-20.
        /// </summary>
        private const int LIST_MAX_PAGE = 10;

        /// <summary>
        /// Keyword as it stood when the search ran; paging reuses it, so text typed later without a
        /// new search doesn't change the pages.
        /// </summary>
        private string currSearchKeyword = null;

        /// <summary>
        /// Window hosting this page, looked up on the first row-button click and reused afterward.
        /// </summary>
        private Window parentWindow = null;

        /// <summary>
        /// Row chosen with a Select button, set just before the host window is closed so the opener
        /// can read it afterward.
        /// </summary>
        public SkillDamage selectedItem = null;

        private SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);

        public PageSkillSearch()
        {
            this.InitializeComponent();

            this.InitData();

            try
            {
                // Set before the search below, whose queued load reads it when attaching skill
                // images.
                this.imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\_data\image\";

                // An empty keyword turns the filter into LIKE '%%', which matches every name, so
                // the page opens listing all skills from page 1.
                this.textBoxSearchKeyword.Text = "";
                btnItemSearch_Click(null, null);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Puts the page back to its empty state: paging buttons hidden and removed, grid unbound,
        /// keyword box cleared, page position at 0.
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

        private string GetEscapedKeyword()
        {
            // Doubles each single quote so the keyword stays within the quoted LIKE literal; a
            // null keyword becomes an empty one, which matches all names.
            return (this.currSearchKeyword ?? string.Empty).Replace("'", "''");
        }
        
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPreviousPage.Visibility = Visibility.Hidden;
                this.buttonNextPage.Visibility = Visibility.Hidden;

                // The keyword is saved here, so every later query and page click uses this value
                // rather than the live text box.
                this.currSearchKeyword = this.textBoxSearchKeyword.Text;

                // The worker only queues the load back on the dispatcher, so the queries and grid
                // updates still run on the UI thread, after this handler has returned.
                await Task.Run(() =>
                {
                    LoadItemInfoFromDatabase();
                }
                );
            }
            catch (Exception ee)
            {

            }
        }

        /// <summary>
        /// Queues the search load on the grid's dispatcher at Background priority, because the grid
        /// and paging panel can only be touched on their own thread and the caller runs this from a
        /// worker.
        /// </summary>
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                this.dataGridItemList.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    // The queued work runs after this method has returned, so its failures are
                    // caught here and not by the try around the queueing.
                    try
                    {
                        var countSql = "SELECT COUNT(*) FROM skill_formula, skill_info WHERE skill_formula.skill_id = skill_info.skill_id and skill_info.skill_name LIKE '%" + this.GetEscapedKeyword() + "%' ;";

                        this.dataTotalCount = this.db.SelectInstanceByScalar(countSql);
                        // Ceiling division: 25 rows give 25 / 10 + 1 = 3 pages, 30 rows give
                        // exactly 3, and 0 rows give 0 pages.
                        if (this.dataTotalCount % RESULT_PAGE_SIZE == 0)
                        {
                            this.searchTotalPage = this.dataTotalCount / RESULT_PAGE_SIZE;
                        }
                        else
                        {
                            this.searchTotalPage = (this.dataTotalCount / RESULT_PAGE_SIZE) + 1;
                        }

                        // A new search always starts at page 1 of the first block.
                        this.currPageNum = 1;
                        this.currPageStartIndex = 1;

                        this.RefreshItemInfo();

                        this.stackPanelPaging.Children.Clear();

                        // Draws buttons from 1 to the smaller of LIST_MAX_PAGE and the page count;
                        // with 3 pages that is 1-3, and with 0 pages CreatePageButtons(1, 0, 1)
                        // draws none.
                        int totalPage = LIST_MAX_PAGE;

                        if (this.searchTotalPage < totalPage)
                        {
                            totalPage = this.searchTotalPage;
                        }
                        this.CreatePageButtons(this.currPageStartIndex, totalPage, this.currPageNum);

                        // Previous and next are only needed when the pages spill past the first
                        // block, as with 11 or more pages.
                        if (this.searchTotalPage > LIST_MAX_PAGE)
                        {
                            this.buttonPreviousPage.Visibility = Visibility.Visible;
                            this.buttonNextPage.Visibility = Visibility.Visible;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        WindowErrorMessage.ShowFailure("스킬 설정 정보 검색에 실패하였습니다.", ex);
                    }
                }
                ));
            }
            catch (System.Exception e)
            {
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search as the search button.
            if (e.Key == Key.Return)
            {
                this.btnItemSearch_Click(sender, e);
            }
        }
        
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag holds the boxed int page number that CreatePageButtons stored on each
                // button.
                this.currPageNum = (int)((Button)sender).Tag;
                
                // The count and page total are refreshed from the database before the page loads.
                var countSql = "SELECT COUNT(*) FROM skill_formula, skill_info WHERE skill_formula.skill_id = skill_info.skill_id and skill_info.skill_name LIKE '%" + this.GetEscapedKeyword() + "%' ;";

                this.dataTotalCount = this.db.SelectInstanceByScalar(countSql);
                if (this.dataTotalCount % RESULT_PAGE_SIZE == 0)
                {
                    this.searchTotalPage = this.dataTotalCount / RESULT_PAGE_SIZE;
                }
                else
                {
                    this.searchTotalPage = (this.dataTotalCount / RESULT_PAGE_SIZE) + 1;
                }

                this.RefreshItemInfo();

                // Moves the highlight without rebuilding the button row: the old button is made
                // transparent and the clicked one SlateGray.
                if (this.btnCurrSelectPage != null)
                {
                    this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                }

                this.btnCurrSelectPage = (sender as Button);
                this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
            }
            catch (System.Exception er)
            {

            }
        }

        /// <summary>
        /// Moves to the previous block of ten pages and selects its first page.
        /// </summary>
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int nextPageIndex = 0;

                // Finds the last page of the previous block. From page 23, 23 % 10 = 3, so 23 / 10
                // * 10 = 20 and the block becomes 11-20. From page 20 the multiple-of-ten branch
                // gives 20 - 10 = 10, block 1-10. From page 7 the result is 0 and nothing changes.
                if (this.currPageNum % LIST_MAX_PAGE == 0)
                {
                    nextPageIndex = (this.currPageNum / LIST_MAX_PAGE * LIST_MAX_PAGE) - LIST_MAX_PAGE;
                }
                else
                {
                    nextPageIndex = (this.currPageNum / LIST_MAX_PAGE) * LIST_MAX_PAGE;
                }

                if (nextPageIndex > 0)
                {
                    // Nine pages back from the block's last page is its first page, so 20 gives
                    // 11.
                    this.currPageStartIndex = (nextPageIndex - 9);
                    this.currPageNum = this.currPageStartIndex;

                    this.RefreshItemInfo();

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
                    
                    // CreatePageButtons makes new buttons and points btnCurrSelectPage at the new
                    // one for currPageNum.
                    this.stackPanelPaging.Children.Clear();
                    this.CreatePageButtons(this.currPageNum, nextPageIndex, this.currPageNum);
                }
            }
            catch (System.Exception ee)
            {

            }
        }

        /// <summary>
        /// Moves to the next block of pages and selects its first page.
        /// </summary>
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int nextPageIndex = 0;

                // Finds the last page of the current block. From page 23, 23 / 10 * 10 + 10 = 30;
                // page 20, already a block end, stays 20. With 35 pages, 30 leads to block 31-35;
                // with exactly 30 pages the check below fails and nothing changes.
                if (this.currPageNum % LIST_MAX_PAGE == 0)
                {
                    nextPageIndex = (this.currPageNum);
                }
                else
                {
                    nextPageIndex = (this.currPageNum / LIST_MAX_PAGE * LIST_MAX_PAGE) + LIST_MAX_PAGE;
                }

                if (this.searchTotalPage > nextPageIndex)
                {
                    this.currPageStartIndex = nextPageIndex + 1;
                    this.currPageNum = this.currPageStartIndex;

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
                    
                    this.stackPanelPaging.Children.Clear();

                    this.RefreshItemInfo();

                    // Draws a full block when ten or more pages remain past it, otherwise up to
                    // the last page: from 20 with 35 pages that is 21-30, and from 30 it is 31-35.
                    if (searchTotalPage - nextPageIndex >= LIST_MAX_PAGE)
                    {
                        this.CreatePageButtons(this.currPageNum, nextPageIndex + LIST_MAX_PAGE, this.currPageNum);
                    }
                    else
                    {
                        this.CreatePageButtons(this.currPageNum, this.searchTotalPage, this.currPageNum);
                    }
                }
            }
            catch (System.Exception ee)
            {

            }
        }

        /// <summary>
        /// Adds one button per page from startIndex to endIndex inclusive, tags each with its page
        /// number, wires it to btnPageClickEvent and marks the one equal to selectedIndex as
        /// current. The span test in the loop condition keeps the loop from running at all when
        /// endIndex - startIndex exceeds LIST_MAX_PAGE.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            for (int i = startIndex; ((i <= endIndex) && ((endIndex - startIndex) <= LIST_MAX_PAGE)); i++)
            {
                Button btn = new Button() { Content = i.ToString(), Tag = i };
                btn.MinWidth = 25;
                btn.Margin = new Thickness(3, 0, 3, 0);
                btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                btn.BorderThickness = new Thickness(0);
                btn.Background = new SolidColorBrush(System.Windows.Media.Colors.White);

                // Keeps the page buttons out of the Tab order.
                btn.IsTabStop = false;


                btn.Click += new RoutedEventHandler(this.btnPageClickEvent);

                this.stackPanelPaging.Children.Add(btn);

                if (i == selectedIndex)
                {
                    this.btnCurrSelectPage = btn;
                    this.btnCurrSelectPage.Background = new SolidColorBrush(System.Windows.Media.Colors.SlateGray);
                }
            }
        }
        
        /// <summary>
        /// Sends each row button to its action by its Tag string: Select, Modify or Delete. An
        /// exception in any branch is shown through WindowErrorMessage.ShowFailure.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = sender as Button;
                if (button.Tag.Equals("Select"))
                {
                    // This reads the row of the clicked button, not the grid's selected row. The
                    // button click may not have changed the selection first.
                    this.selectedItem = (sender as FrameworkElement).DataContext as SkillDamage;

                    // The host window is looked up once and cached for later clicks.
                    if (this.parentWindow == null)
                    {
                        this.parentWindow = Window.GetWindow(sender as DependencyObject);
                    }

                    this.parentWindow.Close();
                }
                else if (button.Tag.Equals("Modify"))
                {
                    // Modify hands the row to the host, which must be a WindowSkillManager, and
                    // leaves this window open.
                    SkillDamage selectedItem = (sender as FrameworkElement).DataContext as SkillDamage;
                    if (this.parentWindow == null)
                    {
                        this.parentWindow = Window.GetWindow(sender as DependencyObject);
                    }
                    
                    (this.parentWindow as WindowSkillManager).ModifySkillInfo(selectedItem);
                }
                else if (button.Tag.Equals("Delete"))
                {
                    SkillDamage selectedItem = (sender as FrameworkElement).DataContext as SkillDamage;

                    // The message window is prepared up front but only shown when the delete
                    // returns 0 or less.
                    WindowErrorMessage errMsg = new WindowErrorMessage();
                    errMsg.SetImage("../image/icon/notification.png");
                    errMsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    errMsg.Owner = System.Windows.Application.Current.MainWindow;
                    errMsg.ShowInTaskbar = false;


                    // The row is matched on both skill_id and skill_level, so other levels of the
                    // same skill stay.
                    if (this.db.ExecuteQuery("DELETE FROM skill_formula WHERE skill_id=" + selectedItem.skill_id.ToString() + " and skill_level=" + selectedItem.skill_level.ToString() + ";") > 0)
                    {
                        // After a delete the search reruns from the keyword box, back on page 1,
                        // and the host's edit form is then given null.
                        btnItemSearch_Click(null, null);

                        if (this.parentWindow == null)
                        {
                            this.parentWindow = Window.GetWindow(sender as DependencyObject);
                        }

                        (this.parentWindow as WindowSkillManager).ModifySkillInfo(null);
                    }
                    else
                    {
                        errMsg.ErrorMessage = "스킬 설정 정보 삭제에 실패하였습니다.";
                        errMsg.ShowDialog();
                    }
                }
            }
            catch (Exception e1)
            {
                WindowErrorMessage.ShowFailure("스킬 설정 정보 처리에 실패하였습니다.", e1);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void buttonOptionInfo_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Loads the rows for currPageNum into the grid and attaches each row's image. It then
        /// recounts the matches so dataTotalCount and searchTotalPage follow the data as it is now.
        /// Failures are shown through ShowFailure and are not passed to the caller.
        /// </summary>
        private void RefreshItemInfo()
        {
            try
            {
                // Rows are ordered by skill_id. OFFSET is (currPageNum - 1) * 10, so page 3 skips
                // 20 rows and shows rows 21-30.
                String sql = "SELECT * " +
                             " FROM skill_formula, skill_info" +
                             " WHERE skill_formula.skill_id = skill_info.skill_id and skill_info.skill_name LIKE '%" + this.GetEscapedKeyword() + "%' ORDER BY skill_id ASC" +
                             " LIMIT " + RESULT_PAGE_SIZE.ToString() + " OFFSET " + ((this.currPageNum - 1) * RESULT_PAGE_SIZE).ToString() + ";";

                List<SkillDamage> list = new List<SkillDamage>();

                list = db.SelectInstanceByPaging<SkillDamage>(sql);

                foreach (SkillDamage item in list)
                {
                    string imagePath = "";

                    // Each skill uses <id>.bmp from the skill image folder; without that file the
                    // packaged no-img.gif is used instead.
                    imagePath = this.imagePrePath + @"skill\" + item.skill_id.ToString() + ".bmp";
                    if (System.IO.File.Exists(imagePath))
                    {
                        item.skill_image = RagDoramUtil.BitmapFromUri(imagePath);
                    }
                    else
                    {
                        BitmapImage noImage = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                        // Freezing makes the fallback bitmap read-only, which lets WPF share it
                        // and use it from other threads.
                        noImage.Freeze();
                        item.skill_image = noImage;
                    }
                }

                this.dataGridItemList.ItemsSource = null;

                this.dataGridItemList.ItemsSource = list;

                var countSql = "SELECT COUNT(*) FROM skill_formula, skill_info WHERE skill_formula.skill_id = skill_info.skill_id and skill_info.skill_name LIKE '%" + this.GetEscapedKeyword() + "%' ;";

                this.dataTotalCount = this.db.SelectInstanceByScalar(countSql);
                if (this.dataTotalCount % RESULT_PAGE_SIZE == 0)
                {
                    this.searchTotalPage = this.dataTotalCount / RESULT_PAGE_SIZE;
                }
                else
                {
                    this.searchTotalPage = (this.dataTotalCount / RESULT_PAGE_SIZE) + 1;
                }
            }
            catch (System.Exception e)
            {
                WindowErrorMessage.ShowFailure("스킬 설정 정보 조회에 실패하였습니다.", e);
            }
        }
    }
}
