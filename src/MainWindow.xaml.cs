/*
 * Code-behind for the borderless main window. A left mouse press anywhere starts a native window
 * drag, and Alt+F4 is routed to Module_Main.WindowClose instead of closing the window.
 */
using Tools;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace 밴드등록기
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        // 드레그
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Releasing mouse capture and sending a non-client button-down on the caption
                // makes Windows run its own title-bar move loop.
                ControlsEvent.ReleaseCapture();
                ControlsEvent.SendMessage(new WindowInteropHelper(this).Handle, ControlsEvent.WM_NCLBUTTONDOWN, ControlsEvent.HT_CAPTION, 0);
            }
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System, with F4 in SystemKey. Marking it handled stops the
            // default close, so WindowClose only hides the main window.
            if (e.Key == System.Windows.Input.Key.System && e.SystemKey == System.Windows.Input.Key.F4)
            {
                Module_Main.WindowClose(Module_Main._mainWindow);
                e.Handled = true;
            }
        }
    }
}
