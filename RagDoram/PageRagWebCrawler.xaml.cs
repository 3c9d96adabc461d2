/*
 * Collects item data from a web guide page by page on a background worker, stores each item in the
 * database, saves its image, and shows a live log and per-type item counts. A button click copies
 * the category checkboxes and the request interval into fields, then starts the worker.
 * thread_DoWork runs each selected category in turn, and each category passes its list address to
 * SaveItemInfo. SaveItemInfo walks the list pages and then each item's detail page. Messages
 * travel through ReportProgress to the list view, and completion resets the icons, refreshes the
 * counts and normalizes category names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using GlobalRagInfo;
using SQLiteWrapHelper;

namespace RagDoram
{
    /// <summary>
    /// PageRagWebCrawler.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageRagWebCrawler : Page
    {
        /// <summary>
        /// One helper serves every request: SaveItemInfo sets an address and then reads it, so
        /// requests run one at a time on the worker thread.
        /// </summary>
        private HtmlHelper htmlHelper = new HtmlHelper();
        /// <summary>
        /// Shared by both threads: the worker inserts rows through it, while the UI thread reads
        /// counts and runs the category-name updates.
        /// </summary>
        private SQLiteWrapHelper.SQLiteWrapHelper db = new SQLiteWrapHelper.SQLiteWrapHelper(string.Empty);
        private RagDoramHelper doram = new RagDoramHelper();

        /// <summary>
        /// Replaced by CreateWorkerThread, so its handlers are wired only once that method has run,
        /// which InitData does at construction.
        /// </summary>
        private AbortableBackgroundWorker thread = new AbortableBackgroundWorker();

        /// <summary>
        /// Total item count from the last RefreshCurrentDatabaseCountInfo; InitData uses it to
        /// choose between the blue and red refresh icon.
        /// </summary>
        private int localInfoCount = 0;
        /// <summary>
        /// These category flags are overwritten from their checkboxes just before every
        /// RunWorkerAsync, so a run never sees these initial values.
        /// </summary>
        private bool bWeapon = true;
        private bool bDefense = true;
        private bool bCloth = true;
        private bool bShadow = true;
        private bool bCard = true;
        private bool bConsume = true;
        private bool bEtc = true;
        /// <summary>
        /// Pause in milliseconds after each detail-page item, whether it succeeded or failed. For
        /// example, 100 ms over a 10-item page adds at least one second per page.
        /// </summary>
        private int webRequestTimeInterval = 100;

        public PageRagWebCrawler()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because InitData reads and writes the named
            // controls and images.
            InitData();
        }

        public void InitData()
        {
            // Any exception here is swallowed; if it happens before CreateWorkerThread, the worker
            // keeps the instance made at field initialization, with no handlers attached.
            try
            {
                // DB에 저장된 아이템 갯수를 확인한다
                RefreshCurrentDatabaseCountInfo();

                // 저장된 아이템이 있으면, 갱신 버튼 색상을 파란색으로 활성화 시킨다
                if (localInfoCount > 0)
                {
                    // The three images act as one status icon, and each branch leaves exactly one
                    // of them visible.
                    imageRefresh.Visibility = Visibility.Visible;
                    imageRefreshRed.Visibility = Visibility.Collapsed;
                    imageLoading.Visibility = Visibility.Collapsed;
                }
                // 저장된 아이템이 없으면, 갱신 버튼을 빨간색으로 표시한다
                else
                {
                    imageRefresh.Visibility = Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;
                    imageLoading.Visibility = Visibility.Collapsed;
                }

                // 작업자 쓰레드를 이벤트와 함께 생성한다
                CreateWorkerThread();
            }
            catch (Exception)
            {
            }
        }

        private void CreateWorkerThread()
        {
            try
            {
                // A fresh instance each time, so handlers are never added twice to the same
                // worker.
                thread = new AbortableBackgroundWorker();
                // Progress reporting carries every log message, and cancellation support lets
                // SaveItemInfo stop through CancellationPending.
                thread.WorkerReportsProgress = true;
                thread.WorkerSupportsCancellation = true;
                thread.DoWork += new DoWorkEventHandler(thread_DoWork);
                thread.ProgressChanged += new ProgressChangedEventHandler(thread_ProgressChanged);
                thread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pages are requested as strMainUrl plus 1, 2, 3 and so on, until a list page parses to
        /// null or no items. For example, with 3 pages of items, page 4 ends the loop. An item
        /// whose request, parse, insert or image save throws is reported in the progress log and
        /// skipped; a failure outside an item ends the category, reported the same way, with
        /// items already inserted kept.
        /// </summary>
        public void SaveItemInfo(string strMainUrl)
        {
            try
            {
                // Replaced by each page's parse result; this initial list is never read.
                List<DBItemInfo> listBasicItemInfo = new List<DBItemInfo>();
                string strBasicHtml;
                // Reassigned for every item; only the parsed detail result is inserted.
                DBItemInfo dbItemInfo = new DBItemInfo();
                RagHtmlParser parser = new RagHtmlParser();
                // Appended as decimal text to strMainUrl, which ends with its page parameter, so
                // page 3 is requested as the prefix followed by "3".
                int pageNum = 1;
                while (true)
                {
                    // 중단 요청이 있으면 수집을 종료한다
                    if (thread.CancellationPending) break;
                    // 아이템 리스트 페이지의 HTML을 획득한다
                    htmlHelper.SetHtmlInfo(strMainUrl + pageNum.ToString(), HttpRequestType.GET, Encoding.GetEncoding("UTF-8"), null);
                    strBasicHtml = htmlHelper.ReadHtml();
                    // Each list entry supplies the ItemType and ItemID that build the detail
                    // address below.
                    listBasicItemInfo = parser.ParseItemInfoListPage(strBasicHtml);

                    // HTML 파싱 결과가 없으면 수집을 종료한다
                    if ((listBasicItemInfo == null) || (listBasicItemInfo.Count == 0))
                    {
                        // Ends only this category; thread_DoWork then moves on to the next
                        // selected one.
                        break;
                    }

                    // 아이템 리스트를 이용해 상세 페이지로 이동한 뒤 세부 정보를 가져온다
                    foreach (DBItemInfo itemInfo in listBasicItemInfo)
                    {
                        // This break leaves only the foreach; the check at the top of the while
                        // then ends the loop before another list page is requested.
                        if (thread.CancellationPending) break;
                        try
                        {
                            // 아이템 상세 페이지의 HTML을 획득한다
                            htmlHelper.SetHtmlInfo("http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?itemSeq="
                                + Convert.ToInt32(itemInfo.ItemType).ToString()
                                + "&ID="
                                + itemInfo.ItemID.ToString(), HttpRequestType.GET, Encoding.GetEncoding("UTF-8"), null);
                            strBasicHtml = htmlHelper.ReadHtml();
                            // The parsed result supplies ItemImageUrl, ItemType and ItemID for the
                            // image file, for example type 2 and ID 2301 give
                            // _data\image\2\2301.png beside the running program.
                            dbItemInfo = parser.ParseItemInfoPage(strBasicHtml, itemInfo);
                            // The row is inserted before the image is saved, so a failed image save
                            // still leaves the item in the database; the item is reported as failed.
                            db.InsertItem(dbItemInfo);

                            // 아이템 이미지를 _data\image\아이템 종류 폴더에 저장
                            doram.SaveImage(dbItemInfo.ItemImageUrl,
                                Path.Combine(
                                Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "_data\\image", Convert.ToInt32(dbItemInfo.ItemType).ToString())
                                + "\\"
                                + dbItemInfo.ItemID.ToString()
                                + ".png", ImageFormat.Png);
                        }
                        catch (Exception ex)
                        {
                            // One item's failure is reported and the next item is collected.
                            thread.ReportProgress(0, "[" + DateTime.Now.ToString() + "] 아이템(" + itemInfo.ItemID.ToString() + ") 정보 수집에 실패하였습니다. (" + ex.Message + ")");
                        }

                        // Runs after every item, including failed ones. It is outside the per-item
                        // try, so an exception here ends the whole category through the outer
                        // catch.
                        Thread.Sleep(this.webRequestTimeInterval);
                    }
                    // Reached after the item loop ends normally or on cancellation; in the second
                    // case the next check at the top of the while stops the loop.
                    pageNum++;
                }
            }
            catch (Exception ex)
            {
                // Reported at progress 0 like the per-item failures; rows inserted before the
                // failure stay in the database.
                thread.ReportProgress(0, "[" + DateTime.Now.ToString() + "] 아이템 목록 수집에 실패하였습니다. (" + ex.Message + ")");
            }
        }

        /// <summary>
        /// Each GetAll method passes a list address ending in its page parameter, and SaveItemInfo
        /// appends the page numbers.
        /// </summary>
        public void GetAllWeaponItemInfo()
        {
            try
            {
                this.SaveItemInfo("http://ro.gnjoy.com/guide/runemidgarts/itemWeaponList.asp?ordername=Seq&ordertype=ASC&curpage=");
            }
            catch (Exception)
            {
            }
        }

        public void GetAllDefenseItemInfo()
        {
            try
            {
                this.SaveItemInfo("http://ro.gnjoy.com/guide/runemidgarts/itemdefenselist.asp?ordername=Seq&ordertype=ASC&curpage=");
            }
            catch (Exception)
            {
            }
        }

        public void GetAllClothItemInfo()
        {
            try
            {
                this.SaveItemInfo("http://ro.gnjoy.com/guide/runemidgarts/itemclotheslist.asp?ordername=Seq&ordertype=ASC&curpage=");
            }
            catch (Exception)
            {
            }
        }

        public void GetAllShadowItemInfo()
        {
            try
            {
                this.SaveItemInfo("http://ro.gnjoy.com/guide/runemidgarts/itemshadowlist.asp?ordername=Seq&ordertype=ASC&curpage=");
            }
            catch (Exception)
            {
            }
        }

        public void GetAllCardItemInfo()
        {
            try
            {
                this.SaveItemInfo("http://ro.gnjoy.com/guide/runemidgarts/itemcardlist.asp?ordername=Seq&ordertype=ASC&curpage=");
            }
            catch (Exception)
            {
            }
        }

        public void GetAllConsumeItemInfo()
        {
            try
            {
                this.SaveItemInfo("http://ro.gnjoy.com/guide/runemidgarts/itemspeciallist.asp?ordername=Seq&ordertype=ASC&curpage=");
            }
            catch (Exception)
            {
            }
        }

        public void GetAllEtcItemInfo()
        {
            try
            {
                this.SaveItemInfo("http://ro.gnjoy.com/guide/runemidgarts/itemeventlist.asp?ordername=Seq&ordertype=ASC&curpage=");
            }
            catch (Exception)
            {
            }
        }

        #region 이벤트 핸들러
        /// <summary>
        /// The same button starts a run when the worker is idle and stops it when it is busy.
        /// </summary>
        private void buttonSynchronize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 쓰레드가 할당되지 않았으면 할당한다
                if (thread == null)
                {
                    // A fresh worker with all three handlers wired replaces the missing one.
                    CreateWorkerThread();
                }

                // 쓰레드가 실행중이면 자원을 회수와 함께 종료하고 초기 상태로 되돌린다
                if (thread.IsBusy)
                {
                    // Stopping shows the red icon at once; counts are refreshed only in
                    // thread_RunWorkerCompleted.
                    imageRefresh.Visibility = Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Visible;
                    imageLoading.Visibility = Visibility.Collapsed;

                    thread.Abort();
                    thread.Dispose();
                    thread.CancelAsync();
                }
                // 쓰레드가 실행중이지 않으면 작업을 시작한다
                else
                {
                    //////////////////////////////////////////////////////
                    // 체크되어 있는 데이터에 대해서만 업데이트를 진행한다
                    //////////////////////////////////////////////////////
                    if (chkbox_weapon.IsChecked == true)
                    {
                        // Copied on the UI thread before the run starts, so toggling a checkbox
                        // during a run has no effect until the next start.
                        bWeapon = true;
                    }
                    else
                    {
                        bWeapon = false;
                    }

                    if (chkbox_defense.IsChecked == true)
                    {
                        bDefense = true;
                    }
                    else
                    {
                        bDefense = false;
                    }

                    if (chkbox_cloth.IsChecked == true)
                    {
                        bCloth = true;
                    }
                    else
                    {
                        bCloth = false;
                    }

                    if (chkbox_shadow.IsChecked == true)
                    {
                        bShadow = true;
                    }
                    else
                    {
                        bShadow = false;
                    }

                    if (chkbox_card.IsChecked == true)
                    {
                        bCard = true;
                    }
                    else
                    {
                        bCard = false;
                    }

                    if (chkbox_consume.IsChecked == true)
                    {
                        bConsume = true;
                    }
                    else
                    {
                        bConsume = false;
                    }

                    if (chkbox_etc.IsChecked == true)
                    {
                        bEtc = true;
                    }
                    else
                    {
                        bEtc = false;
                    }

                    //////////////////////////////////////////////////////
                    // 웹 요청 간격 값이 유효한지 확인한다
                    //////////////////////////////////////////////////////
                    if (string.IsNullOrEmpty(textbox_request_time.Text))
                    {
                        // An empty box is refilled with 100 and then converted below, so the
                        // interval becomes 100.
                        textbox_request_time.Text = "100";
                    }
                    else if (!RagDoramUtil.IsNumeric(textbox_request_time.Text))
                    {
                        // Non-numeric input shows a modal error and returns without starting; the
                        // icons and the earlier interval stay unchanged.
                        WindowErrorMessage message = new WindowErrorMessage();
                        message.ErrorMessage = "숫자를 입력해주세요.";
                        message.SetImage("/image/icon/notification.png");
                        message.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        message.Owner = Application.Current.MainWindow;
                        message.ShowInTaskbar = false;
                        message.ShowDialog();
                        return;
                    }

                    try
                    {
                        // If the conversion throws, for example on a value beyond the Int32 range,
                        // the interval falls back to 100.
                        webRequestTimeInterval = Convert.ToInt32(textbox_request_time.Text);
                    }
                    catch (Exception)
                    {
                        webRequestTimeInterval = 100;
                    }

                    // 쓰레드 작업이 시작하면 로딩 이미지를 표시한다
                    imageRefresh.Visibility = Visibility.Collapsed;
                    imageRefreshRed.Visibility = Visibility.Collapsed;
                    imageLoading.Visibility = Visibility.Visible;

                    // DoWork runs off the UI thread, and the loading icon stays until the
                    // completion handler replaces it.
                    thread.RunWorkerAsync();
                }
            }
            catch (Exception)
            {
            }
        }

        private void thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The UI changes and database updates are queued on the list view's dispatcher, so
                // they run on the UI thread that owns the images and text blocks.
                listviewExtraInfo.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (e.Cancelled)
                    {
                        imageRefresh.Visibility = Visibility.Collapsed;
                        imageRefreshRed.Visibility = Visibility.Visible;
                        imageLoading.Visibility = Visibility.Collapsed;

                        thread.Abort();
                        thread.Dispose();
                        thread.CancelAsync();
                    }
                    else
                    {
                        // Normal completion shows the blue icon even when items or whole
                        // categories logged failures.
                        imageRefresh.Visibility = Visibility.Visible;
                        imageRefreshRed.Visibility = Visibility.Collapsed;
                        imageLoading.Visibility = Visibility.Collapsed;
                    }
                    // 전체 아이템 수 갯수를 최신화한다
                    RefreshCurrentDatabaseCountInfo();

                    // 테이블 중 일부 행의 문자열 정합성 확인
                    try
                    {
                        /* 한손지팡이, 양손지팡이, 액세서리 카테고리 명칭을 교정한다 */
                        db.ExecuteQuery("UPDATE iteminfo SET ItemCategory = '한손지팡이' WHERE  ItemCategory = '한손 지팡이';");
                        // An exception in one update skips the updates after it and is swallowed;
                        // the next completed run repeats all three. They run after the count
                        // refresh, so the renames leave the counts unchanged.
                        db.ExecuteQuery("UPDATE iteminfo SET ItemCategory = '양손지팡이' WHERE  ItemCategory = '양손 지팡이';");
                        db.ExecuteQuery("UPDATE iteminfo SET ItemCategory = '액세서리' WHERE  ItemCategory = '악세사리';");
                    }
                    catch (Exception)
                    {
                    }
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only UserState text is used here; the progress percentage passed with each message is
        /// ignored.
        /// </summary>
        private void thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                listviewExtraInfo.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // 동기화 작업 도중에 발생하는 메시지를 리스트 뷰에 뿌린다
                    if (e.UserState != null)
                    {
                        // Each message is appended, and the list then scrolls to and selects the
                        // newest entry, so the log follows the latest line.
                        listviewExtraInfo.Items.Add(e.UserState.ToString());
                        if (!listviewExtraInfo.Items.IsEmpty)
                        {
                            listviewExtraInfo.Items.MoveCurrentToLast();
                            listviewExtraInfo.ScrollIntoView(listviewExtraInfo.Items.CurrentItem);
                            listviewExtraInfo.SelectedIndex = listviewExtraInfo.Items.Count - 1;
                        }
                    }
                }));
            }
            catch (Exception)
            {
            }
        }

        private void thread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Messages go through the sender, which is the same worker the click handler
                // started.
                AbortableBackgroundWorker worker = sender as AbortableBackgroundWorker;
                worker.ReportProgress(0, "[" + DateTime.Now.ToString() + "] 동기화 작업 시작");

                // Categories run in a fixed order, one after another on this worker thread, and
                // each category reports its own errors in the log, so one failing category does
                // not stop the rest.
                if (this.bWeapon)
                {
                    // Start messages use odd numbers and finish messages use even ones, but the
                    // numbers are not shown anywhere.
                    worker.ReportProgress(1, "[" + DateTime.Now.ToString() + "] 무기 아이템 정보 수집 시작");
                    this.GetAllWeaponItemInfo();
                    worker.ReportProgress(2, "[" + DateTime.Now.ToString() + "] 무기 아이템 정보 수집 완료");
                }
                // After a cancellation, each remaining selected category still logs its start and
                // finish. Its SaveItemInfo stops at the first CancellationPending check without
                // making any request.
                if (this.bDefense)
                {
                    worker.ReportProgress(3, "[" + DateTime.Now.ToString() + "] 방어구 아이템 정보 수집 시작");
                    this.GetAllDefenseItemInfo();
                    worker.ReportProgress(4, "[" + DateTime.Now.ToString() + "] 방어구 아이템 정보 수집 완료");
                }

                if (this.bCloth)
                {
                    worker.ReportProgress(5, "[" + DateTime.Now.ToString() + "] 의상 아이템 정보 수집 시작");
                    this.GetAllClothItemInfo();
                    worker.ReportProgress(6, "[" + DateTime.Now.ToString() + "] 의상 아이템 정보 수집 완료");
                }

                if (this.bShadow)
                {
                    worker.ReportProgress(7, "[" + DateTime.Now.ToString() + "] 쉐도우 아이템 정보 수집 시작");
                    this.GetAllShadowItemInfo();
                    worker.ReportProgress(8, "[" + DateTime.Now.ToString() + "] 쉐도우 아이템 정보 수집 완료");
                }

                if (this.bCard)
                {
                    worker.ReportProgress(9, "[" + DateTime.Now.ToString() + "] 카드 아이템 정보 수집 시작");
                    this.GetAllCardItemInfo();
                    worker.ReportProgress(10, "[" + DateTime.Now.ToString() + "] 카드 아이템 정보 수집 완료");
                }

                if (this.bConsume)
                {
                    worker.ReportProgress(11, "[" + DateTime.Now.ToString() + "] 소비 아이템 정보 수집 시작");
                    this.GetAllConsumeItemInfo();
                    worker.ReportProgress(12, "[" + DateTime.Now.ToString() + "] 소비 아이템 정보 수집 완료");
                }

                if (this.bEtc)
                {
                    worker.ReportProgress(13, "[" + DateTime.Now.ToString() + "] 기타 아이템 정보 수집 시작");
                    this.GetAllEtcItemInfo();
                    worker.ReportProgress(14, "[" + DateTime.Now.ToString() + "] 기타 아이템 정보 수집 완료");
                }
                // Sent after every category has returned, even if some logged failures or the run
                // was cancelled.
                worker.ReportProgress(0, "[" + DateTime.Now.ToString() + "] 동기화 작업 완료");
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region UI 업데이트
        /// <summary>
        /// 데이터베이스의 각 테이블 별 보관되는 아이템 갯수를 반영한다
        /// </summary>
        private void RefreshCurrentDatabaseCountInfo()
        {
            try
            {
                // Sets localInfoCount as well as the total display. This method writes TextBlocks,
                // so it must run on the UI thread, as it does from InitData and the completion
                // dispatcher call.
                localInfoCount = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.ALL);
                textblock_data_count.Text = localInfoCount.ToString();

                // If any count query throws, the text blocks after it keep their previous values.
                // The ARMOR count fills the defense text block.
                dataCountCard.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.CARD).ToString();
                dataCountCloth.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.CLOTH).ToString();
                dataCountConsume.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.CONSUME).ToString();
                dataCountDefense.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.ARMOR).ToString();
                dataCountEtc.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.ETC).ToString();
                dataCountShadow.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.SHADOW).ToString();
                dataCountWeapon.Text = db.SelectAllItemCount(GlobalRagInfo.ITEM_TYPE.WEAPON).ToString();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
