/*
 * Searches the item table by keyword and shows the results in a grid, ten rows per page. Numbered
 * page buttons are shown in groups of ten. The first search runs from the constructor. The button
 * and the Enter key also start a search: it runs on a worker task, but that task only posts the
 * database work back to the dispatcher. The result pages, the page-button group, the highlighted
 * button and the saved keyword are fields shared by the search, page-button and arrow handlers.
 * Choosing an item hands it to the parent PageEquipmentSetting, which opens the option tab; the
 * info button opens a modal ItemInfoWindow instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageEquipmentSettingSelectItem.xaml에 대한 상호 작용 논리
    /// </summary>
    // 장비 설정하는 페이지 - 아이템 선택 정보
    public partial class PageEquipmentSettingSelectItem : Page
    {   
        /// <summary>
        /// Found with RagDoramWpfUtil.GetParent&lt;Page&gt; and cast to PageEquipmentSetting. This
        /// happens on load, or on the first select click if load has not set it yet.
        /// </summary>
        private PageEquipmentSetting parentWindow = null;   // 아이템 정보를 화면에 그려주는 부모 페이지
        private SQLiteWrapHelper db = null;             // 아이템 정보를 가져오기 위한 객체
        /// <summary>
        /// Holds the entry assembly's folder plus _data\image\; LoadImages appends the item-type
        /// folder and file name to it.
        /// </summary>
        private string imagePrePath;                    // 아이템 이미지의 이미지 패스        
         
        #region SQLite에서 데이터를 가져오기 위한 변수
        /// <summary>
        /// Set by SelectItemCount for the saved keyword on every new search.
        /// </summary>
        private int dataTotalCount = 0;                 // table 전체 row 수
        /// <summary>
        /// One-based once a search has run; InitData puts it back to 0.
        /// </summary>
        private int currPageNum = 0;                    // 현재 페이지 번호
        /// <summary>
        /// First page number in the group of page buttons currently shown, for example 11 for the
        /// group 11..20.
        /// </summary>
        private int currPageStartIndex = 0;             // 현재 페이지 시작 index
        /// <summary>
        /// The row count divided by RESULT_PAGE_SIZE, rounded up; the next-arrow handler compares
        /// against it.
        /// </summary>
        private int searchTotalPage = 0;                // 실제 검색된 전체 페이지 수        
        /// <summary>
        /// Set by CreatePageButtons and by page clicks, so the handlers can un-highlight the
        /// previous choice.
        /// </summary>
        private Button btnCurrSelectPage = null;        // 선택된 페이지 버튼        
        /// <summary>
        /// Also used as the number of grid rows fetched per page, so a button group always spans a
        /// hundred rows.
        /// </summary>
        const int RESULT_PAGE_SIZE = 10;     // 화면에 몇개의 숫자버튼을 보여줄 것인가? [< 1..10 >]          
        #endregion

        #region 검색 조건

        /// <summary>
        /// Paging handlers reuse this copy, so the pages keep matching the last search even if the
        /// text box has changed since.
        /// </summary>
        private string currSearchKeyword;    // 입력 검색 조건(이벤트 핸들러에서 값 참조 방지)

        #endregion
        public PageEquipmentSettingSelectItem()
        {
            // InitializeComponent must run first because InitData touches the named controls.
            InitializeComponent();
            InitData();
            try
            {
                // Built from the entry assembly location, so images are found next to the
                // executable whatever the working directory is.
                imagePrePath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";                
                db = new SQLiteWrapHelper(string.Empty);
                                
                // 초기 검색어 없는 상태로 전체 row 검색
                this.textBoxSearchKeyword.Text = "";
                // Called directly with null arguments; the handler never reads sender or e, so
                // this runs the initial search for every item.
                btnItemSearch_Click(null, null);
            }
            catch (Exception ex)
            {
                WindowErrorMessage.ShowFailure("아이템 선택 화면 초기화에 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// Clears the grid, the paging buttons and the text box, and hides the arrows.
        /// dataTotalCount, searchTotalPage and currSearchKeyword keep their values.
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

        #region common event handler
        // 입력박스에서 엔터를 쳐서 검색하는 경우
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The arrows are hidden up front; the loader shows them again only when the
                // results need more than one button group.
                this.buttonPreviousPage.Visibility = Visibility.Hidden;
                this.buttonNextPage.Visibility = Visibility.Hidden;
                // The keyword is read here on the UI thread before the work leaves it.
                this.currSearchKeyword = this.textBoxSearchKeyword.Text;
                // The awaited task only queues the dispatcher callback, so it can finish before
                // the queries and the grid update have run.
                await Task.Run(() => LoadItemInfoFromDatabase());
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Called off the UI thread; everything that touches controls or the database is queued
        /// with BeginInvoke at Background priority.
        /// </summary>
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    // Runs later on the dispatcher, outside the try around BeginInvoke, so it
                    // catches and reports its own errors.
                    try
                    {
                        this.dataTotalCount = db.SelectItemCount(this.currSearchKeyword);                    
                        // Rounds up: 25 rows gives 25 / 10 + 1 = 3 pages, 30 rows gives exactly 3,
                        // and 0 rows gives 0 pages.
                        if (this.dataTotalCount % RESULT_PAGE_SIZE == 0)
                        {
                            // 나누어 떨어지면 딱 짤라서 사용
                            this.searchTotalPage = this.dataTotalCount / RESULT_PAGE_SIZE;
                        }
                        else
                        {
                            // 나누어 떨어지지 않으면 나머지는 하나의 뷰에서 표시
                            this.searchTotalPage = (this.dataTotalCount / RESULT_PAGE_SIZE) + 1;
                        }
                    
                        // A new search always starts at page 1 in the first button group.
                        this.currPageNum = 1;
                        this.currPageStartIndex = 1;

                        List<DBItemInfo> itemList = new List<DBItemInfo>();                    
                        // The second argument is (page − 1) × 10, so page 1 passes 0 and page 3
                        // passes 20; the third asks for ten rows.
                        itemList = db.SelectItemByPaging(this.currSearchKeyword, (this.currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                        // Images and plain-text details are filled in before the list is bound, so
                        // the grid never shows raw entries.
                        LoadImages(ref itemList);

                        this.dataGridItemList.ItemsSource = itemList;

                        this.stackPanelPaging.Children.Clear();
                        // Shows at most one group of buttons: 3 pages gives buttons 1..3, and 0
                        // pages makes CreatePageButtons add none.
                        int maxIndex = RESULT_PAGE_SIZE;
                        if (this.searchTotalPage < maxIndex)
                        {
                            maxIndex = this.searchTotalPage;
                        }
                        CreatePageButtons(this.currPageStartIndex, maxIndex, this.currPageNum);

                        // With 10 pages or fewer every page fits in one group, so the arrows stay
                        // hidden.
                        if (this.searchTotalPage > RESULT_PAGE_SIZE)
                        {
                            this.buttonPreviousPage.Visibility = Visibility.Visible;
                            this.buttonNextPage.Visibility = Visibility.Visible;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors in the dispatcher callback surface here, since the outer try only
                        // covers the BeginInvoke call.
                        WindowErrorMessage.ShowFailure("아이템 검색에 실패하였습니다.", ex);
                    }
                }));
            }
            catch (Exception)
            {
                
            }
        }

        // 이미지를 쪽파일로 부터 얻어옴
        private void LoadImages(ref List<DBItemInfo> list)
        {
            try
            {
                string imageUrl = string.Empty;
                foreach (DBItemInfo item in list)
                {
                    // For an item whose ItemType is 4 and ItemID is 1101, the path ends in
                    // 4\1101.png under imagePrePath.
                    imageUrl = this.imagePrePath + ((int)item.ItemType).ToString() + "\\" + item.ItemID.ToString() + ".png";
                    if (!File.Exists(imageUrl))
                    {
                        // A missing file gets the shared placeholder icon from a relative URI.
                        item.ItemImage = new BitmapImage(new Uri(@"../image/icon/no-img.gif", UriKind.Relative));
                    }
                    else
                    {
                        // An unreadable picture gets the placeholder too, and the loop goes on
                        // with the other items.
                        try
                        {
                            item.ItemImage = RagDoramUtil.BitmapFromUri(imageUrl);
                        }
                        catch (Exception)
                        {
                            item.ItemImage = new BitmapImage(new Uri(@"../image/icon/no-img.gif", UriKind.Relative));
                        }
                    }

                    // The detail text is rewritten in place on the item object.
                    item.ItemDetail = RagDoramUtil.StripHTML(item.ItemDetail);
                }
            }
            catch (Exception)
            {
                        
            }
        }

        // 텍스트 박스에 엔터를 치면 검색 함수로 호출
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key starts a search; other keys just go into the text box.
            if (e.Key == Key.Return)
            {
                btnItemSearch_Click(sender, e);
            }
        }

        // 페이지 버튼 클릭
        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // CreatePageButtons stores the page number as a boxed int in Tag, so the cast
                // gives the page to load.
                this.currPageNum = (int)(sender as Button).Tag;

                List<DBItemInfo> itemList = new List<DBItemInfo>();                
                itemList = db.SelectItemByPaging(this.currSearchKeyword, (this.currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                LoadImages(ref itemList);

                this.dataGridItemList.ItemsSource = itemList;

                // Un-highlights the old button before marking the clicked one; the button group
                // itself is not rebuilt.
                if (this.btnCurrSelectPage != null)
                {
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }
                this.btnCurrSelectPage = sender as Button;
                this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                this.dataGridItemList.ItemsSource = itemList;
            }
            catch (Exception)
            {
                
            }
        }

        // 페이지 버튼 좌측 << 버튼
        // 정상적인 경우는 줄어드는 경우가 아니라 증가한 상태에서 뷰가 표시 되었을 경우
        // 간혹 뷰는 더 작은데 양수로 클릭 이벤트가 발생하는 경우도 있기 때문에 그것을 방지
        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // 현재 페이지에서 이전 뷰의 마지막 값을 계산
                int maxEndIndex = 0;
                // Finds the last page of the previous group: page 24 gives 20, page 20 gives 10,
                // and page 7 gives 0.
                if (this.currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    // 나누어 떨어지는 경우에는 현재 페이지에서 10을 뺀 값을 마지막 값으로 사용
                    maxEndIndex = this.currPageNum - RESULT_PAGE_SIZE;
                }
                else
                {
                    // 나누어 떨어지지 않은 경우에 10으로 나눈 몫에 10을 곱한 값으로 계산해 마지막 값을 얻음
                    // 예) (24 / 10) * 10 = 20      (38 / 10) * 10 = 30
                    maxEndIndex = (this.currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE;
                }

                // 이전 뷰의 마지막 값이 0보다 큰 경우에만 발동
                if (maxEndIndex > 0)
                {
                    // Moves to the first page of that group: an end of 20 gives a start of 11, and
                    // page 11 is loaded.
                    this.currPageStartIndex = maxEndIndex - (RESULT_PAGE_SIZE - 1);
                    this.currPageNum = this.currPageStartIndex;

                    List<DBItemInfo> itemList = new List<DBItemInfo>();
                    itemList = db.SelectItemByPaging(this.currSearchKeyword, (this.currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                    LoadImages(ref itemList);

                    this.dataGridItemList.ItemsSource = itemList;

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    // The group is rebuilt from the new start to maxEndIndex, for example 11..20.
                    // CreatePageButtons then highlights the first of them and resets
                    // btnCurrSelectPage.
                    this.stackPanelPaging.Children.Clear();
                    this.dataGridItemList.ItemsSource = itemList;
                    CreatePageButtons(this.currPageNum, maxEndIndex, this.currPageNum);
                }
            }
            catch (Exception)
            {
                
            }
        }

        // 페이지 버튼 우측 >> 버튼
        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // 현재 페이지에서 디폴트 뷰 종료 위치
                int startEndIndex = 0;
                // Finds the last page of the current group: page 24 gives 30, and page 30 stays
                // 30.
                if (this.currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    // 나누어 떨어지는 경우에는 10을 곱한 페이지라 현재 페이지 숫자 그대로 사용
                    startEndIndex = this.currPageNum;
                }
                else
                {
                    // 나누어 떨어지지 않은 경우에 10으로 나눈 몫에 10을 곱하고 10을 더한 값으로 계산
                    // 예) (24 / 10) * 10 + 10 = 30      (38 / 10) * 10 + 10 = 40
                    startEndIndex = (this.currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE + RESULT_PAGE_SIZE;
                }

                // 전체 검색된 페이지 수가 현재 뷰의 종료 위치보다 큰지 체크
                if (searchTotalPage > startEndIndex)
                {
                    // Only reached when more pages exist past the current group; with an end of
                    // 30, the view jumps to page 31.
                    this.currPageStartIndex = startEndIndex + 1;
                    this.currPageNum = this.currPageStartIndex;

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    this.stackPanelPaging.Children.Clear();

                    List<DBItemInfo> itemList = new List<DBItemInfo>();                    
                    itemList = db.SelectItemByPaging(this.currSearchKeyword, (this.currPageNum - 1) * RESULT_PAGE_SIZE, RESULT_PAGE_SIZE);
                    LoadImages(ref itemList);

                    this.dataGridItemList.ItemsSource = itemList;

                    // 전체 페이지 수에서 현재 뷰의 종료 위치를 뺀 값이 10 이상인지 검증 하는 로직
                    if ((searchTotalPage - startEndIndex) >= RESULT_PAGE_SIZE)
                    {
                        CreatePageButtons(this.currPageNum, startEndIndex + RESULT_PAGE_SIZE, this.currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(this.currPageNum, searchTotalPage, this.currPageNum);
                    }                                        
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            // The range is inclusive. The width check lets a range of up to eleven numbers
            // through, and a wider range yields no buttons at all.
            for (int i = startIndex; i <= endIndex && (endIndex - startIndex) <= RESULT_PAGE_SIZE; i++)
            {
                // Tag holds the page number that btnPageClickEvent reads back.
                Button btn = new Button { Content = i.ToString(), Tag = i };
                btn.MinWidth = 25;
                btn.Margin = new Thickness(3, 0, 3, 0);                
                btn.HorizontalAlignment = HorizontalAlignment.Stretch;                
                btn.BorderThickness = new Thickness(0);
                btn.Background = new SolidColorBrush(Colors.White);
                btn.IsTabStop = false;
                btn.Click += new RoutedEventHandler(btnPageClickEvent);
                this.stackPanelPaging.Children.Add(btn);
                // The selected page's button becomes btnCurrSelectPage, so later handlers know
                // which one to un-highlight.
                if (i == selectedIndex)
                {
                    this.btnCurrSelectPage = btn;
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);                    
                }
            }
        }

        // 자세히보기, 선택하기 버튼 클릭
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // One handler serves both row buttons; their Tag strings "SelectItem" and
                // "ItemInfo" pick the action.
                Button btn = sender as Button;
                // The item comes from the row that owns the clicked button.
                DBItemInfo item = (sender as FrameworkElement).DataContext as DBItemInfo;
                
                // 아이템 장착
                if (btn.Tag != null && btn.Tag.Equals("SelectItem"))
                {
                    // Rows without an item or with an ItemID of 0 or less are ignored.
                    if (item != null && item.ItemID > 0)
                    {
                        // Covers a click that comes before Page_Loaded has cached the parent page.
                        if (this.parentWindow == null)
                        {
                            this.parentWindow = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentSetting;
                        }
                        // With OPTION_SELECT, SelectPage only uses the item and ignores the null
                        // option argument, then it switches to the setting tab.
                        this.parentWindow.SelectPage(RagDoramSimulator.SELECT_PAGE.OPTION_SELECT, item, null);
                    }
                }
                else if (btn.Tag != null && btn.Tag.Equals("ItemInfo"))
                {
                    // 장착하지 않고 창만 띄우기
                    item.ItemDetail = RagDoramUtil.StripHTML(item.ItemDetail);

                    // Shown modally over the main window, centred and kept out of the taskbar;
                    // ShowDialog blocks until it closes.
                    ItemInfoWindow newWindow = new ItemInfoWindow();
                    newWindow.itemInfo = item;
                    newWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    newWindow.Owner = Application.Current.MainWindow;
                    newWindow.ShowInTaskbar = false;
                    newWindow.ShowDialog();
                }
            }
            catch (Exception)
            {
                        
            }
        }

        // 화면 로드 이벤트
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Caches the parent page once, so the select button can hand items to it without
                // looking it up again.
                if (this.parentWindow == null)
                {
                    this.parentWindow = RagDoramWpfUtil.GetParent<Page>(this) as PageEquipmentSetting;
                }
            }
            catch (Exception)
            {
                        
            }
        }
        #endregion
    }
}
