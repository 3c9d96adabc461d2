using System.Windows;
using System.Windows.Media;

namespace RagDoram
{
    /// <summary>
    /// WPF 화면 요소 도우미
    /// </summary>
    public static class RagDoramWpfUtil
    {
        /// <summary>
        /// child 를 감싸는 가장 가까운 T 형식의 부모 (child 자신은 제외), 없으면 null
        /// Frame 안의 Page 는 시각적 부모가 끊기므로 논리적 부모도 따라간다
        /// </summary>
        public static T GetParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child == null ? null : (VisualTreeHelper.GetParent(child) ?? LogicalTreeHelper.GetParent(child));
            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent);
            return parent as T;
        }

        /// <summary>
        /// visual 안의 점을 화면 좌표로 바꾼다. 창의 Left/Top 과 같은 장치 독립 단위라서
        /// 화면 배율이 100% 가 아니어도 끌기가 커서를 따라간다
        /// </summary>
        public static Point PointToScreenDip(Visual visual, Point point)
        {
            return PresentationSource.FromVisual(visual).CompositionTarget.TransformFromDevice.Transform(visual.PointToScreen(point));
        }
    }
}
