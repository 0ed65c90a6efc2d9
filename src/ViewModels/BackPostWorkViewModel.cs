/*
 * Runs the backup tab's screen state and its background jobs. Bound collections hold the accounts,
 * their bands and the loaded posts, and string properties drive the status line, the three-step
 * progress display and the ok/wait/failed counters. Each command first checks its input on the
 * calling thread. It then usually starts a background STA thread kept in
 * Module_Main.backWorkThread, fileThread or saveThread. That thread drives the shared
 * backChromeWorker through WorkFilter or AnotherBandWork and reports back through AddLog,
 * WorkLogModify and counter updates sent through DispatcherService. Accounts are persisted in
 * JsonController.backWorkJObject, keyed by each account's tick. LoadWork rebuilds the list from
 * that store, and the add, edit and delete methods keep the store in step with the list.
 */
using CefSharp;
using HtmlAgilityPack;
using H.NotifyIcon;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using 밴드등록기;
using 밴드등록기.Models;
using 밴드등록기.Utils;
using 밴드등록기.Windows;
using 밴드등록기.Works;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// View model for the backup tab, created with the main window view model and exposed to the
    /// page host under the fixed Name below.
    /// </summary>
    public class BackPostWorkViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowViewModel mainWindowViewModel;

        // AddLog 동시 추가 잠금
        private readonly object logLock = new object();

        public string Name { get { return "BackPostWorkViewModel"; } }

        /// <summary>
        /// The one browser worker shared by every job started here. Jobs reset its isCheckedEnd and
        /// retryCount before a run and read its linkedUrl, parsedUrl and errorMsg afterwards, so
        /// two jobs must not run at once; the IsBackWorking guards at the top of the commands serve
        /// that purpose.
        /// </summary>
        public Works.BackChromeWork backChromeWorker = null;

        #region SetProperty

        /// <summary>
        /// Login type choices. The first entry "타입" is a placeholder that WorkAccountAdd rejects,
        /// and every account gets its own clone of this list for its row combo box.
        /// </summary>
        protected ObservableCollection<string> _loginTypeList = new ObservableCollection<string>();
        /// <summary>
        /// Work accounts in display order. idx is the 1-based row number, renumbered after
        /// deletions, while tick is the key of the account's entry in
        /// JsonController.backWorkJObject and is what deletions match on.
        /// </summary>
        protected ObservableCollection<Models.WorkAccount> _backWorkList = new ObservableCollection<WorkAccount>();

        /// <summary>
        /// Ids of accounts whose verification loaded a band list. These feed the account picker
        /// used to read band posts.
        /// </summary>
        protected ObservableCollection<string> _importAccountList = new ObservableCollection<string>();
        /// <summary>
        /// Entries have the form "n : name" with n counting from 1. ImportBandPost parses n back to
        /// index workAccountBandList.
        /// </summary>
        protected ObservableCollection<string> _accountBandList = new ObservableCollection<string>();
        /// <summary>
        /// Posts loaded from a folder or read from a band. Only checked posts are worked or
        /// reported, but all posts are saved.
        /// </summary>
        protected ObservableCollection<Models.Post> _postList = new ObservableCollection<Post>();
        /// <summary>
        /// Delay choices in seconds, filled by the constructor with the multiples of five from 5 to
        /// 60.
        /// </summary>
        protected ObservableCollection<string> _workDelayList = new ObservableCollection<string>();

        protected Models.Post _selectPost = null;
        private string _selectBand = "";
        private string _selectLoginType = "";

        /// <summary>
        /// Status line text. WorkLogModify with empty text restores exactly this value and its grey
        /// colour.
        /// </summary>
        private string _workLogText = "작업 대기 중입니다.";
        private string _workLogTextForeground = "#b4b4b4";
        /// <summary>
        /// Progress image and the colours of its three blocks, switched between three fixed states
        /// by WorkProgressControl. LogOut resets them to the starting state.
        /// </summary>
        private string _workProgressBarSource = "/Resources/Img_process_step01.png";
        private string _workProgressBarBlock1 = "White";
        private string _workProgressBarBlock2 = "#61677e";
        private string _workProgressBarBlock3 = "#61677e";

        /// <summary>
        /// Counters are kept as text but parsed with int.Parse and rewritten during a run, so they
        /// must always hold integer text.
        /// </summary>
        private string _postOkStateNum = "0";
        private string _postWaitStateNum = "0";
        private string _postFailedStateNum = "0";

        /// <summary>
        /// Input fields for a new account. WorkAccountAdd clears both after a successful add.
        /// </summary>
        private string _accountId = "";
        private string _accountPwd = "";

        /// <summary>
        /// Holds the literal "Hidden" or "Visible". OptionVisibility compares against "Hidden" and
        /// writes the other value.
        /// </summary>
        private string _optionBoxVisible = "Hidden";
        private string _workAccountBandWidth = "240";

        /// <summary>
        /// Accumulated run log. AddLog appends to it under logLock, and WorkResultSave writes it to
        /// the desktop.
        /// </summary>
        private string _workResultText = "";

        private bool _checkedBackWorkAccountAll = false;
        private bool _checkedAnotherBand = false;
        private bool _checkedCommentNotAllow = false;
        private bool _checkedPostAll = false;

        /// <summary>
        /// Delay in seconds, as text, given to accounts added by hand or from a TXT file. The
        /// constructor sets it to "15".
        /// </summary>
        private string _workDelay = "";

        //< Create Command To CommandList >
        private ICommand _AccountBandListCommand;
        /// <summary>
        /// Each command field starts null and is created once, the first time its public property
        /// is read.
        /// </summary>
        private ICommand _ImportAccountCommand;
        private ICommand _WorkStartCommand;
        private ICommand _CheckedPostAllCommand;
        private ICommand _CheckedBackWorkAccountAllCommand;

        private ICommand _SelectContentFileCommand;
        private ICommand _SelectDelContentCommand;
        private ICommand _ImportBandPostCommand;
        private ICommand _ContentDetailCommand;

        private ICommand _OptionBoxCloseCommand;
        private ICommand _WorkOptionCommand;
        private ICommand _WorkResultSaveCommand;

        private ICommand _AllDelWorkCommand;
        private ICommand _SelectDelWorkCommand;

        private ICommand _SelectFileCommand;

        private ICommand _DataLocalImportCommand;
        private ICommand _PostDataLocalSaveCommand;
        private ICommand _DataLocalSaveCommand;

        private ICommand _WorkAccountAddCommand;

        private ICommand _AccountCertCommand;

        private ICommand _SelectedBandListCommand;
        #endregion


        #region GetSetProperty

        /// <summary>
        /// Each setter replaces the field and raises a change notification under the property's own
        /// name. Assigning a whole new collection notifies through this setter, while Add and Clear
        /// on the existing collection notify through the collection's own events.
        /// </summary>
        public ObservableCollection<string> loginTypeList
        {
            get { return _loginTypeList; }
            set
            {
                _loginTypeList = value;
                OnPropertyChanged("loginTypeList");
            }
        }

        public ObservableCollection<Models.WorkAccount> backWorkList
        {
            get { return _backWorkList; }
            set
            {
                _backWorkList = value;
                OnPropertyChanged("backWorkList");
            }
        }

        public ObservableCollection<string> importAccountList
        {
            get { return _importAccountList; }
            set
            {
                _importAccountList = value;
                OnPropertyChanged("importAccountList");
            }
        }

        public ObservableCollection<string> accountBandList
        {
            get { return _accountBandList; }
            set
            {
                _accountBandList = value;
                OnPropertyChanged("accountBandList");
            }
        }

        public ObservableCollection<Models.Post> postList
        {
            get { return _postList; }
            set
            {
                _postList = value;
                OnPropertyChanged("postList");
            }
        }

        public ObservableCollection<string> workDelayList
        {
            get { return _workDelayList; }
            set
            {
                _workDelayList = value;
                OnPropertyChanged("workDelayList");
            }
        }

        public Models.Post selectPost
        {
            get { return _selectPost; }
            set
            {
                _selectPost = value;
                OnPropertyChanged("selectPost");
            }
        }

        public string selectBand
        {
            get { return _selectBand; }
            set
            {
                _selectBand = value;
                OnPropertyChanged("selectBand");
            }
        }

        public string selectLoginType
        {
            get { return _selectLoginType; }
            set
            {
                _selectLoginType = value;
                OnPropertyChanged("selectLoginType");
            }
        }

        public string workLogText
        {
            get { return _workLogText; }
            set
            {
                _workLogText = value;
                OnPropertyChanged("workLogText");
            }
        }

        public string workLogTextForeground
        {
            get { return _workLogTextForeground; }
            set
            {
                _workLogTextForeground = value;
                OnPropertyChanged("workLogTextForeground");
            }
        }

        /// <summary>
        /// The progress, counter and checkbox properties notify through RaisePropertyChanged
        /// instead of OnPropertyChanged, and each passes its own name in the same way.
        /// </summary>
        public string workProgressBarSource
        {
            get { return _workProgressBarSource; }
            set
            {
                _workProgressBarSource = value;
                this.RaisePropertyChanged("workProgressBarSource");
            }
        }

        public string workProgressBarBlock1
        {
            get { return _workProgressBarBlock1; }
            set
            {
                _workProgressBarBlock1 = value;
                this.RaisePropertyChanged("workProgressBarBlock1");
            }
        }

        public string workProgressBarBlock2
        {
            get { return _workProgressBarBlock2; }
            set
            {
                _workProgressBarBlock2 = value;
                this.RaisePropertyChanged("workProgressBarBlock2");
            }
        }

        public string workProgressBarBlock3
        {
            get { return _workProgressBarBlock3; }
            set
            {
                _workProgressBarBlock3 = value;
                this.RaisePropertyChanged("workProgressBarBlock3");
            }
        }

        public string postOkStateNum
        {
            get { return _postOkStateNum; }
            set
            {
                _postOkStateNum = value;
                this.RaisePropertyChanged("postOkStateNum");
            }
        }

        public string postWaitStateNum
        {
            get { return _postWaitStateNum; }
            set
            {
                _postWaitStateNum = value;
                this.RaisePropertyChanged("postWaitStateNum");
            }
        }

        public string postFailedStateNum
        {
            get { return _postFailedStateNum; }
            set
            {
                _postFailedStateNum = value;
                this.RaisePropertyChanged("postFailedStateNum");
            }
        }

        public string accountId
        {
            get { return _accountId; }
            set
            {
                _accountId = value;
                OnPropertyChanged("accountId");
            }
        }

        public string accountPwd
        {
            get { return _accountPwd; }
            set
            {
                _accountPwd = value;
                OnPropertyChanged("accountPwd");
            }
        }

        public string optionBoxVisible
        {
            get { return _optionBoxVisible; }
            set
            {
                _optionBoxVisible = value;
                OnPropertyChanged("optionBoxVisible");
            }
        }

        public string workAccountBandWidth
        {
            get { return _workAccountBandWidth; }
            set
            {
                _workAccountBandWidth = value;
                OnPropertyChanged("workAccountBandWidth");
            }
        }

        public string workResultText
        {
            get { return _workResultText; }
            set
            {
                _workResultText = value;
                OnPropertyChanged("workResultText");
            }
        }

        public bool checkedBackWorkAccountAll
        {
            get { return _checkedBackWorkAccountAll; }
            set
            {
                _checkedBackWorkAccountAll = value;
                this.RaisePropertyChanged("checkedBackWorkAccountAll");
            }
        }

        public bool checkedAnotherBand
        {
            get { return _checkedAnotherBand; }
            set
            {
                _checkedAnotherBand = value;
                this.RaisePropertyChanged("checkedAnotherBand");
            }
        }

        public bool checkedCommentNotAllow
        {
            get { return _checkedCommentNotAllow; }
            set
            {
                _checkedCommentNotAllow = value;
                this.RaisePropertyChanged("checkedCommentNotAllow");
            }
        }

        public bool checkedPostAll
        {
            get { return _checkedPostAll; }
            set
            {
                _checkedPostAll = value;
                this.RaisePropertyChanged("checkedPostAll");
            }
        }


        public string workDelay
        {
            get { return _workDelay; }
            set
            {
                _workDelay = value;
                OnPropertyChanged("workDelay");
            }
        }

        private string _selectAccount = "";
        /// <summary>
        /// The band list is rebuilt before the change notification is raised. Setting this to
        /// empty, as SelectDelWork does, leaves accountBandList empty and selectBand empty.
        /// </summary>
        public string selectAccount
        {
            get { return _selectAccount; }
            set
            {
                _selectAccount = value;

                //계정 선택할때마다 계정의 밴드 목록 갱신
                GetAccountBand(_selectAccount);
                OnPropertyChanged("selectAccount");
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Only warns when no account is selected; it starts no work.
        /// </summary>
        public ICommand AccountBandListCommand
        {
            get
            {
                if (_AccountBandListCommand == null)
                {
                    _AccountBandListCommand = new RelayCommand(param => this.AccountBandListChecker());
                }
                return _AccountBandListCommand;
            }
        }

        /// <summary>
        /// Only warns when no account has been verified yet; it starts no work.
        /// </summary>
        public ICommand ImportAccountCommand
        {
            get
            {
                if (_ImportAccountCommand == null)
                {
                    _ImportAccountCommand = new RelayCommand(param => this.ImportAccountChecker());
                }
                return _ImportAccountCommand;
            }
        }

        public ICommand WorkStartCommand
        {
            get
            {
                if (_WorkStartCommand == null)
                {
                    _WorkStartCommand = new RelayCommand(param => this.WorkStart());
                }
                return _WorkStartCommand;
            }
        }



        public ICommand CheckedPostAllCommand
        {
            get
            {
                if (_CheckedPostAllCommand == null)
                {
                    _CheckedPostAllCommand = new RelayCommand(param => this.PostCheckAll());
                }
                return _CheckedPostAllCommand;
            }
        }

        public ICommand CheckedBackWorkAccountAllCommand
        {
            get
            {
                if (_CheckedBackWorkAccountAllCommand == null)
                {
                    _CheckedBackWorkAccountAllCommand = new RelayCommand(param => this.BackWorkAccountCheckAll());
                }
                return _CheckedBackWorkAccountAllCommand;
            }
        }

        public ICommand SelectContentFileCommand
        {
            get
            {
                if (_SelectContentFileCommand == null)
                {
                    _SelectContentFileCommand = new RelayCommand(param => this.ContentFileAdd());
                }
                return _SelectContentFileCommand;
            }
        }

        public ICommand SelectDelContentCommand
        {
            get
            {
                if (_SelectDelContentCommand == null)
                {
                    _SelectDelContentCommand = new RelayCommand(param => this.SelDelContent());
                }
                return _SelectDelContentCommand;
            }
        }

        public ICommand ImportBandPostCommand
        {
            get
            {
                if (_ImportBandPostCommand == null)
                {
                    _ImportBandPostCommand = new RelayCommand(param => this.ImportBandPost());
                }
                return _ImportBandPostCommand;
            }
        }

        /// <summary>
        /// The command parameter is the clicked post row and is passed through to ContentDetail.
        /// </summary>
        public ICommand ContentDetailCommand
        {
            get
            {
                if (_ContentDetailCommand == null)
                {
                    _ContentDetailCommand = new RelayCommand(param => this.ContentDetail(param));
                }
                return _ContentDetailCommand;
            }
        }

        /// <summary>
        /// Always passes "Visible", so OptionVisibility takes its else branch and hides the option
        /// box.
        /// </summary>
        public ICommand OptionBoxCloseCommand
        {
            get
            {
                if (_OptionBoxCloseCommand == null)
                {
                    _OptionBoxCloseCommand = new RelayCommand(param => this.OptionVisibility("Visible"));
                }
                return _OptionBoxCloseCommand;
            }
        }



        /// <summary>
        /// Passes the current visibility, which makes the command a toggle. "Hidden" becomes
        /// "Visible" unless a backup job is running, and "Visible" becomes "Hidden".
        /// </summary>
        public ICommand WorkOptionCommand
        {
            get
            {
                if (_WorkOptionCommand == null)
                {
                    _WorkOptionCommand = new RelayCommand(param => this.OptionVisibility(optionBoxVisible));
                }
                return _WorkOptionCommand;
            }
        }

        public ICommand WorkResultSaveCommand
        {
            get
            {
                if (_WorkResultSaveCommand == null)
                {
                    _WorkResultSaveCommand = new RelayCommand(param => this.WorkResultSave());
                }
                return _WorkResultSaveCommand;
            }
        }

        public ICommand AllDelWorkCommand
        {
            get
            {
                if (_AllDelWorkCommand == null)
                {
                    _AllDelWorkCommand = new RelayCommand(param => this.AllDelWork());
                }
                return _AllDelWorkCommand;
            }
        }

        public ICommand SelectDelWorkCommand
        {
            get
            {
                if (_SelectDelWorkCommand == null)
                {
                    _SelectDelWorkCommand = new RelayCommand(param => this.SelectDelWork());
                }
                return _SelectDelWorkCommand;
            }
        }

        public ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand(param => this.SelectFile());
                }
                return _SelectFileCommand;
            }
        }

        public ICommand DataLocalImportCommand
        {
            get
            {
                if (_DataLocalImportCommand == null)
                {
                    _DataLocalImportCommand = new RelayCommand(param => this.DataLocalImport());
                }
                return _DataLocalImportCommand;
            }
        }

        public ICommand PostDataLocalSaveCommand
        {
            get
            {
                if (_PostDataLocalSaveCommand == null)
                {
                    _PostDataLocalSaveCommand = new RelayCommand(param => this.PostDataLocalSave());
                }
                return _PostDataLocalSaveCommand;
            }
        }

        public ICommand DataLocalSaveCommand
        {
            get
            {
                if (_DataLocalSaveCommand == null)
                {
                    _DataLocalSaveCommand = new RelayCommand(param => this.DataLocalSave());
                }
                return _DataLocalSaveCommand;
            }
        }

        public ICommand WorkAccountAddCommand
        {
            get
            {
                if (_WorkAccountAddCommand == null)
                {
                    _WorkAccountAddCommand = new RelayCommand(param => this.WorkAccountAdd());
                }
                return _WorkAccountAddCommand;
            }
        }

        public ICommand AccountCertCommand
        {
            get
            {
                if (_AccountCertCommand == null)
                {
                    _AccountCertCommand = new RelayCommand(param => this.AccountCert());
                }
                return _AccountCertCommand;
            }
        }

        /// <summary>
        /// The command parameter is the account row whose bands should be shown.
        /// </summary>
        public ICommand SelectedBandListCommand
        {
            get
            {
                if (_SelectedBandListCommand == null)
                {
                    _SelectedBandListCommand = new RelayCommand(param => this.SelectedBandList(param));
                }
                return _SelectedBandListCommand;
            }
        }
        #endregion
        /// <summary>
        /// View model of the band list dialog, replaced each time SelectedBandList opens a new
        /// dialog.
        /// </summary>
        public Win_BandListBoxViewModel _win_BandListBox;

        #region Init
        /// <summary>
        /// The login types and delay choices are filled before LoadWork because LoadWork clones
        /// both lists into every loaded account. The worker is created last with this view model.
        /// </summary>
        public BackPostWorkViewModel(MainWindowViewModel main)
        {
            this.mainWindowViewModel = main;

            loginTypeList.Clear();
            loginTypeList.Add("타입");
            loginTypeList.Add("휴대폰");
            loginTypeList.Add("이메일");
            loginTypeList.Add("네이버");
            loginTypeList.Add("페북");
            loginTypeList.Add("애플");
            selectLoginType = "타입";

            // Keeps only i divisible by 5, giving twelve entries, "5" through "60".
            for (int i = 1; i <= 60; i++)
            {
                if (i % 5 == 0)
                {
                    this.workDelayList.Add(i.ToString());
                }
            }

            this.workDelay = "15";

            this.LoadWork();
            this.backChromeWorker = new BackChromeWork(this);
        }

        /// <summary>
        /// Stops a running backup thread by aborting it, then returns inputs, counters, progress
        /// display and log to their starting values. The post list is cleared and the accounts are
        /// reloaded from the local JSON store.
        /// </summary>
        public void LogOut()
        {
            if (Module_Main.backWorkThread != null && Module_Main.backWorkThread.IsAlive)
            {
                Module_Main.backWorkThread.Abort();
            }

            this.accountId = string.Empty;
            this.accountPwd = string.Empty;
            this.selectLoginType = "타입";
            this.workDelay = "15";
            this.postWaitStateNum = "0";
            this.postFailedStateNum = "0";
            this.postOkStateNum = "0";
            this.postList.Clear();
            this.workProgressBarSource = "/Resources/Img_process_step01.png";
            this.workProgressBarBlock1 = "White";
            this.workProgressBarBlock2 = "#61677e";
            this.workProgressBarBlock3 = "#61677e";
            this.workResultText = string.Empty;
            this.LoadWork();
        }

        /// <summary>
        /// Rebuilds backWorkList from JsonController.backWorkJObject after the controller reloads
        /// it. Each property key becomes the account's tick, and the four stored fields are read by
        /// name. A property missing one of those fields makes ToString run on a null token, and the
        /// catch below turns that into a message box.
        /// </summary>
        private void LoadWork()
        {
            try
            {
                JsonController.LoadBackWorkJson();

                //불러올 로컬데이터가 없을 때 패쓰
                if (JsonController.backWorkJObject == null)
                {
                    return;
                }

                // A new collection is assigned instead of clearing the old one, so the setter's
                // notification rebinds the grid.
                this.backWorkList = new ObservableCollection<WorkAccount>();
                foreach (KeyValuePair<string, JToken> work in JsonController.backWorkJObject)
                {
                    WorkAccount workAccount = new WorkAccount();
                    workAccount.tick = work.Key.ToString();
                    // Row numbers follow the store's property order: the first entry gets "1", the
                    // second "2", and so on.
                    workAccount.idx = (this.backWorkList.Count + 1).ToString();

                    workAccount.workAccountLoginTypeList = this.loginTypeList.Clone();
                    workAccount.workAccountLoginType = JsonController.backWorkJObject[work.Key]["workAccountLoginType"].ToString();
                    workAccount.workAccountId = JsonController.backWorkJObject[work.Key]["workAccountId"].ToString();
                    workAccount.workAccountPwd = JsonController.backWorkJObject[work.Key]["workAccountPwd"].ToString();

                    workAccount.workDelayList = this.workDelayList.Clone();
                    workAccount.workDelay = JsonController.backWorkJObject[work.Key]["workDelay"].ToString();

                    this.backWorkList.Add(workAccount);
                }
            }
            catch (Exception)
            {
                Module_Main.ShowMessageBox("", "PC로컬에 저장된 폴더내역을 불러올 수 없습니다.");
                return;
            }
        }


        /// <summary>
        /// 밴드 등록 작업 계정 목록 체크
        /// </summary>
        public void BackWorkAccountCheckAll()
        {
            // Copies the header checkbox's current value onto every account row, checking or
            // unchecking all of them.
            foreach (WorkAccount wAccount in this.backWorkList)
            {
                wAccount.isChecked = this.checkedBackWorkAccountAll;
            }
        }

        /// <summary>
        /// 밴드 목록 확인
        /// </summary>
        public void SelectedBandList(object p)
        {

            // Returns without a message while a backup job runs. Otherwise the rows pass three
            // checks in turn before the dialog opens: the parameter must be an account, the
            // account must be verified, and it must have at least one band.
            if (Module_Main.IsBackWorking()) return;

            WorkAccount workAccount = null;
            if (p != null)
            {
                workAccount = p as WorkAccount;
            }

            if (workAccount == null)
            {
                Module_Main.ShowMessageBox("", "해당 계정의 밴드목록을 가져올 수 없습니다.");
                return;
            }

            if (!workAccount.isCert)
            {
                Module_Main.ShowMessageBox("", "계정 검증 후 밴드 목록을 가져올 수 있습니다.");
                return;
            }

            if (workAccount.workAccountBandList.Count == 0)
            {
                Module_Main.ShowMessageBox("", "해당 계정은 가입된 밴드 목록이 없습니다. 밴드 가입 후 진행 해주세요.");
                return;
            }

            // A dialog is opened only when Module_Main holds no band list window. ShowDialog
            // blocks this call until the dialog closes.
            if (Module_Main._setBandListWindow == null)
            {
                Win_BandListBox win = new Win_BandListBox();
                Module_Main._setBandListWindow = win;
                _win_BandListBox = new Win_BandListBoxViewModel(this, workAccount);


                Module_Main._setBandListWindow.DataContext = _win_BandListBox;
                Module_Main._setBandListWindow.Owner = Module_Main._mainWindow;
                Module_Main._setBandListWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                Module_Main._setBandListWindow.ShowDialog();
            }
        }

        /// <summary>
        /// 밴드 게시글 백업 불러오기
        /// </summary>
        public void ContentFileAdd()
        {
            //백업 작업 진행 중 패쓰
            if (Module_Main.IsBackWorking()) return;

            // Loads every file directly inside the chosen folder as one post, replacing the
            // current post list. A cancelled dialog or a blank path does nothing, and an empty
            // folder only shows a message.
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (String.IsNullOrWhiteSpace(folderDialog.SelectedPath))
                    {

                    }
                    else
                    {
                        if (Directory.GetFiles(folderDialog.SelectedPath).Length < 1)
                        {
                            DispatcherService.Invoke(() =>
                            {
                                Module_Main.ShowMessageBox("", "선택한 폴더내에 파일이 없습니다.");
                            });
                        }
                        else
                        {
                            DispatcherService.Invoke(() =>
                            {
                                postList.Clear();
                            });
                            foreach (string file in Directory.GetFiles(folderDialog.SelectedPath))
                            {
                                Post parsePost = new Post();
                                parsePost.tick = DateTime.Now.Ticks.ToString();
                                parsePost.idx = (postList.Count + 1).ToString();
                                // The title is the whole file text with carriage returns removed
                                // and line feeds turned into spaces, so "a\r\nb" becomes "a b".
                                // The content keeps the raw text.
                                parsePost.postTitle = File.ReadAllText(file).Replace("\r", string.Empty).Replace("\n", " ");
                                parsePost.postContent = File.ReadAllText(file);

                                // The image count is the number of regex matches of this host
                                // pattern in the content, stored as text.
                                Regex reg = new Regex("phinf.pstatic.net");
                                var matches = reg.Matches(parsePost.postContent);
                                parsePost.postImageCnt = matches.Count.ToString();

                                // The link path is the text between the first "{■LinkPath::"
                                // marker and the following '}', trimmed. A post without the marker
                                // keeps its default link path.
                                if (parsePost.postContent.Contains("{■LinkPath::"))
                                {
                                    parsePost.postLinkPath = parsePost.postContent.strSplit("{■LinkPath::")[1].Split('}')[0].Trim();
                                }

                                DispatcherService.Invoke(() =>
                                {
                                    postList.Add(parsePost);
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Warns only when no account is selected; a selected account produces no action here.
        /// </summary>
        public void AccountBandListChecker()
        {
            if (this.selectAccount.Equals(string.Empty))
            {
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox("", "선택된 계정이 없습니다.");
                });
            }
        }

        public void ImportAccountChecker()
        {
            if (this.importAccountList.Count == 0)
            {
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox("", "검증된 계정이 없습니다.");
                });
            }
        }

        /// <summary>
        /// 백업 등록 작업 시작
        /// </summary>
        public void WorkStart()
        {
            //백업탭 작업 중 패쓰
            if (Module_Main.IsBackWorking()) return;

            // Validation runs in this order, each failure showing one message and returning:
            // accounts exist, at least one is checked, every checked account has a checked band,
            // posts exist, and at least one post is checked.
            if (this.backWorkList.Count == 0)
            {
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox("", "작업할 계정을 추가해주세요.");
                });
                return;
            }

            // A snapshot of the checked accounts, used only for validation and counting. The
            // thread below walks the live backWorkList again.
            IEnumerable<WorkAccount> workCheckList = backWorkList.Where(work => work.isChecked == true).Clone();

            if (workCheckList.Count() == 0)
            {
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox("", "작업할 계정을 선택하십시오.");
                });
                return;
            }

            // Counts the checked bands across all checked accounts, for example 2 + 3 = 5 for two
            // accounts. One checked account with no checked band stops the start before any thread
            // is created.
            int workBandListCnt = 0;
            foreach (WorkAccount checkAccount in workCheckList)
            {
                bool isBandChecked = false;
                foreach (Band checkBand in checkAccount.workAccountBandList)
                {
                    if (checkBand.isChecked)
                    {
                        isBandChecked = true;
                        workBandListCnt++;
                    }
                }

                if (!isBandChecked)
                {
                    DispatcherService.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox("", "작업할 밴드를 선택해주세요.");
                    });
                    return;
                }
            }

            if (this.postList.Count == 0)
            {
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox("", "백업할 게시글을 추가해주세요.");
                });
                return;
            }

            IEnumerable<Post> postCheckList = postList.Where(post => post.isChecked == true).Clone();

            if (postCheckList.Count() == 0)
            {
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox("", "작업할 게시글을 선택하십시오.");
                });
                return;
            }

            // The two option checkboxes are copied into the worker before the thread starts, so
            // changing them during a run does not affect that run.
            this.backChromeWorker.isAnotherBand = this.checkedAnotherBand;
            this.backChromeWorker.isNotComment = this.checkedCommentNotAllow;
            // The stop flag is cleared here and checked after each worker call in the thread.
            Module_Main.IsWorkStop = false;
            WorkProgressControl("ing");

            // Without the other-band option the run goes account by account: WorkFilter posts each
            // checked post to each checked band one at a time. With the option it goes post by
            // post: AnotherBandWork posts one post to all of an account's checked bands in a
            // single worker call.
            Module_Main.backWorkThread = new Thread(() =>
            {
                if (!this.backChromeWorker.isAnotherBand)
                {
                    foreach (WorkAccount workAccount in backWorkList)
                    {
                        if (!workAccount.isChecked)
                        {
                            continue;
                        }

                        // In this mode an unverified or bandless checked account ends the thread
                        // at that account, after any earlier accounts have already been worked.
                        if (!workAccount.isCert)
                        {
                            DispatcherService.Invoke(() =>
                            {
                                Module_Main.ShowMessageBox("", "[ " + workAccount.workAccountId + " ]계정을 검증해주세요.");
                            });
                            return;
                        }

                        if (workAccount.workAccountBandList.Count == 0)
                        {
                            DispatcherService.Invoke(() =>
                            {
                                Module_Main.ShowMessageBox("", "[ " + workAccount.workAccountId + " ]계정의 작업 가능한 밴드가 없습니다.");
                            });
                            return;
                        }

                        // Passes a copy of the whole post list; WorkFilter skips the unchecked
                        // posts itself.
                        List<Post> workPostList = this.postList.ToList().Clone();

                        WorkLogModify("[ " + workAccount.workAccountId + " ]계정 백업 등록 시작합니다.");
                        AddLog("[ " + workAccount.workAccountId + " ]계정 백업 등록 시작합니다.");

                        // The per-band total passed here is the number of checked posts. For
                        // example, three checked posts show as 1/3, 2/3 and 3/3 on each band.
                        WorkFilter("backWork", workAccount, null, workPostList, workBandListCnt, postCheckList.Count());

                        // On a stop the progress display returns to its first step and the thread
                        // ends, so the end step and the completion log are skipped.
                        if (Module_Main.IsWorkStop)
                        {
                            WorkProgressControl(string.Empty);
                            return;
                        }

                        // Marks each account that finished without a stop as complete.
                        workAccount.displayWorkAccountState = "작업완료";
                        AddLog("[ " + workAccount.workAccountId + " ]계정 백업 등록 작업완료");
                    }
                    WorkStateStop(string.Empty);
                    WorkProgressControl("end");
                }
                else
                {
                    // postIdx counts only checked posts, starting at 1, and numbers the log lines.
                    int postIdx = 1;
                    foreach (Post workPost in postList)
                    {
                        if (!workPost.isChecked)
                        {
                            continue;
                        }

                        foreach (WorkAccount workAccount in backWorkList)
                        {
                            // Unlike the other mode, unverified accounts are skipped here and the
                            // run goes on.
                            if (!workAccount.isChecked || !workAccount.isCert)
                            {
                                continue;
                            }

                            // Only the account's checked bands go to the worker. WorkStart's
                            // earlier check means this list is not empty for an account that was
                            // checked at the start; AnotherBandWork depends on that when it trims
                            // the trailing comma.
                            List<Band> workBandList = new List<Band>();
                            foreach (Band band in workAccount.workAccountBandList)
                            {
                                if (!band.isChecked)
                                {
                                    continue;
                                }
                                workBandList.Add(band);
                            }

                            workAccount.displayWorkAccountState = "작업중";
                            WorkLogModify(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정에 다른 밴드에 올리기 작업 시작합니다.");
                            AddLog(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정에 다른 밴드에 올리기 작업 시작합니다.");

                            AnotherBandWork(workPost, workAccount, workBandList, postIdx, postCheckList.Count());

                            if (Module_Main.IsWorkStop)
                            {
                                WorkProgressControl(string.Empty);
                                return;
                            }

                            AddLog(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정 다른 밴드에 올리기 작업완료");
                        }
                        postIdx++;
                    }
                    WorkStateStop(string.Empty);
                    WorkProgressControl("end");
                    AddLog("작업완료");
                }
            });
            // The thread creates Win_WebBrowser windows, and WPF requires an STA thread for UI
            // objects. Marking it as a background thread keeps it from holding the process open on
            // exit.
            Module_Main.backWorkThread.SetApartmentState(ApartmentState.STA);
            Module_Main.backWorkThread.IsBackground = true;
            Module_Main.backWorkThread.Start();
        }

        /// <summary>
        /// 작업 진행 단계 표시
        /// </summary>
        /// <param name="status"></param>
        public void WorkProgressControl(string status)
        {
            // Always runs on the UI thread, so worker threads can call it. "ing" shows step two
            // with two blocks lit, "end" shows step three with all blocks lit, and any other text,
            // including empty, restores step one.
            DispatcherService.Invoke(() =>
            {
                if (status.Equals("ing"))
                {
                    this.workProgressBarSource = "/Resources/Img_process_step02.png";
                    this.workProgressBarBlock1 = "White";
                    this.workProgressBarBlock2 = "White";
                    this.workProgressBarBlock3 = "#61677e";
                }
                else if (status.Equals("end"))
                {
                    this.workProgressBarSource = "/Resources/Img_process_step03.png";
                    this.workProgressBarBlock1 = "White";
                    this.workProgressBarBlock2 = "White";
                    this.workProgressBarBlock3 = "White";
                }
                else
                {
                    this.workProgressBarSource = "/Resources/Img_process_step01.png";
                    this.workProgressBarBlock1 = "White";
                    this.workProgressBarBlock2 = "#61677e";
                    this.workProgressBarBlock3 = "#61677e";
                }
            });
        }

        /// <summary>
        /// 창 크기에 맞춰 밴드 목록 너비 조정
        /// </summary>
        /// <param name="window"></param>
        public void ChangeSize(Window window)
        {
            // Scales from the window's current width: a 1000-pixel window gives 820, then 213.2,
            // stored as "213.2".
            double contentWidth = window.ActualWidth * 0.82;
            this.workAccountBandWidth = (contentWidth * 0.26).ToString();
        }

        /// <summary>
        /// 전체게시글 선택
        /// </summary>
        public void PostCheckAll()
        {
            // Copies the header checkbox's value onto every post, checking or unchecking all of
            // them.
            foreach (Post post in postList)
            {
                post.isChecked = this.checkedPostAll;
            }
        }

        /// <summary>
        /// 선택게시글 목록 삭제
        /// </summary>
        public void SelDelContent()
        {
            //백업탭 작업 중일때 패쓰
            if (Module_Main.IsBackWorking()) return;

            // Keeps a snapshot of the unchecked posts. If it is as long as the list, nothing was
            // checked and the method returns after a message.
            IEnumerable<Post> postNotDelList = postList.Where(post => post.isChecked == false).Clone();

            if (postNotDelList.Count() == postList.Count)
            {
                Module_Main.ShowMessageBox("", "삭제할 게시글을 선택하십시오.");
                return;
            }

            Module_Main.ShowQuestionBox("", "선택한 게시글을 삭제하시겠습니까?");
            if (!Module_Main.IsYesNo)
            {
                return;
            }

            // Rebuilds the list from the kept posts and renumbers them. For example, with posts 1,
            // 2 and 3 and only 2 checked, the old 1 and 3 remain and become 1 and 2.
            DispatcherService.Invoke(() =>
            {
                this.postList.Clear();
                foreach (Post post in postNotDelList)
                {
                    this.postList.Add(post);
                }

                for (int i = 0; i < this.postList.Count; i++)
                {
                    this.postList[i].idx = (i + 1).ToString();
                }
            });
        }

        /// <summary>
        /// 밴드에 등록된 게시글 가져오기
        /// </summary>
        public void ImportBandPost()
        {
            //백업탭 작업 중 패쓰
            if (Module_Main.IsBackWorking()) return;

            // An account and a band must be selected. selectBand is empty when the account has no
            // bands, because GetAccountBand leaves it that way.
            if (this.selectAccount.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox("", "게시글 조회할 계정을 선택해주세요.");
                return;
            }

            if (this.selectBand.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox("", "게시글 조회할 밴드를 선택해주세요.");
                return;
            }

            try
            {
                WorkAccount backWorkAccount = null;
                // Finds the first account whose id equals the selected id. Ids are kept unique by
                // the duplicate checks in the add and import methods.
                foreach (WorkAccount wAccount in this.backWorkList)
                {
                    if (wAccount.workAccountId.Equals(this.selectAccount))
                    {
                        backWorkAccount = wAccount;
                        break;
                    }
                }

                if (backWorkAccount == null)
                {
                    Module_Main.ShowMessageBox("", "선택한 계정를 확인할 수 없으므로 밴드 게시글 조회를 실패하였습니다.");
                    return;
                }

                // The band's list position comes from the "n : name" text GetAccountBand built: "3
                // : name" gives index 2.
                Band workBand = backWorkAccount.workAccountBandList[int.Parse(this.selectBand.strSplit(" : ")[0]) - 1];

                // The current posts are cleared before the read starts.
                this.postList.Clear();

                // The stop flag is cleared inside the thread. A browser window is created and the
                // worker's retry state is reset before WorkFilter's parsePost branch runs.
                Module_Main.backWorkThread = new Thread(() =>
                {
                    Module_Main.IsWorkStop = false;
                    AddLog("[ " + workBand.name + " ]밴드 게시글 조회 중");
                    WorkLogModify("[ " + workBand.name + " ]밴드 게시글 조회 중");
                    Module_Main.webBrowserView = new Win_WebBrowser(this, this.backChromeWorker, false);

                    this.backChromeWorker.isCheckedEnd = false;
                    this.backChromeWorker.retryCount = 0;

                    WorkFilter("parsePost", backWorkAccount, workBand);
                    WorkStateStop(string.Empty);
                });
                Module_Main.backWorkThread.SetApartmentState(ApartmentState.STA);
                Module_Main.backWorkThread.IsBackground = true;
                Module_Main.backWorkThread.Start();
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception)
            {
                Module_Main.ShowMessageBox("", "밴드 게시글 조회 중 예외상황이 발생하여 작업이 정지되었습니다.");
                return;
            }
        }


        /// <summary>
        /// 계정 검증
        /// </summary>
        public void AccountCert()
        {
            // Verification needs at least one checked account. The checked accounts are then
            // verified one by one on a single background thread.
            if (Module_Main.IsBackWorking())
            {
                return;
            }

            if (this.backWorkList.Count == 0)
            {
                Module_Main.ShowMessageBox("", "검증할 계정을 추가해주세요.");
                return;
            }

            IEnumerable<WorkAccount> workCheckList = backWorkList.Where(work => work.isChecked == true).Clone();

            if (workCheckList.Count() == 0)
            {
                Module_Main.ShowMessageBox("", "검증할 계정을 선택하십시오.");
                return;
            }

            Module_Main.backWorkThread = new Thread(() =>
            {
                Module_Main.IsWorkStop = false;
                foreach (WorkAccount workAccount in backWorkList)
                {
                    if (!workAccount.isChecked)
                    {
                        continue;
                    }

                    AddLog("[ " + workAccount.workAccountId + " ]계정 검증 진행합니다.");
                    WorkLogModify("[ " + workAccount.workAccountId + " ]계정 검증 중");

                    // Each account gets reset worker state and a new browser window before
                    // WorkFilter's cert branch. A stop ends the loop after the current account.
                    this.backChromeWorker.isCheckedEnd = false;
                    this.backChromeWorker.retryCount = 0;

                    Module_Main.webBrowserView = new Win_WebBrowser(this, this.backChromeWorker, false);
                    WorkFilter("cert", workAccount);

                    if (Module_Main.IsWorkStop)
                    {
                        break;
                    }
                }
                WorkStateStop(string.Empty);
            });
            Module_Main.backWorkThread.SetApartmentState(ApartmentState.STA);
            Module_Main.backWorkThread.IsBackground = true;
            Module_Main.backWorkThread.Start();

        }


        /// <summary>
        /// 작업 종료 처리
        /// </summary>
        /// <param name="type"></param>
        public void WorkStateStop(string type)
        {
            // Maps a result keyword to a fixed status text; any other value restores the idle
            // text. Every call within this class passes an empty string, so here it always resets
            // the status line.
            if (type.Equals("stop"))
            {
                WorkLogModify("작업 정지");
            }
            else if (type.Equals("success"))
            {
                WorkLogModify("작업 완료");
            }
            else if (type.Equals("certStop"))
            {
                WorkLogModify("검증 작업 정지");
            }
            else if (type.Equals("certSuccess"))
            {
                WorkLogModify("검증 작업 완료");
            }
            else
            {
                WorkLogModify();
            }
        }

        /// <summary>
        /// MainWIndow 작업 로그부분 메세지
        /// </summary>
        /// <param name="text"></param>
        public void WorkLogModify(string text = "")
        {
            // Marshalled to the UI thread. Empty text restores both the idle text and the grey
            // colour. Non-empty text only replaces the text and leaves the colour as it is.
            DispatcherService.Invoke(() =>
            {
                if (text.Equals(string.Empty))
                {
                    this.workLogTextForeground = "#b4b4b4";
                    this.workLogText = "작업 대기 중입니다.";
                }
                else
                {
                    this.workLogText = text;
                }
            });
        }

        /// <summary>
        /// 백업탭 작업 로그
        /// </summary>
        /// <param name="Text"></param>
        public void AddLog(string Text)
        {
            // Background threads and the UI thread can append at the same time. The lock keeps
            // each read-concatenate-write of workResultText whole, so no line is lost. Each line
            // has the form "[ yyyy.MM.dd HH:mm:ss ] text" and ends with a newline.
            lock (this.logLock)
            {
                this.workResultText = this.workResultText + "[ " + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + " ] " + Text + Environment.NewLine;
            }
        }

        /// <summary>
        /// 다른 밴드에 올리기 작업
        /// </summary>
        /// <param name="workPost">Post</param>
        /// <param name="workAccount">WorkAccount</param>
        /// <param name="workBandList">List(Band)</param>
        public void AnotherBandWork(Post workPost, WorkAccount workAccount, List<Band> workBandList, int postIdx, int postListCnt)
        {
            // All of the account's bands are counted as waiting, because one worker call handles
            // all of them. A call for three bands sets the wait counter to "3".
            DispatcherService.Invoke(() =>
            {
                this.postWaitStateNum = workBandList.Count.ToString();
            });
            Module_Main.webBrowserView = new Win_WebBrowser(this, this.backChromeWorker, false);

            // Joins the band names with commas, then drops the last character, so "A,B," becomes
            // "A,B". An empty band list would make the Substring length -1.
            string workBandName = string.Empty;
            foreach (var item in workBandList)
            {
                workBandName += item.name + ",";
            }
            workBandName = workBandName.Substring(0, workBandName.Length - 1);

            AddLog(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정 [ " + workBandName + " ]밴드 작업중");
            WorkLogModify(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정 [ " + workBandName + " ]밴드 작업중");

            workAccount.displayWorkAccountState = postIdx + " / " + postListCnt;
            // Success needs both a true return and linkedUrl equal to "1". On success the whole
            // wait count moves to ok, for example ok 5 and wait 3 become ok 8 and wait 0. The
            // thread then sleeps for the account's delay, for example "15" gives 15000 ms.
            if (this.backChromeWorker.PostAnotherBandWork(workAccount, workPost, workBandList) && this.backChromeWorker.linkedUrl == "1")
            {
                DispatcherService.Invoke(() =>
                {
                    this.postOkStateNum = (int.Parse(this.postOkStateNum) + int.Parse(this.postWaitStateNum)).ToString();
                    this.postWaitStateNum = "0";
                });
                AddLog(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정 [ " + workBandName + " ]밴드 작업성공");
                WorkLogModify(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정 [ " + workBandName + " ]밴드 작업성공");
                AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
            }
            else
            {
                // On a stop the waiting bands count as failed and the browser container is
                // dropped. The status line resets, the account is marked failed, and no delay is
                // taken.
                if (Module_Main.IsWorkStop)
                {
                    AddLog("작업 정지");
                    DispatcherService.Invoke(() =>
                    {
                        this.postFailedStateNum = (int.Parse(this.postFailedStateNum) + int.Parse(this.postWaitStateNum)).ToString();
                        this.postWaitStateNum = "0";
                    });
                    this.backChromeWorker.gchrome.container = null;
                    WorkStateStop(string.Empty);
                    workAccount.displayWorkAccountState = "작업실패";
                }
                else
                {
                    // Without a stop, the waiting bands count as failed. The worker's error
                    // message is logged when present, and the usual delay still applies before the
                    // next post.
                    DispatcherService.Invoke(() =>
                    {
                        this.postFailedStateNum = (int.Parse(this.postFailedStateNum) + int.Parse(this.postWaitStateNum)).ToString();
                        this.postWaitStateNum = "0";
                    });
                    AddLog(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정 [ " + workBandName + " ]밴드 작업실패");
                    WorkLogModify(postIdx + " 번째 게시글 [ " + workAccount.workAccountId + " ]계정 [ " + workBandName + " ]밴드 작업실패");

                    if (!this.backChromeWorker.errorMsg.Equals(string.Empty))
                    {
                        AddLog("사유 => " + this.backChromeWorker.errorMsg);
                    }

                    AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                    WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                    Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                }
            }
        }

        /// <summary>
        /// 필터기능
        /// </summary>
        /// <param name="type">작업 필터</param>
        /// <param name="workAccount">백업 작업 계정</param>
        /// <param name="workBand">파싱할 밴드</param>
        /// <param name="workPostList">파싱할 게시글</param>
        /// <param name="bandListCnt">선택된 밴드 개수</param>
        /// <param name="workPostCnt">선택된 게시글 개수</param>
        public void WorkFilter(string type, WorkAccount workAccount, Band workBand = null, List<Post> workPostList = null, int bandListCnt = -1, int workPostCnt = -1)
        {
            #region 계정검증
            // The cert branch runs worker verification first and requires both a true return and
            // isCert. The entry is then rewritten in the JSON store, the user number is looked up,
            // and the band list is read. A failed user-number lookup clears isCert but still loads
            // the bands. A null band list clears isCert and returns.
            if (type.Equals("cert"))
            {
                if (this.backChromeWorker.BackWorkAccountCert(workAccount) && workAccount.isCert)
                {
                    AddLog("[ " + workAccount.workAccountId + " ]계정 검증 성공");
                    this.BackWorkAccountJsonEdit(workAccount);
                    AddLog("[ " + workAccount.workAccountId + " ]계정의 고유 값을 가져오는 중입니다.");
                    WorkLogModify("[ " + workAccount.workAccountId + " ]계정 고유 값 조회 중");

                    if (!this.backChromeWorker.GetBandUserNo())
                    {
                        AddLog("[ " + workAccount.workAccountId + " ]계정의 고유 값을 가져올 수 없습니다.");
                        workAccount.isCert = false;
                    }
                    else
                    {
                        AddLog("[ " + workAccount.workAccountId + " ]계정의 고유 값 조회 성공");
                    }

                    AddLog("[ " + workAccount.workAccountId + " ]계정의 밴드 목록을 가져오는 중입니다.");
                    WorkLogModify("[ " + workAccount.workAccountId + " ]계정 밴드 목록 조회 중");

                    List<Band> bandList = this.backChromeWorker.SetBandList();

                    if (bandList == null)
                    {
                        AddLog("[ " + workAccount.workAccountId + " ]계정의 밴드 목록을 가져올 수 없습니다.");
                        workAccount.isCert = false;
                        return;
                    }
                    else
                    {
                        // The bound collections and properties are changed on the UI thread. The
                        // account's band list is replaced by the bands read now.
                        DispatcherService.Invoke(() =>
                        {
                            workAccount.workAccountBandList.Clear();
                            foreach (var item in bandList)
                            {
                                workAccount.workAccountBandList.Add(item);
                            }
                            workAccount.displayBand = "밴드를 선택해주세요.";
                            workAccount.workAccountBandCount = workAccount.workAccountBandList.Count.ToString();

                            // Adds the id to the picker once. The first verified account becomes
                            // selected when none is selected yet, which through the selectAccount
                            // setter also fills accountBandList.
                            if (!this.importAccountList.Contains(workAccount.workAccountId))
                            {
                                this.importAccountList.Add(workAccount.workAccountId);
                                if (this.selectAccount.Equals(string.Empty))
                                {
                                    this.selectAccount = workAccount.workAccountId;
                                }
                            }

                        });
                    }
                    AddLog("[ " + workAccount.workAccountId + " ]계정의 밴드 목록 조회 성공");
                }
                else
                {
                    // A failed verification always clears isCert. If the failure came from a stop,
                    // the browser container is also dropped and the status line reset.
                    if (Module_Main.IsWorkStop)
                    {
                        this.backChromeWorker.gchrome.container = null;
                        WorkStateStop(string.Empty);
                    }
                    AddLog("[ " + workAccount.workAccountId + " ]계정 검증 실패");
                    workAccount.isCert = false;
                }
            }
            #endregion

            #region ParsePost
            else if (type.Equals("parsePost"))
            {
                // Empty url and name arguments make CefSharp delete all cookies, so the read
                // starts without an earlier session. A fresh browser window follows, and success
                // needs GetBandPost to return true and parsedUrl to equal "1".
                Cef.GetGlobalCookieManager().DeleteCookies("", "", null);
                Module_Main.webBrowserView = new Win_WebBrowser(this, this.backChromeWorker, false);
                if (this.backChromeWorker.GetBandPost(workAccount, workBand) && this.backChromeWorker.parsedUrl.Equals("1"))
                {
                    AddLog("[ " + workBand.name + " ]밴드 게시글 조회 완료");
                }
                else
                {
                    AddLog("[ " + workBand.name + " ]밴드 게시글 조회 실패");
                }
            }
            #endregion

            #region 백업 등록
            else if (type.Equals("backWork"))
            {
                // Loops over the account's checked bands. Each band is stored on the account as
                // workAccountBand before its posts run, and the worker receives the account.
                int workAccountBandListCnt = 1;
                foreach (var ban in workAccount.workAccountBandList)
                {
                    if (!ban.isChecked)
                    {
                        continue;
                    }

                    workAccount.workAccountBand = ban;

                    int workPostListCnt = 1;
                    // The wait counter restarts at the checked-post count for every band. With two
                    // bands and three posts it is set to 3 twice, and ok plus failed grow by six
                    // in total.
                    DispatcherService.Invoke(() =>
                    {
                        this.postWaitStateNum = workPostCnt.ToString();
                    });


                    foreach (Post workPost in workPostList)
                    {
                        if (!workPost.isChecked)
                        {
                            continue;
                        }

                        workAccount.displayWorkAccountState = workPostListCnt.ToString() + "/" + workPostCnt;

                        // Each post starts with cleared cookies, reset retry state and a new
                        // browser window, so posts do not share browser state.
                        Cef.GetGlobalCookieManager().DeleteCookies("", "", null);
                        this.backChromeWorker.isCheckedEnd = false;
                        this.backChromeWorker.retryCount = 0;

                        Module_Main.webBrowserView = new Win_WebBrowser(this, this.backChromeWorker, false);

                        AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + workPostListCnt + " / " + workPostCnt + " 작업중");
                        WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + workPostListCnt + " / " + workPostCnt + " 작업중");
                        // Success requires a true return and linkedUrl equal to "1". It moves one
                        // post from wait to ok, then sleeps for the account's delay in seconds
                        // times 1000.
                        if (this.backChromeWorker.PostBackWork(workAccount, workPost) && this.backChromeWorker.linkedUrl == "1")
                        {
                            AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + workPostListCnt + " / " + workPostCnt + " 작업 성공");
                            WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + workPostListCnt + " / " + workPostCnt + " 작업 성공");
                            DispatcherService.Invoke(() =>
                            {
                                this.postWaitStateNum = (int.Parse(this.postWaitStateNum) - 1).ToString();
                                this.postOkStateNum = (int.Parse(this.postOkStateNum) + 1).ToString();
                            });
                            AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                            WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                            Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                        }
                        else
                        {
                            // On a stop all remaining waiting posts count as failed and the
                            // browser container is dropped. The account is marked failed, and the
                            // break leaves the post loop; the check below then leaves the band
                            // loop.
                            if (Module_Main.IsWorkStop)
                            {
                                AddLog("작업 정지");
                                DispatcherService.Invoke(() =>
                                {
                                    this.postFailedStateNum = (int.Parse(this.postFailedStateNum) + int.Parse(this.postWaitStateNum)).ToString();
                                    this.postWaitStateNum = "0";
                                });
                                this.backChromeWorker.gchrome.container = null;
                                WorkStateStop(string.Empty);
                                workAccount.displayWorkAccountState = "작업실패";
                                break;
                            }

                            // linkedUrl carries the failure kind. "writer Error" and "move Error"
                            // get their own log text, any other value gets the generic failure
                            // text, and every kind waits the account's delay.
                            if (this.backChromeWorker.linkedUrl.Equals("writer Error"))
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 글쓰기 불가능");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 글쓰기 불가능");
                                AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                                WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                                Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                            }
                            else if (this.backChromeWorker.linkedUrl.Equals("move Error"))
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 이동불가");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 이동불가");
                                AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                                WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                                Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                            }
                            else
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + workPostListCnt + " / " + workPostCnt + " 작업실패");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + workPostListCnt + " / " + workPostCnt + " 작업실패");
                                AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                                WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                                Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                            }

                            // Every non-stop failure moves one post from wait to failed, whatever
                            // its kind.
                            DispatcherService.Invoke(() =>
                            {
                                this.postWaitStateNum = (int.Parse(this.postWaitStateNum) - 1).ToString();
                                this.postFailedStateNum = (int.Parse(this.postFailedStateNum) + 1).ToString();
                            });
                        }
                        // Counts only checked posts, because unchecked ones leave the loop body
                        // through continue before this point.
                        workPostListCnt++;
                    }
                    if (Module_Main.IsWorkStop)
                    {
                        break;
                    }
                    else
                    {
                        workAccountBandListCnt++;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 계정 정보 입력해서 작업 항목에 추가
        /// </summary>
        public void WorkAccountAdd()
        {
            // A new account needs an id, a password and a real login type. The placeholder "타입"
            // and empty are both rejected, and an id already in the list is rejected too.
            if (this.accountId.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox("", "작업할 아이디를 입력해주세요.");
                return;
            }

            if (this.accountPwd.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox("", "작업할 비밀번호를 입력해주세요.");
                return;
            }

            if (this.selectLoginType.Equals(string.Empty) || this.selectLoginType.Equals("타입"))
            {
                Module_Main.ShowMessageBox("", "계정 검증 타입을 선택해주세요.");
                return;
            }

            if (this.backWorkList.Count > 0)
            {
                foreach (WorkAccount wAccount in backWorkList)
                {
                    if (wAccount.workAccountId.Equals(this.accountId))
                    {
                        Module_Main.ShowMessageBox("", "이미 추가된 계정입니다.");
                        return;
                    }
                }
            }

            // Gets a tick from the current clock as its store key and the next row number. It is
            // written to the JSON store before it is added to the list. The login type and delay
            // stay as chosen for the next account; only the id and password are cleared.
            WorkAccount workAccount = new WorkAccount();
            workAccount.tick = DateTime.Now.Ticks.ToString();
            workAccount.idx = (this.backWorkList.Count + 1).ToString();
            workAccount.workAccountId = this.accountId;
            workAccount.workAccountPwd = this.accountPwd;
            workAccount.workAccountLoginType = this.selectLoginType;
            workAccount.workAccountLoginTypeList = this.loginTypeList.Clone();
            workAccount.workDelayList = this.workDelayList.Clone();
            workAccount.workDelay = this.workDelay;

            this.BackWorkAccountJsonSave(workAccount);

            backWorkList.Add(workAccount);
            this.accountId = string.Empty;
            this.accountPwd = string.Empty;
        }

        /// <summary>
        /// 작업항목 불러오기
        /// </summary>
        public void DataLocalImport()
        {

            //작업 일정 중일때 패쓰
            if (Module_Main.IsBackWorking()) return;

            // Only one file-loading thread may run; a second request while it is alive gets a
            // message instead.
            if (Module_Main.fileThread != null && Module_Main.fileThread.IsAlive)
            {
                Module_Main.ShowMessageBox("", "파일을 불러오는 중입니다. 잠시 후 시도해주세요.");
                return;
            }

            Module_Main.fileThread = new System.Threading.Thread(() =>
            {
                List<string> loadTxtList = Module_Main.OpenFile("파일이 열려있거나 파일형식이 맞지 않습니다.", true);
                if (loadTxtList == null || loadTxtList.Count == 0)
                {
                    return;
                }

                // Lines without a comma, or with fewer than four comma-separated fields, are
                // skipped. The four are read in the order DataLocalSave writes them: type, id,
                // password, delay. Each account gets its own tick, counted up from one reading.
                long tick = DateTime.Now.Ticks;
                foreach (var loadTxt in loadTxtList)
                {
                    if (!loadTxt.Contains(","))
                    {
                        continue;
                    }

                    // Fields past the fourth are ignored, and the delay text is taken as written.
                    // For example, "휴대폰,id1,pw1,15" gives the type "휴대폰", the id "id1", the
                    // password "pw1" and the delay "15".
                    if (loadTxt.Split(',').Length < 4)
                    {
                        continue;
                    }

                    var workType = loadTxt.Split(',')[0];
                    var workId = loadTxt.Split(',')[1];
                    var workPwd = loadTxt.Split(',')[2];
                    var workDelay = loadTxt.Split(',')[3];

                    // An id already in backWorkList is skipped, so importing the same file twice
                    // adds nothing.
                    if (this.backWorkList.Count > 0)
                    {
                        bool flag = false;
                        foreach (WorkAccount wAccount in this.backWorkList)
                        {
                            if (wAccount.workAccountId.Equals(workId))
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                        {
                            continue;
                        }
                    }

                    WorkAccount workAccount = new WorkAccount();
                    // tick++ gives consecutive accounts consecutive keys, which keeps their JSON
                    // store property names distinct within one import.
                    workAccount.tick = (tick++).ToString();
                    workAccount.idx = (this.backWorkList.Count + 1).ToString();
                    workAccount.workAccountId = workId;
                    workAccount.workAccountPwd = workPwd;
                    workAccount.workAccountLoginType = workType;
                    workAccount.workAccountLoginTypeList = this.loginTypeList.Clone();
                    workAccount.workDelayList = this.workDelayList.Clone();
                    workAccount.workDelay = workDelay;

                    this.BackWorkAccountJsonSave(workAccount);

                    DispatcherService.Invoke(() =>
                    {
                        this.backWorkList.Add(workAccount);
                    });
                }
                AddLog("작업 데이터 불러오기 완료하였습니다.");
            });
            // Setting the ApartmentState property before Start has the same effect as
            // SetApartmentState on the other threads.
            Module_Main.fileThread.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.fileThread.IsBackground = true;
            Module_Main.fileThread.Start();
        }

        /// <summary>
        /// 백업탭 게시글 JSON 파일로 로컬에 저장
        /// </summary>
        public void PostDataLocalSave()
        {
            if (Module_Main.IsBackWorking()) return;

            // Only one save thread may run, and there must be posts to save. The list is copied
            // before the thread starts.
            if (Module_Main.saveThread != null && Module_Main.saveThread.IsAlive)
            {
                Module_Main.ShowMessageBox("", "작업 데이터를 로컬에 저장 중입니다. 잠시 후 시도해주세요.");
                return;
            }

            if (this.postList.Count == 0)
            {
                Module_Main.ShowMessageBox("", "로컬에 저장할 밴드 게시글이 없습니다.");
                return;
            }

            List<Post> savePostList = this.postList.ToList().Clone();
            AddLog("밴드 게시글 " + savePostList.Count.ToString() + "개 PC저장 진행합니다.");
            AddLog("저장할 파일 수가 대량일 경우 작업이 오래걸립니다. 완료 메세지가 뜰 때까지 기다려주세요.");

            Module_Main.saveThread = new Thread(() =>
            {
                try
                {
                    // Creates one desktop folder per save, named with the time to the second and
                    // the post count. Each post gets a numbered text file in the root folder and a
                    // numbered subfolder for its images.
                    string saveFileName = "[ B사등록기_백업탭_" + DateTime.Now.ToString("yyyyMMddHHmmss") + " ] 밴드게시글_" + savePostList.Count.ToString() + "개";
                    string saveFullPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + saveFileName;
                    DirectoryInfo originalDirectory = new DirectoryInfo(saveFullPath);
                    if (!originalDirectory.Exists) originalDirectory.Create();

                    int cnt = 1;
                    foreach (Post post in savePostList)
                    {
                        WorkLogModify("게시글 ( " + (cnt++).ToString() + " / " + savePostList.Count.ToString() + " ) - 저장 중");

                        string imageFolderPath = string.Empty;
                        // Numbers come from the count of files, not folders, in the root. The
                        // first post sees 0 files, so it gets subfolder "1" and then "1.txt". The
                        // second post sees one file and gets "2" and "2.txt".
                        DirectoryInfo imageFolderDirectory = new DirectoryInfo(imageFolderPath = saveFullPath + "\\" + (originalDirectory.GetFiles().Length + 1).ToString());
                        if (!imageFolderDirectory.Exists) imageFolderDirectory.Create();

                        File.WriteAllText(saveFullPath + "\\" + (originalDirectory.GetFiles().Length + 1).ToString() + ".txt", post.postContent);
                        File.WriteAllText(imageFolderPath + "\\" + (imageFolderDirectory.GetFiles().Length + 1).ToString() + ".txt", post.postContent);

                        // The appended line feed gives the content a last empty piece when it is
                        // split by lines.
                        post.postContent += "\n";

                        //문자열 내 이미지 URL 확인 및 로컬저장
                        foreach (var line in post.postContent.Split('\n'))
                        {
                            var workLine = line.Trim();
                            if (String.IsNullOrEmpty(workLine))
                            {
                                continue;
                            }

                            // Only a trimmed line that starts with '{' and ends with '}' is taken
                            // as an image. The URL to download is the text inside the braces,
                            // trimmed.
                            if (workLine.IndexOf('{') == 0 && workLine.IndexOf('}') == workLine.Length - 1)
                            {
                                var fileName = String.Empty;
                                var filePath = String.Empty;

                                // Builds the file extension. For an inner URL ending in
                                // "img.jpg?type=w", the part from the last dot is ".jpg?type=w",
                                // and cutting at '?' and removing dots leaves "jpg".
                                fileName = workLine.Substring(workLine.Replace("{", "").Replace("}", "").Trim().IndexOf('/'));

                                if (fileName.Contains(@"."))
                                    fileName = fileName.Substring(fileName.LastIndexOf('.'));
                                if (fileName.Contains(@"?"))
                                    fileName = fileName.Split('?')[0].Replace(".", "").Trim();

                                // The image is named after the subfolder's current file count.
                                // With only the copied "1.txt" present, the first image becomes
                                // "1.jpg".
                                filePath = imageFolderDirectory.GetFiles().Length.ToString() + "." + fileName;

                                Dictionary<string, string> downImageParam = new Dictionary<string, string>();
                                downImageParam.Add("Url", workLine.Replace("{", "").Replace("}", "").Trim());
                                downImageParam.Add("File", imageFolderPath + "\\" + filePath);

                                WebController.DownImage(downImageParam);
                            }
                        }
                    }
                    AddLog("밴드 게시글 저장 완료되었습니다.");
                }
                catch (Exception ex)
                {
                    // Any exception ends the whole save. The failure is logged and shown on the UI
                    // thread.
                    DispatcherService.Invoke(() =>
                    {
                        AddLog("밴드 게시글 저장 실패되었습니다.");
                        Module_Main.ShowMessageBox("", "게시글 저장을 실패하였습니다. => " + ex.ToString());
                    });
                }
            });
            Module_Main.saveThread.IsBackground = true;
            Module_Main.saveThread.Start();
        }

        /// <summary>
        /// 작업데이터 저장
        /// </summary>
        public void DataLocalSave()
        {
            //작업 일정 중일때 패쓰
            if (Module_Main.IsBackWorking()) return;

            // Only one save thread may run, and there must be accounts to save. The list is copied
            // inside the thread, and the file name carries the time to the minute and the account
            // count.
            if (Module_Main.saveThread != null && Module_Main.saveThread.IsAlive)
            {
                Module_Main.ShowMessageBox("", "작업 데이터를 로컬에 저장 중입니다. 잠시 후 시도해주세요.");
                return;
            }

            if (this.backWorkList.Count == 0)
            {
                Module_Main.ShowMessageBox("", "로컬에 저장할 작업 데이터가 없습니다.");
                return;
            }

            Module_Main.saveThread = new Thread(() =>
            {
                List<WorkAccount> workAccountList = this.backWorkList.ToList().Clone();
                string saveFileName = "[ B사등록기_백업탭_" + DateTime.Now.ToString("yyyyMMddHHmm") + " ] 로컬데이터_" + workAccountList.Count.ToString() + "개";
                Save(workAccountList, saveFileName);
                AddLog("작업 데이터 저장 완료하였습니다.");
            });
            Module_Main.saveThread.IsBackground = true;
            Module_Main.saveThread.Start();
        }

        /// <summary>
        /// CSV 파일로 로컬에 저장
        /// </summary>
        /// <param name="list">List<String></param>
        public void Save(List<WorkAccount> workAccountList, string fileName)
        {
            // The dialog is only configured and never shown, so FilterIndex stays 1 and the case-1
            // branch always runs.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = @"csv File|*.csv";
            saveFileDialog.FilterIndex = 1;

            // The file goes to the desktop with a .csv extension. FileMode.Create overwrites a
            // file of the same name, for example from a save within the same minute.
            var documentPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var savePath = documentPath + "\\" + fileName;

            FileStream stream = new FileStream(savePath + ".csv", FileMode.Create, FileAccess.Write);
            // Encoding.Default is the system's default encoding, and DataLocalImport reads the
            // file back through Module_Main.OpenFile.
            StreamWriter streamWriter = new StreamWriter(stream, Encoding.Default);
            try
            {
                switch (saveFileDialog.FilterIndex)
                {
                    case 1:
                        {
                            foreach (WorkAccount workAccount in workAccountList)
                            {
                                //CSV FILE
                                var textWrite = string.Empty;

                                var workType = workAccount.workAccountLoginType;
                                var workId = workAccount.workAccountId;
                                var workPwd = workAccount.workAccountPwd;
                                var workDelay = workAccount.workDelay;
                                // Writes one line per account in the order type, id, password,
                                // delay, followed by "\n". DataLocalImport reads the fields back
                                // in that order.
                                textWrite = workType + "," + workId + "," + workPwd + "," + workDelay;


                                //다음 줄에 계속 작성
                                textWrite += "\n";
                                streamWriter.Write(textWrite);
                            }
                        }
                        break;
                }
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox("", "바탕화면에 저장 완료되었습니다.");
                });
            }
            catch (Exception ex)
            {
                Module_Main.ShowMessageBox("저장에 실패하였습니다 잠시후 다시시도해주세요.", ex.ToString());
                return;
            }
            finally
            {
                // The writer and then the stream are closed on every path, including the catch
                // branch's return.
                streamWriter.Close();
                stream.Close();
            }
        }

        /// <summary>
        /// 입력한 아이디의 밴드 목록 콤보박스
        /// </summary>
        /// <param name="accountId"></param>
        public void GetAccountBand(string accountId)
        {
            try
            {
                // Clears the band picker first, so an empty id or an unknown account leaves it
                // empty.
                this.accountBandList.Clear();

                if (accountId.Equals(string.Empty))
                {
                    this.selectBand = string.Empty;
                    return;
                }

                WorkAccount backWorkAccount = null;
                // Scans the whole list without stopping early, so the last account with a matching
                // id wins. Ids are kept unique elsewhere.
                foreach (WorkAccount item in this.backWorkList)
                {
                    if (accountId.Equals(item.workAccountId))
                    {
                        backWorkAccount = item;
                    }
                }

                if (backWorkAccount == null)
                {
                    Module_Main.ShowMessageBox("", "해당 계정의 밴드목록을 불러 올 수 없습니다.");
                    return;
                }

                // Entries count from 1 ("1 : name", "2 : name"), and the first entry becomes the
                // selected band. An account with no bands leaves selectBand empty.
                int bandIdx = 0;
                this.selectBand = "";
                foreach (Band band in backWorkAccount.workAccountBandList)
                {
                    this.accountBandList.Add((bandIdx + 1).ToString() + " : " + band.name);
                    if (this.selectBand.Equals(string.Empty))
                    {
                        this.selectBand = (bandIdx + 1).ToString() + " : " + band.name;
                    }

                    bandIdx++;
                }
            }
            catch (Exception)
            {
                Module_Main.ShowMessageBox("", "해당 계정의 밴드목록을 불러 올 수 없습니다.");
                return;
            }
        }

        /// <summary>
        /// 백업탭 작업 결과로그 로컬에 .txt로 저장
        /// </summary>

        public void WorkResultSave()
        {
            if (Module_Main.IsBackWorking())
            {
                return;
            }

            // An empty log gives a message and nothing is written.
            if (this.workResultText.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox("", "저장할 로그내역이 없습니다.");
                return;
            }

            try
            {
                // The name carries the time to the minute. File.AppendText adds to an existing
                // file of that name or creates a new one. WriteLine adds a newline after the log,
                // whose lines already end with one.
                string saveFileName = "[ B사등록기_백업탭_" + DateTime.Now.ToString("yyyyMMddHHmm") + " ] 로그내역.txt"; // File Name with extension  
                string savePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), saveFileName);

                StreamWriter saveFile = File.AppendText(savePath);
                saveFile.WriteLine(this.workResultText);
                saveFile.Close();
                Module_Main.ShowMessageBox("", "바탕화면에 로그가 저장되었습니다.");
            }
            catch (Exception ex)
            {
                Module_Main.ShowMessageBox("", "로그내역 저장 중 예외상황 발생하여 저장 실패되었습니다. :: " + ex.ToString());
                return;
            }
        }

        /// <summary>
        /// 파싱한 게시글 상세 내역
        /// </summary>
        /// <param name="selectPost"></param>
        public void ContentDetail(object p)
        {
            if (Module_Main.IsBackWorking()) return;

            // A null parameter keeps the previous selectPost. A parameter that is not a Post sets
            // it to null, and the check below then shows a message.
            if (p != null)
            {
                this.selectPost = p as Post;
            }

            if (this.selectPost == null)
            {
                Module_Main.ShowMessageBox("", "해당 문서를 읽어올 수 없습니다.");
                return;
            }

            // Opens the post's link path in a browser window created with the third argument true.
            // If GotoPostLink fails, a message is shown on the UI thread and the status line is
            // reset.
            Module_Main.backWorkThread = new Thread(() =>
            {
                Module_Main.webBrowserView = new Win_WebBrowser(this, this.backChromeWorker, true);
                if (!this.backChromeWorker.GotoPostLink(this.selectPost.postLinkPath))
                {
                    DispatcherService.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox("", "해당 게시글은 미리보기로 확인할 수 없습니다.");
                    });

                    WorkStateStop(string.Empty);
                }
            });
            Module_Main.backWorkThread.SetApartmentState(ApartmentState.STA);
            Module_Main.backWorkThread.IsBackground = true;
            Module_Main.backWorkThread.Start();
        }

        /// <summary>
        /// 옵션 박스
        /// </summary>
        /// <param name="visibility"></param>
        public void OptionVisibility(string visibility)
        {
            // Opening the box is refused while a backup job runs. Closing it is always allowed.
            if (visibility.Equals("Hidden"))
            {
                if (Module_Main.IsBackWorking())
                {
                    return;
                }
                this.optionBoxVisible = "Visible";
            }
            else
            {
                this.optionBoxVisible = "Hidden";
            }
        }

        /// <summary>
        /// 작업 항목 전체 삭제
        /// </summary>
        public void AllDelWork()
        {
            // After confirmation, both the list and the JSON store are emptied, and the empty
            // store is saved.
            if (Module_Main.IsBackWorking())
            {
                return;
            }

            if (this.backWorkList.Count == 0)
            {
                Module_Main.ShowMessageBox("", "삭제할 작업이 없습니다.");
                return;
            }

            Module_Main.ShowQuestionBox("", "등록한 작업을 모두 삭제하시겠습니까?");
            if (!Module_Main.IsYesNo)
            {
                return;
            }

            this.backWorkList.Clear();
            JsonController.backWorkJObject = new JObject();
            JsonController.SaveBackWorkJson();
        }



        /// <summary>
        /// 선택 작업 항목 삭제
        /// </summary>
        public void SelectDelWork()
        {
            //백업탭 작업중 패쓰
            if (Module_Main.IsBackWorking()) return;

            // Deletes every checked account after confirmation. Accounts are matched by tick, not
            // by row position.
            IEnumerable<WorkAccount> workDelList = backWorkList.Where(work => work.isChecked == true).Clone();

            if (workDelList.Count() == 0)
            {
                Module_Main.ShowMessageBox("", "삭제할 작업을 선택하십시오.");
                return;
            }

            Module_Main.ShowQuestionBox("", "선택한 작업을 삭제하시겠습니까?");
            if (!Module_Main.IsYesNo)
            {
                return;
            }

            DispatcherService.Invoke(() =>
            {
                foreach (WorkAccount del in workDelList)
                {
                    foreach (WorkAccount bwork in backWorkList)
                    {
                        if (del.tick.Equals(bwork.tick))
                        {
                            // Indexing the store by tick gives the entry's value, and its Parent
                            // is the JProperty, so removing that drops the whole entry. The null
                            // check lets an account without a store entry still leave the list.
                            JsonController.backWorkJObject[bwork.tick]?.Parent.Remove();

                            // The break right after Remove leaves the inner loop before its
                            // enumerator is advanced again. An ObservableCollection changed during
                            // enumeration would reject that next step.
                            backWorkList.Remove(bwork);

                            if (this.importAccountList.Contains(bwork.workAccountId))
                            {
                                // The selection is cleared before the id leaves the picker, so
                                // GetAccountBand also empties the band list for the deleted
                                // account.
                                if (this.selectAccount.Equals(bwork.workAccountId))
                                {
                                    this.selectAccount = string.Empty;
                                }
                                this.importAccountList.Remove(bwork.workAccountId);
                            }

                            break;
                        }
                    }
                }

                // Renumbers the remaining rows from 1 in their current order.
                for (int i = 0; i < backWorkList.Count; i++)
                {
                    this.backWorkList[i].idx = (i + 1).ToString();
                }
            });

            // Saves the store once, after all the removals.
            JsonController.SaveBackWorkJson();
        }

        /// <summary>
        /// 계정 정보 TXT로 불러오기
        /// </summary>
        public void SelectFile()
        {
            if (Module_Main.IsBackWorking())
            {
                return;
            }

            // Shares fileThread with DataLocalImport, so only one of the two file imports can run
            // at a time.
            if (Module_Main.fileThread != null && Module_Main.fileThread.IsAlive)
            {
                Module_Main.ShowMessageBox("", "파일을 불러오는 중입니다. 잠시 후 시도해주세요.");
                return;
            }

            Module_Main.fileThread = new System.Threading.Thread(() =>
            {
                // Lines need at least three comma-separated fields, read in the order id,
                // password, type, as the messages show. The delay is the one currently chosen on
                // the screen. Each account gets its own tick, counted up from one reading.
                Module_Main.ShowMessageBox("", "TXT파일형식을 지원하며 (아이디, 비밀번호, 타입은 [,]따음표 및 [TAB] 구분 아이디와 아이디는 엔터로 구분). \r\n예: 아이디,비밀번호,타입 다음 아이디는 줄바꾸고 다시 입력 하면됩니다.\r\n 타입은 휴대폰, 이메일, 네이버, 페북, 애플 입니다.");
                List<string> loadTxtList = Module_Main.OpenFile("파일이 열려있거나 파일형식이 맞지 않습니다.\r\n■텍스트파일(.txt)일 경우 쉼표(,)로 구분합니다\r\n아이디1,비밀번호1,타입1\r\n아이디1,비밀번호1,타입2\r\n아이디1,비밀번호1,타입3\r\n", false);
                if (loadTxtList == null || loadTxtList.Count == 0)
                {
                    return;
                }

                long tick = DateTime.Now.Ticks;
                foreach (var loadTxt in loadTxtList)
                {
                    if (!loadTxt.Contains(","))
                    {
                        continue;
                    }

                    if (loadTxt.Split(',').Length < 3)
                    {
                        continue;
                    }

                    // Fields past the third are ignored. The type text is taken as written and is
                    // not checked against loginTypeList.
                    var workId = loadTxt.Split(',')[0];
                    var workPwd = loadTxt.Split(',')[1];
                    var workType = loadTxt.Split(',')[2];

                    // Ids already in backWorkList are skipped, the same way DataLocalImport skips
                    // them.
                    if (this.backWorkList.Count > 0)
                    {
                        bool flag = false;
                        foreach (WorkAccount wAccount in this.backWorkList)
                        {
                            if (wAccount.workAccountId.Equals(workId))
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                        {
                            continue;
                        }
                    }

                    WorkAccount workAccount = new WorkAccount();
                    workAccount.tick = (tick++).ToString();
                    workAccount.idx = (this.backWorkList.Count + 1).ToString();
                    workAccount.workAccountId = workId;
                    workAccount.workAccountPwd = workPwd;
                    workAccount.workAccountLoginType = workType;
                    workAccount.workAccountLoginTypeList = this.loginTypeList.Clone();
                    workAccount.workDelayList = this.workDelayList.Clone();
                    workAccount.workDelay = this.workDelay;

                    this.BackWorkAccountJsonSave(workAccount);

                    DispatcherService.Invoke(() =>
                    {
                        this.backWorkList.Add(workAccount);
                    });
                }
            });
            Module_Main.fileThread.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.fileThread.IsBackground = true;
            Module_Main.fileThread.Start();
        }

        /// <summary>
        /// 로컬데이터 수정
        /// </summary>
        public void BackWorkAccountJsonEdit(WorkAccount backWorkAccount)
        {
            // Overwrites the four stored fields of the entry under the account's tick and saves
            // the store. If the tick has no entry, indexing the null result throws, and the
            // general catch logs the failure.
            if (backWorkAccount == null)
            {
                return;
            }

            try
            {
                JsonController.backWorkJObject[backWorkAccount.tick]["workAccountLoginType"] = backWorkAccount.workAccountLoginType;
                JsonController.backWorkJObject[backWorkAccount.tick]["workAccountId"] = backWorkAccount.workAccountId;
                JsonController.backWorkJObject[backWorkAccount.tick]["workAccountPwd"] = backWorkAccount.workAccountPwd;
                JsonController.backWorkJObject[backWorkAccount.tick]["workDelay"] = backWorkAccount.workDelay;

                JsonController.SaveBackWorkJson();
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception)
            {
                AddLog("[ " + backWorkAccount.workAccountId + " ]계정의 변경된 작업 세팅을 로컬데이터에 수정 실패하였습니다.");
            }
        }

        /// <summary>
        /// 로컬데이터 저장
        /// </summary>
        public void BackWorkAccountJsonSave(WorkAccount backWorkAccount)
        {
            if (backWorkAccount == null)
            {
                return;
            }

            // The store entry holds the same four fields that LoadWork reads back, under the
            // account's tick. JObject.Add throws if a property with that tick already exists.
            JObject workObj = new JObject();
            workObj.Add("workAccountLoginType", backWorkAccount.workAccountLoginType);
            workObj.Add("workAccountId", backWorkAccount.workAccountId);
            workObj.Add("workAccountPwd", backWorkAccount.workAccountPwd);
            workObj.Add("workDelay", backWorkAccount.workDelay);

            JsonController.backWorkJObject.Add(new JProperty(backWorkAccount.tick, workObj));
            JsonController.SaveBackWorkJson();
        }

        #endregion
    }
}
