/*
 * Hosts two tabs, a character-search page and a black-list page, each created into its own frame
 * at construction. Callers switch between the tabs by passing an option value.
 */
using System;
using System.Windows.Controls;

namespace JalvoTro
{
    /// <summary>
    /// PageSearchCharMain.xaml 的交互逻辑
    /// </summary>
    public partial class PageSearchCharMain : Page
    {
        public PageSearchCharMain()
        {
            InitializeComponent();
            frameSearchChar.Content = new RagDoram.PageSearchCharacter();
            frameBlackList.Content = new RagDoram.PageBlackListInfo();
        }

        public void SelectPage(GlobalRagInfo.PageSelectOption page)
        {
            try
            {
                // Options other than SearchChar and BlackList match neither branch, so the current
                // tab stays selected.
                if (GlobalRagInfo.PageSelectOption.SearchChar == page)
                {
                    tabitemSearchChar.IsSelected = true;
                }
                else if (GlobalRagInfo.PageSelectOption.BlackList == page)
                {
                    tabitemBlackList.IsSelected = true;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
