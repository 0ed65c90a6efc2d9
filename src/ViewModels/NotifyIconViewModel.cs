/*
 * Commands for the tray icon, each created once on first read. One brings the main window back
 * from hidden or minimized and gives it focus; the other shuts down the whole application.
 */
using System.Windows;
using System.Windows.Input;
using 밴드등록기.Utils;

namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// 트레이 아이콘: 창 보이기, 프로그램 종료
    /// </summary>
    public class NotifyIconViewModel : ObservableObject
    {
        public MainWindowViewModel mainWindowModel { get; set; }

        private ICommand _ShowWindowCommand;
        private ICommand _ExitApplicationCommand;

        public ICommand ShowWindowCommand
        {
            get
            {
                if (_ShowWindowCommand == null)
                    _ShowWindowCommand = new RelayCommand(param =>
                    {
                        // Show makes a hidden window visible, Normal then undoes a minimize, and
                        // Activate brings the window to the front.
                        Module_Main._mainWindow.Show();
                        Module_Main._mainWindow.WindowState = WindowState.Normal;
                        Module_Main._mainWindow.Activate();
                    });
                return _ShowWindowCommand;
            }
        }

        public ICommand ExitApplicationCommand
        {
            get
            {
                if (_ExitApplicationCommand == null)
                    _ExitApplicationCommand = new RelayCommand(param => Application.Current.Shutdown());
                return _ExitApplicationCommand;
            }
        }
    }
}
