/*
 * Shows a detail window whose two text blocks are filled by SetAid and SetDetail, and lets the
 * user drag the window with the left mouse button. The press, move and release handlers share a
 * drag flag and an anchor point in screen coordinates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RagDoram
{
    public partial class WindowViewBlackListDetail : Window
    {
        private bool isDraging = false;
        /// <summary>
        /// Last pointer position in screen coordinates. Each move shifts the window by the change
        /// from it: an anchor of (100,50) and a new point of (110,45) move Left by 10 and Top by
        /// -5.
        /// </summary>
        private Point anchorPoint;

        public WindowViewBlackListDetail()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
            isDraging = true;
            // Capture keeps move and release events coming here even if the pointer leaves the
            // window mid-drag.
            CaptureMouse();
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDraging)
            {
                // Screen coordinates are used because window-relative positions shift as the
                // window itself moves.
                Point newPoint = RagDoramWpfUtil.PointToScreenDip(this, e.GetPosition(this));
                Left += newPoint.X - anchorPoint.X;
                Top += newPoint.Y - anchorPoint.Y;
                anchorPoint = newPoint;
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isDraging)
            {
                ReleaseMouseCapture();
                isDraging = false;
                e.Handled = true;
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Hides rather than closes, unlike Escape, which closes the window.
            Visibility = Visibility.Hidden;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public void SetAid(string nAid)
        {
            try
            {
                txtBlockAID.Text = nAid;
            }
            catch (Exception)
            {
            }
        }

        public void SetDetail(string strDetail)
        {
            try
            {
                txtDetail.Text = strDetail;
            }
            catch (Exception)
            {
            }
        }
    }
}
