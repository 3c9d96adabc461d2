/*
 * Shows a list of formula variables in a draggable window: twenty items per page, split across two
 * grids of ten, with page-number buttons in groups of ten and arrow buttons that jump between
 * groups. SetFormulaInfo stores the list and calls RefreshInfo, which counts the pages, shows page
 * 1 and builds the first button group. Page and arrow clicks set currPageNum first and then queue
 * a grid update that reads it. currPageNum, currPageStartIndex, searchTotalPage and
 * btnCurrSelectPage are shared by all the paging methods. Copy buttons put a row's key_name or a
 * formula text on the clipboard.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace RagDoram
{
    /// <summary>
    /// WindowFormulaInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WindowFormulaInfo : Window
    {

        /// <summary>
        /// SetFormulaInfo replaces this with the caller's collection itself rather than a copy;
        /// while it is null or empty, RefreshInfo leaves the view alone.
        /// </summary>
        private ObservableCollection<RagDoramSimulator.FormulaVariableInfo> g_infoList = new ObservableCollection<RagDoramSimulator.FormulaVariableInfo>();


        /// <summary>
        /// 현재 페이지 번호
        /// </summary>
        public int currPageNum = 0;

        /// <summary>
        /// 현재 검색결과 시작 인덱스
        /// </summary>
        public int currPageStartIndex = 0;

        /// <summary>
        /// 검색결과 ListView 페이지당 아이템 최대 갯수
        /// </summary>
        private const int RESULT_PAGE_SIZE = 20;

        /// <summary>
        /// 페이징 나열 갯수
        /// </summary>
        private const int LIST_MAX_PAGE = 10;



        /// <summary>
        /// 전체 검색 결과 페이지 갯수
        /// </summary>
        public int searchTotalPage = 0;

        /// <summary>
        /// The page button painted SlateGray; page clicks repaint the previous one Transparent, and
        /// CreatePageButtons reassigns it to the selected button of each newly built group.
        /// </summary>
        private Button btnCurrSelectPage = null;

        /// <summary>
        /// 윈도우 드래그 중인지 확인
        /// </summary>
        private bool isDraging = false;
        /// <summary>
        /// Last pointer position seen during a drag, as returned by PointToScreenDip; it is
        /// replaced after every move so each move applies only its own delta.
        /// </summary>
        private Point anchorPoint;
        public WindowFormulaInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puts the view back to an empty state; g_infoList and searchTotalPage keep their values,
        /// and currPageNum returns to 0, which is not a real page.
        /// </summary>
        public void InitData()
        {
            try
            {
                buttonPreviousPage.Visibility = Visibility.Hidden;
                buttonNextPage.Visibility = Visibility.Hidden;
                dataGridItemList.ItemsSource = null;
                dataGridItemList2.ItemsSource = null;
                // Page buttons are only ever appended, so this is what removes an earlier group.
                stackPanelPaging.Children.Clear();
                this.currPageNum = 0;
                this.currPageStartIndex = 0;
            }
            catch (Exception)
            {
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Window-relative positions shift as the window itself moves, so both ends of every
            // drag delta go through PointToScreenDip against the window.
            anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            isDraging = true;
            // Capturing the mouse keeps MouseMove and MouseLeftButtonUp arriving here even when
            // the pointer outruns the window during a fast drag.
            CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDraging)
            {
                var curPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
                // Example: anchor (100,100) and pointer now at (105,98) move the window 5 right
                // and 2 up.
                this.Left += curPoint.X - anchorPoint.X;
                this.Top += curPoint.Y - anchorPoint.Y;
                anchorPoint = curPoint;
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isDraging)
            {
                // Releasing capture here ends the drag; without it the window would keep receiving
                // every mouse event.
                ReleaseMouseCapture();
                isDraging = false;
                e.Handled = true;
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Any other key is ignored.
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 창 열때 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The copy button copies the key_name of the row that holds the clicked button,
                // which need not be the grid's selected row.
                var selItem = (sender as FrameworkElement).DataContext as RagDoramSimulator.FormulaVariableInfo;
                if (selItem != null)
                {
                    Clipboard.SetText(selItem.key_name);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Button_Click2(object sender, RoutedEventArgs e)
        {
            try
            {
                // If sender is not a FrameworkElement, the as cast yields null and reading
                // DataContext throws, which the empty catch absorbs, so nothing is copied.
                var selItem = (sender as FrameworkElement).DataContext as RagDoramSimulator.FormulaVariableInfo;
                if (selItem != null)
                {
                    Clipboard.SetText(selItem.key_name);
                }
            }
            catch (Exception)
            {
            }
        }

        public void SetFormulaInfo(ObservableCollection<RagDoramSimulator.FormulaVariableInfo> list)
        {
            try
            {
                this.g_infoList = list;
                // RefreshInfo resets to page 1 on every call.
                RefreshInfo();
            }
            catch(Exception)
            {
            }
        }

        public void RefreshInfo()
        {
            try
            {
                // Null or empty input returns at once, leaving the grids, page buttons and
                // searchTotalPage as they were.
                if(this.g_infoList == null || this.g_infoList.Count == 0)
                {
                    return;
                }

                // Ceiling division: 40 items give 2 pages, 45 items give 45 / 20 + 1 = 3 pages.
                if (this.g_infoList.Count % RESULT_PAGE_SIZE == 0)
                {
                    this.searchTotalPage = this.g_infoList.Count / RESULT_PAGE_SIZE;
                }
                else
                {
                    this.searchTotalPage = (this.g_infoList.Count / RESULT_PAGE_SIZE) + 1;
                }

                // Page numbers are 1-based; the Skip offsets below subtract one.
                this.currPageNum = 1;
                this.currPageStartIndex = 1;
                // The grids are filled later through the dispatcher at Background priority, so
                // they are not yet updated when RefreshInfo returns.
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    // Page n fills this grid with items (n-1)*20 to (n-1)*20+9 and the second grid
                    // with the next ten; page 1 shows items 0–9 and 10–19.
                    this.dataGridItemList.ItemsSource = this.g_infoList.Skip((this.currPageNum - 1) * RESULT_PAGE_SIZE).Take(LIST_MAX_PAGE);
                    this.dataGridItemList2.ItemsSource = this.g_infoList.Skip((this.currPageNum - 1) * RESULT_PAGE_SIZE + LIST_MAX_PAGE).Take(LIST_MAX_PAGE);

                    // The first group is clamped to the page count: 3 pages give buttons 1..3, 25
                    // pages give buttons 1..10.
                    int iStopIndex = LIST_MAX_PAGE;
                    if (this.searchTotalPage < iStopIndex)
                    {
                        iStopIndex = this.searchTotalPage;
                    }

                    CreatePageButtons(this.currPageStartIndex, iStopIndex, this.currPageNum);

                    // The arrows appear only when there is more than one group of ten pages.
                    if (this.searchTotalPage > LIST_MAX_PAGE)
                    {
                        this.buttonPreviousPage.Visibility = Visibility.Visible;
                        this.buttonNextPage.Visibility = Visibility.Visible;
                    }
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 페이지 번호 버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag holds the page number boxed as an int by CreatePageButtons, so this unboxing
                // matches.
                int index = (int)(sender as Button).Tag;
                // The page number is stored here on the UI thread, before the worker starts, so
                // the arrow buttons always read the page that was clicked.
                this.currPageNum = index;
                // The await finishes once the grid update has been queued, not when it has run, so
                // the highlight can change before the grids redraw.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    ChangeDataGridByPageButtonClick(index);
                });
                if (this.btnCurrSelectPage != null)
                {
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                }
                this.btnCurrSelectPage = (sender as Button);
                this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
            }
            catch (Exception)
            {
            }

        }

        private void ChangeDataGridByPageButtonClick(int index)
        {
            try
            {
                // The callers have already stored index in currPageNum on the UI thread.
                // This runs on a worker thread through Task.Run, so the ItemsSource assignments
                // are marshalled back to the UI thread. The lambda reads currPageNum when it
                // executes, not when it is queued.
                this.dataGridItemList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    // Example: currPageNum 3 skips 40 items, so this grid shows items 40–49 and
                    // the second grid items 50–59.
                    this.dataGridItemList.ItemsSource = this.g_infoList.Skip((this.currPageNum - 1) * RESULT_PAGE_SIZE).Take(LIST_MAX_PAGE);
                    this.dataGridItemList2.ItemsSource = this.g_infoList.Skip((this.currPageNum - 1) * RESULT_PAGE_SIZE + LIST_MAX_PAGE).Take(LIST_MAX_PAGE);
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 이전 페이지 번호 버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnPreviousPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int iPageOffset = 0;
                // iPageOffset becomes the last page of the previous group: page 15 gives 10, page
                // 20 gives 10, and page 7 gives 0.
                if (this.currPageNum % LIST_MAX_PAGE == 0)
                {
                    iPageOffset = this.currPageNum - LIST_MAX_PAGE;
                }
                else
                {
                    iPageOffset = (this.currPageNum / LIST_MAX_PAGE) * LIST_MAX_PAGE;
                }

                // An offset of 0 means the first group is already shown, so the click does
                // nothing.
                if (iPageOffset > 0)
                {
                    // The previous group runs from offset-9 to offset: offset 10 gives pages
                    // 1..10, offset 20 gives 11..20, and the view jumps to its first page.
                    this.currPageStartIndex = iPageOffset - 9;
                    this.currPageNum = this.currPageStartIndex;
                    int pageNum = this.currPageNum;
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        ChangeDataGridByPageButtonClick(pageNum);
                    });
                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);

                    // The old group is removed before the new one is built; CreatePageButtons then
                    // makes the new group's first button btnCurrSelectPage.
                    this.stackPanelPaging.Children.Clear();
                    CreatePageButtons(this.currPageNum, iPageOffset, this.currPageNum);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 다음 페이지 번호 버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnNextPageClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                int iPageOffset = 0;
                // iPageOffset becomes the last page of the current group: page 3 gives 10, page 20
                // gives 20.
                if (this.currPageNum % LIST_MAX_PAGE == 0)
                {
                    iPageOffset = this.currPageNum;
                }
                else
                {
                    iPageOffset = (this.currPageNum / LIST_MAX_PAGE) * LIST_MAX_PAGE + LIST_MAX_PAGE;
                }

                // When no page lies past this group, the click does nothing.
                if (this.searchTotalPage > iPageOffset)
                {
                    this.currPageStartIndex = iPageOffset + 1;
                    this.currPageNum = this.currPageStartIndex;
                    int pageNum = this.currPageNum;
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        ChangeDataGridByPageButtonClick(pageNum);
                    });

                    if (this.btnCurrSelectPage != null)
                    {
                        this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                    this.stackPanelPaging.Children.Clear();
                    // Example with 25 pages from page 3: offset 10 builds buttons 11..20; from
                    // page 11, offset 20 leaves 5 pages, so buttons 21..25.
                    if ((this.searchTotalPage - iPageOffset) >= LIST_MAX_PAGE)
                    {
                        CreatePageButtons(this.currPageNum, iPageOffset + LIST_MAX_PAGE, this.currPageNum);
                    }
                    else
                    {
                        CreatePageButtons(this.currPageNum, this.searchTotalPage, this.currPageNum);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends one button per page from startIndex to endIndex inclusive; callers that replace
        /// a group clear stackPanelPaging first.
        /// </summary>
        private void CreatePageButtons(int startIndex, int endIndex, int selectedIndex)
        {
            for (int i = startIndex; i <= endIndex; i++)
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
                // Every page button shares btnPageClickEvent, which tells them apart by Tag.
                btn.Click += btnPageClickEvent;
                this.stackPanelPaging.Children.Add(btn);

                // Only the button equal to selectedIndex becomes btnCurrSelectPage; if none falls
                // in the range, the previous reference stays.
                if (i == selectedIndex)
                {
                    this.btnCurrSelectPage = btn;
                    this.btnCurrSelectPage.Background = new SolidColorBrush(Colors.SlateGray);
                }
            }
        }

        private void btnCopyAtkFormula_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clipboard failures, such as another process holding it open, are absorbed by the
                // empty catch, and the user gets no message.
                Clipboard.SetText(txtAtkFormula.Text);
            }
            catch(Exception)
            {
            }
        }

        private void btnCopyMatkFormula_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies the text box contents exactly as they are at click time, and clipboard
                // errors are swallowed here as well.
                Clipboard.SetText(txtMatkFormula.Text);
            }
            catch (Exception)
            {
            }
        }
    }
}
