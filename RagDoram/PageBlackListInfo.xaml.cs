/*
 * Shows blacklisted account IDs from a SQLite table in pages of ten rows, filtered by a keyword
 * that is matched against both the aid and detail columns. A search counts the matching rows and
 * fetches one page with LIMIT/OFFSET on a worker thread, then fills the grid and a strip of
 * numbered page buttons on the dispatcher. Page buttons move within a group of ten page numbers,
 * and the previous/next arrows move between groups. The shared flag bIsSearchFinished keeps
 * searches, page loads, arrow moves and JSON import from overlapping, and currSearchInfo holds the
 * keyword the paging queries read. InitData must run before any handler, because it creates db.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Newtonsoft.Json;
using Brushes = System.Windows.Media.Brushes;
using RagDoram;
using GlobalRagInfo;
using JalvoTro;

namespace RagDoram
{
    using SQLiteWrapHelper;
    public partial class PageBlackListInfo : Page
    {
        /// <summary>
        /// Number of the page shown in the grid, counted from 1. It is 0 only before the first
        /// search sets it.
        /// </summary>
        public int currPageNum = 0;
        /// <summary>
        /// First page number of the button group now shown, such as 1, 11 or 21. A search resets it
        /// to 1.
        /// </summary>
        public int currPageStartIndex = 0;
        /// <summary>
        /// Page count from the most recent count query. The next arrow checks it to decide whether
        /// another group of pages exists.
        /// </summary>
        public int searchTotalPage = 0;

        private bool bIsAccountCharFinished = true;
        /// <summary>
        /// Highlighted page button. A page click clears its background before it highlights the new
        /// button.
        /// </summary>
        private Button btnCurrSelectPage;
        /// <summary>
        /// Holds the keyword of the last search. It is set only when a search starts, so page
        /// moves, arrows and export keep that keyword even after the text box changes.
        /// </summary>
        private GlobalRagInfo.SearchInfo currSearchInfo = new GlobalRagInfo.SearchInfo();
        /// <summary>
        /// Rows per page. It also caps the number of buttons in the first group that a search
        /// builds.
        /// </summary>
        private const Int32 PAGE_SIZE = 10;
        /// <summary>
        /// Number of page buttons in one group, used by the arrow handlers to find group bounds.
        /// </summary>
        private const Int32 PAGE_INSTANCE_SIZE = 10;
        /// <summary>
        /// False while a search, page load, arrow move or import is running. Handlers that see
        /// false refuse to start.
        /// </summary>
        private bool bIsSearchFinished = true;
        /// <summary>
        /// Assigned in InitData and used from both the UI thread and worker threads.
        /// </summary>
        private SQLiteWrapHelper db;
        /// <summary>
        /// Remembers whether the add panel is open, so InitData can restore the matching button
        /// states.
        /// </summary>
        private bool bIsMenuExpanded = false;

        public PageBlackListInfo()
        {
            InitializeComponent();
            // InitData ends by starting the first search, so the grid fills as soon as the page is
            // created.
            InitData();
        }

       

        /// <summary>
        /// Clears the keyword, grid, search box, page buttons and arrows, restores the menu state,
        /// creates the database wrapper and then runs a search. Any exception is swallowed.
        /// </summary>
        public void InitData()
        {
            try
            {
                currSearchInfo.SearchKeyword = "";

                buttonPreviousPage.Visibility = Visibility.Hidden;
                buttonNextPage.Visibility = Visibility.Hidden;

                dataGridItemList.ItemsSource = null;
                textBoxAID.Text = "";
                stackPanelPaging.Children.Clear();
                currPageNum = 0;
                currPageStartIndex = 0;
                // The panel and toggle buttons follow bIsMenuExpanded, so a second call of
                // InitData keeps the current expansion.
                if(!bIsMenuExpanded)
                {
                    buttonExpandMenu.Visibility = Visibility.Visible;
                    buttonReduceMenu.Visibility = Visibility.Collapsed;
                    panelExtraInfo.Visibility = Visibility.Collapsed;
                }
                else
                {
                    buttonExpandMenu.Visibility = Visibility.Collapsed;
                    buttonReduceMenu.Visibility = Visibility.Visible;
                    panelExtraInfo.Visibility = Visibility.Visible;
                }
                




                // db must exist before the search on the next line, because LoadBlackListInfo
                // queries it.
                db = new SQLiteWrapHelper(String.Empty);
                // The search handler reads neither argument, so nulls are passed.
                btnSearchClickEvent(null, null);
            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal:
        /// O'Neil becomes O''Neil. Null passes through, and concatenating null gives an empty
        /// string, so the pattern becomes '%%'.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Starts a fresh search from page 1 when no other operation holds the flag. Otherwise it
        /// shows a modal error dialog. The flag is set back by LoadBlackListInfo, not by this
        /// method.
        /// </summary>
        private async void btnSearchClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished)
                {
                    currPageNum = 1;
                    currPageStartIndex = 1;
                    bIsSearchFinished = false;
                    buttonPreviousPage.Visibility = Visibility.Hidden;
                    buttonNextPage.Visibility = Visibility.Hidden;
                    dataGridItemList.ItemsSource = null;
                    stackPanelPaging.Children.Clear();
                    // The keyword copied here is the one every later page move and export uses.
                    currSearchInfo.SearchKeyword = textBoxAID.Text;
                    // The queries run on the thread pool so the UI stays responsive.
                    // LoadBlackListInfo returns after queuing its UI update, so the await can
                    // finish before the grid changes.
                    await Task.Run(() => LoadBlackListInfo(currSearchInfo));
                }
                else
                {
                    // Reached when a previous search, page load or import still holds the flag.
                    WindowErrorMessage errorMsgWnd = new WindowErrorMessage()
                    {
                        ErrorMessage = "작업이 완료 된 후 사용해 주세요.",
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Owner = Application.Current.MainWindow,
                        ShowInTaskbar = false,

                    };
                    errorMsgWnd.ShowDialog();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on a worker thread. It counts the matching rows, fetches page currPageNum, derives
        /// the page count and queues the grid and button update. The queries read the field
        /// currSearchInfo, which is the object btnSearchClickEvent passes in.
        /// </summary>
        private void LoadBlackListInfo(GlobalRagInfo.SearchInfo searchInfo)
        {
            try
            {
                RagDoramHelper ragDoramHelper = new RagDoramHelper();
                int searchTotalCount = 0;

                // Uses the same WHERE clause as GetAidInfoList, so the page count matches the rows
                // that paging returns. A row matches when either the aid or the detail contains
                // the keyword.
                searchTotalCount = db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%' or detail LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%';");
                ObservableCollection<RagAccountInfo.AID> list = new ObservableCollection<RagAccountInfo.AID>();


                // Converts the page number to a row offset: page 1 gives OFFSET 0 and page 3 gives
                // OFFSET 20.
                list = GetAidInfoList((currPageNum - 1) * PAGE_SIZE, PAGE_SIZE);

                // This is ceiling division by the page size. 23 rows gives Truncate(2.3) = 2, and
                // the remainder 3 adds one page, for 3 pages. 20 rows stays at 2 pages.
                searchTotalPage = Convert.ToInt32(Math.Truncate(searchTotalCount / (double)PAGE_SIZE));
                if (searchTotalCount % PAGE_SIZE != 0)
                {
                    searchTotalPage++;
                }

                // This method runs on a worker thread, so all control updates are marshalled to
                // the dispatcher. bIsSearchFinished is reset here or in the catch, so a new search stays
                // blocked until the grid and page buttons are drawn.
                dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() =>
                     {
                         dataGridItemList.ItemsSource = list;
                         // The first group gets min(PAGE_SIZE, total pages) buttons. 23 rows give
                         // 3 pages and buttons 1 to 3, and 250 rows give 25 pages and buttons 1 to
                         // 10. With no rows, ret is 0 and the loop from 1 to 0 makes no buttons.
                         Int32 ret = PAGE_SIZE;
                         if (searchTotalPage < ret)
                         {
                             ret = searchTotalPage;
                         }
                         CreatePageButtons(currPageStartIndex, ret, currPageNum);
                         // Arrows appear only when the pages do not all fit in the first group.
                         if (searchTotalPage > PAGE_SIZE)
                         {
                             buttonPreviousPage.Visibility = Visibility.Visible;
                             buttonNextPage.Visibility = Visibility.Visible;
                         }
                         bIsSearchFinished = true;
                     }));
            }
            catch (Exception ex)
            {
               
                // The flag is restored so that later searches run, and the failure is shown on
                // the UI thread.
                bIsSearchFinished = true;
                dataGridItemList.Dispatcher.BeginInvoke((Action)(() => WindowErrorMessage.ShowFailure("블랙리스트 검색에 실패하였습니다.", ex)));
            }

        }

        /// <summary>
        /// Creates the button used for page scroll horizontally
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="endIndex">End index.</param>
        /// <param name="selectedIndex">Selected index.</param>
        private void CreatePageButtons(Int32 startIndex, Int32 endIndex, Int32 selectedIndex)
        {
            // endIndex is an inclusive page number, not a count. (11, 20, 11) creates buttons 11
            // to 20 and highlights 11. If startIndex is greater than endIndex, no button is made.
            for (Int32 i = startIndex; i <= endIndex; i++)
            {
                Button tmpButton = new Button();
                tmpButton.Content = i.ToString();
                // The page number is stored boxed in Tag, and btnPageClickEvent unboxes it with an
                // Int32 cast, so it must stay an int.
                tmpButton.Tag = i;
                tmpButton.MinWidth = 25.0;
                tmpButton.Margin = new Thickness(3, 0, 3, 0);
                tmpButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                tmpButton.BorderThickness = new Thickness(0);
                tmpButton.Background = new SolidColorBrush(Colors.White);

                tmpButton.IsTabStop = false;
                tmpButton.Click += new RoutedEventHandler(this.btnPageClickEvent);

                stackPanelPaging.Children.Add(tmpButton);
                // The selected button is kept so a later page click can remove its highlight.
                if (i == selectedIndex)
                {
                    btnCurrSelectPage = tmpButton;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }

        /// <summary>
        /// Loads the clicked page on a worker thread and then moves the highlight to the clicked
        /// button. The flag is held for the whole load.
        /// </summary>
        private async void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                Int32 index = (Int32)((Button)sender).Tag;
                // A page load holds the search flag, so a click while a search or another page
                // load runs is ignored and loads never overlap on currPageNum.
                if (!bIsSearchFinished)
                    return;
                bIsSearchFinished = false;

                // The worker queues the grid update with BeginInvoke, so the grid can refresh
                // slightly after the highlight moves.
                await Task.Run(() => ChangeDataGridByPageButtonClick(index));
                bIsSearchFinished = true;
                // The old highlight becomes Transparent, while newly built buttons start White.
                if (btnCurrSelectPage != null)
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                btnCurrSelectPage = ((Button)sender);
                btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
            }
            catch (Exception ex)
            {
                bIsSearchFinished = true;
            }
        }
        /// <summary>
        /// Recounts the matches, sets currPageNum to the clicked page, fetches that page and queues
        /// the rows for the grid. On an exception the grid keeps its old rows.
        /// </summary>
        private void ChangeDataGridByPageButtonClick(Int32 index)
        {
            try
            {
                RagDoramHelper ragDoramHelper = new RagDoramHelper();
                int searchTotalCount = db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%' or detail LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%';");
                ObservableCollection<RagAccountInfo.AID> list = new ObservableCollection<RagAccountInfo.AID>();
                searchTotalPage = Convert.ToInt32(Math.Truncate(searchTotalCount / (double)PAGE_SIZE));
                if (searchTotalCount % PAGE_SIZE != 0)
                {
                    searchTotalPage++;
                }
 
                // Must be set before the fetch, because GetAidInfoList's offset and the arrow
                // handlers' group bounds both come from currPageNum.
                currPageNum = index;

                list = GetAidInfoList((currPageNum - 1) * PAGE_SIZE, PAGE_SIZE);

                dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() =>
                 {
                     dataGridItemList.ItemsSource = list;
                 }));

            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Moves to the previous group of ten page numbers and shows that group's first page.
        /// Nothing changes when the current page is already in the first group.
        /// </summary>
        private async void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The arrows hold the search flag like the page buttons.
                if (!bIsSearchFinished)
                    return;
                bIsSearchFinished = false;

                int iPageOffset = 0;
 
                // iPageOffset becomes the last page of the previous group. Page 15 gives
                // (15/10)*10 = 10, and page 20 gives 20-10 = 10; both lead to buttons 1 to 10.
                // Page 7 gives 0.
                if(currPageNum % PAGE_INSTANCE_SIZE == 0)
                {
                    iPageOffset = currPageNum - PAGE_INSTANCE_SIZE;
                }
                else
                {
                    iPageOffset = (currPageNum / PAGE_INSTANCE_SIZE) * PAGE_INSTANCE_SIZE;

                }


                // An offset of 0 means the current page is in the first group, so only the flag is
                // reset.
                if (iPageOffset > 0)
                {
                    currPageStartIndex = iPageOffset - PAGE_INSTANCE_SIZE + 1;
                    // After the jump, the first page of the new group is shown.
                    currPageNum = currPageStartIndex;
 
                    // Recounting keeps searchTotalPage in step with table changes since the last
                    // search.
                    int searchTotalCount = db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%' or detail LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%';");
                    ObservableCollection<RagAccountInfo.AID> list = new ObservableCollection<RagAccountInfo.AID>();
                    searchTotalPage = Convert.ToInt32(Math.Truncate(searchTotalCount / (double)PAGE_SIZE));
                    if (searchTotalCount % PAGE_SIZE != 0)
                    {
                        searchTotalPage++;
                    }

         

                    // Only the row fetch runs on a worker. The code after the await runs back on
                    // the UI thread, so controls are set directly.
                    list = await Task.Run(() => GetAidInfoList((currPageNum - 1) * PAGE_SIZE, PAGE_SIZE));

                    if (btnCurrSelectPage != null)
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    // The old group is removed before the new one is built. CreatePageButtons
                    // highlights currPageNum and stores that button in btnCurrSelectPage.
                    stackPanelPaging.Children.Clear();
                    dataGridItemList.ItemsSource = list;
                    // The range runs from the group start to its last page, such as 11 to 20 when
                    // moving back from the group 21 to 30.
                    CreatePageButtons(currPageNum, iPageOffset, currPageNum);
                }
                bIsSearchFinished = true;
            }
            catch (Exception ex)
            {
                bIsSearchFinished = true;
            }
        }

        /// <summary>
        /// Moves to the next group of ten page numbers and shows its first page, if such pages
        /// exist.
        /// </summary>
        private async void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!bIsSearchFinished)
                    return;
                bIsSearchFinished = false;

                int iPageOffset = 0;

                // iPageOffset becomes the last page of the current group. Page 15 gives
                // (15/10)*10+10 = 20, and page 20 gives 20.
                if (currPageNum % PAGE_INSTANCE_SIZE == 0)
                {
                    iPageOffset = (currPageNum);
                }
                else
                {
                    iPageOffset = (currPageNum / PAGE_INSTANCE_SIZE) * PAGE_INSTANCE_SIZE + PAGE_INSTANCE_SIZE;

                }

                // Checks the page count from the previous count query. With 23 pages and offset
                // 20, page 21 is loaded. With exactly 20 pages, nothing happens.
                if (searchTotalPage > iPageOffset)
                {
                    currPageStartIndex = iPageOffset + 1;
                    currPageNum = currPageStartIndex;


                    int searchTotalCount = db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%' or detail LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%';");
                    ObservableCollection<RagAccountInfo.AID> list = new ObservableCollection<RagAccountInfo.AID>();
                    searchTotalPage = Convert.ToInt32(Math.Truncate(searchTotalCount / (double)PAGE_SIZE));
                    if (searchTotalCount % PAGE_SIZE != 0)
                    {
                        searchTotalPage++;
                    }

    

                    list = await Task.Run(() => GetAidInfoList((currPageNum - 1) * PAGE_SIZE, PAGE_SIZE));

                    if (btnCurrSelectPage != null)
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    stackPanelPaging.Children.Clear();
                    dataGridItemList.ItemsSource = list;

                    // A full group of ten is built when at least ten pages remain past the offset.
                    // Otherwise the group stops at the last page. With 35 pages and offset 20 the
                    // group is 21 to 30, and with 23 pages it is 21 to 23.
                    if (searchTotalPage - iPageOffset >= PAGE_INSTANCE_SIZE)
                    {
                        CreatePageButtons(currPageNum, iPageOffset + PAGE_INSTANCE_SIZE, currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(currPageNum, searchTotalPage, currPageNum);
                    }

                }
                bIsSearchFinished = true;
            }
            catch (Exception ex)
            {
                bIsSearchFinished = true;
            }
        }

        /// <summary>
        /// startIndex is a row offset, not a page number. Rows are ordered by aid so each page
        /// holds a stable slice. A failed query returns the empty collection created here.
        /// </summary>
        private ObservableCollection<RagAccountInfo.AID> GetAidInfoList(Int32 startIndex, Int32 pageSize)
        {
            ObservableCollection<RagAccountInfo.AID> list = new ObservableCollection<RagAccountInfo.AID>();

            try
            {
                string query = "SELECT * FROM aid_black_list WHERE aid LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%' or detail LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%' ORDER BY aid ASC LIMIT " + pageSize + " OFFSET " + startIndex;

                list = db.SelectInstance<RagAccountInfo.AID>(query);
            }
            catch (Exception ex)
            {
 
            }
            return list;
        }
        /// <summary>
        /// Same filter with no ordering or limit, used by the clipboard export, so the export
        /// follows the last search keyword.
        /// </summary>
        private ObservableCollection<RagAccountInfo.AID> GetAidInfoListAll()
        {
            ObservableCollection<RagAccountInfo.AID> list = new ObservableCollection<RagAccountInfo.AID>();

            try
            {
                string query = "SELECT * FROM aid_black_list WHERE aid LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%' or detail LIKE '%" + EscapeSqlText(currSearchInfo.SearchKeyword) + "%'";

                list = db.SelectInstance<RagAccountInfo.AID>(query);
            }
            catch (Exception ex)
            {

            }
            return list;
        }

        /// <summary>
        /// Enter in the search box runs the same search as the button. KeyEventArgs derives from
        /// RoutedEventArgs, so it can be passed straight through.
        /// </summary>
        private void keyDownTextBoxEvent(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.btnSearchClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Runs synchronously; the caller puts it on a worker thread. It fetches one server's
        /// characters for the aid and stamps each with the first two characters of the string value
        /// of a server name chosen from the server. On any exception it returns what it holds so
        /// far.
        /// </summary>
        private ObservableCollection<RagAccountInfo.CharacterInfo> GetAccountCharInfoAsyn(int aid, RagAccountInfo.Server server)
        {
            ObservableCollection<RagAccountInfo.CharacterInfo> list = new ObservableCollection<RagAccountInfo.CharacterInfo>();
            try
            {
                RagDoramHelper ragDoramHelper = new RagDoramHelper();
                list = ragDoramHelper.SearchAccountAllInfo(aid.ToString(), server);
                // Mora and Renewal map to their own names. Prerenewal and any other value fall
                // through to NworldIzlude.
                GlobalRagInfo.RagServerName ragServerName = GlobalRagInfo.RagServerName.NworldIzlude;
                if (server == RagAccountInfo.Server.Mora)
                {
                    ragServerName = GlobalRagInfo.RagServerName.Naeko;
                }
                else if (server == RagAccountInfo.Server.Renewal)
                {
                    ragServerName = GlobalRagInfo.RagServerName.RenewalBaphomet;
                }
                else
                {
                    ragServerName = GlobalRagInfo.RagServerName.NworldIzlude;
                }
                foreach (var item in list)
                {
                    item.server = GlobalRagInfo.StringEnum.GetStringValue(ragServerName).Substring(0, 2);
                }
            }
            catch (Exception ex)
            {
            }
            return list;
        }

        /// <summary>
        /// Opens the character list for the aid of the row whose button was clicked.
        /// </summary>
        private void btnAccountInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row acted on is the clicked button's row.
                RagAccountInfo.AID account = (sender as FrameworkElement).DataContext as RagAccountInfo.AID;
                if (account != null)
                {
                    ShowAccountCharInfoList(account.aid);
                }

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Deletes the clicked row's aid from the table and then refreshes the list.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RagAccountInfo.AID account = (sender as FrameworkElement).DataContext as RagAccountInfo.AID;
                if (account != null)
                {
                    // The row to delete is taken from the clicked button. The refresh below
                    // runs in every case, and it returns the view to page 1.
                    db.ExecuteQuery("DELETE FROM aid_black_list WHERE aid=" + account.aid);


                }
                // The refresh reads the search text box, not the last keyword, and it shows the
                // busy dialog if another operation holds the flag.
                btnSearchClickEvent(null, null);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Fetches one account's characters from three servers, merges them, checks whether the aid
        /// is blacklisted and shows the result in a modal window.
        /// </summary>
        private async void ShowAccountCharInfoList(int aid)
        {
            try
            {
                // This flag stops overlapping lookups. It is set back to true only after the
                // dialog closes, or when an exception is caught.
                if (!bIsAccountCharFinished)
                    return;
                bIsAccountCharFinished = false;
                RagDoramHelper ragDoramHelper = new RagDoramHelper();
                ObservableCollection<RagAccountInfo.CharacterInfo> list = new ObservableCollection<RagAccountInfo.CharacterInfo>();
                ObservableCollection<RagAccountInfo.CharacterInfo> prerenewalList = new ObservableCollection<RagAccountInfo.CharacterInfo>();
                ObservableCollection<RagAccountInfo.CharacterInfo> moraList = new ObservableCollection<RagAccountInfo.CharacterInfo>();
                ObservableCollection<RagAccountInfo.CharacterInfo> renewalList = new ObservableCollection<RagAccountInfo.CharacterInfo>();

                // The three lookups run one after another inside a single worker task. Their
                // results are assigned to captured locals that are read after the await.
                await Task.Run(() =>
                {
                    prerenewalList = GetAccountCharInfoAsyn(aid, RagAccountInfo.Server.Prerenewal);
                    moraList = GetAccountCharInfoAsyn(aid, RagAccountInfo.Server.Mora);
                    renewalList = GetAccountCharInfoAsyn(aid, RagAccountInfo.Server.Renewal);
                });


                // The merged list holds Prerenewal characters first, then Mora, then Renewal, each
                // copied with the CharacterInfo copy constructor.
                foreach (var item in prerenewalList)
                {
                    list.Add(new RagAccountInfo.CharacterInfo(item));
                }

                foreach (var item in moraList)
                {
                    list.Add(new RagAccountInfo.CharacterInfo(item));
                }
                foreach (var item in renewalList)
                {
                    list.Add(new RagAccountInfo.CharacterInfo(item));
                }
                WindowAccountCharList accountCharListWnd = new WindowAccountCharList()
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = Application.Current.MainWindow,
                    ShowInTaskbar = false,
                };
                RagAccountInfo.CharacterInfo info = new RagAccountInfo.CharacterInfo();
                info.aid = aid.ToString();

                // The blacklist check runs here because this window is also opened for an aid
                // typed into the add box, which may not be in the table.
                string query = "SELECT COUNT(*) FROM aid_black_list WHERE aid =" + aid;
                if (db.SelectInstanceByScalar(query) > 0)
                {
                    info.bIsBlackList = true;
                }
                else
                {
                    info.bIsBlackList = false;
                }
                accountCharListWnd.SetAid(info);
                accountCharListWnd.SetCharInfo(list);
                // ShowDialog blocks until the window closes, so the flag stays false while it is
                // open.
                accountCharListWnd.ShowDialog();
                bIsAccountCharFinished = true;

            }
            catch (Exception ex)
            {
                bIsAccountCharFinished = true;
            }

        }



        /// <summary>
        /// The flag check makes a click on an already open panel do nothing.
        /// </summary>
        private void buttonExpandMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!bIsMenuExpanded)
                {
					bIsMenuExpanded = true;
					buttonExpandMenu.Visibility = Visibility.Collapsed;
					buttonReduceMenu.Visibility = Visibility.Visible;
					panelExtraInfo.Visibility = Visibility.Visible;
				}
            }
            catch (Exception ex)
            {
                 
            }

        }

        /// <summary>
        /// Mirrors the expand handler. A click while the panel is closed does nothing.
        /// </summary>
        private void buttonReduceMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsMenuExpanded)
                {
                    bIsMenuExpanded = false;
					buttonExpandMenu.Visibility = Visibility.Visible;
					buttonReduceMenu.Visibility = Visibility.Collapsed;
					panelExtraInfo.Visibility = Visibility.Collapsed;
				}
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Validates that the typed aid is numeric, inserts it with its detail text and refreshes
        /// the list.
        /// </summary>
        private void buttonAddAid_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This dialog object is only shown for the validation message.
                WindowErrorMessage errorMsgWnd = new WindowErrorMessage();
                errorMsgWnd.SetImage("/image/icon/notification.png");
                errorMsgWnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                errorMsgWnd.Owner = Application.Current.MainWindow;
                errorMsgWnd.ShowInTaskbar = false;
                if (RagDoramUtil.IsNumeric(textBoxAddAID.Text) == false)
                {
                    errorMsgWnd.ErrorMessage = "AID는 숫자만 가능합니다.";
                    errorMsgWnd.ShowDialog();
                    return;
                }

                // The aid is written as an unquoted numeric literal, which is why the numeric
                // check must come first. INSERT OR IGNORE skips a row that would break a table
                // constraint, and the text boxes are cleared only when the call returns a positive
                // count.
                if(db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail) values ("+ textBoxAddAID.Text + ", '" + EscapeSqlText(textBoxAddAIDExtraInfo.Text) +"');") > 0)
                {
                    textBoxAddAID.Text = "";
                    textBoxAddAIDExtraInfo.Text = "";
                }   
                
                // The refresh runs whether or not the insert added a row.
                btnSearchClickEvent(null, null);

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads the row's detail fresh from the table by aid and shows it in a modal detail
        /// window, together with the aid.
        /// </summary>
        private void buttonAid_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RagAccountInfo.AID account = (sender as FrameworkElement).DataContext as RagAccountInfo.AID;
                if (account != null)
                {
                    WindowViewBlackListDetail viewBlackListDetailWnd = new WindowViewBlackListDetail()
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Owner = Application.Current.MainWindow,
                        ShowInTaskbar = false,
                    };


                    string detail = db.SelectInstance("SELECT * FROM aid_black_list WHERE aid=" + account.aid.ToString() + ";", "detail");
                    viewBlackListDetailWnd.SetAid(account.aid.ToString());
                    viewBlackListDetailWnd.SetDetail(detail);


                    viewBlackListDetailWnd.ShowDialog();
                }


        }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same lookup and window as buttonAid_Click, but it has no null check on the row.
        /// </summary>
        private void btnBlackListInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row is the clicked button's row, whether or not it is selected.
                RagAccountInfo.AID account = (sender as FrameworkElement).DataContext as RagAccountInfo.AID;

                    WindowViewBlackListDetail viewBlackListDetailWnd = new WindowViewBlackListDetail()
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Owner = Application.Current.MainWindow,
                        ShowInTaskbar = false,
                    };
                
                string detail = db.SelectInstance("SELECT * FROM aid_black_list WHERE aid=" + account.aid.ToString() + ";", "detail");
                viewBlackListDetailWnd.SetAid(account.aid.ToString());
                viewBlackListDetailWnd.SetDetail(detail);
                viewBlackListDetailWnd.ShowDialog();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Looks up characters for the aid typed in the add box without adding it. Empty or
        /// non-numeric input is ignored silently. A number too large for Int32 makes
        /// Convert.ToInt32 throw, and the catch ignores it.
        /// </summary>
        private void btnAidSearchClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(textBoxAddAID.Text))
                {
                    return;
                }
                if (RagDoramUtil.IsNumeric(textBoxAddAID.Text) == false)
                {
                    return;
                }
                this.ShowAccountCharInfoList(Convert.ToInt32(textBoxAddAID.Text));

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Serializes every row that matches the last search keyword to JSON, copies it to the
        /// clipboard and reports success or failure in a dialog.
        /// </summary>
        private void btnUploadClickEvent(object sender, RoutedEventArgs e)
        {
            // Created before the try so the catch can reuse the same window for the failure
            // message.
            WindowErrorMessage errorMsgWnd = new WindowErrorMessage();
            try
            {
				string strList = Newtonsoft.Json.JsonConvert.SerializeObject(GetAidInfoListAll());
				Clipboard.SetText(strList);


                errorMsgWnd.SetImage("/image/icon/notification.png");
                errorMsgWnd.SetTitleImage("/image/icon/notification.png");
                errorMsgWnd.SetTitleText("성공");
				errorMsgWnd.ErrorMessage = "클립보드에 복사되었습니다.";
				errorMsgWnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                errorMsgWnd.Owner = Application.Current.MainWindow;
                errorMsgWnd.ShowInTaskbar = false;
				errorMsgWnd.ShowDialog();
			}
			catch (Exception ex)
            {
				errorMsgWnd.SetTitleText("실패");
				errorMsgWnd.SetImage("/image/icon/notification.png");
				errorMsgWnd.ErrorMessage = "클립보드에 복사가 실패하였습니다.";
				errorMsgWnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				errorMsgWnd.Owner = Application.Current.MainWindow;
				errorMsgWnd.ShowInTaskbar = false;
				errorMsgWnd.ShowDialog();
			}

        }

        /// <summary>
        /// Asks for JSON in a modal window. If the window returns true, it imports the rows on a
        /// worker thread and then refreshes the list.
        /// </summary>
        private async void btnDownloadClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowAddBlackListJson addBlackListJsonWnd = new WindowAddBlackListJson()
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = Application.Current.MainWindow,
                    ShowInTaskbar = false,
                };
                if (addBlackListJsonWnd.ShowDialog() == true)
                {
                    await Task.Run(() =>
                    {
                        // The window is already closed, and only its stored m_json string is read
                        // here.
                        string jsonStr = addBlackListJsonWnd.m_json;
                        this.importBlackList(jsonStr);
                    });
                    // The import has set the flag back, so this refresh is not refused.
                    btnSearchClickEvent(null, null);
                }


			}
			catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Parses a JSON array of AID objects and inserts each one with INSERT OR IGNORE. A null
        /// parse result becomes an empty list. A row whose insert throws is skipped and the loop
        /// continues. A parse failure is shown in a message box and nothing is inserted.
        /// </summary>
        private void importBlackList(string json)
        {
            try
            {
                ObservableCollection<RagAccountInfo.AID> list = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<RagAccountInfo.AID>>(json) ?? new ObservableCollection<RagAccountInfo.AID>();
                // Holding the flag blocks searches, page clicks and arrows from the UI while rows
                // are being inserted.
                bIsSearchFinished = false;
                string baseQuery = "INSERT OR IGNORE INTO aid_black_list(aid, detail, extraInfo) values ";
                foreach (var item in list)
                {
                    try
                    {
                        // Unlike the add button, this insert also fills extraInfo. Both text
                        // values are escaped and quoted.
                        db.ExecuteQuery(baseQuery + "(" + item.aid.ToString() + ", '" + EscapeSqlText(item.detail) + "', '" + EscapeSqlText(item.extraInfo) + "');");
                    }
                    catch
                    {
                        continue;
                    }
                }
                bIsSearchFinished = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }
    }
}
