/*
 * Runs a character-name search against a chosen game server and shows the results in two ten-row
 * grids with numbered page buttons in groups of ten. Search, page and group clicks each run a
 * helper query on a worker thread, then hand the rows and button changes back to the UI thread.
 * Each result row is tagged by checking its account id against a local SQLite black-list table,
 * and can open dialogs for the account's characters, the guild's members or the black-list entry.
 * The shared flags keep a second load or popup from starting while one is still running.
 */
using JalvoTro;
using RagAccountInfo;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    using SQLiteWrapHelper;
	/// <summary>
	/// PageSearchCharacter.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageSearchCharacter : Page
	{
        /// <summary>
        /// Page number currently loaded. The helper reads it, and the previous/next handlers derive
        /// the next group of ten from it.
        /// </summary>
        public int currPageNum;
        /// <summary>
        /// First page number of the current button group, such as 1, 11 or 21.
        /// </summary>
        public int currPageStartIndex;
        /// <summary>
        /// Local database shared by every black-list lookup and insert on this page.
        /// </summary>
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        /// <summary>
        /// Server and keyword captured when Search is pressed, so later page clicks query the same
        /// search even if the text box or combo box has changed since.
        /// </summary>
        GlobalRagInfo.SearchInfo currSearchInfo = new GlobalRagInfo.SearchInfo();
        /// <summary>
        /// Button that currently has the SlateGray highlight, so the next page click can reset its
        /// background.
        /// </summary>
        Button btnCurrSelectPage = null;
        /// <summary>
        /// Set false while any search or page load is running, so overlapping clicks are ignored.
        /// The account and black-list buttons also check it.
        /// </summary>
        bool bIsSearchFinished = true;
        /// <summary>
        /// Guild popup guard. A popup opens only when this and the account guard are both true.
        /// </summary>
        bool bIsGuildCharFinished = true;
        bool bIsAccountCharFinished = true;
        /// <summary>
        /// Filled by the helper through a ref argument on every list query. It decides whether the
        /// previous/next buttons are shown and whether Next does anything.
        /// </summary>
        bool bIsCurrResultNextPageExist = false;

        public PageSearchCharacter()
        {
            this.InitializeComponent();

            // Hides the paging arrows and the loading image until a search produces results.
            InitData();
        }

 
        public void InitData()
        {
            this.buttonPreviousPage.Visibility = System.Windows.Visibility.Collapsed;
            this.buttonNextPage.Visibility = System.Windows.Visibility.Collapsed;
            this.imageLoading.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds a SQL literal for the black-list queries. Numeric text is written as a bare
        /// number, and other text is quoted with each single quote doubled, e.g. "123" gives 123
        /// and "O'Neil" gives 'O''Neil'.
        /// </summary>
        private static string ToSqlValue(string value)
        {
            long number;
            // Text that parses as a long is written back from the parsed value, so leading zeros
            // or a plus sign are dropped, e.g. "0042" gives 42.
            if (long.TryParse(value, out number))
            {
                return number.ToString();
            }

            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        private async void btnSearchClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // A click while a load is running is ignored rather than queued.
                if (bIsSearchFinished == true)
                {
                    // Keywords shorter than two characters are refused with a dialog before any
                    // query or flag change.
                    if (String.IsNullOrEmpty(this.textBoxUserID.Text) || this.textBoxUserID.Text.Length < 2)
                    {
                        WindowErrorMessage windowErrorMessage = new WindowErrorMessage();
                        windowErrorMessage.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        windowErrorMessage.Owner = Application.Current.MainWindow;
                        windowErrorMessage.ShowInTaskbar = false;
                        windowErrorMessage.ErrorMessage = "캐릭터 이름을 2글자 이상 넣어주세요.";
                        windowErrorMessage.SetImage("/image/icon/notification.png");
                        windowErrorMessage.ShowDialog();

                        return;
                    }

                    // The flag is not set back here after the await. The UI callback posted at the
                    // end of LoadAllCharacterInfo sets it true.
                    bIsSearchFinished = false;

                    // Clears the previous result: arrows, both grids and every page button, and
                    // shows the loading image while the query runs.
                    this.buttonPreviousPage.Visibility = System.Windows.Visibility.Collapsed;
                    this.buttonNextPage.Visibility = System.Windows.Visibility.Collapsed;
                    this.imageLoading.Visibility = System.Windows.Visibility.Visible;
                    this.dataGridItemList.ItemsSource = null;
                    this.dataGridItemList2.ItemsSource = null;
                    this.stackPanelPaging.Children.Clear();

                    // The server id and keyword are stored before the worker starts, because
                    // LoadAllCharacterInfo reads them from currSearchInfo rather than from the
                    // controls.
                    currSearchInfo.Server = GlobalRagInfo.RagServer.CheckServerIdFromServerName(this.comboBoxSelectServer.Text);
                    currSearchInfo.SearchKeyword = this.textBoxUserID.Text;

                    // The query and per-row lookups block, so they run on the thread pool. UI
                    // changes come back through the dispatcher.
                    await Task.Run(() =>
                    {
                        LoadAllCharacterInfo();
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on a worker thread. Loads page 1 of the current search, falls back to an exact
        /// single-character lookup when the list is empty, pushes rows to the grids, and posts the
        /// button build and flag reset to the UI thread.
        /// </summary>
        private void LoadAllCharacterInfo()
        {
            try
            {
                // A new search always starts at page 1 and button group 1.
                currPageNum = 1;
                currPageStartIndex = 1;
                int maxPage = 0;
                int minPage = 0;

                RagAccountInfo.Server server = GlobalRagInfo.RagServer.ConvertServerName(currSearchInfo.Server);

                // The helper fills minPage, maxPage and the next-page flag through the ref
                // arguments.
                ObservableCollection<CharacterInfo> list = UpdateCharacterInfoList(ref minPage, ref maxPage, ref bIsCurrResultNextPageExist, server);

                // An empty list triggers an exact name lookup, so a character the list search
                // misses can still appear as a single row.
                if (list.Count == 0)
                {
                    CharacterInfo charInfo = UpdateCharacterInfo(server);

                    // Rows not on the black list get the baphomet icon, and black-listed rows keep
                    // the bomb icon set by UpdateCharacterInfo. Freeze makes the bitmap usable
                    // from the UI thread even though it was built on this worker thread.
                    if (charInfo.bIsBlackList == false)
                    {
                        BitmapImage bitMap = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/baphomet.png"));
                        bitMap.Freeze();
                        charInfo.charImage = bitMap;
                    }

                    // UpdateCharacterInfo returns an empty CharacterInfo when nothing is found, so
                    // a missing aid means no row is added.
                    if (String.IsNullOrEmpty(charInfo.aid) == false)
                    {
                        list.Add(charInfo);
                    }
                }

                DivideCharacterInfo(list);

                // Control and button work must happen on the UI thread. It is queued at Background
                // priority after the grid updates DivideCharacterInfo posted above, so it runs
                // after them.
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    // CreatePageButtons takes an end page number, not a count. Starting at 1, this
                    // is the smaller of 10 and maxPage, e.g. maxPage 4 gives buttons 1 to 4 and
                    // maxPage 37 gives buttons 1 to 10.
                    int size = 10;
                    if (maxPage < size)
                    {
                        size = maxPage;
                    }

                    // maxPage 0 means the helper reported no pages, so no buttons are built.
                    if (maxPage != 0)
                    {
                        CreatePageButtons(currPageStartIndex, size, currPageNum);
                        // Both arrows are shown together only when the helper reported a further
                        // page.
                        if (bIsCurrResultNextPageExist)
                        {
                            this.buttonPreviousPage.Visibility = System.Windows.Visibility.Visible;
                            this.buttonNextPage.Visibility = System.Windows.Visibility.Visible;
                        }                        
                    }
                    this.imageLoading.Visibility = System.Windows.Visibility.Collapsed;
                    // Setting the flag here, on the UI thread after the rows and buttons are in
                    // place, lets the next search or page click run.
                    bIsSearchFinished = true;
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Queries one page of the name search for currPageNum and fills in each row's charid, aid
        /// and black-list icon. The ref arguments pass through the helper's paging results. Any
        /// failure returns whatever list was built so far, possibly empty.
        /// </summary>
        private ObservableCollection<CharacterInfo> UpdateCharacterInfoList(ref int minPageNum, ref int maxPageNum, ref bool bIsNextPageExist, RagAccountInfo.Server server)
        {
            ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();

            try
            {
                RagDoramHelper helper = new RagDoramHelper();

                list =  helper.SearchAllCharacterInfo(currSearchInfo.SearchKeyword, server, currPageNum, ref minPageNum, ref maxPageNum, ref bIsNextPageExist);
                // For each listed character, an exact lookup by name supplies the charid and aid
                // that the black-list check and the account popup need.
                foreach (CharacterInfo charInfo in list)
                {

                    // Each row has its own try, so a failed lookup leaves that row unchanged and
                    // the loop goes on to the next one.
                    try
                    {
                        CharacterInfo tempInfo = helper.SearchCharacterInfo(charInfo.charname, server);
                        if (tempInfo != null)
                        {
                            charInfo.charid = tempInfo.charid;
                            charInfo.aid = tempInfo.aid;
                        }

                        // A match in aid_black_list marks the row and swaps its icon for the bomb.
                        // The bitmap is frozen because the grid reads it from the UI thread.
                        if (db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid = " + ToSqlValue(charInfo.aid) + ";") > 0)
                        {
                            charInfo.bIsBlackList = true;
                            BitmapImage bitMap = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/bomb.png"));
                            bitMap.Freeze();
                            charInfo.charImage = bitMap;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Exact lookup for the current keyword. Returns a copy made with the CharacterInfo copy
        /// constructor, with the black-list mark and icon set when the aid is listed. Returns a
        /// fresh empty CharacterInfo when no aid is found or the lookup throws.
        /// </summary>
        private CharacterInfo UpdateCharacterInfo(RagAccountInfo.Server server)
        {
            CharacterInfo charInfo = new CharacterInfo();

            try
            {
                RagDoramHelper helper = new RagDoramHelper();

                CharacterInfo tempInfo = helper.SearchCharacterInfo(currSearchInfo.SearchKeyword, server);

                // Without an aid the black-list query and the copy are skipped, and the caller
                // sees an empty aid and adds no row.
                if (String.IsNullOrEmpty(tempInfo.aid))
                {
                    return charInfo;
                }

                if (db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid = " + ToSqlValue(tempInfo.aid) + ";") > 0)
                {
                    tempInfo.bIsBlackList = true;
                    BitmapImage bitMap = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/bomb.png"));
                    bitMap.Freeze();
                    tempInfo.charImage = bitMap;
                }

                charInfo = new CharacterInfo(tempInfo);
            }
            catch (Exception)
            {
            }

            return charInfo;
        }

        /// <summary>
        /// Loads the page number stored in the clicked button's Tag, then moves the SlateGray
        /// highlight from the previous button to this one.
        /// </summary>
        private async void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    bIsSearchFinished = false;

                    this.imageLoading.Visibility = System.Windows.Visibility.Visible;
                    // CreatePageButtons stores the page number as a boxed int in Tag, so the cast
                    // unboxes it directly.
                    int index = (int)(sender as Button).Tag;

                    await Task.Run(() =>
                    {
                        ChangeDataGridByPageButtonClick(index);
                    });

                    // Unlike a search, the flag and loading image are reset here after the await,
                    // on the UI thread.
                    this.imageLoading.Visibility = System.Windows.Visibility.Collapsed;


                    // The old highlight is cleared before the new button takes it, so only one
                    // button stays SlateGray.
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    btnCurrSelectPage = sender as Button;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    bIsSearchFinished = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads currPageNum without rebuilding the page buttons. Used after a black-list insert
        /// so the changed row shows its new icon.
        /// </summary>
        private async void RefreshCurrentPage()
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    bIsSearchFinished = false;

                    this.imageLoading.Visibility = System.Windows.Visibility.Visible;

                    await Task.Run(() =>
                    {
                        ChangeDataGridByPageButtonClick(currPageNum);
                    });

                    this.imageLoading.Visibility = System.Windows.Visibility.Collapsed;

                    bIsSearchFinished = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds one button for each page number from startIndex to endIndex inclusive, wires each
        /// to btnPageClickEvent and highlights the one equal to selectedIndex. E.g. (11, 20, 11)
        /// adds ten buttons labelled 11 to 20 with 11 highlighted.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            // Both bounds 0 means there are no pages, so nothing is added.
            if (startIndex == 0 && endIndex == 0)
            {
                return;
            }

            // If endIndex is below startIndex the loop body never runs and no buttons are added.
            for (int index = startIndex; index <= endIndex; ++index)
            {
                Button button = new Button();
                button.Content = (index).ToString();
                button.Tag = index;
                button.MinWidth = 25;
                button.Margin = new System.Windows.Thickness(3, 0, 3, 0);
                button.HorizontalAlignment = HorizontalAlignment.Stretch;
                button.BorderThickness = new Thickness(0);
                button.Background = new SolidColorBrush(Colors.White);
                button.IsTabStop = false;
                
                button.Click += btnPageClickEvent;
                this.stackPanelPaging.Children.Add(button);

                if (index == selectedIndex)
                {
                    // The highlighted button is recorded so the next page click can reset its
                    // background.
                    btnCurrSelectPage = button;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. Loads the given page for the stored search with the same
        /// empty-list fallback as LoadAllCharacterInfo, and hands the rows to DivideCharacterInfo.
        /// It leaves the page buttons alone.
        /// </summary>
        private void ChangeDataGridByPageButtonClick(int index)
        {
            try
            {
                // currPageNum is set first because UpdateCharacterInfoList reads it as the page to
                // query.
                currPageNum = index;

                int maxPageNum = 0;
                int minPageNum = 0;

                RagAccountInfo.Server server = GlobalRagInfo.RagServer.ConvertServerName(currSearchInfo.Server);

                // The next-page flag is refreshed here too, though this path does not change the
                // arrows' visibility.
                ObservableCollection<CharacterInfo> list = UpdateCharacterInfoList(ref minPageNum, ref maxPageNum, ref bIsCurrResultNextPageExist, server);

                if (list.Count == 0)
                {
                    CharacterInfo charInfo = UpdateCharacterInfo(server);

                    if (charInfo.bIsBlackList == false)
                    {
                        BitmapImage bitMap = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/baphomet.png"));
                        bitMap.Freeze();
                        charInfo.charImage = bitMap;
                    }

                    if (String.IsNullOrEmpty(charInfo.aid) == false)
                    {
                        list.Add(charInfo);
                    }
                }

                DivideCharacterInfo(list);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves to the previous group of ten pages and loads that group's first page. E.g. page 23
        /// gives offset 20, start 11 and buttons 11 to 20. Page 20 gives offset 10, start 1 and
        /// buttons 1 to 10. From page 5 the offset is 0 and nothing is loaded.
        /// </summary>
        private async void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    bIsSearchFinished = false;

                    this.imageLoading.Visibility = System.Windows.Visibility.Visible;

                    int iPageOffset = 0;

                    // A page that ends a group, such as 20, belongs to the group 11 to 20, so the
                    // offset steps back a full ten instead of rounding down.
                    if (this.currPageNum % 10 == 0)
                    {
                        iPageOffset = currPageNum - 10;
                    }
                    else
                    {
                        iPageOffset = (currPageNum / 10) * 10;
                    }

                    // An offset of 0 means the current group is already 1 to 10, so there is no
                    // earlier group to load.
                    if (iPageOffset > 0)
                    {
                        currPageStartIndex = iPageOffset - 9;
                        currPageNum = currPageStartIndex;

                        int maxPageNum = 0;
                        int minPageNum = 0;

                        RagAccountInfo.Server server = GlobalRagInfo.RagServer.ConvertServerName(currSearchInfo.Server);

                        ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();
                        // Only the query runs on the worker. The list is captured in the closure
                        // and read after the await, back on the UI thread.
                        await Task.Run(() =>
                        {
                            list = UpdateCharacterInfoList(ref minPageNum, ref maxPageNum, ref bIsCurrResultNextPageExist, server);
                        });

                        if (btnCurrSelectPage != null)
                        {
                            btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                        }
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                        // Old buttons are removed. CreatePageButtons then adds the new group and
                        // points btnCurrSelectPage at the button for currPageNum.
                        this.stackPanelPaging.Children.Clear();

                        DivideCharacterInfo(list);

                        // The group ends at iPageOffset, e.g. 20 for the group 11 to 20.
                        CreatePageButtons(currPageStartIndex, iPageOffset, currPageNum);
                    }

                    this.imageLoading.Visibility = System.Windows.Visibility.Collapsed;

                    bIsSearchFinished = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves to the next group of ten pages when the last query reported a further page. E.g.
        /// page 23 gives offset 30 and the new group starts at 31. Page 20 gives offset 20 and the
        /// new group starts at 21.
        /// </summary>
        private async void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    bIsSearchFinished = false;

                    this.imageLoading.Visibility = System.Windows.Visibility.Visible;

                    int iPageOffset = 0;

                    // For a page that ends a group, such as 20, the page number itself is the end
                    // of the current group.
                    if (currPageNum % 10 == 0)
                    {
                        iPageOffset = currPageNum;
                    }
                    else
                    {
                        iPageOffset = (currPageNum / 10) * 10 + 10;
                    }

                    // Uses the flag from the most recent query. The query below then refreshes it
                    // for the new group.
                    if(bIsCurrResultNextPageExist)
                    {
                        currPageStartIndex = iPageOffset + 1;
                        currPageNum = currPageStartIndex;

                        int maxPageNum = 0;
                        int minPageNum = 0;

                        RagAccountInfo.Server server = GlobalRagInfo.RagServer.ConvertServerName(currSearchInfo.Server);

                        ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();
                        // The query runs off the UI thread, and the list and maxPageNum are read
                        // after the await.
                        await Task.Run(() =>
                        {
                            list = UpdateCharacterInfoList(ref minPageNum, ref maxPageNum, ref bIsCurrResultNextPageExist, server);
                        });

                        if (btnCurrSelectPage != null)
                        {
                            btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                        }
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                        this.stackPanelPaging.Children.Clear();

                        DivideCharacterInfo(list);

                        // The group ends at the maxPageNum the helper reports for the new page,
                        // e.g. start 31 and max 34 give buttons 31 to 34.
                        CreatePageButtons(currPageStartIndex, maxPageNum, currPageNum);
                    }

                    this.imageLoading.Visibility = System.Windows.Visibility.Collapsed;

                    bIsSearchFinished = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Enter in the search box runs the same handler as the Search button. KeyEventArgs is a
        /// RoutedEventArgs, so it can be passed straight through.
        /// </summary>
        private void keyDownTextBoxEvent(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btnSearchClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Splits the rows across the two grids: up to ten in the first and rows 11 to 20 in the
        /// second. Rows past the twentieth are not bound to either grid. Every change is posted to
        /// the dispatcher, so this can be called from a worker thread.
        /// </summary>
        private void DivideCharacterInfo(ObservableCollection<CharacterInfo> list)
        {
            try
            {
                int listCount = list.Count;
                // Both grids are cleared first. Posts at the same priority run in the order
                // queued, so each clear runs before the assignment queued after it.
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    this.dataGridItemList.ItemsSource = null;
                }));
                this.dataGridItemList2.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    this.dataGridItemList2.ItemsSource = null;
                }));

                // With more than ten rows the list is split. Take and Skip are lazy LINQ views
                // over the same collection, read when the grids bind them.
                if (listCount > 10)
                {
                    this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                    {
                        this.dataGridItemList.ItemsSource = list.Take(10);
                    }));
                    this.dataGridItemList2.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                    {
                        this.dataGridItemList2.ItemsSource = list.Skip(10).Take(10);
                    }));
                }
                else
                {
                    // With ten rows or fewer the whole collection goes to the first grid, and the
                    // second keeps the null set above.
                    this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                    {
                        this.dataGridItemList.ItemsSource = list;
                    }));
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The row comes from the clicked link, whether or not that row is selected.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Hyperlink is a FrameworkContentElement rather than a FrameworkElement, so its
            // DataContext is read through that type.
            try
            {
                CharacterInfo charInfo = (sender as FrameworkContentElement).DataContext as CharacterInfo;
                if (charInfo != null)
                {
                    ShowGuildCharInfoList(charInfo);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Second-grid version of Hyperlink_Click: opens the guild popup for the clicked row's
        /// character.
        /// </summary>
        private void Hyperlink_Click2(object sender, RoutedEventArgs e)
        {
            try
            {
                CharacterInfo charInfo = (sender as FrameworkContentElement).DataContext as CharacterInfo;
                if (charInfo != null)
                {
                    ShowGuildCharInfoList(charInfo);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the account's character list for the row, but only when no search or page load is
        /// running.
        /// </summary>
        private void btnAccountInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    CharacterInfo charInfo = (sender as FrameworkElement).DataContext as CharacterInfo;
                    if (charInfo != null)
                    {
                        ShowAccountCharInfoList(charInfo);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the black-list dialog for the row: an add dialog if the account is not listed,
        /// otherwise a view of the stored detail. It is ignored while a load runs.
        /// </summary>
        private void btnInformation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    CharacterInfo charInfo = (sender as FrameworkElement).DataContext as CharacterInfo;
                    if (charInfo != null)
                    {
                        ShowAddViewBlackListInfo(charInfo);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Second-grid counterpart of btnAccountInfo_Click.
        /// </summary>
        private void btnAccountInfo2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    CharacterInfo charInfo = (sender as FrameworkElement).DataContext as CharacterInfo;
                    if (charInfo != null)
                    {
                        ShowAccountCharInfoList(charInfo);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Second-grid counterpart of btnInformation_Click.
        /// </summary>
        private void btnInformation2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsSearchFinished == true)
                {
                    CharacterInfo charInfo = (sender as FrameworkElement).DataContext as CharacterInfo;
                    if (charInfo != null)
                    {
                        ShowAddViewBlackListInfo(charInfo);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Branches on the row's bIsBlackList flag, which is set during the page load, not re-read
        /// from the database here.
        /// </summary>
        private void ShowAddViewBlackListInfo(CharacterInfo charInfo)
        {
            try
            {
                if (charInfo.bIsBlackList == false)
                {
                    WindowAddBlackListInfo windowAddBlackListInfo = new WindowAddBlackListInfo();
                    windowAddBlackListInfo.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    windowAddBlackListInfo.Owner = Application.Current.MainWindow;
                    windowAddBlackListInfo.ShowInTaskbar = false;
                    windowAddBlackListInfo.SetAid(charInfo.aid);
                    bool? bIsOK = windowAddBlackListInfo.ShowDialog();

                    // Only a dialog closed with true writes a row. The detail text has its quotes
                    // doubled the same way ToSqlValue does for strings.
                    if (bIsOK == true)
                    {
                        // INSERT OR IGNORE makes SQLite skip a row that would break a constraint
                        // on the table instead of raising an error.
                        db.ExecuteQuery("INSERT OR IGNORE INTO aid_black_list(aid, detail) values (" + ToSqlValue(charInfo.aid) + ", '" + (windowAddBlackListInfo.m_detail ?? string.Empty).Replace("'", "''") + "');");

                        // The page is reloaded so this row's bomb icon and black-list flag come
                        // from the table.
                        RefreshCurrentPage();
                    }
                }
                else
                {
                    WindowViewBlackListDetail windowViewBlackListDetail = new WindowViewBlackListDetail();
                    windowViewBlackListDetail.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    windowViewBlackListDetail.Owner = Application.Current.MainWindow;
                    windowViewBlackListDetail.ShowInTaskbar = false;

                    // SelectInstance is asked for the detail column of the row matching this aid.
                    string detail = db.SelectInstance("SELECT * FROM aid_black_list WHERE aid=" + ToSqlValue(charInfo.aid) + ";", "detail");

                    windowViewBlackListDetail.SetAid(charInfo.aid);
                    windowViewBlackListDetail.SetDetail(detail);
                    windowViewBlackListDetail.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fetches every character on the row's account on a worker thread, then shows them in a
        /// modal dialog. The guard flag stays false until the dialog closes, so a second guild or
        /// account popup cannot open meanwhile.
        /// </summary>
        private async void ShowAccountCharInfoList(CharacterInfo charInfo)
        {
            try
            {
                // Either popup in progress blocks this one, so at most one guild or account popup
                // is open at a time.
                if (bIsGuildCharFinished == false || bIsAccountCharFinished == false)
                {
                    return;
                }

                bIsAccountCharFinished = false;

                RagDoramHelper helper = new RagDoramHelper();

                RagAccountInfo.Server server = GlobalRagInfo.RagServer.ConvertServerName(currSearchInfo.Server);
                ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();
                await Task.Run(() =>
                {
                    // The list is assigned inside the worker lambda and read after the await, on
                    // the UI thread.
                    list = GetAccountCharInfoAsyn(charInfo, server);
                });


                WindowAccountCharList windowAccountCharList = new WindowAccountCharList();
                windowAccountCharList.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                windowAccountCharList.Owner = Application.Current.MainWindow;
                windowAccountCharList.ShowInTaskbar = false;
                windowAccountCharList.SetAid(charInfo);
                windowAccountCharList.SetCharInfo(list);
                windowAccountCharList.ShowDialog();

                // ShowDialog blocks until the dialog closes, so the flag is released only after
                // the user dismisses it.
                bIsAccountCharFinished = true;
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Loads the guild members of the row's character on a worker thread and shows them in a
        /// modal dialog, using the same shared guard pair as the account popup.
        /// </summary>
        private async void ShowGuildCharInfoList(CharacterInfo charInfo)
        {
            try
            {
                if (bIsGuildCharFinished == false || bIsAccountCharFinished == false)
                {
                    return;
                }

                bIsGuildCharFinished = false;

                RagDoramHelper helper = new RagDoramHelper();

                RagAccountInfo.Server server = GlobalRagInfo.RagServer.ConvertServerName(currSearchInfo.Server);
                ObservableCollection<CharacterInfo> list = helper.SearchGuildInfo(charInfo.charid, charInfo.guildID, server);
                await Task.Run(() =>
                {
                    // The list shown in the dialog is the one built on the worker by
                    // GetGuildCharInfoAsync, which adds job, ids and black-list marks to each
                    // member.
                    list = GetGuildCharInfoAsync(charInfo, server);
                });

                WindowGuildCharList windowGuildCharList = new WindowGuildCharList();
                windowGuildCharList.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                windowGuildCharList.Owner = Application.Current.MainWindow;
                windowGuildCharList.ShowInTaskbar = false;
                windowGuildCharList.SetBaseInfo(charInfo);
                windowGuildCharList.SetCharInfo(list);
                windowGuildCharList.ShowDialog();

                // Released only after the modal dialog closes.
                bIsGuildCharFinished = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on a worker thread. Gets the guild members for the character's charid and guildID,
        /// then an exact lookup per member supplies job, charid and aid and a black-list check sets
        /// the flag. Unlike the main list, members get no icon here.
        /// </summary>
        private ObservableCollection<CharacterInfo> GetGuildCharInfoAsync(CharacterInfo charInfo, RagAccountInfo.Server server)
        {
            ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();
            try
            {
                RagDoramHelper helper = new RagDoramHelper();

                list = helper.SearchGuildInfo(charInfo.charid, charInfo.guildID, server);
                // One shared try surrounds the loop, so an exception on any member stops the
                // enrichment of the rest, and the list is returned as it stands.
                foreach (CharacterInfo info in list)
                {
                    CharacterInfo tempInfo = new CharacterInfo();
                    tempInfo = helper.SearchCharacterInfo(info.charname, server);
                    if (tempInfo != null)
                    {
                        info.charjob = tempInfo.charjob;
                        info.charid = tempInfo.charid;
                        info.aid = tempInfo.aid;

                        if (db.SelectDataCount("SELECT COUNT(*) FROM aid_black_list WHERE aid = " + ToSqlValue(info.aid) + ";") > 0)
                        {
                            info.bIsBlackList = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Runs on a worker thread. Gets every character on the given aid and labels each with a
        /// two-character server tag taken from the start of the RagServerName string value for the
        /// search's server.
        /// </summary>
        private ObservableCollection<CharacterInfo> GetAccountCharInfoAsyn(CharacterInfo charInfo, RagAccountInfo.Server server)
        {
            ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();
            try
            {
                RagDoramHelper helper = new RagDoramHelper();

                list = helper.SearchAccountAllInfo(charInfo.aid, server);

                GlobalRagInfo.RagServerName serverName = GlobalRagInfo.RagServerName.LOKI;
                // Halpha and Triting map to their own names. Any other server falls back to LOKI.
                if (server == RagAccountInfo.Server.Halpha)
                {
                    serverName = GlobalRagInfo.RagServerName.LHALPHA;
                }
                else if (server == RagAccountInfo.Server.Triting)
                {
                    serverName = GlobalRagInfo.RagServerName.LTRITING;
                }
                else
                {
                    serverName = GlobalRagInfo.RagServerName.LOKI;
                }

                foreach (CharacterInfo tempInfo in list)
                {
                    // Substring(0, 2) keeps only the first two characters of the enum's string
                    // value as the row's server label.
                    tempInfo.server = GlobalRagInfo.StringEnum.GetStringValue(serverName).Substring(0, 2);
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// The character name is copied from the clicked button's row.
        /// </summary>
        private void buttonCharId1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CharacterInfo charInfo = (sender as FrameworkElement).DataContext as CharacterInfo;
                if (charInfo != null)
                {
                    Clipboard.SetText(charInfo.charname);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Second-grid counterpart of buttonCharId1_Click: copies the row's character name to the
        /// clipboard.
        /// </summary>
        private void buttonCharId2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CharacterInfo charInfo = (sender as FrameworkElement).DataContext as CharacterInfo;
                if (charInfo != null)
                {
                    Clipboard.SetText(charInfo.charname);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
