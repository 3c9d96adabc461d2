/*
 * Lets the user edit one existing item record from a page hosted inside a dialog window.
 * SetModifyItemInfo copies a DBItemInfo into the form fields and keeps it as the original.
 * buttonModify_Click then validates the ID and builds a new DBItemInfo from the fields. It rejects
 * an ID already held by another row and updates the row keyed by the original ID. If the ID
 * changed, it moves the equipment and buff rows to the new ID, moves or replaces the item's PNG
 * image, and closes the parent window with a true result. Choosing an item type refills the
 * category list, and the stored category is reselected on the first load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using GlobalRagInfo;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// Interaction logic for PageModifyItem.xaml
    /// </summary>
    public partial class PageModifyItem : Page
    {
        /// <summary>
        /// Shared by the duplicate-ID lookup, the row update and the follow-up ID rewrites in
        /// buttonModify_Click.
        /// </summary>
        SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        /// <summary>
        /// The item as last loaded or saved. Its ItemID and ItemType are the original key and image
        /// location used when saving, so SetModifyItemInfo must run before Modify is pressed.
        /// </summary>
        DBItemInfo selectedItemInfo = new DBItemInfo();
        /// <summary>
        /// Lets Page_Loaded apply initCategoryInfo only once, since a WPF page raises Loaded again
        /// each time it is reattached to its frame.
        /// </summary>
        bool bIsFirstLoaded = true;

        /// <summary>
        /// Kept apart from the combo's Text because the category list is filled later by
        /// UpdateCategoryInfo, and Page_Loaded selects this value once that list exists.
        /// </summary>
        string initCategoryInfo = "";

        /// <summary>
        /// Expand state of the extra-info panel; it outlives reloads so Page_Loaded can restore the
        /// matching buttons and panel.
        /// </summary>
        bool bIsMenuExpanded;
        /// <summary>
        /// Found lazily from the Loaded sender or the Modify button, and closed with a true
        /// DialogResult after a successful save.
        /// </summary>
        Window parentWindow;

        public PageModifyItem()
        {
            InitializeComponent();
            InitData();
        }
        public void InitData()
        {
        }
        /// <summary>
        /// Keeps the given object by reference as the original. The type is shown as its enum
        /// string value so buttonModify_Click can match the same text back to an ITEM_TYPE.
        /// </summary>
        public void SetModifyItemInfo(DBItemInfo itemInfo)
        {
            try
            {
                // 새 사항 적용
                selectedItemInfo = itemInfo;
                
                txtID.Text = selectedItemInfo.ItemID.ToString();
                txtName.Text = selectedItemInfo.ItemName;
                txtSlot.Text = selectedItemInfo.ItemSlotCount;
                // Setting Text on the type combo can select an entry and raise SelectionChanged,
                // which queues UpdateCategoryInfo to refill the categories.
                comboBoxItemType.Text = GlobalRagInfo.StringEnum.GetStringValue(selectedItemInfo.ItemType);
                comboBoxItemPosition.Text = selectedItemInfo.ItemPosition;
                txtWeight.Text = selectedItemInfo.ItemWeight;
                txtPrice.Text = selectedItemInfo.ItemPrice;
                txtRequireLevel.Text = selectedItemInfo.ItemRequireLevel;
                txtItemLevel.Text = selectedItemInfo.ItemLevel;
                comboBoxItemCategory.Text = selectedItemInfo.ItemCategory;
                initCategoryInfo = selectedItemInfo.ItemCategory;
                txtAttack.Text = selectedItemInfo.ItemAttack;
                txtDefense.Text = selectedItemInfo.ItemDefense;
                txtDetail.Text = selectedItemInfo.ItemDetail;
            }
            catch (Exception exc)
            {

            }
        }
        /// <summary>
        /// Runs on every Loaded event: it re-syncs the buttons and panel with bIsMenuExpanded, then
        /// selects the saved category on the first load only.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Get Parent window
                if (parentWindow == null)
                {
                    // Window.GetWindow walks up from the page to the window that hosts its frame.
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }

                if (bIsMenuExpanded == false)
                {
                    buttonExpandMenu.Visibility = Visibility.Visible;
                    buttonReduceMenu.Visibility = Visibility.Hidden;
                    panelExtraInfo.Visibility = Visibility.Hidden;
                }
                else
                {
                    buttonExpandMenu.Visibility = Visibility.Hidden;
                    buttonReduceMenu.Visibility = Visibility.Visible;
                    panelExtraInfo.Visibility = Visibility.Visible;
                }

                if(bIsFirstLoaded == true)
                {
                    bIsFirstLoaded = false;
                    // SelectedValue without a value path compares against the strings placed in
                    // ItemsSource; if no entry matches, nothing is selected.
                    comboBoxItemCategory.SelectedValue = initCategoryInfo;
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// The guard makes a second click a no-op; buttonReduceMenu_Click is the exact mirror.
        /// </summary>
        private void buttonExpandMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsMenuExpanded == false)
                {
                    bIsMenuExpanded = true;

                    buttonExpandMenu.Visibility = Visibility.Hidden;
                    buttonReduceMenu.Visibility = Visibility.Visible;
                    panelExtraInfo.Visibility = Visibility.Visible;
                }
            }
            catch (Exception exc)
            {
            }
        }

        private void buttonReduceMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bIsMenuExpanded == true)
                {
                    bIsMenuExpanded = false;

                    buttonExpandMenu.Visibility = Visibility.Visible;
                    buttonReduceMenu.Visibility = Visibility.Hidden;
                    panelExtraInfo.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Takes a drop only when exactly one non-empty path is dropped; dropping several files
        /// leaves the box unchanged. Whether the file exists is checked later in
        /// buttonModify_Click.
        /// </summary>
        private void txtImagePath_Drop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Get Drop File Information
                    string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                    if((fileList.Length == 1) && (string.IsNullOrEmpty(fileList[0]) == false))
                    {
                        txtImagePath.Text = fileList[0];
                    }
                }
            }
            catch(Exception exc)
            {

            }
        }

        /// <summary>
        /// Cancelling the dialog leaves the current path as it was. Whatever file is chosen is
        /// later stored under a .png name.
        /// </summary>
        private void buttonSelectImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Create OpenFileDialog
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

                // Set filter for file extension
                dlg.Multiselect = false;
                dlg.Filter = "Image files (*.png)|*.png|All files (*.*)|*.*";

                // 시작 폴더 지정
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

                // Display OpenFileDialog by calling ShowDialog method
                Nullable<bool> result = dlg.ShowDialog();
                if (result == true)
                {
                    txtImagePath.Text = dlg.FileName;
                }
            }
            catch (Exception exc)
            {
            }
        }

        private void buttonModify_Click(object sender, RoutedEventArgs e)
        {
            // Set once the item row is updated, so a later failure is reported as such.
            bool bItemUpdated = false;
            try
            {
                // All edits go into a copy, so a failed check returns with selectedItemInfo
                // untouched.
                DBItemInfo newItemInfo = new DBItemInfo(selectedItemInfo);

                // One message window is prepared up front and reused by whichever check fails;
                // each branch shows it modally and returns.
                WindowErrorMessage errmsg = new WindowErrorMessage();
                errmsg.SetImage(@"/image/icon/notification.png");
                errmsg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                errmsg.Owner = Application.Current.MainWindow;
                errmsg.ShowInTaskbar = false;

                // The ID is checked in order: empty, then non-numeric, then out of range.
                // Each failure shows a message and saves nothing.
                uint newitemID = 0;
                // Item ID 확인
                if (string.IsNullOrEmpty(txtID.Text) == true)
                {
                    errmsg.ErrorMessage = "아이템 ID를 입력해 주세요.";
                    errmsg.ShowDialog();
                    return;
                }
                // Check Numberic or not
                if (RagDoramUtil.IsNumeric(this.txtID.Text) == false)
                {
                    errmsg.ErrorMessage = "아이템 ID는 숫자만 가능합니다.";
                    errmsg.ShowDialog();
                    return;
                }
                // Check Converting to UInt32
                try
                {
                    // Convert.ToInt32 throws OverflowException for values above 2,147,483,647.
                    newitemID = (uint)Convert.ToInt32(txtID.Text);
                }
                catch (System.OverflowException exc)
                {
                    errmsg.ErrorMessage = "ID 값은 0 ~ 2,147,483,647 값만 가능합니다.";
                    errmsg.ShowDialog();
                    return;
                }
                catch (Exception exc)
                {
                    // Any other conversion failure, such as a FormatException the numeric check
                    // let through, shows the exception text.
                    errmsg.SetExtraInformation(exc.ToString());
                    errmsg.ShowDialog();
                    return;
                }
                newItemInfo.ItemID = newitemID;

                newItemInfo.ItemName = txtName.Text;
                newItemInfo.ItemSlotCount = txtSlot.Text;
                string strItemType = comboBoxItemType.Text;

                // Defaults to GENERAL when the combo text matches no enum string value. The match
                // ignores case, so text differing only in letter case still maps to that type.
                newItemInfo.ItemType = GlobalRagInfo.ITEM_TYPE.GENERAL;
                foreach (GlobalRagInfo.ITEM_TYPE iType in Enum.GetValues(typeof(GlobalRagInfo.ITEM_TYPE)))
                {
                    if (string.Equals(strItemType, StringEnum.GetStringValue(iType), StringComparison.OrdinalIgnoreCase))
                    {
                        newItemInfo.ItemType = iType;
                        break;
                    }

                }

                newItemInfo.ItemPosition = comboBoxItemPosition.Text;

                newItemInfo.ItemWeight = txtWeight.Text;
                newItemInfo.ItemPrice = txtPrice.Text;
                newItemInfo.ItemRequireLevel = txtRequireLevel.Text;
                newItemInfo.ItemLevel = txtItemLevel.Text;
                newItemInfo.ItemCategory = comboBoxItemCategory.Text;
                newItemInfo.ItemAttack = txtAttack.Text;
                newItemInfo.ItemDefense = txtDefense.Text;
                newItemInfo.ItemDetail = RagDoramUtil.EndlineToHTML(txtDetail.Text);

                DBItemInfo chkItem = db.SelectItemByItemID(newItemInfo.ItemID.ToString());
                // Blocks the save only when a different row already holds the new ID. Example:
                // changing item 1001 to 1002 while 1002 exists is refused, but saving 1001
                // unchanged finds the item itself and passes.
                if ((chkItem != null) && (chkItem.ItemID == newItemInfo.ItemID) && (selectedItemInfo.ItemID != newItemInfo.ItemID))
                {
                    errmsg.ErrorMessage = "변경하려는 아이템 ID(" + newItemInfo.ItemID.ToString() + ")가 존재합니다.";
                    errmsg.ShowDialog();
                    return;
                }

                
                // Keyed by the original ID, so the same call can also give the row its new ID.
                bool bQueryResult = db.UpdateItemInfoByID(selectedItemInfo.ItemID, newItemInfo);
                if (bQueryResult == true)
                {
                    // From here on, a thrown exception is reported as a partial success: the row
                    // was saved but a later step failed.
                    bItemUpdated = true;
                    // 아이템 ID가 변경된 경우 - 장비하고 있는 아이템, 버프 중인 카드, 버프 옵션 변경되도록 수정

                    if (selectedItemInfo.ItemID != newItemInfo.ItemID)
                    {
                        // The three updates run independently; their failures are collected and
                        // reported together in one message.
                        string sFailedUpdates = "";
                        try
                        {
                            // Modify Equipment
                            string sEquipmentQuery = "UPDATE equipment_list SET item_id = " + newItemInfo.ItemID.ToString() + " WHERE item_id=" + selectedItemInfo.ItemID.ToString();
                            db.ExecuteQuery(sEquipmentQuery);
                        }
                        catch(Exception eRag)
                        {
                            sFailedUpdates += eRag.ToString() + Environment.NewLine;
                        }
                        try
                        {
                            // Modify Item Buff
                            string sBuffQuery = "UPDATE buff_list SET buff_id = " + newItemInfo.ItemID.ToString() + " WHERE buff_id=" + selectedItemInfo.ItemID.ToString() + " and buff_type=1;";
                            db.ExecuteQuery(sBuffQuery);
                        }
                        catch (Exception eRag)
                        {
                            sFailedUpdates += eRag.ToString() + Environment.NewLine;
                        }
                        try
                        {
                            // Modify Item Buff Option
                            string sBuffOptionQuery = "UPDATE buff_option_list SET buff_id = " + newItemInfo.ItemID.ToString() + " WHERE buff_id=" + selectedItemInfo.ItemID.ToString() + " and buff_type=1;";
                            db.ExecuteQuery(sBuffOptionQuery);
                        }
                        catch (Exception eRag)
                        {
                            sFailedUpdates += eRag.ToString() + Environment.NewLine;
                        }
                        // errmsg has not been shown on this path, since every earlier ShowDialog
                        // is followed by a return.
                        if (string.IsNullOrEmpty(sFailedUpdates) == false)
                        {
                            errmsg.ErrorMessage = "장비 및 버프 정보의 아이템 ID 변경에 실패하였습니다.";
                            errmsg.SetExtraInformation(sFailedUpdates);
                            errmsg.ShowDialog();
                        }
                    }

                    // 이미지 파일 변경
                    string appFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    string newImageFile = Path.Combine(appFolder, @"_data\image", Convert.ToInt32(newItemInfo.ItemType).ToString()) + "\\" + newItemInfo.ItemID.ToString() + ".png";
                    string oldImageFile = Path.Combine(appFolder, @"_data\image", Convert.ToInt32(selectedItemInfo.ItemType).ToString()) + "\\" + selectedItemInfo.ItemID.ToString() + ".png";

                    // The target type folder may not exist yet when the type changed, and
                    // File.Move and File.Copy need it to exist.
                    if (Directory.Exists(Path.GetDirectoryName(newImageFile)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(newImageFile));
                    }

                    // When no new image is chosen, the existing image follows the item. A
                    // different file already at the new path is deleted first, since File.Move
                    // fails when the destination exists.
                    if(string.IsNullOrEmpty(txtImagePath.Text) == true)
                    {
                        if((newImageFile.Equals(oldImageFile, StringComparison.OrdinalIgnoreCase) == false) && File.Exists(newImageFile) == true)
                        {
                            File.Delete(newImageFile);
                        }

                        if(File.Exists(oldImageFile) == true)
                        {
                            File.Move(oldImageFile, newImageFile);
                        }
                    }
                    else if(File.Exists(txtImagePath.Text) == true)
                    {
                        if (Directory.Exists(Path.GetDirectoryName(newImageFile)) == false)
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(newImageFile));
                        }

                        // A new image was chosen. It is copied over the target first, and the old
                        // file is deleted afterwards only when it is another path, so choosing the
                        // item's stored image never deletes the source before the copy.
                        if (Path.GetFullPath(txtImagePath.Text).Equals(Path.GetFullPath(newImageFile), StringComparison.OrdinalIgnoreCase) == false)
                        {
                            File.Copy(txtImagePath.Text, newImageFile, true);
                        }
                        if ((newImageFile.Equals(oldImageFile, StringComparison.OrdinalIgnoreCase) == false) && File.Exists(oldImageFile) == true)
                        {
                            File.Delete(oldImageFile);
                        }
                    }

                    // Keeps the page's original in step with what was saved, in case the page is
                    // used again.
                    selectedItemInfo = newItemInfo;

                    // Get Parent window
                    if (parentWindow == null)
                    {
                        parentWindow = Window.GetWindow(sender as DependencyObject);
                    }
                    // Setting DialogResult ends a modal ShowDialog and returns true to its caller.
                    parentWindow.DialogResult = true;
                    parentWindow.Close();
                }
                else
                {
                    errmsg.ErrorMessage = "아이템 정보 수정에 실패하였습니다.";
                    errmsg.ShowDialog();
                    return;
                }
            }
            catch (Exception exc)
            {
                // bItemUpdated decides which message is shown: the image-step failure text or the
                // general update failure text.
                WindowErrorMessage.ShowFailure(bItemUpdated ? "아이템 정보는 수정되었으나 이미지 파일 변경에 실패하였습니다." : "아이템 정보 수정에 실패하였습니다.", exc);
            }
        }

        /// <summary>
        /// Maps the chosen entry's content back to an ITEM_TYPE with an exact, case-sensitive match
        /// that defaults to GENERAL. The category refresh is posted through Dispatcher.BeginInvoke,
        /// so it runs after this selection change has been handled.
        /// </summary>
        private void comboBoxItemType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GlobalRagInfo.ITEM_TYPE selectedType;
            try
            {
                if (comboBoxItemType.SelectedItem != null)
                {
                    selectedType = GlobalRagInfo.ITEM_TYPE.GENERAL;

                    string itemType = ((ComboBoxItem)comboBoxItemType.SelectedItem).Content.ToString();

                    foreach (GlobalRagInfo.ITEM_TYPE iType in Enum.GetValues(typeof(GlobalRagInfo.ITEM_TYPE)))
                    {
                        if (itemType.Equals(GlobalRagInfo.StringEnum.GetStringValue(iType)))
                        {
                            selectedType = iType;
                            break;
                        }
                    }

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        UpdateCategoryInfo(selectedType);
                    }));
                }
            }
            catch (Exception exc)
            {

            }
        }
        /// <summary>
        /// 선택한 아이템 속성에 따른 카테고리 정보 갱신
        /// </summary>
        private void UpdateCategoryInfo(GlobalRagInfo.ITEM_TYPE type)
        {
            // Only WEAPON, ARMOR, CLOTH and SHADOW have category enums. Any other type assigns an
            // empty list, which leaves the category combo with no choices.
            try
            {
                List<string> categoryList = new List<string>();

                if (type == GlobalRagInfo.ITEM_TYPE.WEAPON)
                {
                    foreach (GlobalRagInfo.CATEGORY_WEAPON NType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_WEAPON)))
                    {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(NType));
                    }
                }
                else if (type == GlobalRagInfo.ITEM_TYPE.ARMOR)
                {
                    foreach (GlobalRagInfo.CATEGORY_ARMOR NType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_ARMOR)))
                    {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(NType));
                    }
                }
                else if (type == GlobalRagInfo.ITEM_TYPE.CLOTH)
                {
                    foreach (GlobalRagInfo.CATEGORY_CLOTH NType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_CLOTH)))
                    {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(NType));
                    }
                }
                else if (type == GlobalRagInfo.ITEM_TYPE.SHADOW)
                {
                    foreach (GlobalRagInfo.CATEGORY_SHADOW NType in Enum.GetValues(typeof(GlobalRagInfo.CATEGORY_SHADOW)))
                    {
                        categoryList.Add(GlobalRagInfo.StringEnum.GetStringValue(NType));
                    }
                }
                
                comboBoxItemCategory.ItemsSource = categoryList;
                
            }
            catch (Exception exc)
            {

            }
        }
    }
}
