/*
 * Lets the user search buff items (iteminfo rows with ItemType 6) or skills (skill_info rows) by a
 * name keyword, shows them ten per page in a grid with an icon each, and hands a chosen row to the
 * parent PageBuffSetting page. A search first counts the matches to get the page total.
 * GetBuffList then fetches the current page with LIMIT/OFFSET, and LoadImages attaches icons and
 * strips HTML from the details. Paging state lives in shared fields: currSearchKeyword and
 * currBuffType are fixed when a search runs, and every later page, previous or next call reuses
 * them with currPageNum to fetch rows. CreatePageButtons rebuilds the page buttons in blocks of
 * ten, and btnCurrSelectPage tracks the highlighted one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Threading.Tasks;
using RagDoramSimulator;


namespace RagDoram
{
    using SQLiteWrapHelper;
    public partial class PageBuffSettingSelectInfo : Page
    {
        /// <summary>
        /// Owning PageBuffSetting, which receives the chosen buff. It is found by walking up from
        /// this page the first time it is needed, either on load or on a select click.
        /// </summary>
        PageBuffSetting parentWindow;

        /// <summary>
        /// Database helper created once in the constructor and reused by every count and page
        /// query.
        /// </summary>
        SQLiteWrapHelper db;
        /// <summary>
        /// Folder under the executable's directory that holds item and skill icons. It ends in a
        /// backslash so subfolder and file names can be appended directly.
        /// </summary>
        string imagePrePath;

        /// <summary>
        /// Kind of row being searched: 1 for items, 2 for skills. It is set only from the combo box
        /// when a search starts, so paging keeps the kind of the last search even if the combo
        /// changes afterwards.
        /// </summary>
        int currBuffType = 1;

        /// <summary>
        /// Number of rows matching the last search, taken from the COUNT(*) query.
        /// </summary>
        int dataTotalCount;
        /// <summary>
        /// One-based page number whose rows the grid shows. GetBuffList derives the OFFSET from it,
        /// and a search resets it to 1 before fetching.
        /// </summary>
        int currPageNum;
        /// <summary>
        /// Page number of the first button in the visible block of ten (1, 11, 21, ...).
        /// </summary>
        int currPageStartIndex;

        /// <summary>
        /// Total pages for the last search, rounded up so that a partial last page counts.
        /// </summary>
        int searchTotalPage;

        /// <summary>
        /// Page button currently painted SlateGray. Clicks and block moves repaint it before
        /// choosing a new one.
        /// </summary>
        Button btnCurrSelectPage;

        // 페이지 사이즈
        const int RESULT_PAGE_SIZE = 10;

        // 현재 검색 키워드
        string currSearchKeyword;

        // 기본 이미지
        BitmapImage imageEmpty;
       
        /// <summary>
        /// Builds the page and clears the paging state. It then prepares the image folder, the
        /// database and the placeholder image, and runs an initial search with the combo box's
        /// current selection and an empty keyword, so the grid opens on page 1 of all matches. Any
        /// failure during setup is caught and ignored.
        /// </summary>
        public PageBuffSettingSelectInfo()
        {
            InitializeComponent();

            InitData();

            try
            {
                // 이미지 데이터 경로 설정
                this.imagePrePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"\_data\image\";

                // DB 객체 하나 생성
                this.db = new SQLiteWrapHelper("");

                this.textBoxSearchKeyword.Text = "";

                this.imageEmpty = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                this.imageEmpty.Freeze();

                // The handler reads neither argument, so null sender and args are passed.
                btnItemSearch_Click(null, null);
            }
            catch (System.Exception ex)
            {

            }

        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////// 데이터 검색 페이징 초기화

        public void InitData()
        {
            // Returns the page to its empty state: hides block navigation, empties the grid,
            // keyword and page buttons, and zeroes both page counters.
            this.buttonPreviousPage.Visibility = Visibility.Hidden;
            this.buttonNextPage.Visibility = Visibility.Hidden;

            dataGridItemList.ItemsSource = null;
            textBoxSearchKeyword.Text = "";

            stackPanelPaging.Children.Clear();

            this.currPageNum = 0;
            this.currPageStartIndex = 0;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////// 데이터 검색

        async private void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Navigation stays hidden until the queued load knows the new page total.
                this.buttonPreviousPage.Visibility = Visibility.Hidden;
                this.buttonNextPage.Visibility = Visibility.Hidden;

                // The keyword is captured once here, and paging later reuses this copy rather than
                // the text box. An empty keyword yields the pattern '%%', which matches every
                // non-null name.
                currSearchKeyword = textBoxSearchKeyword.Text;

                // Combo text other than these two values leaves currBuffType at its previous
                // value.
                if (comboBoxSelectBuffType.Text.Equals("아이템"))
                {
                    currBuffType = 1;
                }
                else if (comboBoxSelectBuffType.Text.Equals("스킬"))
                {
                    currBuffType = 2;
                }

                // The background task only posts LoadItemInfoFromDatabase's work to the grid's
                // dispatcher. The queries and grid updates therefore run on the UI thread, and the
                // await finishes once the work is queued, not when the results are shown.
                await Task.Run(() =>
                {

                    // 아이템 데이터 불러오기
                    LoadItemInfoFromDatabase();

                });

            }
            catch (System.Exception ex)
            {

            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////// 데이터 가져왔을때 페이징 처리

        private void LoadItemInfoFromDatabase()
        {
            // Queues a full new search at Background priority: count the matches, derive the page
            // total, show page 1 and rebuild the first block of page buttons. Running inside the
            // dispatcher lets this work touch the grid and buttons directly.
            try
            {
                // DB 작업
                dataGridItemList.Dispatcher.BeginInvoke(

                      System.Windows.Threading.DispatcherPriority.Background, (Action)(() =>
                      {
                          // The queued work runs after this method has returned, so its failures
                          // are caught here rather than by the try around BeginInvoke.
                          try
                          {

                              // 전체 조건 개수 가져오기
                              string dbQuery = "";

                              // A buff type other than 1 or 2 leaves the query empty.
                              if (currBuffType == 1)
                              {
                                  dbQuery = @"SELECT COUNT(*) FROM iteminfo WHERE ItemName LIKE '%" + EscapeSqlText(currSearchKeyword) + @"%' and ItemType=6;";
                              }
                              else if (currBuffType == 2)
                              {
                                  dbQuery = @"SELECT COUNT(*) FROM skill_info WHERE skill_name LIKE '%" + EscapeSqlText(currSearchKeyword) + @"%';";
                              }

                              // The count sets the page total by ceiling division below: 25
                              // matches give 25 / 10 + 1 = 3 pages, 30 give exactly 3, and 0 give
                              // 0.
                              dataTotalCount = db.SelectInstanceByScalar(dbQuery);


                              // 전체 페이지수와 각 페이지당 가져올 데이터 수로 마지막 인덱스를 계산해 마지막 페이지 인덱스 가져오기
                              if(dataTotalCount % RESULT_PAGE_SIZE == 0)
                              {
                                  searchTotalPage = (dataTotalCount / RESULT_PAGE_SIZE);
                              }
                              else
                              {
                                  searchTotalPage = (dataTotalCount / RESULT_PAGE_SIZE) + 1;
                              }
                         
                              // 현재 페이지 인덱스 초기화
                              currPageNum = 1;
                              // A new search restarts at page 1 of the first block.
                              currPageStartIndex = 1;

                              // 검색 조건에 따른 데이터 가져오기
                              List<BuffBriefInfo> ls = GetBuffList();

                              // 각각 이미지 읽어오기
                              LoadImages(ref ls);

                              // 그리드뷰 표시
                              dataGridItemList.ItemsSource = ls;

                              // 버튼 처리
                              stackPanelPaging.Children.Clear();

                              // 출력 페이지가 전체 페이지보다 큰 경우 보정을 해줌
                              int moreThenCnt = RESULT_PAGE_SIZE;
                              // The first block shows at most ten buttons: 3 pages give buttons 1
                              // to 3, and 40 pages give 1 to 10. With 0 pages the range 1 to 0
                              // adds no buttons.
                              if(searchTotalPage < moreThenCnt)
                              {
                                  moreThenCnt = searchTotalPage;
                              }

                              // 현재 표시페이지를 고려해 10개 페이지 정도를 살펴본 뒤 버튼 생성
                              CreatePageButtons(currPageStartIndex, moreThenCnt, currPageNum);

                              // 10페이지 이하는 페이징 표시 안함
                              if (searchTotalPage > RESULT_PAGE_SIZE)
                              {
                                  this.buttonPreviousPage.Visibility = Visibility.Visible;
                                  this.buttonNextPage.Visibility = Visibility.Visible;
                              }

                          }
                          catch (System.Exception ex)
                          {
                              WindowErrorMessage.ShowFailure("버프 검색에 실패하였습니다.", ex);
                          }
                      }));


            }
            catch (System.Exception ex)
            {

            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////// 이미지 전부 가져오기

        private void LoadImages(ref List<BuffBriefInfo> list)
        {
            // Fills each row's icon and strips HTML from its detail text, choosing the folder and
            // extension by buff_type: items use 6\<id>.png and skills use skill\<id>.bmp. A
            // missing file falls back to the packaged no-img.gif. Rows of any other type are left
            // as they are, and an exception stops the loop, so later rows get no icon.
            try
            {
                // 모든 이미지 가져오기
                foreach (BuffBriefInfo item in list)
                {

                    string imagePath = "";

                    if (item.buff_type == 1)
                    {
                        // For an item with id 501 this is the 6 subfolder's 501.png under
                        // imagePrePath.
                        imagePath = this.imagePrePath + @"6\" + item.buff_id.ToString() + @".png";

                        if (!System.IO.File.Exists(imagePath))
                        {
                            item.buff_image = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                        }
                        else
                        {
                            item.buff_image = RagDoramUtil.BitmapFromUri(imagePath);
                        }

                        // The detail is cleaned here, so both the grid and the info popup, which
                        // copies buff_detail from the row, get the stripped text.
                        item.buff_detail = RagDoramUtil.StripHTML(item.buff_detail);

                    }
                    else if (item.buff_type == 2)
                    {
                        imagePath = this.imagePrePath + @"skill\" + item.buff_id.ToString() + @".bmp";

                        if (!System.IO.File.Exists(imagePath))
                        {
                            item.buff_image = new BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                        }
                        else
                        {
                            item.buff_image = RagDoramUtil.BitmapFromUri(imagePath);
                        }

                        item.buff_detail = RagDoramUtil.StripHTML(item.buff_detail);

                    }

                }

            }
            catch (System.Exception ex)
            {

            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////// 입력 이벤트

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the keyword box runs the same search as the search button.
            if (e.Key == Key.Return)
            {
                btnItemSearch_Click(sender, e);
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////// 페이징 처리

        // 페이지 버튼 클릭 이벤트
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            // Shows the page whose number CreatePageButtons stored in the clicked button's Tag,
            // then moves the highlight from the previous button to this one. The cast expects the
            // int Tag set by CreatePageButtons.
            try
            {
                // 현재 페이지에 담을 데이터 가져오기

                Button btn = sender as Button;

                currPageNum = (int)btn.Tag;

                List<BuffBriefInfo> list = new List<BuffBriefInfo>(); ;

                list = GetBuffList();
                LoadImages(ref list);

                dataGridItemList.ItemsSource = list;



                // 페이지 버튼 이전 처리
                if (btnCurrSelectPage != null)
                {
                    // The old highlight is cleared to Transparent, not to the White that new
                    // buttons start with.
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);

                }

                // 페이지 버튼 현재 처리
                btnCurrSelectPage = (Button)(sender);
                btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);


                dataGridItemList.ItemsSource = list;

            }
            catch (System.Exception ex)
            {

            }
        }

        // 페이징 <처리
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            // Moves to the block before the current one and selects its first page. blockEnd is
            // the last page of the previous block: page 15 gives 10, and page 20 gives 20 - 10 =
            // 10. Any page from 1 to 10 gives 0, so nothing happens in the first block.
            try
            {
                int blockEnd = 0;

                if (currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    blockEnd = currPageNum - RESULT_PAGE_SIZE;
                }
                else
                {
                    blockEnd = currPageNum / RESULT_PAGE_SIZE * RESULT_PAGE_SIZE;
                }

                if (blockEnd > 0)
                {

                    // A block end of 10 gives start 1, and a block end of 20 gives start 11.
                    currPageStartIndex = blockEnd - (RESULT_PAGE_SIZE - 1);
                    currPageNum = currPageStartIndex;

                    List<BuffBriefInfo> list = new List<BuffBriefInfo>(); ;

                    list = GetBuffList();
                    LoadImages(ref list);

                    dataGridItemList.ItemsSource = list;

                    // 버튼 이전 처리
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);

                    }

                    // 버튼 현재 처리
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    // Clearing drops the old buttons. CreatePageButtons below then makes the new
                    // block's first page the highlighted btnCurrSelectPage.
                    stackPanelPaging.Children.Clear();

                    dataGridItemList.ItemsSource = list;

                    // Rebuilds buttons from the block start to blockEnd, so blockEnd 20 shows 11 to 20
                    // with 11 selected.
                    CreatePageButtons(currPageNum, blockEnd, currPageNum);
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        // 페이징 >처리
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            // Moves to the block after the current one and selects its first page. blockEnd is the
            // last page of the current block: page 15 gives 10 + 10 = 20, and page 20 stays 20.
            try
            {
                int blockEnd = 0;

                if (currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    blockEnd = currPageNum;
                }
                else
                {
                    blockEnd = currPageNum / RESULT_PAGE_SIZE * RESULT_PAGE_SIZE + RESULT_PAGE_SIZE;
                }

                // Moves only when pages remain past this block; with 20 total and blockEnd 20 nothing
                // happens.
                if (searchTotalPage > blockEnd)
                {

                    // A block end of 20 gives 21 as both the block start and the current page.
                    currPageStartIndex = blockEnd + 1;
                    currPageNum = currPageStartIndex;

                    // 버튼 이전 처리
                    if (btnCurrSelectPage != null)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);

                    }

                    // 버튼 현재 처리
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    stackPanelPaging.Children.Clear();

                    List<BuffBriefInfo> list = new List<BuffBriefInfo>(); ;

                    list = GetBuffList();
                    LoadImages(ref list);

                    dataGridItemList.ItemsSource = list;

                    // A full next block shows ten buttons; otherwise it stops at searchTotalPage,
                    // so with 25 pages and blockEnd 20 it shows 21 to 25.
                    if ((searchTotalPage - blockEnd) >= RESULT_PAGE_SIZE)
                    {
                        CreatePageButtons(currPageNum, blockEnd + RESULT_PAGE_SIZE, currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(currPageNum, searchTotalPage, currPageNum);
                    }


                }
            }
            catch (System.Exception ex)
            {

            }
        }

        // 페이지 버튼 생성
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            // Adds one button per page from startIndex to endIndex inclusive. Each button carries
            // its page number in Tag and is wired to btnPageClickEvent. Buttons are made only when
            // the range spans at most RESULT_PAGE_SIZE steps; every call in this class passes at
            // most ten pages, and a wider range would add none.
            for (int cnt = startIndex; cnt <= endIndex; cnt++)
            {
                if (endIndex - startIndex <= RESULT_PAGE_SIZE)
                {

                    Button btn = new Button();

                    btn.Content = cnt.ToString();
                    btn.Tag = cnt;
                    btn.MinWidth = 25;

                    btn.Margin = new Thickness(3, 0, 3, 0);
                    btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                    btn.BorderThickness = new Thickness(0);

                    btn.Background = new SolidColorBrush(Colors.White);
                    btn.IsTabStop = false;

                    btn.Click += new RoutedEventHandler(btnPageClickEvent);

                    stackPanelPaging.Children.Add(btn);


                    // The button for selectedIndex is painted SlateGray and becomes
                    // btnCurrSelectPage, so the next page click or block move can clear it.
                    if (cnt == selectedIndex)
                    {
                        btnCurrSelectPage = btn;

                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    }
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////// 
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Handles the two buttons in each grid row, which are told apart by their Tag string.
            // The row's BuffBriefInfo comes from the button's DataContext. "SelectItem" passes the
            // row to the parent page's SELECT_BUFF_OPTION view, and "ItemInfo" shows the row in a
            // modal ItemInfoWindow.
            try
            {
                Button btn = sender as Button;

                BuffBriefInfo info = (sender as FrameworkElement).DataContext as BuffBriefInfo;

                // 선택
                if (btn.Tag != null && btn.Tag.Equals("SelectItem"))
                {
                    if (info != null)
                    {
                        // Rows with an id of 0 or below are not passed on.
                        if (info.buff_id > 0)
                        {


                            if (parentWindow == null)
                            {
                                // The parent is also looked up here in case Page_Loaded has not
                                // set it.
                                parentWindow = (PageBuffSetting)RagDoramWpfUtil.GetParent<Page>(this);
                            }

                            // A new BuffBriefInfo built from the row is passed, rather than the
                            // grid's own object.
                            parentWindow.SelectPage(SELECT_PAGE.SELECT_BUFF_OPTION, new BuffBriefInfo(info), null);
                        }
                    }
                }
                // 정보
                else if (btn.Tag != null && btn.Tag.Equals("ItemInfo"))
                {
                    // Uses the row holding the button, so the popup shows that row.
                    DBItemInfo dbInfo = new DBItemInfo();

                    // buff_id is cast to uint for DBItemInfo, and skill rows use the same item
                    // popup.
                    dbInfo.ItemID = (uint)info.buff_id;
                    dbInfo.ItemName = info.buff_name;
                    dbInfo.ItemDetail = info.buff_detail;
                    dbInfo.ItemImage = info.buff_image;

                    ItemInfoWindow w = new ItemInfoWindow();

                    w.itemInfo = dbInfo;
                    
                    w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // The popup is owned by the main window and hidden from the taskbar.
                    // ShowDialog blocks until it closes.
                    w.Owner = Application.Current.MainWindow;
                    w.ShowInTaskbar = false;

                    w.ShowDialog();
                }

            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Fetches the rows for currPageNum of the last search with LIMIT 10 and OFFSET
        /// (currPageNum - 1) * 10, so page 3 skips 20 rows. Items are iteminfo rows of ItemType 6
        /// ordered by ItemID, and skills are skill_info rows ordered by skill_id; both map to
        /// BuffBriefInfo with buff_type 1 or 2. On a query failure it reports the error and returns
        /// what it has collected, and a type other than 1 or 2 yields an empty list.
        /// </summary>
        private List<BuffBriefInfo> GetBuffList()
        {

            List<BuffBriefInfo> ls = new List<BuffBriefInfo>();

            try
            {
                if (currBuffType == 1)
                {
                    // Ordering by id gives each OFFSET the same row sequence on every call, so
                    // consecutive pages line up.
                    List<DBItemInfo> dbLs = db.SelectInstanceByPaging<DBItemInfo>(@"SELECT * FROM iteminfo WHERE ItemName LIKE '%" + EscapeSqlText(currSearchKeyword) + @"%' and ItemType=6 ORDER BY ItemID ASC LIMIT " + RESULT_PAGE_SIZE + @" OFFSET " + ((currPageNum - 1) * RESULT_PAGE_SIZE) + @";");

                    foreach (var item in dbLs)
                    {

                        BuffBriefInfo info = new BuffBriefInfo();

                        info.buff_id = (int)item.ItemID;
                        info.buff_name = item.ItemName;
                        info.buff_type = 1;
                        info.buff_detail = item.ItemDetail;

                        ls.Add(new BuffBriefInfo(info));
                    }
                }
                else if(currBuffType == 2)
                {
                    List<RagDoramSkill> dbLs = db.SelectInstanceByPaging<RagDoramSkill>(@"SELECT * FROM skill_info WHERE skill_name LIKE '%" + EscapeSqlText(currSearchKeyword) + @"%' ORDER BY skill_id ASC LIMIT " + RESULT_PAGE_SIZE + @" OFFSET " + ((currPageNum - 1) * RESULT_PAGE_SIZE) + @";");

                    foreach (var item in dbLs)
                    {

                        BuffBriefInfo info = new BuffBriefInfo();

                        info.buff_id = item.skill_id;
                        info.buff_name = item.skill_name;
                        info.buff_type = 2;
                        info.buff_detail = item.skill_detail;

                        ls.Add(new BuffBriefInfo(info));
                    }
                }
            }
            catch (System.Exception ex)
            {
                WindowErrorMessage.ShowFailure("버프 목록 조회에 실패하였습니다.", ex);
            }

            return ls;
        }

        // 쿼리 문자열 리터럴용 작은따옴표 이스케이프
        private static string EscapeSqlText(string text)
        {
            // Doubles single quotes so the keyword stays inside the quoted LIKE literal: O'Neil
            // becomes O''Neil. Null is returned unchanged, and string concatenation treats it as
            // empty, which gives the pattern '%%'.
            if (text == null)
            {
                return text;
            }

            return text.Replace("'", "''");
        }

        /// <summary>
        /// Resolves the owning PageBuffSetting once the page is in the visual tree. If the page
        /// found is another type, the cast throws and the exception is caught and ignored.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (parentWindow == null)
                {
                    parentWindow = (PageBuffSetting)RagDoramWpfUtil.GetParent<Page>(this);
                }
            }
            catch (System.Exception ex)
            {

            }
        }
    }
}
