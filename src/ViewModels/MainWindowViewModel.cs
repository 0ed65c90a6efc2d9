/*
 * Root view model of the main window. It reads environment info and makes sure the Exception
 * folder exists. It then builds the child page view models, passing itself to each so they can
 * reach one another through its properties. VisibleIDX selects the visible page. Every page change
 * goes through ShowPage, which first sets it to -1 and then to the target number. Each command is
 * created lazily on first read and reused afterwards.
 */
using System.IO;
using System.Windows.Input;
using H.NotifyIcon;
using 밴드등록기.Utils;

namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// 메인 창. VisibleIDX가 보여줄 페이지를 정함 (0 로그인, 1 로그인 중, 2 작업, 3 결제, 5 계정찾기, 9 회원가입)
    /// </summary>
    public class MainWindowViewModel : ObservableObject
    {
        public TaskbarIcon notifyIcon;

        public PostWorkViewModel postWorkViewModel { get; private set; }
        public BackPostWorkViewModel backPostWorkViewModel { get; private set; }
        public PaymentViewModel paymentViewModel { get; private set; }
        public OnlineDefaultViewModel onlineDefaultViewModel { get; private set; }
        public OnlineLoginViewModel onlineLoginViewModel { get; private set; }

        private int _VisibleIDX = 0;
        private string _UserId = string.Empty;
        private string _DDay = string.Empty;

        private ICommand _MiniMizeCommand;
        private ICommand _CloseCommand;
        private ICommand _LogOutCommand;
        private ICommand _PaymentCommand;
        private ICommand _PaymentBackCommand;
        private ICommand _LoginPageCommand;

        public MainWindowViewModel()
        {
            Module_Main.ReadEnvironmentInfo();
            // CreateDirectory does nothing if the folder already exists, so this runs on every
            // start without error.
            Directory.CreateDirectory(Module_Main.startupPath + "\\Exception");

            postWorkViewModel = new PostWorkViewModel(this);
            backPostWorkViewModel = new BackPostWorkViewModel(this);
            paymentViewModel = new PaymentViewModel(this);
            // This must come after postWorkViewModel. The OnlineDefaultViewModel constructor reads
            // mainWindowViewModel.postWorkViewModel as its first page, so a different order would
            // leave that page null.
            onlineDefaultViewModel = new OnlineDefaultViewModel(this);
            // 자동로그인이면 생성자에서 바로 로그인하므로 마지막에 생성
            onlineLoginViewModel = new OnlineLoginViewModel(this);
        }

        public int VisibleIDX
        {
            get { return _VisibleIDX; }
            // The setter raises the change notification even when the value is the same, so every
            // assignment refreshes the page bindings.
            set { _VisibleIDX = value; OnPropertyChanged("VisibleIDX"); }
        }

        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; OnPropertyChanged("UserId"); }
        }

        public string DDay
        {
            get { return _DDay; }
            set { _DDay = value; OnPropertyChanged("DDay"); }
        }

        /// <summary>
        /// 모든 페이지 숨김
        /// </summary>
        public void HideGrid()
        {
            // Used by ShowPage so the value always changes before the target page number is set,
            // even when that number equals the current one.
            VisibleIDX = -1;
        }

        public ICommand MiniMizeCommand
        {
            get
            {
                // Each command property builds its RelayCommand once and returns the same instance
                // on later reads.
                if (_MiniMizeCommand == null)
                    _MiniMizeCommand = new RelayCommand(param => Module_Main.WindowMiniMize(Module_Main._mainWindow));
                return _MiniMizeCommand;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                    _CloseCommand = new RelayCommand(param => Module_Main.WindowClose(Module_Main._mainWindow));
                return _CloseCommand;
            }
        }

        public ICommand LogOutCommand
        {
            get
            {
                if (_LogOutCommand == null)
                    _LogOutCommand = new RelayCommand(param => LogOut());
                return _LogOutCommand;
            }
        }

        public ICommand PaymentCommand
        {
            get
            {
                if (_PaymentCommand == null)
                    _PaymentCommand = new RelayCommand(param => ShowPayment());
                return _PaymentCommand;
            }
        }

        public ICommand PaymentBackCommand
        {
            get
            {
                if (_PaymentBackCommand == null)
                    _PaymentBackCommand = new RelayCommand(param => ShowPage(2));
                return _PaymentBackCommand;
            }
        }

        /// <summary>
        /// 계정 찾기, 회원가입 페이지에서 로그인 페이지로
        /// </summary>
        public ICommand LoginPageCommand
        {
            get
            {
                if (_LoginPageCommand == null)
                    _LoginPageCommand = new RelayCommand(param => ShowPage(0));
                return _LoginPageCommand;
            }
        }

        /// <summary>
        /// 결제 페이지. 결제 정보(가격, 이용기간)를 아직 받지 못했으면 안내만 함
        /// </summary>
        private void ShowPayment()
        {
            try
            {
                paymentViewModel.Init();
            }
            catch (System.Exception ex)
            {
                // If Init throws, the exception text is passed to the message box and the current
                // page stays as it is.
                Module_Main.ShowMessageBox("", "결제 정보를 불러올 수 없습니다. 잠시후 다시 시도해주세요.", ex.ToString());
                return;
            }
            // This is reached only when Init finished without an exception.
            ShowPage(3);
        }

        private void LogOut()
        {
            postWorkViewModel.LogOut();
            backPostWorkViewModel.LogOut();
            Module_Main.IsLogin = false;
            // The login page is reset before it is shown again. OnlineLoginView copies userPwd
            // into the password box when the page becomes visible, so it picks up the reset value.
            onlineLoginViewModel.Initialize();
            ShowPage(0);
        }

        private void ShowPage(int idx)
        {
            // Going through -1 before the target makes the target page's visibility change even
            // when the same page is shown again. That lets visibility handlers, such as the login
            // page's password refill, run each time.
            HideGrid();
            VisibleIDX = idx;
        }
    }
}
