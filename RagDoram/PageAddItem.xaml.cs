/*
 * A WPF page for entering a new item record. The save handler validates the ID text, copies the
 * other inputs into a DBItemInfo and inserts it through the page's SQLiteWrapHelper. If an image
 * path was chosen, it copies that file into a folder under the program directory, then sets
 * DialogResult on the hosting window and closes it. bIsMenuExpanded is shared by InitData and the
 * two toggle handlers to show or hide the extra-info panel. Changing the type combo box refills
 * the category combo box through the dispatcher. Every handler except save ends in an empty catch,
 * so its failures leave the UI as it was without any message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram {
    using SQLiteWrapHelper;

    /// <summary>
    /// PageAddItem.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageAddItem : Page {

        // 보조창
        private bool bIsMenuExpanded;
        /// <summary>
        /// The hosting window, cached by Page_Loaded or looked up lazily by the save handler, which
        /// sets DialogResult on it and closes it.
        /// </summary>
        private Window parentWindow;

        /// <summary>
        /// Built once per page with an empty string argument and used only by the save handler's
        /// InsertItem call.
        /// </summary>
        private SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);

        public PageAddItem() {
            // Must run before InitData, because InitData reads the named controls that
            // InitializeComponent creates.
            InitializeComponent();

            // bIsMenuExpanded is still false here, so the page always opens with the extra-info
            // panel collapsed.
            InitData();
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void InitData() {
            // Applies the current flag to the same three controls that the expand and reduce
            // handlers set, so all three places must stay in step when a control is added.
            try {
                if (!bIsMenuExpanded) {
                    buttonExpandMenu.Visibility = Visibility.Visible;
                    buttonReduceMenu.Visibility = Visibility.Collapsed;
                    panelExtraInfo.Visibility = Visibility.Collapsed;
                }
                else {
                    buttonExpandMenu.Visibility = Visibility.Collapsed;
                    buttonReduceMenu.Visibility = Visibility.Visible;
                    panelExtraInfo.Visibility = Visibility.Visible;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 화면 로드
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Page_Loaded(object sender, RoutedEventArgs e) {
            try {
                if (parentWindow == null) {
                    // Only the first load does the lookup; later Loaded events keep the window
                    // already cached.
                    parentWindow = Window.GetWindow(sender as Page);
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 추가 정보 표시
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonExpandMenu_Click(object sender, RoutedEventArgs e) {
            try {
                // The guard makes a second click while already expanded do nothing.
                if (!bIsMenuExpanded) {
                    bIsMenuExpanded = true;

                    buttonExpandMenu.Visibility = Visibility.Collapsed;
                    buttonReduceMenu.Visibility = Visibility.Visible;
                    panelExtraInfo.Visibility = Visibility.Visible;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 추가 정보 숨김
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonReduceMenu_Click(object sender, RoutedEventArgs e) {
            try {
                // Mirrors the expand handler: it acts only when expanded, and it resets the flag
                // that InitData reads.
                if (bIsMenuExpanded) {
                    bIsMenuExpanded = false;

                    buttonExpandMenu.Visibility = Visibility.Visible;
                    buttonReduceMenu.Visibility = Visibility.Collapsed;
                    panelExtraInfo.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 추가
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonSave_Click(object sender, RoutedEventArgs e) {
            // Set once the item row is inserted, so a later failure is reported as such.
            bool bItemInserted = false;
            try {
                // One message window serves every validation error; each error shows it modally
                // and then returns, so nothing is inserted.
                WindowErrorMessage window = new WindowErrorMessage() {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = Application.Current.MainWindow,
                    ShowInTaskbar = false,
                };
                window.SetImage(@"/image/icon/notification.png");

                DBItemInfo itemInfo = new DBItemInfo();

                //
                // 데이터 검증
                //

                // 아이템 ID
                if (string.IsNullOrEmpty(this.txtID.Text)) {
                    // An empty ID stops the save before any other field is read.
                    window.ErrorMessage = "아이템 ID를 입력해 주세요.";
                    window.ShowDialog();
                    return;
                }

                // Non-numeric text is rejected here, before conversion, so conversion errors below
                // come only from range or unexpected input.
                if (!RagDoramUtil.IsNumeric(this.txtID.Text)) {
                    window.ErrorMessage = "아이템 ID는 숫자만 가능합니다.";
                    window.ShowDialog();
                    return;
                }

                uint itemID = 0;
                try {
                    // For example, "123" becomes 123u, while "3000000000" exceeds Int32 and lands
                    // in the OverflowException branch.
                    itemID = (uint)Convert.ToInt32(this.txtID.Text);
                }
                catch (OverflowException) {
                    // Convert.ToInt32 throws OverflowException above 2,147,483,647, the upper
                    // bound this message names; IsNumeric has already ruled out a sign, so the
                    // cast to uint keeps the value.
                    window.ErrorMessage = "ID 값은 0 ~ 2,147,483,647 값만 가능합니다.";
                    window.ShowDialog();
                    return;
                }
                catch (Exception ex) {
                    // Any other conversion failure shows the exception text as extra information
                    // without setting ErrorMessage.
                    window.SetExtraInformation(ex.ToString());
                    window.ShowDialog();
                    return;
                }

                // Only the ID is validated; the fields that follow are copied as raw text, so
                // empty or non-numeric weight, price or level values go to InsertItem unchanged.
                itemInfo.ItemID = itemID;

                // 아이템 이름
                itemInfo.ItemName = this.txtName.Text;

                // 아이템 슬롯
                itemInfo.ItemSlotCount = this.txtSlot.Text;

                // 아이템 타입
                string itemType = this.comboBoxItemType.Text;
                // Preset so that an empty or unknown type text still yields a defined type.
                itemInfo.ItemType = GlobalRagInfo.ITEM_TYPE.GENERAL;

                int nItemType;
                // Enum.GetValues returns members in order of their underlying values, and the
                // first case-insensitive match wins.
                foreach (GlobalRagInfo.ITEM_TYPE enumData in (GlobalRagInfo.ITEM_TYPE[])Enum.GetValues(typeof(GlobalRagInfo.ITEM_TYPE))) {
                    // Matching is case-insensitive against each enum's string value. Text that
                    // matches no value leaves the type as GENERAL, and that value also picks the
                    // image subfolder.
                    if (string.Equals(itemType, GlobalRagInfo.StringEnum.GetStringValue(enumData), StringComparison.OrdinalIgnoreCase)) {
                        itemInfo.ItemType = enumData;
                        break;
                    }
                }

                // 착용 슬롯
                itemInfo.ItemPosition = this.comboBoxItemPosition.Text;

                // 무게
                itemInfo.ItemWeight = this.txtWeight.Text;

                // 가격
                itemInfo.ItemPrice = this.txtPrice.Text;

                // 사용 레벨
                itemInfo.ItemRequireLevel = this.txtRequireLevel.Text;

                // 제련 레벨
                itemInfo.ItemLevel = this.txtItemLevel.Text;

                // 세부 분류
                itemInfo.ItemCategory = this.comboBoxItemCategory.Text;

                // 공격력
                itemInfo.ItemAttack = this.txtAttack.Text;

                // 방어력
                itemInfo.ItemDefense = this.txtDefense.Text;

                // 상세 설명
                // Line breaks in the description are stored in HTML form through EndlineToHTML.
                itemInfo.ItemDetail = RagDoramUtil.EndlineToHTML(this.txtDetail.Text);

                //
                // DB에 저장
                //
                if (db.InsertItem(itemInfo)) {
                    // Set before the image copy so the outer catch can tell that a row already
                    // exists.
                    bItemInserted = true;
                    // 이미지 파일 복사
                    if (!string.IsNullOrEmpty(this.txtImagePath.Text)) {

                        // Images are stored relative to the entry assembly's folder, not the
                        // current working directory.
                        string imageDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                        string imageFolder = @"_data\image";
                        // The folder name is the enum's underlying number, not its string value.
                        nItemType = Convert.ToInt32(itemInfo.ItemType);
                        // For example, type value 2 and ID 501 give
                        // <exeDir>\_data\image\2\501.png.
                        string imagePath = Path.Combine(imageDir, imageFolder, nItemType.ToString()) + @"\" + itemInfo.ItemID.ToString() + @".png";

                        // An existing image for this type and ID is never replaced, and a missing
                        // source file is skipped; both cases pass silently and the save still
                        // succeeds.
                        if (!File.Exists(imagePath)) {
                            if (File.Exists(this.txtImagePath.Text)) {
                                if (!Directory.Exists(Path.GetDirectoryName(imagePath))) {
                                    // CreateDirectory also creates any missing intermediate
                                    // folders, such as _data\image itself.
                                    Directory.CreateDirectory(Path.GetDirectoryName(imagePath));
                                }

                                // File.Copy is called without the overwrite flag, so a file
                                // appearing between the check and the copy throws into the outer
                                // catch.
                                File.Copy(this.txtImagePath.Text, imagePath);
                            }
                        }
                    }

                    if (parentWindow == null) {
                        // Fallback when Page_Loaded did not cache the window; sender is the save
                        // button, which lies inside the same window.
                        parentWindow = Window.GetWindow(sender as DependencyObject);
                    }

                    // Setting DialogResult only works when the host was opened with ShowDialog;
                    // the outer catch reports the exception that is thrown otherwise.
                    parentWindow.DialogResult = true;
                    parentWindow.Close();
                }
                else {

                    // InsertItem returned false without throwing, so nothing was stored and the
                    // page stays open for another try.
                    window.ErrorMessage = "아이템 정보 추가를 실패하였습니다.";
                    window.ShowDialog();
                }
            }
            catch (Exception ex) {
                // Any exception after the insert, whether from the image copy or from closing the
                // window, reports that the row was added; an exception before it reports that the
                // insert failed.
                WindowErrorMessage.ShowFailure(bItemInserted ? "아이템 정보는 추가되었으나 이미지 파일 복사에 실패하였습니다." : "아이템 정보 추가를 실패하였습니다.", ex);
            }
        }

        /// <summary>
        /// 이미지 드래그 드랍
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DragEventArgs</param>
        private void txtImagePath_Drop(object sender, DragEventArgs e) {
            try {
                // Only a drop of exactly one non-empty path is taken; several files are ignored
                // and the extension is not checked here.
                if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    if (files.Length == 1) {
                        if (!string.IsNullOrEmpty(files[0])) {
                            this.txtImagePath.Text = files[0];
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 이미지 파일 추가
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonSelectImage_Click(object sender, RoutedEventArgs e) {
            try {
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();

                // initial settings
                dialog.Multiselect = false;
                // PNG is the default filter, but "All files" lets any file through, and it is
                // later copied with a .png name.
                dialog.Filter = "Image files (*.png)|*.png|All files (*.*)|*.*";
                // Personal maps to the user's Documents folder.
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                // 확인
                if (dialog.ShowDialog() == true) {
                    // Only the path is recorded; the file is read when the item is saved.
                    this.txtImagePath.Text = dialog.FileName;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 타입별 세부분류 콤보박스 옵션 변경
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void comboBoxItemType_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {

                // SelectedItem can be null when the selection is cleared, and in that case the
                // category list is left as it is.
                if (this.comboBoxItemType.SelectedItem != null) {
                    GlobalRagInfo.ITEM_TYPE itemType = GlobalRagInfo.ITEM_TYPE.GENERAL;
                    // Assumes the items are ComboBoxItem; any other item makes the cast give null,
                    // and the resulting exception is swallowed, so categories are not refreshed.
                    string findText = (this.comboBoxItemType.SelectedItem as ComboBoxItem).Content.ToString();
                    foreach (GlobalRagInfo.ITEM_TYPE enumData in (GlobalRagInfo.ITEM_TYPE[])Enum.GetValues(typeof(GlobalRagInfo.ITEM_TYPE))) {
                        // This match is case-sensitive, unlike the case-insensitive match in the
                        // save handler.
                        if (findText.Equals(GlobalRagInfo.StringEnum.GetStringValue(enumData))) {
                            itemType = enumData;
                            break;
                        }
                    }

                    // BeginInvoke queues the refresh to run after the current selection-change
                    // event finishes, with the matched type captured by the lambda.
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        UpdateCategoryInfo(itemType);
                    }));
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// 세부분류 정보 갱신
        /// </summary>
        /// <param name="type">아이템 종류</param>
        private void UpdateCategoryInfo(GlobalRagInfo.ITEM_TYPE type){
            try {
                // A type with no category enum, such as GENERAL, leaves this list empty, which
                // clears the category choices.
                List<string> categoryList = new List<string>();

                if (type == GlobalRagInfo.ITEM_TYPE.WEAPON) {
                    foreach (GlobalRagInfo.CATEGORY_WEAPON enumData in (GlobalRagInfo.CATEGORY_WEAPON[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_WEAPON))) {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(enumData));
                    }
                }
                else if (type == GlobalRagInfo.ITEM_TYPE.ARMOR) {
                    foreach (GlobalRagInfo.CATEGORY_ARMOR enumData in (GlobalRagInfo.CATEGORY_ARMOR[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR))) {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(enumData));
                    }
                }
                else if (type == GlobalRagInfo.ITEM_TYPE.CLOTH) {
                    foreach (GlobalRagInfo.CATEGORY_CLOTH enumData in (GlobalRagInfo.CATEGORY_CLOTH[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH))) {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(enumData));
                    }
                }
                else if (type == GlobalRagInfo.ITEM_TYPE.SHADOW) {
                    foreach (GlobalRagInfo.CATEGORY_SHADOW enumData in (GlobalRagInfo.CATEGORY_SHADOW[])Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_SHADOW))) {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(enumData));
                    }
                }

                // Replaces the whole source each time, so categories from the previously selected
                // type do not remain.
                this.comboBoxItemCategory.ItemsSource = categoryList;
            }
            catch (Exception) {
            }
        }
    }
}
