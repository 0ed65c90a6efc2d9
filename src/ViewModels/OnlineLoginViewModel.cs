/*
 * Runs the online login page. It checks the entered ID and password, then logs in on a separate
 * STA background thread, and it moves the main window between pages by setting
 * MainWindowViewModel.VisibleIDX. Stored credentials and the auto-login flag live in
 * Module_Main.environmentInfo. The constructor reads them and starts a login straight away when
 * both are present. A successful login fills Module_Main.MyInfo, the user name and the
 * remaining-days label, sets Module_Main.IsLogin and starts a payment check.
 */
using System;
using System.Windows.Input;
using 밴드등록기.Utils;
using 밴드등록기.Helper;
using 밴드등록기.Models;
using System.Threading;

namespace 밴드등록기.ViewModels
{
    public class OnlineLoginViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowViewModel mainWindowViewModel;
        private string _userId = string.Empty;
        private string _userPwd = string.Empty;
        private bool _isAutoLogin = false;
        public string Name
        {
            get { return "OnlineLoginViewModel"; }
        }
        public OnlineLoginViewModel(MainWindowViewModel mainWindowViewModel)
        {
            this.mainWindowViewModel = mainWindowViewModel;
            // Assigning through the property also writes the value back to
            // environmentInfo.AutoLogin.
            isAutoLogin = Module_Main.environmentInfo.AutoLogin;

            if (Module_Main.environmentInfo.AutoLogin)
            {
                userId = Module_Main.environmentInfo.LoginID;
                userPwd = Module_Main.environmentInfo.LoginPassword;

                // Auto-login goes ahead only when both a stored ID and a stored password exist.
                // Otherwise the fields keep whatever was stored and the user logs in by hand.
                if (String.IsNullOrEmpty(userId) || String.IsNullOrEmpty(userPwd))
                    return;

                UserLogin();
            }
            else
                userId = userPwd = string.Empty;
        }
        public string userId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
                OnPropertyChanged("userId");
            }
        }
        public string userPwd
        {
            get
            {
                return _userPwd;
            }
            set
            {
                _userPwd = value;
                OnPropertyChanged("userPwd");
            }
        }
        /// <summary>
        /// The setter saves the flag to environmentInfo at once, so toggling it changes the stored
        /// setting even if no login follows.
        /// </summary>
        public bool isAutoLogin
        {
            get { return _isAutoLogin; }
            set {
                _isAutoLogin = value;
                Module_Main.environmentInfo.AutoLogin = _isAutoLogin;
                OnPropertyChanged("isAutoLogin");
            }
        }
        #region Command
        #region FindAccount Command
        ICommand _FindAccountCommand;
        public ICommand FindAccountCommand
        {
            get
            {
                if (_FindAccountCommand == null)
                    _FindAccountCommand = new RelayCommand(param => mainWindowViewModel.VisibleIDX = 5);
                return _FindAccountCommand;
            }
        }
        #endregion
        #region SignUP Command
        ICommand _SignUPCommand;
        public ICommand SignUPCommand
        {
            get
            {
                if (_SignUPCommand == null)
                    _SignUPCommand = new RelayCommand(param => mainWindowViewModel.VisibleIDX = 9);
                return _SignUPCommand;
            }
        }
        #endregion
        #region Login Command
        ICommand _LoginCommand;
        public ICommand LoginCommand
        {
            get
            {
                if (_LoginCommand == null)
                    _LoginCommand = new RelayCommand(param => UserLogin());
                return _LoginCommand;
            }
        }
        /// <summary>
        /// Checks the ID first and then the password, showing one message and stopping at the first
        /// empty field. Only when both are present does it replace Module_Main.loginThread with a
        /// new thread that runs LoginStart. Any exception raised here is caught and discarded.
        /// </summary>
        private void UserLogin()
        {
            try
            {
                if (String.IsNullOrEmpty(userId))
                {
                    Module_Main.ShowMessageBox(null, "아이디를 입력해주세요.");
                    return;
                }

                if (String.IsNullOrEmpty(userPwd))
                {
                    Module_Main.ShowMessageBox(null, "비밀번호를 입력해주세요.");
                    return;
                }

            Module_Main.loginThread = new Thread(new ThreadStart(() => 
                    {
                        LoginStart();
                    }));
                // The apartment state must be set before Start. Because it is a background thread,
                // it cannot keep the process alive on exit.
                Module_Main.loginThread.ApartmentState = ApartmentState.STA;
                Module_Main.loginThread.IsBackground = true;
                Module_Main.loginThread.Start();
            }
            catch
            { }
        }
        #endregion
        #endregion
        /// <summary>
        /// With auto-login on, only the ID is restored and the password is cleared, so the check
        /// that follows always returns.
        /// </summary>
        public void Initialize()
        {
            if (Module_Main.environmentInfo.AutoLogin)
            {
                userId = Module_Main.environmentInfo.LoginID;
                userPwd = string.Empty;

                if (String.IsNullOrEmpty(userId) || String.IsNullOrEmpty(userPwd))
                    return;
            }
            else
                userId = userPwd = string.Empty;
        }
        /// <summary>
        /// Runs on the login thread, not the UI thread, so each page switch is queued on the main
        /// window's Dispatcher with BeginInvoke and is not waited for. Page 1 shows while the
        /// request runs, page 2 on success, and page 0 with a message on failure.
        /// </summary>
        private void LoginStart()
        {
            Module_Main._mainWindow.Dispatcher.BeginInvoke(
            new Action(() =>
            {
                mainWindowViewModel.HideGrid();
                mainWindowViewModel.VisibleIDX = 1;
            }));
            Module_Main.environmentInfo.AutoLogin = isAutoLogin;

            // UserLogin decides success, and LoginCHK then fetches the account data. If LoginCHK
            // returns null, the user is still marked as logged in, but MyInfo and the
            // remaining-days label stay unchanged.
            bool res = ApiHelper.UserLogin(userId, userPwd);
            if (res)
            {
                RepData repData = ApiHelper.LoginCHK(userId, userPwd);

                if (repData != null)
                {
                    Module_Main.MyInfo = repData.resultData as MyInfo;
                    mainWindowViewModel.UserId = userId;
                    mainWindowViewModel.onlineDefaultViewModel.UserName = userId;
                    if (!String.IsNullOrEmpty(Module_Main.EndDateTime))
                    {
                        // Now is cut to today's midnight by formatting and reparsing, so the
                        // result counts days from today. For example, an end date twelve days
                        // ahead gives 12 and the label "D-12". A result of zero or less shows
                        // "D-0".
                        double ddat = (DateTime.Parse(Module_Main.EndDateTime) - DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"))).TotalDays;
                        if (ddat > 0)
                        {
                            mainWindowViewModel.DDay = "D-" + ddat.ToString("#,###");
                            mainWindowViewModel.onlineDefaultViewModel.DDay = "D-" + ddat.ToString("#,###");
                        }
                        else
                        {
                            mainWindowViewModel.DDay = "D-0";
                            mainWindowViewModel.onlineDefaultViewModel.DDay = "D-0";
                        }
                    }
                    else
                    {
                        mainWindowViewModel.DDay = "D-0";
                        mainWindowViewModel.onlineDefaultViewModel.DDay = "D-0";
                    }
                }

                // Credentials are saved only when auto-login is on, which is what lets the
                // constructor log in without input next time.
                if (Module_Main.environmentInfo.AutoLogin)
                {
                    Module_Main.environmentInfo.LoginID = userId;
                    Module_Main.environmentInfo.LoginPassword = userPwd;
                }

                Module_Main.IsLogin = true;


                Module_Main._mainWindow.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    mainWindowViewModel.HideGrid();
                    mainWindowViewModel.VisibleIDX = 2;
                }));
                // PayCheck runs on its own background thread, so the login thread ends without
                // waiting for it.
                Thread _uploadthread = new Thread(new ThreadStart(() =>
                {
                    ApiHelper.PayCheck();
                }));
                _uploadthread.IsBackground = true;
                _uploadthread.Start();
            }
            else
            {
                Module_Main._mainWindow.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    mainWindowViewModel.HideGrid();
                    mainWindowViewModel.VisibleIDX = 0;
                    Module_Main.ShowMessageBox("", "로그인 정보를 확인해주세요.");
                }));
            }
        }
    }
}
