/*
 * Shows one item's image, ID, name and detail text from itemInfo, which must be set before the
 * window loads; Escape closes the window.
 */
using System.Windows;
using System.Windows.Input;

namespace RagDoram
{
    /// <summary>
    /// 아이템 상세 정보 창, 열릴 때 itemInfo 를 보여준다
    /// </summary>
    public partial class ItemInfoWindow : Window
    {
        public DBItemInfo itemInfo;

        public ItemInfoWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If itemInfo is null, the controls keep their XAML defaults.
            if (itemInfo == null)
                return;
            imageItem.Source = itemInfo.ItemImage;
            textBlockItemID.Text = itemInfo.ItemID.ToString();
            textBlockItemName.Text = itemInfo.ItemName;
            textBoxItemDetail.Text = itemInfo.ItemDetail;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }
    }
}
