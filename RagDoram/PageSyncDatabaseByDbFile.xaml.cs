/*
 * Lets the user pick a SQLite .db file, by dialog or by dropping it onto txtFilePath, and imports
 * chosen tables from it through db.ImportData, logging each step to listviewExtraInfo.
 * buttonStartSync_Click checks the path, then calls ImportData on the UI thread for each ticked
 * checkbox in a fixed order, writing a start line, a finish line with the returned count, and
 * scrolling to the newest line. A second path runs through an AbortableBackgroundWorker:
 * CreateWorkerThread builds it and hooks thread_DoWork, thread_ProgressChanged and
 * thread_RunWorkerCompleted. DoWork reads strSyncDbFilePath and bContainItemInfo, so the path must
 * be stored before that worker starts. When the worker finishes, three ItemCategory values in
 * iteminfo are rewritten.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Timers;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;
using Microsoft.Win32;
using GlobalRagInfo;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// PageSyncDatabaseByDbFile.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageSyncDatabaseByDbFile : Page
    {
        /// <summary>
        /// Shared by the synchronous imports in buttonStartSync_Click and the worker path; both
        /// call ImportData on this one instance, and the completion handler runs its category
        /// UPDATEs on it too.
        /// </summary>
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        /// <summary>
        /// CreateWorkerThread replaces this with a freshly wired worker; the instance made here has
        /// no handlers attached.
        /// </summary>
        AbortableBackgroundWorker thread = new AbortableBackgroundWorker();
        /// <summary>
        /// buttonStartSync_Click writes this from txtFilePath before any check, and thread_DoWork
        /// reads it. It therefore holds the last path the button saw, even an empty or missing one
        /// that then failed validation.
        /// </summary>
        private string strSyncDbFilePath = string.Empty;
        /// <summary>
        /// Initialized true and read only by thread_DoWork, where it decides whether the item-info
        /// import runs.
        /// </summary>
        private bool bContainItemInfo = true;

        public PageSyncDatabaseByDbFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens a single-file dialog that starts in the Documents folder (SpecialFolder.Personal),
        /// with .db files as the first filter. Only a result of true writes the chosen path, so
        /// cancelling or closing the dialog keeps whatever path was already shown.
        /// </summary>
        private void buttonSelectFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDlg = new OpenFileDialog()
                {
                    Multiselect = false,
                    // Set filter for SQLite DB file (.db)
                    Filter = "Database files (*.db)|*.db|All files (*.*)|*.*",
                    InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                };

                // Display Open File Dialog by calling ShowDialog method
                Nullable<bool> result = openFileDlg.ShowDialog();

                // Get the selected file name and display in a TextBlock.
                if (result == true)
                {
                    this.txtFilePath.Text = openFileDlg.FileName;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Takes a dropped path only when exactly one non-empty file name arrives; dropping several
        /// files, or data with no file list, leaves the text unchanged. No existence check happens
        /// here; that waits for buttonStartSync_Click.
        /// </summary>
        private void txtFilePath_Drop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // The cast expects FileDrop data to be a string array; if it is not, the
                    // exception lands in the empty catch and the drop is ignored.
                    var fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                    if ((fileList.Length == 1) && (!string.IsNullOrEmpty(fileList[0])))
                    {
                        this.txtFilePath.Text = fileList[0];
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Each call swaps a new worker into the thread field with progress reporting and
        /// cancellation enabled, then attaches the three handlers to that new instance.
        /// </summary>
        private void CreateWorkerThread()
        {
            try
            {
                thread = new AbortableBackgroundWorker()
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = true
                };
                thread.DoWork += new DoWorkEventHandler(thread_DoWork);
                thread.ProgressChanged += new ProgressChangedEventHandler(thread_ProgressChanged);
                thread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Logs either a cancel line or a completion line, then normalizes item categories; both
        /// steps are queued to the UI thread rather than run in the worker's callback.
        /// </summary>
        private void thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The queued action runs later on the list view's dispatcher, so an exception
                // inside it surfaces there and not in this try; the inner try around the UPDATEs
                // is what catches those.
                this.listviewExtraInfo.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (e.Cancelled == true)
                    {
                        this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 동기화 작업 취소");

                        // Runs only on the cancelled branch. It aborts, disposes and then cancels
                        // whichever worker the field holds when the queued action runs, which may
                        // differ from sender if CreateWorkerThread ran in between.
                        thread.Abort();
                        thread.Dispose();
                        thread.CancelAsync();
                    }
                    else
                    {
                        this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 동기화 작업 완료");
                    }

                    // Runs after cancel and after completion alike. Each statement maps one older
                    // category value to one new value; for example, a row with '한손 지팡이' becomes
                    // '한손지팡이', while rows already in the new form match no WHERE and stay as they
                    // are. The three statements share one try, so if one throws, the ones after it
                    // are skipped.
                    try
                    {
                        // "한손 지팡이", "양손 지팡이", "악세사리" ==> "한손지팡이", "양손지팡이", "액세서리"
                        this.db.ExecuteQuery("UPDATE iteminfo SET ItemCategory = '한손지팡이' WHERE  ItemCategory = '한손 지팡이';");
                        this.db.ExecuteQuery("UPDATE iteminfo SET ItemCategory = '양손지팡이' WHERE  ItemCategory = '양손 지팡이';");
                        this.db.ExecuteQuery("UPDATE iteminfo SET ItemCategory = '액세서리' WHERE  ItemCategory = '악세사리';");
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
        /// Appends only the UserState text; ProgressPercentage is not read, so the 0, 1 and 2
        /// values sent by thread_DoWork never reach the screen. A null UserState adds nothing.
        /// </summary>
        private void thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                this.listviewExtraInfo.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (e.UserState != null)
                    {
                        this.listviewExtraInfo.Items.Add(e.UserState.ToString());

                        // Select last inserted item
                        if (this.listviewExtraInfo.Items.IsEmpty == false)
                        {
                            // MoveCurrentToLast makes the newest line the collection's current
                            // item, ScrollIntoView brings it on screen, and SelectedIndex
                            // highlights it; the same three steps follow each import block in
                            // buttonStartSync_Click.
                            this.listviewExtraInfo.Items.MoveCurrentToLast();
                            this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                            this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                        }
                    }
                }));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs on the worker thread and reports start, item start, item done and finish messages;
        /// the item import runs only while bContainItemInfo is true. Unlike the button path,
        /// ImportData's return value is not reported here.
        /// </summary>
        private void thread_DoWork(object sender, DoWorkEventArgs e)
        {
            // A throw skips the remaining reports, including the finish line, and is swallowed
            // here. The completion handler therefore sees no error and logs completion, not
            // cancellation.
            try
            {
                AbortableBackgroundWorker worker = (AbortableBackgroundWorker)sender;

                worker.ReportProgress(0, "[" + DateTime.Now.ToString() + "] 데이터베이스 파일 동기화 작업 시작");

                if (this.bContainItemInfo == true)
                {
                    worker.ReportProgress(1, "[" + DateTime.Now.ToString() + "] 아이템 정보 동기화 시작");

                    // Reads strSyncDbFilePath from the worker thread, so the field must already
                    // hold the path when the worker starts.
                    this.db.ImportData(this.strSyncDbFilePath, GlobalRagInfo.DATABASE_TABLE_INFO.ITEMINFO);

                    worker.ReportProgress(2, "[" + DateTime.Now.ToString() + "] 아이템 정보 동기화 완료");
                }

                worker.ReportProgress(0, "[" + DateTime.Now.ToString() + "] 데이터베이스 파일 동기화 작업 완료");
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Imports synchronously on the UI thread, so the page does not respond while the
        /// ImportData calls run. Ticked boxes are handled in the order item, skill, blacklist,
        /// buff, job status weight, costume, equipment; the last four blocks each import two
        /// tables.
        /// </summary>
        private void buttonStartSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                strSyncDbFilePath = this.txtFilePath.Text;

                // 경고 메시지 출력
                var err = new WindowErrorMessage();
                // One dialog is configured up front and shown for whichever check fails first. The
                // empty-path check comes before the existence check, and either failure returns
                // before any import or log line.
                err.SetImage(@"/image/icon/notification.png");
                err.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                err.Owner = Application.Current.MainWindow;
                err.ShowInTaskbar = false;

                if (string.IsNullOrEmpty(strSyncDbFilePath))
                {
                    err.ErrorMessage = "동기화 할 DB 파일을 선택해주세요.";
                    err.ShowDialog();

                    return;
                }

                if (!File.Exists(strSyncDbFilePath))
                {
                    err.ErrorMessage = "동기화 할 DB 파일이 해당 경로에 존재하지 않습니다.";
                    err.ShowDialog();

                    return;
                }

                // IsChecked is a bool?, so comparing it with true treats an indeterminate (null)
                // box as unchecked.
                if (this.chkbox_iteminfo.IsChecked == true)
                {
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 아이템 정보 동기화 시작");
                    var nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.ITEMINFO);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 아이템 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    // Select last inserted item
                    if (this.listviewExtraInfo.Items.IsEmpty == false)
                    {
                        this.listviewExtraInfo.Items.MoveCurrentToLast();
                        this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                        this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                    }
                }

                if (this.chkbox_skillinfo.IsChecked == true)
                {
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 스킬 정보 동기화 시작");
                    var nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.SKILLINFO);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 스킬 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    // Select last inserted item
                    if (this.listviewExtraInfo.Items.IsEmpty == false)
                    {
                        this.listviewExtraInfo.Items.MoveCurrentToLast();
                        this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                        this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                    }
                }

                if (this.chkbox_blacklistinfo.IsChecked == true)
                {
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 블랙리스트 정보 동기화 시작");
                    var nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.USER_BLACK_LIST);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 블랙리스트 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    // Select last inserted item
                    if (this.listviewExtraInfo.Items.IsEmpty == false)
                    {
                        this.listviewExtraInfo.Items.MoveCurrentToLast();
                        this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                        this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                    }
                }

                if (this.chkbox_buff.IsChecked == true)
                {
                    // nSyncCount is reused for both tables of the pair. Each finish line is built
                    // right after its own ImportData, so it shows that table's count: 12 buff rows
                    // then 30 option rows log '(12 개 동기화)' then '(30 개 동기화)'. The scroll runs
                    // once, after both lines.
                    var nSyncCount = 0;

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 버프 정보 동기화 시작");
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.BUFF);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 버프 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 버프 옵션 정보 동기화 시작");
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.BUFF_OPTION);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 버프 옵션 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    // Select last inserted item
                    if (this.listviewExtraInfo.Items.IsEmpty == false)
                    {
                        this.listviewExtraInfo.Items.MoveCurrentToLast();
                        this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                        this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                    }
                }

                if (this.chkbox_jobStatusWeightinfo.IsChecked == true)
                {
                    var nSyncCount = 0;

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] Job 레벨 가중치 정보 동기화 시작");
                    // Same pairing as the buff block: the weight table first, then its option
                    // table, each with its own start line, finish line and count.
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.JOB_STATUS_WEIGHT);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] Job 레벨 가중치 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] Job 레벨 가중치(특성) 옵션 정보 동기화 시작");
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.JOB_STATUS_WEIGHT_OPTION);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] Job 레벨 가중치 옵션(특성) 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    // Select last inserted item
                    if (this.listviewExtraInfo.Items.IsEmpty == false)
                    {
                        this.listviewExtraInfo.Items.MoveCurrentToLast();
                        this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                        this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                    }
                }

                if (this.chkbox_costumeinfo.IsChecked == true)
                {
                    var nSyncCount = 0;

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 의상 정보(아이템) 동기화 시작");
                    // Costume item rows are imported before the character option rows; one throw
                    // here skips the second import and the equipment block after it.
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.COSTUMEITEM);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 의상 정보(아이템) 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 의상 정보(캐릭터) 동기화 시작");
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.COSTUMECHARACTEROPTION);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 의상 정보(캐릭터) 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    // Select last inserted item
                    if (this.listviewExtraInfo.Items.IsEmpty == false)
                    {
                        this.listviewExtraInfo.Items.MoveCurrentToLast();
                        this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                        this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                    }
                }

                // Last block; once it finishes, the handler returns with the log scrolled to the
                // final line, and nothing else runs afterwards, such as the category UPDATEs.
                if (this.chkbox_Equipinfo.IsChecked == true)
                {
                    var nSyncCount = 0;

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 장비 정보 동기화 시작");
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.EQUIPINFO);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 장비 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 장비 옵션 정보 동기화 시작");
                    nSyncCount = this.db.ImportData(strSyncDbFilePath, DATABASE_TABLE_INFO.EQUIPMENT_OPTION_LIST);
                    this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 장비 옵션 정보 동기화 완료" + " (" + nSyncCount.ToString() + " 개 동기화)");

                    // Select last inserted item
                    if (this.listviewExtraInfo.Items.IsEmpty == false)
                    {
                        this.listviewExtraInfo.Items.MoveCurrentToLast();
                        this.listviewExtraInfo.ScrollIntoView(this.listviewExtraInfo.Items.CurrentItem);
                        this.listviewExtraInfo.SelectedIndex = this.listviewExtraInfo.Items.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed import stops the remaining sets; the log and a message say so.
                this.listviewExtraInfo.Items.Add("[" + DateTime.Now.ToString() + "] 데이터베이스 파일 동기화에 실패하였습니다.");
                WindowErrorMessage.ShowFailure("데이터베이스 파일 동기화에 실패하였습니다.", ex);
            }
        }
    }
}
