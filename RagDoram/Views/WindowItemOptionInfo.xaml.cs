/*
 * Shows one equipped simulator item: its image, its name with a refine prefix, its detail text and
 * the combined option list. SetInfo appends to the list box, so each later call adds more lines.
 */
using System.Windows;
using System.Windows.Input;
using RagDoramSimulator;

namespace RagDoram
{
    /// <summary>
    /// 시뮬레이터에 장착한 장비 하나와 그 옵션을 보여주는 창
    /// </summary>
    public partial class WindowItemOptionInfo : Window
    {
        public WindowItemOptionInfo()
        {
            InitializeComponent();
        }

        public void SetInfo(EquipmentOptionInfo info)
        {
            if (info == null)
                return;
            imageItem.Source = info.GetEquipImage();
            // A weight of "7" or "+7" both give the prefix "+7 "; an empty weight gives no prefix.
            string reinforce = string.IsNullOrEmpty(info.reinforce_weight) ? "" : "+" + info.reinforce_weight.TrimStart('+') + " ";
            textBlockItemName.Text = reinforce + info.item_info?.ItemName;
            textBoxItemDetail.Text = info.item_info?.ItemDetail;
            foreach (ItemOption option in info.GetTotalOption())
                listBoxOption.Items.Add(option.option_name + " " + option.option_value + (option.option_type == (int)VALUE_TYPE.PERCENT ? "%" : ""));
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }
    }
}
