/*
 * Shows a searchable, paged list of skills from a SQLite table. A search stores the keyword,
 * counts the matching rows to get the page total, then loads one page of rows, attaches an icon to
 * each row, and draws up to ten numbered page buttons. The page-number, previous-group and
 * next-group handlers share currPageNum, currPageStartIndex, searchTotalPage and
 * btnCurrSelectPage, so each handler must update them before it calls GetSkillList, which reads
 * currPageNum and currSearchKeyword. Row buttons either hand the chosen skill to the parent
 * PageSkillSetting or open a modal details window.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Reflection;
using System.IO;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageSkillSettingSelectInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSkillSettingSelectInfo : Page
    {
        /// <summary>
        /// Found lazily from the visual tree by InitData or the first row selection, then reused.
        /// </summary>
        private PageSkillSetting parentWindow = null;
        private SQLiteWrapHelper db = null;
        /// <summary>
        /// Folder beside the entry executable, ending in a backslash so LoadImages can append
        /// "skill\" and a file name.
        /// </summary>
        private string imagePrePath = "";

        private int dataTotalCount = 0;
        /// <summary>
        /// One-based number of the page now shown; GetSkillList turns it into the SQL OFFSET.
        /// </summary>
        private int currPageNum = 0;
        /// <summary>
        /// Page number on the first button of the visible button group (1, 11, 21, ...).
        /// </summary>
        private int currPageStartIndex = 0;
        /// <summary>
        /// Ceiling of dataTotalCount / RESULT_PAGE_SIZE; 0 when nothing matches.
        /// </summary>
        private int searchTotalPage = 0;
        /// <summary>
        /// Button painted SlateGray for the current page; CreatePageButtons replaces it whenever it
        /// rebuilds the panel.
        /// </summary>
        private Button btnCurrSelectPage = null;
 
        /// <summary>
        /// Used both as rows per page and as the number of page buttons in one group.
        /// </summary>
        private const int RESULT_PAGE_SIZE = 10;
        /// <summary>
        /// Keyword captured when a search starts, so paging keeps using it even after the text box
        /// is edited.
        /// </summary>
        private string currSearchKeyword = "";
        

        /// <summary>
        /// 스킬정보 설정 페이지
        /// </summary>
        public PageSkillSettingSelectInfo()
        {
            InitializeComponent();
            try
            {
                // GetDirectoryName strips the executable's file name, leaving its folder as the
                // base for the image subfolders.
                imagePrePath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\_data\\image\\";
                db = new SQLiteWrapHelper(string.Empty);
                textBoxSearchKeyword.Text = "";
                // Runs a search with an empty keyword, so LIKE '%%' matches every non-null skill
                // name and the grid starts filled.
                btnItemSearch_Click(null, null);
            }
            catch (Exception e1)
            {
            }
        }
        

        /// <summary>
        /// Returns the page to an empty state: grid, keyword, page buttons and page counters are
        /// cleared, and the navigation arrows are hidden until the next search.
        /// </summary>
        public void InitData()
        {
            try
            {
                buttonPreviousPage.Visibility = Visibility.Hidden;
                buttonNextPage.Visibility = Visibility.Hidden;
                this.dataGridItemList.ItemsSource = null;
                this.textBoxSearchKeyword.Text = "";

                this.stackPanelPaging.Children.Clear();
                currPageNum = 0;
                currPageStartIndex = 0;

                if (null == parentWindow)
                {
                    parentWindow = RagDoramWpfUtil.GetParent<Page>(this) as PageSkillSetting;
                }
            }
            catch (Exception e1)
            {
            }
        }


        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 버튼을 통한 스킬 검색 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnItemSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                buttonPreviousPage.Visibility = Visibility.Hidden;
                buttonNextPage.Visibility = Visibility.Hidden;
                // Stored before the background task starts, because LoadItemInfoFromDatabase and
                // every later page query read this field instead of the text box.
                currSearchKeyword = textBoxSearchKeyword.Text;

                // The task only queues work back to the UI thread, so the await finishes almost at
                // once and the real loading happens later through the dispatcher.
                await Task.Run(() =>
                {
                    this.LoadItemInfoFromDatabase();
                });
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// DB에서 스킬정보 로드
        /// </summary>
        private void LoadItemInfoFromDatabase()
        {
            try
            {
                // Grid, panel and button properties are touched below, so the work is marshalled
                // to the control's UI thread at Background priority.
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new Action(() =>
                        {
                            // The queued work runs after this method has returned, so its
                            // failures are caught here and not by the try around the queueing.
                            try
                            {
                                // Single quotes are doubled so a keyword containing ' stays inside the
                                // SQL string literal; GetSkillList must filter with the same expression
                                // or the page count and the rows will disagree.
                                string sqlTotalCountQuery = "SELECT COUNT(*) FROM skill_info"
                                    + " WHERE skill_name LIKE '%" + currSearchKeyword.Replace("'", "''") + "%';";

                                // Worked example: 23 matches give 23 % 10 = 3, so the else branch
                                // gives 2 + 1 = 3 pages; 20 matches give exactly 2.
                                dataTotalCount = db.SelectInstanceByScalar(sqlTotalCountQuery);

                                if (0 == (dataTotalCount % RESULT_PAGE_SIZE))
                                {
                                    searchTotalPage = dataTotalCount / RESULT_PAGE_SIZE;
                                }
                                else
                                {
                                    searchTotalPage = (dataTotalCount / RESULT_PAGE_SIZE) + 1;
                                }

                                // A new search always restarts at page 1 so the OFFSET in GetSkillList
                                // starts at 0.
                                currPageNum = 1;
                                // The first button group starts at page 1.
                                currPageStartIndex = 1;


                                List<SkillDamage> datalist = GetSkillList();
                                LoadImages(ref datalist);

                                this.dataGridItemList.ItemsSource = datalist;

                                this.stackPanelPaging.Children.Clear();

                                // The first group shows at most ten buttons: 3 pages give buttons
                                // 1 to 3, 27 pages give 1 to 10. With 0 pages CreatePageButtons(1,
                                // 0, 1) adds no buttons.
                                int endIndex = RESULT_PAGE_SIZE;
                                if (searchTotalPage < endIndex)
                                {
                                    endIndex = searchTotalPage;
                                }
                                CreatePageButtons(currPageStartIndex, endIndex, currPageNum);

                                // The arrows are needed only when there are more pages than one
                                // group of buttons can show, for example 27 pages.
                                if(searchTotalPage > RESULT_PAGE_SIZE)
                                {
                                    buttonPreviousPage.Visibility = Visibility.Visible;
                                    buttonNextPage.Visibility = Visibility.Visible;
                                }
                            }
                            catch (Exception ex)
                            {
                                WindowErrorMessage.ShowFailure("스킬 정보 검색에 실패하였습니다.", ex);
                            }
                        }
                    )
                );
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// Sets each skill's image to "&lt;imagePrePath&gt;skill\&lt;skill_id&gt;.bmp", or to the
        /// packaged no-img.gif when that file does not exist. The list is changed in place.
        /// </summary>
        private void LoadImages(ref List<SkillDamage> list)
        {
            try
            {
                foreach (var itemInfo in list)
                {
                    string strPath = imagePrePath + "skill\\" + itemInfo.skill_id + ".bmp";
                    if (!System.IO.File.Exists(strPath))
                    {
                        itemInfo.skill_image = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/RagDoramResource;component/image/icon/no-img.gif"));
                    }
                    else
                    {
                        itemInfo.skill_image = RagDoramUtil.BitmapFromUri(strPath);
                    }
                }
            }
            catch (Exception e1)
            {
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the keyword box starts the same search as the search button.
            if (e.Key == Key.Return)
            {
                btnItemSearch_Click(sender, e);
            }
        }



        private void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag holds the page number as a boxed int, set in CreatePageButtons.
                currPageNum = (int)(sender as Button).Tag;
                List<SkillDamage> list = new List<SkillDamage>();

                list = GetSkillList();
                LoadImages(ref list);
                this.dataGridItemList.ItemsSource = list;

                if (null != btnCurrSelectPage)
                {
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }
                btnCurrSelectPage = sender as Button;
                btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                this.dataGridItemList.ItemsSource = list;
            }
            catch (Exception e1)
            {
            }
        }

        private void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int tempStart = 0;

                // Finds the last page of the previous group. From page 14 or page 20, tempStart is
                // 10. From page 5 it is 0, and nothing happens.
                if (currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    tempStart = currPageNum - RESULT_PAGE_SIZE;
                }
                else
                {
                    tempStart = (currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE;
                }

                if (tempStart > 0)
                {
                    // Steps back to the first page of the previous group. For tempStart 10, this
                    // gives pages 1 to 10 with page 1 loaded.
                    currPageStartIndex = tempStart - 9;
                    currPageNum = currPageStartIndex;

                    List<SkillDamage> list = new List<SkillDamage>();
                    list = GetSkillList();
                    LoadImages(ref list);
                    this.dataGridItemList.ItemsSource = list;

                    if (null != btnCurrSelectPage)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    this.stackPanelPaging.Children.Clear();
                    this.dataGridItemList.ItemsSource = list;
                    // Rebuilding the panel also makes the new page's button btnCurrSelectPage, in
                    // place of the one highlighted above.
                    CreatePageButtons(currPageNum, tempStart, currPageNum);
                }
            }
            catch (Exception e1)
            {
            }
        }

        private void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int tempEnd = 0;

                // Finds the last page of the current group. From page 14 or page 20, tempEnd is
                // 20. The jump happens only when more pages exist past it.
                if (currPageNum % RESULT_PAGE_SIZE == 0)
                {
                    tempEnd = currPageNum;
                }
                else
                {
                    tempEnd = ((currPageNum / RESULT_PAGE_SIZE) * RESULT_PAGE_SIZE) + RESULT_PAGE_SIZE;
                }

                if (searchTotalPage > tempEnd)
                {
                    // Moves to the first page of the next group. For tempEnd 20 it loads page 21.
                    currPageStartIndex = tempEnd + 1;
                    currPageNum = currPageStartIndex;

                    if (null != btnCurrSelectPage)
                    {
                        btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }

                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    this.stackPanelPaging.Children.Clear();

                    List<SkillDamage> list = new List<SkillDamage>();
                    list = GetSkillList();
                    LoadImages(ref list);
                    this.dataGridItemList.ItemsSource = list;

                    // With 35 pages, 35 - 20 = 15, so the buttons run from 21 to 30. With 27
                    // pages, 27 - 20 = 7, so they run from 21 to 27.
                    if (searchTotalPage - tempEnd >= RESULT_PAGE_SIZE)
                    {
                        CreatePageButtons(currPageNum, tempEnd + RESULT_PAGE_SIZE, currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(currPageNum, searchTotalPage, currPageNum);
                    }
                }
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// Adds buttons for the pages from startIndex to endIndex, both included. The loop runs
        /// only when the span is at most RESULT_PAGE_SIZE, and it adds nothing when endIndex is
        /// less than startIndex. The button whose number equals selectedIndex is highlighted and
        /// becomes btnCurrSelectPage.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            for (int i = startIndex; i <= endIndex && (endIndex - startIndex) <= RESULT_PAGE_SIZE; i++)
            {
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
                btn.IsTabStop = false;
                // Every button shares one handler, which reads the page number back from Tag.
                btn.Click += btnPageClickEvent;

                this.stackPanelPaging.Children.Add(btn);

                if (i == selectedIndex)
                {
                    btnCurrSelectPage = btn;
                    btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }

        /// <summary>
        /// The row's DataContext is the SkillDamage bound to that grid row. The button's Tag string
        /// decides between selecting the skill and showing its details.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btnSender = sender as Button;
                SkillDamage selectData = (sender as FrameworkElement).DataContext as SkillDamage;

                if ((null != btnSender.Tag) && btnSender.Tag.Equals("SelectItem"))
                {
                    // The clicked row is only handed back when it holds a skill with a positive
                    // skill id.
                    if ((null != selectData) && (selectData.skill_id > 0))
                    {
                        if (null == parentWindow)
                        {
                            parentWindow = RagDoramWpfUtil.GetParent<Page>(this) as PageSkillSetting;
                        }
                        // Sends a new SkillDamage built from the row to the parent page, together
                        // with the skill-modify page id.
                        parentWindow.SelectPage(RagDoramSimulator.SELECT_PAGE.SKILL_MODIFY, new SkillDamage(selectData));
                    }
                }
                else if ((null != btnSender.Tag) && btnSender.Tag.Equals("ItemInfo"))
                {
                    // Fills the generic item details window from the skill's id, name, detail text
                    // and icon. The id is cast to uint.
                    ItemInfoWindow window = new ItemInfoWindow
                    {
                        itemInfo = new DBItemInfo()
                        {
                            ItemID = (uint)selectData.skill_id,
                            ItemName = selectData.skill_name,
                            ItemDetail = selectData.skill_detail,
                            ItemImage = selectData.skill_image
                        },
                        WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                        Owner = System.Windows.Application.Current.MainWindow,
                        ShowInTaskbar = false
                    };
                    // Modal, so the handler waits here until the window is closed.
                    window.ShowDialog();
                }
            }
            catch (Exception e1)
            {
            }
        }

        private List<SkillDamage> GetSkillList()
        {
            // Starts empty so a failed query returns an empty list after the error dialog, instead
            // of null.
            List<SkillDamage> skillList = new List<SkillDamage>();
            try
            {
                // OFFSET is (currPageNum - 1) * 10. Page 3 skips 20 rows and returns rows 21 to 30
                // in skill_id order. The WHERE clause matches the count query in
                // LoadItemInfoFromDatabase.
                skillList = db.SelectInstanceByPaging<SkillDamage>("SELECT skill_id, skill_name, skill_detail"
                + " FROM skill_info"
                + " WHERE skill_name LIKE '%" + currSearchKeyword.Replace("'", "''") + "%'"
                + " ORDER BY skill_id ASC "
                + " LIMIT " + RESULT_PAGE_SIZE + " OFFSET " + ((currPageNum - 1) * RESULT_PAGE_SIZE) + ";");
            }
            catch (Exception e1)
            {
                WindowErrorMessage.ShowFailure("스킬 정보 조회에 실패하였습니다.", e1);
            }
            return skillList;
        }
    }
}
