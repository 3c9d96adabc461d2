/*
 * Shows a paged, keyword-filtered list of items from an SQLite store in a data grid. The numbered
 * page buttons come in blocks of ten, and the previous and next buttons jump between blocks. A
 * search counts the matches, works out the page count, loads page 1 and builds the first block of
 * buttons. After that, the page and block buttons each fetch one page using the keyword saved at
 * search time. Shared fields hold the current page, the first page of the shown block, the total
 * pages and the highlighted button, so paging relies on a search having run first. The add, modify
 * and delete buttons rerun the search to refresh the list.
 */
namespace RagDoram {
    using SQLiteWrapHelper;
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Threading.Tasks;
    using System.Security.Cryptography;
    /// <summary>
    /// PageDatabaseItemControl.xaml 상호 작용 논리
    /// </summary>
    public partial class PageDatabaseItemControl : Page 
    {
        /// <summary>
        /// Created in the constructor; every query on this page goes through it.
        /// </summary>
        SQLiteWrapHelper db;
        /// <summary>
        /// Folder next to the entry assembly that holds item images, one subfolder per numeric item
        /// type, each file named by item ID with a .png extension.
        /// </summary>
        string imagePrePath = "";
        int dataTotalCount = 0;
        /// <summary>
        /// Current page number, 1-based once a search has run.
        /// </summary>
        int currPageNum = 0;
        /// <summary>
        /// First page number of the block of page buttons now shown, e.g. 11 for the block 11..20.
        /// </summary>
        int currPageStartIndex = 0;
        int searchTotalPage = 0;
        /// <summary>
        /// Used both as rows per page and as page buttons per block.
        /// </summary>
        const int RESULT_PAGE_SIZE = 10;
        /// <summary>
        /// Button now highlighted, kept so its background can be reset when another page is picked.
        /// </summary>
        Button btnCurrSelectPage;
        /// <summary>
        /// Keyword captured when the search runs, so paging keeps the same filter even if the text
        /// box is edited later.
        /// </summary>
        string currSearchKeyword = "";
        public PageDatabaseItemControl()
        {
            InitializeComponent();
            // Resets the paging controls before db exists, so InitData must not touch the
            // database.
            InitData();
       
            try
            {
                imagePrePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                imagePrePath += "\\_data\\image\\";
                db = new SQLiteWrapHelper(string.Empty);
                textBoxSearchKeyword.Text = "";
                // Runs the first search with an empty keyword, so the grid is filled when the page
                // opens.
                btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {
                WindowErrorMessage.ShowFailure("아이템 데이터베이스 열기에 실패하였습니다.", ex);
            }
        }
        public void InitData()
        {
            buttonPreviousPage.Visibility = Visibility.Hidden;
            buttonNextPage.Visibility = Visibility.Hidden;
            dataGridItemList.ItemsSource = null;
            textBoxSearchKeyword.Text = "";
            stackPanelPaging.Children.Clear();
            currPageNum = 0;
            currPageStartIndex = 0;
        }
        /// <summary>
        /// The same search is started by the button, the Enter key, the constructor and the add,
        /// modify and delete handlers.
        /// </summary>
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                buttonPreviousPage.Visibility = Visibility.Hidden;
                buttonNextPage.Visibility = Visibility.Hidden;
                // The text box is read here, on the UI thread, because WPF controls cannot be read
                // from the worker thread used next.
                currSearchKeyword = textBoxSearchKeyword.Text;
                // The worker only queues a dispatcher callback, so the database queries and grid
                // updates run on the UI thread at Background priority.
                await Task.Run(() => { LoadItemInfoFromDatabase(); });
            }
            catch (Exception) { }
        }
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    // The queued work runs after this method has returned, so its failures are
                    // caught and reported here rather than by the outer try.
                    try
                    {
                        dataTotalCount = db.SelectItemCount(currSearchKeyword);
                        // Ceiling division: 23 matches give 2 + 1 = 3 pages, 20 give 2, and 0 give
                        // 0.
                        if (dataTotalCount % RESULT_PAGE_SIZE == 0)
                            searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE;
                        else
                            searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE + 1;
                        // A new search always starts on page 1 with the first block of buttons.
                        currPageNum = 1; currPageStartIndex = 1;
                        // Offset (1 - 1) * 10 = 0, so the first ten matching rows.
                        List<DBItemInfo> itemList = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                        LoadImages(ref itemList);
                        dataGridItemList.ItemsSource = itemList;
                        stackPanelPaging.Children.Clear();
                        int endIndex = RESULT_PAGE_SIZE;
                        // The first block shows at most ten buttons: 3 pages give buttons 1..3,
                        // and 0 pages give endIndex 0, so no buttons.
                        if (searchTotalPage < endIndex)
                            endIndex = searchTotalPage;
                        CreatePageButtons(currPageStartIndex, endIndex, currPageNum);
                        // The block buttons appear only when there is a second block, that is 11
                        // or more pages.
                        if (searchTotalPage > RESULT_PAGE_SIZE)
                        {
                            buttonPreviousPage.Visibility = Visibility.Visible;
                            buttonNextPage.Visibility = Visibility.Visible;
                        }
                    }
                    catch (Exception ex)
                    {
                        WindowErrorMessage.ShowFailure("아이템 정보 조회에 실패하였습니다.", ex);
                    }
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets each item's image and plain-text detail in place on the objects the list already
        /// holds.
        /// </summary>
        private void LoadImages(ref List<DBItemInfo> list)
        {
            try
            {
                string path = "";
                foreach (var item in list)
                {
                    // A failure on one item leaves that item as it is and goes on with the next.
                    try
                    {
                        // The type is turned into a number to pick the subfolder, e.g. type 4 and
                        // ID 501 give a folder named 4 and a file named 501.png.
                        path = imagePrePath + Convert.ToInt32(item.ItemType) + @"\" + item.ItemID.ToString() + ".png";
                        if (!File.Exists(path))
                            item.ItemImage = new BitmapImage(new Uri("image/icon/no-img.gif", UriKind.Relative));
                        else
                            item.ItemImage = RagDoramUtil.BitmapFromUri(path);
                        // Strips HTML so the grid shows plain text.
                        item.ItemDetail = RagDoramUtil.StripHTML(item.ItemDetail);
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnItemSearch_Click(sender, e);
            }
        }

        /// <summary>
        /// Shared by every numbered button; the page stays inside the current block, so the buttons
        /// are not rebuilt.
        /// </summary>
        private void btnPageClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Tag holds the page number as an int, set in CreatePageButtons.
                currPageNum = (int)(sender as Button).Tag;
                // Page 3 skips (3 - 1) * 10 = 20 rows and takes the next 10.
                List<DBItemInfo> list = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                
                LoadImages(ref list);

                dataGridItemList.ItemsSource = list;
                // Moves the highlight: the old button is cleared and the clicked one is marked.
                if (btnCurrSelectPage != null)
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                btnCurrSelectPage = sender as Button;
                btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                dataGridItemList.ItemsSource = list;
            }
            catch (Exception) { }
        }
        private void btnPreviousPageClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                int blockLastPage = 0;
                // This finds the last page of the previous block. Page 15 gives blockLastPage 10, so the
                // block becomes 1..10. Page 20 also gives 10. Page 7 gives 0, so nothing happens
                // because the first block is already shown.
                if (currPageNum % RESULT_PAGE_SIZE == 0)
                    blockLastPage = currPageNum - RESULT_PAGE_SIZE;
                else
                    blockLastPage = (currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE;
                if (blockLastPage > 0)
                {
                    // blockLastPage is a multiple of ten here, so blockLastPage - 9 is the first page of that block,
                    // e.g. 10 - 9 = 1.
                    currPageStartIndex = blockLastPage - 9;
                    // Lands on the first page of the previous block, e.g. page 15 goes to page 1.
                    currPageNum = currPageStartIndex;

                    List<DBItemInfo> list = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                    
                    LoadImages(ref list);

                    dataGridItemList.ItemsSource = list;
                    if (btnCurrSelectPage != null)
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    // Replaces the block's buttons, e.g. 1..10, and highlights its first page.
                    stackPanelPaging.Children.Clear();
                    dataGridItemList.ItemsSource = list;
                    CreatePageButtons(currPageNum, blockLastPage, currPageNum);
                }
            }
            catch (Exception) { }
        }
        
        private void btnNextPageClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                int blockLastPage = 0;
                // This finds the last page of the current block. Page 7 gives blockLastPage 10 and page 20
                // gives 20. The next block starts at blockLastPage + 1 only if more pages exist.
                if (currPageNum % RESULT_PAGE_SIZE == 0)
                    blockLastPage = currPageNum;
                else
                    blockLastPage = ((currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE) + RESULT_PAGE_SIZE;
                // With 23 pages, page 7 gives blockLastPage 10 and moves on to page 11. Page 21
                // gives 30, so nothing happens on the last block.
                if (searchTotalPage > blockLastPage)
                {
                    currPageStartIndex = blockLastPage + 1;
                    // The first page of the new block becomes current, e.g. 11.
                    currPageNum = currPageStartIndex;
                    if (btnCurrSelectPage != null)
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    stackPanelPaging.Children.Clear();

                    List<DBItemInfo> list = db.SelectItemByPaging(currSearchKeyword, (currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);

                    LoadImages(ref list);

                    dataGridItemList.ItemsSource = list;
                    // The last block may be short. With 23 pages and blockLastPage 20, the buttons are
                    // 21..23.
                    if ((searchTotalPage - blockLastPage) >= RESULT_PAGE_SIZE)
                        CreatePageButtons(currPageNum, blockLastPage + RESULT_PAGE_SIZE, currPageNum);
                    else
                        CreatePageButtons(currPageNum, searchTotalPage, currPageNum);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Adds buttons for the inclusive range startIndex..endIndex and highlights the selected
        /// page. If the range is wider than RESULT_PAGE_SIZE, the condition fails at once and no
        /// button is made.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            for (int i = startIndex; i <= endIndex && (endIndex - startIndex) <= RESULT_PAGE_SIZE; i++)
            {
                // The number is kept in Tag for btnPageClickEvent to read back as an int.
                Button btnTemp = new Button() { Content = i.ToString(), Tag = i };
                btnTemp.MinWidth = 25;
                btnTemp.Margin = new Thickness(3, 0, 3, 0);
                btnTemp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                btnTemp.BorderThickness = new Thickness(0);
                btnTemp.Background = new SolidColorBrush(Colors.White);
                btnTemp.IsTabStop = false;
                btnTemp.Click += btnPageClickEvent;
                this.stackPanelPaging.Children.Add(btnTemp);
                if (i == selectedIndex)
                {
                    // Recorded so the next page click can clear this highlight.
                    btnCurrSelectPage = btnTemp;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }
        /// <summary>
        /// One handler serves several buttons, told apart by the string in their Tag: Add, Modify,
        /// Delete and ItemInfo.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btnTemp = sender as Button;
                if (btnTemp.Tag.Equals("Add"))
                {
                    RagDoramDatabaseControlWindow win = new RagDoramDatabaseControlWindow();
                    win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    win.Owner = System.Windows.Application.Current.MainWindow;
                    win.ShowInTaskbar = false;
                    win.SetSelectedTab(GlobalRagInfo.ItemSettingPage.ITEM_ADD);
                    // The list is refreshed only when the dialog reports true.
                    if ((bool)win.ShowDialog())
                        btnItemSearch_Click(null, null);
                }
                else if (btnTemp.Tag.Equals("Modify"))
                {
                    // The row buttons act on the item of the row they sit in (their DataContext),
                    // since a click on a row's button does not reliably select that row.
                    DBItemInfo item = (sender as FrameworkElement).DataContext as DBItemInfo;

                    // 개별 아이템 설정 화면으로 이동
                    RagDoramDatabaseControlWindow win = new RagDoramDatabaseControlWindow();
                    win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    win.Owner = System.Windows.Application.Current.MainWindow;
                    win.ShowInTaskbar = false;
                    win.SetSelectedTab(GlobalRagInfo.ItemSettingPage.ITEM_MODIFY);
                    // Hands the row's item to the dialog so it can open on that item.
                    win.SetSelectedItemInfo(item);

                    if ((bool)win.ShowDialog())
                        btnItemSearch_Click(null, null);
                }
                else if (btnTemp.Tag.Equals("Delete"))
                {
                    DBItemInfo info = (sender as FrameworkElement).DataContext as DBItemInfo;
                    // The related rows and the image are cleaned up only when the main delete
                    // reports success.
                    if (info != null && db.DeleteItemInfoByID(info.ItemID))
                    {
                        try
                        {
                            // The dependent rows are removed separately, each in its own try, so a
                            // failure in one table still lets the other table and the image file
                            // be handled.
                            db.ExecuteQuery("DELETE FROM equipment_list WHERE item_id=" + info.ItemID.ToString());
                        }
                        catch (Exception) { }
                        try
                        {
                            // Only buff rows with buff_type 1 and this ID as buff_id are removed.
                            db.ExecuteQuery("DELETE FROM buff_list WHERE buff_id=" + info.ItemID.ToString() + " and buff_type=1");
                        }
                        catch (Exception) { }

                        // Builds the same type-folder and ID.png path that LoadImages reads, so
                        // the item's picture is removed with it.
                        String path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "_data\\image", Convert.ToInt32(info.ItemType).ToString())
                            + @"\" + info.ItemID.ToString() + ".png";
                        if (File.Exists(path))
                            File.Delete(path);
                        // Rerunning the search returns the view to page 1 with fresh counts.
                        btnItemSearch_Click(null, null);
                    }
                    else
                        MessageBox.Show("아이템 정보 삭제가 실패하였습니다.");
                }
                else if (btnTemp.Tag.Equals("ItemInfo"))
                {
                    DBItemInfo info = (sender as FrameworkElement).DataContext as DBItemInfo;
                    // The detail is made plain text before the info window shows it.
                    info.ItemDetail = RagDoramUtil.StripHTML( info.ItemDetail);
                    ItemInfoWindow infoWindow = new ItemInfoWindow() { itemInfo = info };
                    infoWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    infoWindow.Owner = System.Windows.Application.Current.MainWindow;
                    infoWindow.ShowInTaskbar = false;
                    infoWindow.ShowDialog();
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Empty; the first search is started from the constructor.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
