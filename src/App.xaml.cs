/*
 * Enforces a single running instance and wires up the UI. When GetOverlapStatus reports another
 * instance, it shows a notice and shuts down. Otherwise it builds the main window and its view
 * model, registers the window in Module_Main for later dialogs, and creates the tray icon from
 * resources. It then links the tray's view model and the main view model to each other. OnExit
 * disposes the icon.
 */
using 밴드등록기.Models;
using 밴드등록기.ViewModels;
using System.Windows;
using System.Windows.Threading;

namespace 밴드등록기
{
    /// <summary>
    /// App.xaml의 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
        private H.NotifyIcon.TaskbarIcon notifyIcon;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            if(Module_Main.GetOverlapStatus())
            {
                // Module_Main._mainWindow is still null at this point, so the message box has no
                // owner and is centred on the screen.
                Module_Main.ShowMessageBox(null, "이전 프로그램이 실행 중입니다. 현재 프로그램을 종료하겠습니다.");
                Current.Shutdown();
            }
            else
            {
                MainWindow mainWindow = new MainWindow();
                Module_Main._mainWindow = mainWindow;
                MainWindowViewModel mainViewModel = new MainWindowViewModel();
                mainWindow.DataContext = mainViewModel;
                mainWindow.Show();

                notifyIcon = (H.NotifyIcon.TaskbarIcon)FindResource("NotifyIcon");
                // 리소스로 선언한 트레이 아이콘은 직접 생성해야 표시됨 (창은 보이는 상태 유지)
                notifyIcon.ForceCreate(false);
                (notifyIcon.DataContext as NotifyIconViewModel).mainWindowModel = mainViewModel;

                mainViewModel.notifyIcon = notifyIcon;
            }
        }
        protected override void OnExit(ExitEventArgs e)
        {
            // notifyIcon stays null when startup took the duplicate-instance branch, so there is
            // nothing to dispose.
            if (notifyIcon != null)
                notifyIcon.Dispose();
            base.OnExit(e);
        }
    }
}
