/*
 * Shows one class's ASPD table, read from the aspd tables by class code: a base row followed by
 * penalty rows per weapon and armor type. SetClassInfo fills the grid, class image and name. The
 * class button opens a class selector dialog whose result goes back through SetClassInfo; it reads
 * currentClassType, so InitData or SetClassInfo must run first. The window drags by its body with
 * mouse capture and closes on Escape or the close button.
 */
using RagDoramSimulator;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GlobalRagInfo;
using static RagDoram.RagDoramInfo;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Imaging;

namespace RagDoram
{
    using SQLiteWrapHelper;
    /// <summary>
    /// WindowAspdInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WindowAspdInfo : Window
    {
        private SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);

        private ObservableCollection<CATEGORY_WEAPON> g_weaponList = new ObservableCollection<CATEGORY_WEAPON>((CATEGORY_WEAPON[])Enum.GetValues(typeof(CATEGORY_WEAPON)));
        private ObservableCollection<CATEGORY_ARMOR> g_armorList = new ObservableCollection<CATEGORY_ARMOR>((CATEGORY_ARMOR[])Enum.GetValues(typeof(CATEGORY_ARMOR)));

        private bool isDraging;
        private Point anchorPoint;

        /// <summary>
        /// Class shown now; its gender and class dimension seed the class selector.
        /// </summary>
        public RagClassInformation currentClassType;

        public WindowAspdInfo()
        {
            this.InitializeComponent();
        }

        public void InitData()
        {
            try
            {
                this.dataGridItemList.ItemsSource = null;

                this.currentClassType = new RagClassInformation(CLASS_INFO.NOVICE);
            }
            catch (Exception e)
            {

            }
        }

        public void SetClassInfo(RagClassInformation classType)
        {
            try
            {
                this.currentClassType = classType;

                this.dataGridItemList.ItemsSource = this.GetAspdPenaltyInfo(classType.Class);

                string path = ImageResourcePath.GetClassImagePath(classType.Class, classType.isMan);
                this.imageClassType.Source = new BitmapImage(new Uri("../" + path, UriKind.Relative));

                this.txtClassType.Text = StringEnum.GetStringValue(classType.Class);
            }
            catch(Exception e)
            {

            }
        }


        /// <summary>
        /// Builds the grid rows: a first row built here with the class's base ASPD value, then the
        /// class's rows from aspd_penalty_info, with Union keeping the base row first. Rows with
        /// equip_type 1 get the weapon category name, plus " (Left)" when left_weapon is 1, and
        /// rows with equip_type 2 get the armor category name; other rows keep their label. On a
        /// failure whatever was built so far is returned, such as the base row alone.
        /// </summary>
        private ObservableCollection<AspdPenaltyInfo> GetAspdPenaltyInfo(CLASS_INFO classType)
        {
            ObservableCollection<AspdPenaltyInfo> returnValue = new ObservableCollection<AspdPenaltyInfo>();

            try
            {
                var firstRow = new AspdPenaltyInfo() { equip_type_str = "기본 ASPD", penalty_value = db.SelectInstanceByScalar("SELECT base_aspd FROM aspd_base_info WHERE class_code = " + Convert.ToInt32(classType).ToString()) };
                returnValue.Add(firstRow);

                returnValue = new ObservableCollection<AspdPenaltyInfo>(returnValue.Union(db.SelectInstance<AspdPenaltyInfo>("SELECT * FROM aspd_penalty_info WHERE class_code=" + Convert.ToInt32(classType).ToString())).ToList());

                foreach (AspdPenaltyInfo info in returnValue)
                {
                    if (info.equip_type == 1)
                    {
                        info.equip_type_str = StringEnum.GetStringValue((CATEGORY_WEAPON)info.equip_type_value);

                        if (info.left_weapon == 1)
                            info.equip_type_str += " (Left)";
                    }
                    else if (info.equip_type == 2)
                    {
                        info.equip_type_str = StringEnum.GetStringValue((CATEGORY_ARMOR)info.equip_type_value);
                    }
                }
            }
            catch (Exception e)
            {

            }

            return returnValue;

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RagDoramSelectClassWindow window = new RagDoramSelectClassWindow(this.currentClassType.isMan, this.currentClassType.ClassDimention);
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                window.Owner = Application.Current.MainWindow;
                window.ShowInTaskbar = false;
                window.ShowDialog();

                // Applies the choice only when the selector returned a class and wasn't
                // force-closed.
                if (window.classInfo != null && !window.g_bForcedClose)
                {
                    this.SetClassInfo(window.classInfo);
                }
            }
            catch (Exception exception)
            {
                
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception)
            {
            }
        }
        
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The anchor is kept in screen DIPs so it can be compared with later pointer positions
            // while the window itself moves.
            this.anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            this.isDraging = true;
            // Mouse capture keeps move events coming when the pointer gets ahead of the window.
            this.CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDraging)
            {
                // 윈도우의 기준점을 이동
                Point p = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
                // Shifts the window by the pointer's movement since the last event: an anchor of
                // (100, 100) and a pointer at (105, 98) move it 5 right and 2 up, and the new
                // point becomes the anchor.
                this.Left = this.Left + p.X - this.anchorPoint.X;
                this.Top = this.Top + p.Y - this.anchorPoint.Y;
                this.anchorPoint = p;
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isDraging)
            {
                this.ReleaseMouseCapture();
                this.isDraging = false;
                e.Handled = true;
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
