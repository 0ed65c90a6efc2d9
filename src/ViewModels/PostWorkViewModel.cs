/*
 * Backs the posting page. It keeps work accounts and posts in two bound lists, loads and saves
 * them through JsonController, and drives ChromeWork on background threads to verify accounts and
 * then publish a chosen post to each account's checked bands. Commands from the view call the
 * methods below, and most of them return at once when Module_Main.IsWorking() reports a running
 * job. WorkReady will only start once AccountCert has verified the checked accounts and filled
 * their band lists, and the user has picked bands and a post. WorkReady then either calls
 * WorkStart at once or starts a reserve thread that waits for the chosen time. Worker threads
 * report through AddLog, WorkLogModify and the counter properties, and they change bound
 * collections and counters on the UI thread through DispatcherService.Invoke.
 */
using 밴드등록기.Models;
using 밴드등록기.Utils;
using 밴드등록기.Works;
using 밴드등록기.Windows;
using CefSharp;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// One instance holds the whole page state. The worker threads started here read workList,
    /// postList and the accounts directly, and any changes they make to bound collections or
    /// counters go through DispatcherService.Invoke.
    /// </summary>
    public class PostWorkViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowViewModel mainWindowViewModel;
        /// <summary>
        /// Created once in the constructor and shared by every verification and posting run.
        /// WorkStart copies the prefix and comment options into it before each run, and WorkFilter
        /// reads its linkedUrl after PostWork to tell a success from each kind of failure.
        /// </summary>
        public ChromeWork chromeWorker = null; // 크로미움 제어를 위한 인스턴스 추가()

        // 페이지 이름
        public string Name { get { return "PostWorkViewModel"; } }

        #region 변수모음  ################################################################################# //

        #region 리스트 변수

        /// <summary>
        /// Template list. Each WorkAccount gets the result of Clone() on it for its own login-type
        /// choices, so the constructor fills it before LoadWork runs.
        /// </summary>
        protected ObservableCollection<string> _loginTypeList = new ObservableCollection<string>(); //로그인타입 리스트
        /// <summary>
        /// Run counts offered to each account. WorkFilter treats "0" as a single pass over the
        /// checked bands and any other value as that many passes.
        /// </summary>
        protected ObservableCollection<string> _workCntList = new ObservableCollection<string>(); // 작업회수 리스트
        /// <summary>
        /// Delay choices in seconds. WorkFilter sleeps the chosen value times 1000 milliseconds
        /// after every post that is not stopped.
        /// </summary>
        protected ObservableCollection<string> _workDelayList = new ObservableCollection<string>(); // 작업딜레이 리스트
        /// <summary>
        /// Rows of the account grid. A row's tick is its key in JsonController.workJObject, and its
        /// idx is a 1-based display number that is renumbered after deletions.
        /// </summary>
        protected ObservableCollection<WorkAccount> _workList = new ObservableCollection<WorkAccount>(); // 작업계정 리스트
        /// <summary>
        /// Posts that can be published. A post's idx is what account rows show in
        /// displayContentList as "idx : title", and WorkReady parses it back to pick postList[idx -
        /// 1].
        /// </summary>
        protected ObservableCollection<Post> _postList = new ObservableCollection<Post>(); // 문서 리스트

        #endregion

        #region 텍스트 변수

        /// <summary>
        /// WorkStart copies this text into chromeWorker.textWriteHeader, together with
        /// checkedRandomPrefix.
        /// </summary>
        private string _randomPrefixText = string.Empty;
        /// <summary>
        /// Default delay and run count for new accounts, stored as strings that match entries in
        /// the template lists. SelectFile and WorkAccountAdd copy them onto each account they
        /// create.
        /// </summary>
        private string _workDelay = string.Empty;
        private string _workCnt = string.Empty;
        /// <summary>
        /// Status line. WorkLogModify sets it from any thread and restores this waiting text
        /// whenever it is given an empty string.
        /// </summary>
        private string _workLogText = "작업 대기 중입니다."; // 작업 로그 텍스트
        /// <summary>
        /// The placeholder "타입" counts as no choice. WorkAccountAdd refuses to add an account while
        /// it, or an empty string, is selected.
        /// </summary>
        private string _selectLoginType = string.Empty; //로그인타입 선택

        // 작업진행도 관련
        private string _workProgressBarSource = "/Resources/Img_process_step01.png";
        /// <summary>
        /// The three progress blocks. WorkProgressControl switches them between the idle, running
        /// and finished looks, together with the step image.
        /// </summary>
        private string _workProgressBarBlock1 = "White";
        private string _workProgressBarBlock2 = "#61677e";
        private string _workProgressBarBlock3 = "#61677e";

        //등록 완료.성공.대기건수
        private string _postOkStateNum = "0";
        /// <summary>
        /// Counters kept as strings for binding. WorkFilter parses them with int.Parse and writes
        /// them back, so they must always hold numeric text.
        /// </summary>
        private string _postWaitStateNum = "0";
        private string _postFailedStateNum = "0";

        // 로그영역 예약문구
        private string _selectReserveDate = DateTime.Now.ToString("yyyy-MM-dd");
        /// <summary>
        /// Hour and minute are free text. The lost-focus handlers check them and set
        /// isReserveCheckOk, and WorkReady joins them with selectReserveDate into one
        /// DateTime.Parse input.
        /// </summary>
        private string _reserveHour = DateTime.Now.ToString("HH");
        /// <summary>
        /// Colors and caption of the reserve button. The reserveWork setter switches all four
        /// between the idle look and the waiting look.
        /// </summary>
        private string _reserveBdBackgroundPress = "#53C14B";
        private string _reserveBdBackgroundOver = "#41AF39";
        private string _reserveTbText = "예약";
        private string _reserveBdBackground = "#469656";
        /// <summary>
        /// True while a reservation is waiting. WorkReady sets it; a cancel, LogOut or the reserve
        /// thread clears it when the set time arrives.
        /// </summary>
        private bool _reserveWork = false;
        private string _reserveMinute = DateTime.Now.ToString("mm");

        // 작업계정 인풋 정보
        private string _accountId = string.Empty;
        /// <summary>
        /// Input boxes for adding one account by hand. WorkAccountAdd requires both to be non-empty
        /// and clears them after a successful add.
        /// </summary>
        private string _accountPwd = string.Empty;

        // 리스트 항목별 넓이
        private string _workAccountIdWidth = "75";
        /// <summary>
        /// Column widths, as strings for binding. ChangeSize replaces these starting values with
        /// shares of the window width.
        /// </summary>
        private string _workAccountPwdWidth = "75";
        private string _workAccountBandWidth = "150";
        private string _workAccountContentWidth = "175";

        // 로그영역 및 결과문구 저장
        private string _workLogTextForeground = "#b4b4b4";
        /// <summary>
        /// Full log, one timestamped line per AddLog call. WorkResultSave writes it to a desktop
        /// file, and LogOut empties it.
        /// </summary>
        private string _workResultText = string.Empty;
        /// <summary>
        /// Holds either "Hidden" or "Visible". WorkOptionCommand passes it back into
        /// OptionVisibility, so the same button opens and closes the option box.
        /// </summary>
        private string _optionBoxVisible = "Hidden";

        //선택한 문서 멤버
        protected Post _selectPost = null;

        #endregion

        #region 체크박스 변수

        // 체크박스 체크여부
        private bool _checkedNextWorkStart = false;
        /// <summary>
        /// checkedRandomPrefix and checkedCommentNotAllow reach chromeWorker only when WorkStart
        /// runs, so ticking them during a run does not affect that run.
        /// </summary>
        private bool _checkedRandomPrefix = false;
        private bool _checkedCommentNotAllow = false;
        /// <summary>
        /// The two select-all boxes. WorkAccountCheckAll and PostCheckAll push their values onto
        /// every row.
        /// </summary>
        private bool _checkedWorkAccountAll = false;
        private bool _checkedPostAll = false;

        #endregion

        // 예약 시간 입력 검증 여부 (처음 보이는 현재 시, 분은 올바른 값)
        public bool isReserveCheckOk = true;

        // 작업 로그 텍스트 깜빡임 여부
        private bool isWorkLogTextStatus = false;

        // AddLog 동시 추가 잠금
        private readonly object logLock = new object();

        #region  명령/커맨드 변수

        #region 버튼 관련 명령
        // 버튼 관련 명령
        private ICommand _ReserveCommand;
        /// <summary>
        /// Command backing fields. Each is created on the first read of its property and reused
        /// after that.
        /// </summary>
        private ICommand _ReserveHourLostFocusCommand;
        private ICommand _ReserveMinuteLostFocusCommand;
        private ICommand _SelectedBandListCommand;
        private ICommand _SelectFileCommand;
        private ICommand _DataLocalImportCommand;
        private ICommand _DataLocalSaveCommand;
        private ICommand _WorkResultSaveCommand;
        private ICommand _OptionBoxCloseCommand;
        private ICommand _WorkOptionCommand;
        private ICommand _WorkStartCommand;
        private ICommand _AccountCertCommand;
        private ICommand _AllDelWorkCommand;
        private ICommand _SelectDelWorkCommand;
        private ICommand _CheckedWorkAccountAllCommand;
        private ICommand _CheckedPostAllCommand;
        private ICommand _SelectDelContentCommand;
        private ICommand _AllDelContentCommand;
        private ICommand _WorkAccountAddCommand;
        private ICommand _ContentDetailCommand;
        private ICommand _ContentAddCommand;

        #endregion

        /// <summary>
        /// View models of the post editor dialog and the band list dialog. A new one is built each
        /// time ContentAdd, ContentDetail or SelectedBandList opens its dialog.
        /// </summary>
        public Win_PostBoxViewModel _win_PostBoxViewModel;
        public Win_BandListBoxViewModel _win_BandListBox;

        #endregion

        #endregion ###################################################################################################### //


        #region 생성자

        /// <summary>
        /// 작성/등록페이지 생성자
        /// </summary>
        public PostWorkViewModel(MainWindowViewModel _main)
        {
            // Stores the main window view model, then fills the template lists before LoadWork,
            // which clones them into each loaded account.
            mainWindowViewModel = _main;

            #region 로그인 타입

            // Cleared first so the placeholder "타입" is the first entry. The other five are the
            // login types an account may carry.
            loginTypeList.Clear();
            loginTypeList.Add("타입");
            loginTypeList.Add("휴대폰");
            loginTypeList.Add("이메일");
            loginTypeList.Add("네이버");
            loginTypeList.Add("페북");
            loginTypeList.Add("애플");

            // Keeps i only when it divides by 5, which gives twelve delay choices from 5 to 60
            // seconds.
            for (int i = 1; i <= 60; i++)
            {
                if (i % 5 == 0)
                {
                    workDelayList.Add(i.ToString());
                }
            }

            // Run counts 0, 1, 5, 10, 25, 50 and 100. As WorkFilter shows, 0 means one pass.
            workCntList.Add(0.ToString());
            workCntList.Add(1.ToString());
            workCntList.Add(5.ToString());
            workCntList.Add(10.ToString());
            workCntList.Add(25.ToString());
            workCntList.Add(50.ToString());
            workCntList.Add(100.ToString());

            // The defaults are picked from the lists just filled. LogOut sets the same three
            // values again.
            selectLoginType = "타입";
            workDelay = 15.ToString();
            workCnt = 5.ToString();

            #endregion

            // 기존 작업 내역 불러오기
            LoadWork();

            //chromework 인스턴스 추가
            chromeWorker = new ChromeWork();

        }

        #endregion

        #region LogOut()

        /// <summary>
        /// 로그아웃 시 페이지의 모든 값 초기화
        /// </summary>
        public void LogOut()
        {
            // The reserve thread is stopped before reserveWork is reset. This way a waiting
            // reservation cannot fire WorkStart after logout, and the button returns to its idle
            // look.
            if (Module_Main.reserveThread != null && Module_Main.reserveThread.IsAlive)
            {
                Module_Main.reserveThread.Abort();
            }
            reserveWork = false;

            // A running verification or posting thread is aborted as well. WorkAccountJsonEdit
            // catches ThreadAbortException, so an abort during its save is not logged as a failed
            // edit.
            if (Module_Main.workThread != null && Module_Main.workThread.IsAlive)
            {
                Module_Main.workThread.Abort();
            }

            // Inputs and defaults go back to the values the constructor gave them. The reserve
            // fields take the current date, hour and minute, which are valid, so isReserveCheckOk
            // can start out true.
            accountId = string.Empty;
            accountPwd = string.Empty;

            selectLoginType = "타입";
            workDelay = 15.ToString();
            workCnt = 5.ToString();

            reserveHour = DateTime.Now.ToString("HH");
            reserveMinute = DateTime.Now.ToString("mm");
            selectReserveDate = DateTime.Now.ToString("yyyy-MM-dd");
            isReserveCheckOk = true;

            // Counters, progress blocks and the result log all return to their start values.
            postWaitStateNum = "0";
            postFailedStateNum = "0";
            postOkStateNum = "0";

            workProgressBarSource = "/Resources/Img_process_step01.png";
            workProgressBarBlock1 = "White";
            workProgressBarBlock2 = "#61677e";
            workProgressBarBlock3 = "#61677e";

            workResultText = string.Empty;

            // Reloads both lists from disk and replaces postList and workList, so the rows show
            // what the saved JSON holds.
            LoadWork();
        }

        #endregion

        #region LoadWork()

        /// <summary>
        /// 저장된 작업 리스트 불러오기
        /// </summary>
        private void LoadWork()
        {
            #region # 기존 작업내역 불러오기

            // Any exception while reading lands in the catch and shows one message, for example a
            // missing field whose indexer gives null before ToString. By then postList and
            // workList are already the new collections, so rows read before the failure stay on
            // screen.
            try
            {
                // Both files are loaded first. If either object is null, the method returns before
                // touching the lists and the current rows stay as they are.
                JsonController.LoadPostJson();
                JsonController.LoadWorkJson();

                if (JsonController.postJObject == null) return;
                if (JsonController.workJObject == null) return;

                // 문서 데이터 불러오기
                postList = new ObservableCollection<Post>();

                // 계정 데이터 불러오기
                workList = new ObservableCollection<WorkAccount>();

                // Each property of postJObject is one post keyed by its tick. idx is the 1-based
                // position in file order; for example, the third key becomes "3".
                foreach (var postToken in JsonController.postJObject)
                {
                    var post = new Post();
                    post.tick = postToken.Key.ToString();
                    post.idx = (postList.Count + 1).ToString();
                    post.postTitle = JsonController.postJObject[postToken.Key]["postTitle"].ToString();
                    post.postContent = JsonController.postJObject[postToken.Key]["postContent"].ToString();

                    post.postImageCnt = JsonController.postJObject[postToken.Key]["postImageCnt"].ToString();
                    post.postImageFolderPath = JsonController.postJObject[postToken.Key]["postImageFolderPath"].ToString();

                    // postImages is optional. A missing key or an empty array leaves postImageList
                    // as the Post constructor made it.
                    if (JsonController.postJObject[postToken.Key]["postImages"] != null)
                    {
                        if ((JsonController.postJObject[postToken.Key]["postImages"] as JArray).Count() > 0)
                        {
                            foreach (var img in JsonController.postJObject[postToken.Key]["postImages"] as JArray)
                            {
                                PostImage postImage = new PostImage();
                                postImage.fileFullPath = img["fileFullPath"].ToString();
                                postImage.fileName = img["fileName"].ToString();

                                post.postImageList.Add(postImage);
                            }
                        }
                    }

                    postList.Add(post);
                }

                // Accounts are rebuilt the same way. Posts must be read first, because each
                // account's displayContentList is filled from postList.
                foreach (var workToken in JsonController.workJObject)
                {
                    var wa = new WorkAccount();
                    wa.tick = workToken.Key.ToString();
                    wa.idx = (workList.Count + 1).ToString();
                    // Each row gets Clone() of the template lists, so its combo boxes have their
                    // own collections.
                    wa.workAccountLoginTypeList = loginTypeList.Clone();
                    wa.workAccountLoginType = JsonController.workJObject[workToken.Key]["workAccountLoginType"].ToString();

                    if (postList.Count > 0)
                    {
                        foreach (var post in postList)
                        {
                            // WorkReady splits this "idx : title" text on ':' to find the chosen
                            // post, so the two formats must stay in step.
                            wa.displayContentList.Add(post.idx + " : " + post.postTitle);
                        }
                    }

                    wa.workAccountId = JsonController.workJObject[workToken.Key]["workAccountId"].ToString();
                    wa.workAccountPwd = JsonController.workJObject[workToken.Key]["workAccountPwd"].ToString();
                    wa.workDelayList = workDelayList.Clone();

                    // Delay and count are kept as the stored text. WorkFilter parses them with
                    // int.Parse when a run starts.
                    wa.workDelay = JsonController.workJObject[workToken.Key]["workDelay"].ToString();

                    wa.workCntList = workCntList.Clone();
                    wa.workCnt = JsonController.workJObject[workToken.Key]["workCnt"].ToString();

                    workList.Add(wa);
                }
            }
            catch (Exception)
            {
                Module_Main.ShowMessageBox(string.Empty, "PC로컬에 저장된 폴더내역을 불러올 수 없습니다.");
            }

            #endregion
        }

        #endregion


        #region 프로퍼티 AND Notify 속성

        #region 리스트 속성

        // 로그인 타입 리스트
        public ObservableCollection<string> loginTypeList
        {
            get { return _loginTypeList; }
            set
            {
                _loginTypeList = value;
                OnPropertyChanged("loginTypeList");
            }
        }

        // 작업 횟수 리스트
        public ObservableCollection<string> workCntList
        {
            get { return _workCntList; }
            set
            {
                _workCntList = value;
                OnPropertyChanged("workCntList");
            }
        }

        // 작업 딜레이 리스트
        public ObservableCollection<string> workDelayList
        {
            get { return _workDelayList; }
            set
            {
                _workDelayList = value;
                OnPropertyChanged("workDelayList");
            }
        }

        // 작업 계정 리스트
        public ObservableCollection<WorkAccount> workList
        {
            get { return _workList; }
            set
            {
                _workList = value;
                OnPropertyChanged("workList");
            }
        }

        // 등록할 문서 리스트
        public ObservableCollection<Post> postList
        {
            get { return _postList; }
            set
            {
                _postList = value;
                OnPropertyChanged("postList");
            }
        }

        #endregion

        #region 텍스트 속성

        public string randomPrefixText
        {
            get { return _randomPrefixText; }
            set
            {
                _randomPrefixText = value;
                OnPropertyChanged("randomPrefixText");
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
        public string workCnt
        {
            get { return _workCnt; }
            set
            {
                _workCnt = value;
                OnPropertyChanged("workCnt");
            }
        }
        public string workLogText // 로그 메세지 텍스트 
        {
            get { return _workLogText; }
            set
            {
                _workLogText = value;
                OnPropertyChanged("workLogText");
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

        // 프로그래스 바 이미지 소스및 컬러 프로퍼티
        public string workProgressBarSource
        {
            get { return _workProgressBarSource; }
            set { _workProgressBarSource = value; RaisePropertyChanged("workProgressBarSource"); }
        }
        public string workProgressBarBlock1
        {
            get { return _workProgressBarBlock1; }
            set { _workProgressBarBlock1 = value; RaisePropertyChanged("workProgressBarBlock1"); }
        }
        public string workProgressBarBlock2
        {
            get { return _workProgressBarBlock2; }
            set { _workProgressBarBlock2 = value; RaisePropertyChanged("workProgressBarBlock2"); }
        }
        public string workProgressBarBlock3
        {
            get { return _workProgressBarBlock3; }
            set { _workProgressBarBlock3 = value; RaisePropertyChanged("workProgressBarBlock3"); }
        }

        // 등록 결과 관련 프로퍼티
        public string postOkStateNum
        {
            get { return _postOkStateNum; }
            set { _postOkStateNum = value; RaisePropertyChanged("postOkStateNum"); }
        }
        public string postWaitStateNum
        {
            get { return _postWaitStateNum; }
            set { _postWaitStateNum = value; RaisePropertyChanged("postWaitStateNum"); }
        }
        public string postFailedStateNum
        {
            get { return _postFailedStateNum; }
            set { _postFailedStateNum = value; RaisePropertyChanged("postFailedStateNum"); }
        }

        // 로그영역 예약문구 프로퍼티
        public string selectReserveDate
        {
            get { return _selectReserveDate; }
            set
            {
                _selectReserveDate = value;
                OnPropertyChanged("selectReserveDate");
            }
        }
        public string reserveHour
        {
            get { return _reserveHour; }
            set
            {
                _reserveHour = value;
                OnPropertyChanged("reserveHour");
            }
        }
        public string reserveBdBackgroundPress
        {
            get { return _reserveBdBackgroundPress; }
            set { _reserveBdBackgroundPress = value; OnPropertyChanged("reserveBdBackgroundPress"); }
        }
        public string reserveBdBackgroundOver
        {
            get { return _reserveBdBackgroundOver; }
            set { _reserveBdBackgroundOver = value; OnPropertyChanged("reserveBdBackgroundOver"); }
        }
        public string reserveTbText
        {
            get { return _reserveTbText; }
            set { _reserveTbText = value; OnPropertyChanged("reserveTbText"); }
        }
        public string reserveBdBackground
        {
            get { return _reserveBdBackground; }
            set { _reserveBdBackground = value; OnPropertyChanged("reserveBdBackground"); }
        }
        /// <summary>
        /// Setting this changes only the four reserve-button properties. True shows the stop
        /// caption "정지" with other colors, and false brings back "예약" with the starting colors. It
        /// is written from the reserve thread as well as from the UI thread.
        /// </summary>
        public bool reserveWork
        {
            get { return _reserveWork; }
            set
            {
                _reserveWork = value;

                if (_reserveWork)
                {
                    reserveBdBackgroundOver = "#FF60647A";
                    reserveBdBackgroundPress = "#FF717174";
                    reserveBdBackground = "#424355";
                    reserveTbText = "정지";
                }
                else
                {
                    reserveBdBackgroundOver = "#41AF39";
                    reserveBdBackgroundPress = "#53C14B";
                    reserveBdBackground = "#469656";
                    reserveTbText = "예약";
                }
            }
        }
        public string reserveMinute
        {
            get { return _reserveMinute; }
            set
            {
                _reserveMinute = value;
                OnPropertyChanged("reserveMinute");
            }
        }

        // 작업계정 추가 관련 프로퍼티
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

        //리스트영역 항목 넓이 프로퍼티
        public string workAccountIdWidth
        {
            get { return _workAccountIdWidth; }
            set
            {
                _workAccountIdWidth = value;
                OnPropertyChanged("workAccountIdWidth");
            }
        }
        public string workAccountPwdWidth
        {
            get { return _workAccountPwdWidth; }
            set
            {
                _workAccountPwdWidth = value;
                OnPropertyChanged("workAccountPwdWidth");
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
        public string workAccountContentWidth
        {
            get { return _workAccountContentWidth; }
            set
            {
                _workAccountContentWidth = value;
                OnPropertyChanged("workAccountContentWidth");
            }
        }

        // 로그영역 및 결과문구 저장 프로퍼티
        public string workLogTextForeground
        {
            get { return _workLogTextForeground; }
            set
            {
                _workLogTextForeground = value;
                OnPropertyChanged("workLogTextForeground");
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
        public string optionBoxVisible
        {
            get { return _optionBoxVisible; }
            set
            {
                _optionBoxVisible = value;
                OnPropertyChanged("optionBoxVisible");
            }
        }

        /// <summary>
        /// ContentDetail sets it from its command parameter and hands it to the post editor dialog.
        /// </summary>
        public Post selectPost
        {
            get { return _selectPost; }
            set
            {
                _selectPost = value;
                OnPropertyChanged("selectPost");
            }
        }

        #endregion

        #region 체크박스 속성

        // 체크박스 프로퍼티
        public bool checkedNextWorkStart
        {
            get { return _checkedNextWorkStart; }
            set
            { _checkedNextWorkStart = value; RaisePropertyChanged("checkedNextWorkStart"); }
        }
        public bool checkedRandomPrefix
        {
            get { return _checkedRandomPrefix; }
            set
            { _checkedRandomPrefix = value; RaisePropertyChanged("checkedRandomPrefix"); }
        }
        public bool checkedCommentNotAllow
        {
            get { return _checkedCommentNotAllow; }
            set
            { _checkedCommentNotAllow = value; RaisePropertyChanged("checkedCommentNotAllow"); }
        }
        public bool checkedWorkAccountAll
        {
            get { return _checkedWorkAccountAll; }
            set
            { _checkedWorkAccountAll = value; RaisePropertyChanged("checkedWorkAccountAll"); }
        }
        public bool checkedPostAll
        {
            get { return _checkedPostAll; }
            set
            { _checkedPostAll = value; RaisePropertyChanged("checkedPostAll"); }
        }

        #endregion

        #region  명령/커맨드 속성

        #region 버튼 관련 명령

        // 버튼 관련 명령 정의
        public ICommand ReserveCommand
        {
            // Reserve button. WorkReady(true) either cancels a waiting reservation or validates a
            // new one and schedules it.
            get
            {
                if (_ReserveCommand == null)
                {
                    _ReserveCommand = new RelayCommand(param => WorkReady(true));
                }

                return _ReserveCommand;
            }
        }

        // 예약문구 입력시 영역벗어나면 HH값 형식 적용
        public ICommand ReserveHourLostFocusCommand
        {
            get
            {
                if (_ReserveHourLostFocusCommand == null)
                {
                    _ReserveHourLostFocusCommand = new RelayCommand(param => ReserveHourLostFocus());
                }

                return _ReserveHourLostFocusCommand;
            }
        }

        // 예약문구 입력시 영역벗어나면 mm값 형식 적용
        public ICommand ReserveMinuteLostFocusCommand
        {
            get
            {
                if (_ReserveMinuteLostFocusCommand == null)
                {
                    _ReserveMinuteLostFocusCommand = new RelayCommand(param => ReserveMinuteLostFocus());
                }

                return _ReserveMinuteLostFocusCommand;
            }
        }

        // 밴드선택 버튼 클릭시 해당 계정의 밴드리스트 보여주기
        public ICommand SelectedBandListCommand
        {
            get
            {
                if (_SelectedBandListCommand == null)
                {
                    // The parameter is expected to be the row's WorkAccount. SelectedBandList
                    // rejects anything else with a message.
                    _SelectedBandListCommand = new RelayCommand(param => SelectedBandList(param));
                }

                return _SelectedBandListCommand;
            }
        }

        // 작업계정 파일 선택버튼 클릭시
        public ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand(param => SelectFile());
                }

                return _SelectFileCommand;
            }
        }

        // 로컬 데이터 불러오기
        public ICommand DataLocalImportCommand
        {
            get
            {
                if (_DataLocalImportCommand == null)
                {
                    _DataLocalImportCommand = new RelayCommand(param => DataLocalImport());
                }

                return _DataLocalImportCommand;
            }
        }

        // 작업데이터를 로컬에 저장하기
        public ICommand DataLocalSaveCommand
        {
            get
            {
                if (_DataLocalSaveCommand == null)
                {
                    _DataLocalSaveCommand = new RelayCommand(param => DataLocalSave());
                }

                return _DataLocalSaveCommand;
            }
        }

        // 로그영역 저장버튼 클릭시
        public ICommand WorkResultSaveCommand
        {
            get
            {
                if (_WorkResultSaveCommand == null)
                {
                    _WorkResultSaveCommand = new RelayCommand(param => WorkResultSave());
                }

                return _WorkResultSaveCommand;
            }
        }

        // 옵션 팝업 닫기
        public ICommand OptionBoxCloseCommand
        {
            get
            {
                if (_OptionBoxCloseCommand == null)
                {
                    // This always passes "Visible", so OptionVisibility takes its else branch and
                    // hides the box.
                    _OptionBoxCloseCommand = new RelayCommand(param => OptionVisibility("Visible"));
                }

                return _OptionBoxCloseCommand;
            }
        }

        // 옵션 팝업 열기
        public ICommand WorkOptionCommand
        {
            get
            {
                if (_WorkOptionCommand == null)
                {
                    // Passes the current state: a click while it is "Hidden" opens the box, and
                    // any other state closes it.
                    _WorkOptionCommand = new RelayCommand(param => OptionVisibility(optionBoxVisible));
                }

                return _WorkOptionCommand;
            }
        }

        // 작업시작 버튼 클릭시 
        public ICommand WorkStartCommand
        {
            get
            {
                if (_WorkStartCommand == null)
                {
                    // Start button. WorkReady(false) validates the checked accounts and runs them
                    // at once, first offering to drop a waiting reservation.
                    _WorkStartCommand = new RelayCommand(param => WorkReady(false));
                }

                return _WorkStartCommand;
            }
        }

        // 계정검증 버튼 클릭
        public ICommand AccountCertCommand
        {
            get
            {
                if (_AccountCertCommand == null)
                {
                    _AccountCertCommand = new RelayCommand(param => AccountCert());
                }

                return _AccountCertCommand;
            }
        }

        // 전체 작업 삭제버튼 클릭시
        public ICommand AllDelWorkCommand
        {
            get
            {
                if (_AllDelWorkCommand == null)
                {
                    _AllDelWorkCommand = new RelayCommand(param => AllDelWork());
                }

                return _AllDelWorkCommand;
            }
        }

        // 선택 작업 삭제버튼 클릭시
        public ICommand SelectDelWorkCommand
        {
            get
            {
                if (_SelectDelWorkCommand == null)
                {
                    _SelectDelWorkCommand = new RelayCommand(param => SelectDelWork());
                }

                return _SelectDelWorkCommand;
            }
        }

        // 계정 전체선택 클릭시 발동
        public ICommand CheckedWorkAccountAllCommand
        {
            get
            {
                if (_CheckedWorkAccountAllCommand == null)
                {
                    _CheckedWorkAccountAllCommand = new RelayCommand(param => WorkAccountCheckAll());
                }

                return _CheckedWorkAccountAllCommand;
            }
        }

        // POST 전체선택 클릭시 발동
        public ICommand CheckedPostAllCommand
        {
            get
            {
                if (_CheckedPostAllCommand == null)
                {
                    _CheckedPostAllCommand = new RelayCommand(param => PostCheckAll());
                }

                return _CheckedPostAllCommand;
            }
        }

        // 선택 컨텐츠 삭제버튼 클릭시
        public ICommand SelectDelContentCommand
        {
            get
            {
                if (_SelectDelContentCommand == null)
                {
                    _SelectDelContentCommand = new RelayCommand(param => SelectDelContent());
                }

                return _SelectDelContentCommand;
            }
        }

        // 전체 컨텐츠 삭제버튼 클릭시
        public ICommand AllDelContentCommand
        {
            get
            {
                if (_AllDelContentCommand == null)
                {
                    _AllDelContentCommand = new RelayCommand(param => AllDelContent());
                }

                return _AllDelContentCommand;
            }
        }

        // 작업데이터 추가버튼 클릭시
        public ICommand WorkAccountAddCommand
        {
            get
            {
                if (_WorkAccountAddCommand == null)
                {
                    _WorkAccountAddCommand = new RelayCommand(param => WorkAccountAdd());
                }

                return _WorkAccountAddCommand;
            }
        }

        // 문서 수정버튼 클릭시
        public ICommand ContentDetailCommand
        {
            get
            {
                if (_ContentDetailCommand == null)
                {
                    // The parameter is expected to be the clicked row's Post. Without one, the
                    // last selectPost is used.
                    _ContentDetailCommand = new RelayCommand(param => ContentDetail(param));
                }

                return _ContentDetailCommand;
            }
        }

        // 문서 추가버튼 클릭시
        public ICommand ContentAddCommand
        {
            get
            {
                if (_ContentAddCommand == null)
                {
                    _ContentAddCommand = new RelayCommand(param => ContentAdd());
                }

                return _ContentAddCommand;
            }
        }

        #endregion

        #endregion

        #endregion ###################################################################################################### //


        #region 메서드

        /// <summary>
        /// 문서 추가버튼 클릭시
        /// </summary>
        public void ContentAdd()
        {
            // Posts cannot be added while a job runs.
            if (Module_Main.IsWorking())
            {
                return;
            }

            // Module_Main._writeWindow marks an open editor, and while it is set the click does
            // nothing. ShowDialog blocks here until the editor closes.
            if (Module_Main._writeWindow == null)
            {
                //창이 떠있지 않은 경우
                Win_PostBox Win = new Win_PostBox();
                Module_Main._writeWindow = Win;
                // Built without a Post, for a new document. ContentDetail passes selectPost here
                // instead.
                _win_PostBoxViewModel = new Win_PostBoxViewModel(this);
                Module_Main._writeWindow.DataContext = _win_PostBoxViewModel;
                Module_Main._writeWindow.Owner = Module_Main._mainWindow;
                Module_Main._writeWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                Module_Main._writeWindow.ShowDialog();
            }
        }

        /// <summary>
        /// 문서 수정버튼 클릭시
        /// </summary>
        public void ContentDetail(object p)
        {
            if (Module_Main.IsWorking())
            {
                return;
            }

            // A non-null parameter always replaces selectPost. If it is not a Post, 'as' yields
            // null and the message below is shown.
            if (p != null)
            {
                selectPost = p as Post;
            }

            if (selectPost == null)
            {
                Module_Main.ShowMessageBox(string.Empty, "해당 문서를 읽어올 수 없습니다.");
                return;
            }

            if (Module_Main._writeWindow == null)
            {
                //창이 떠있지 않은 경우
                Win_PostBox Win = new Win_PostBox();
                Module_Main._writeWindow = Win;
                _win_PostBoxViewModel = new Win_PostBoxViewModel(this, selectPost);
                Module_Main._writeWindow.DataContext = _win_PostBoxViewModel;
                Module_Main._writeWindow.Owner = Module_Main._mainWindow;
                Module_Main._writeWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                Module_Main._writeWindow.ShowDialog();
            }
        }

        /// <summary>
        /// 전체 작업계정 선택버튼 클릭시
        /// </summary>
        public void WorkAccountCheckAll()
        {
            // Copies checkedWorkAccountAll onto every row, whatever value each row held before.
            foreach (WorkAccount work in workList)
            {
                work.isChecked = checkedWorkAccountAll;
            }
        }

        /// <summary>
        /// 전체 문서 선택 버튼 클릭시
        /// </summary>
        public void PostCheckAll()
        {
            // Copies checkedPostAll onto every post row in the same way.
            foreach (Post post in postList)
            {
                post.isChecked = checkedPostAll;
            }
        }

        /// <summary>
        /// 선택 작업 삭제버튼 클릭시
        /// </summary>
        public void SelectDelWork()
        {
            if (Module_Main.IsWorking()) return;

            // The checked rows are taken into a separate list through Clone(), so rows can be
            // removed from workList while that list is walked.
            var workDelList = workList.Where(work => work.isChecked).Clone();

            if (workDelList.Count() == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "삭제할 작업을 선택하십시오.");
                return;
            }

            // ShowQuestionBox leaves the answer in Module_Main.IsYesNo, which the next line reads.
            Module_Main.ShowQuestionBox(string.Empty, "선택한 작업을 삭제하시겠습니까?");
            if (!Module_Main.IsYesNo) return;

            DispatcherService.Invoke(() =>
            {
                // 화면 리스트내역 제거
                foreach (var workDel in workDelList)
                {
                    // Rows are matched by tick. The break right after Remove stops the inner
                    // foreach before it steps over the changed collection, which would throw.
                    foreach (var work in workList)
                    {
                        if (workDel.tick.Equals(work.tick))
                        {
                            // workJObject[tick] is the value, and its Parent is the JProperty, so
                            // Remove drops the whole entry. '?.' skips rows that have no stored
                            // entry.
                            JsonController.workJObject[work.tick]?.Parent.Remove();
                            workList.Remove(work);
                            break;
                        }
                    }
                }

                //인덱스 다시 정렬
                for (int i = 0; i < workList.Count; i++)
                {
                    // Renumbers so idx stays 1..n. For example, deleting row 2 of 3 turns the old
                    // row 3 into row 2.
                    workList[i].idx = (i + 1).ToString();
                }
            });

            // 로컬 데이터 제거
            JsonController.SaveWorkJson();
        }

        /// <summary>
        /// 선택 컨텐츠 삭제버튼 클릭시
        /// </summary>
        public void SelectDelContent()
        {
            if (Module_Main.IsWorking()) return;

            // Same snapshot-then-remove steps as SelectDelWork, applied to postList and
            // postJObject.
            var postDelList = postList.Where(post => post.isChecked).Clone();

            if (postDelList.Count() == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "삭제할 문서를 선택하십시오.");
                return;
            }

            Module_Main.ShowQuestionBox(string.Empty, "선택한 문서를 삭제하시겠습니까?");
            if (!Module_Main.IsYesNo) return;

            DispatcherService.Invoke(() =>
            {
                // 화면 리스트내역 제거
                foreach (var postDel in postDelList)
                {
                    foreach (var post in postList)
                    {
                        if (postDel.tick.Equals(post.tick))
                        {
                            JsonController.postJObject[post.tick]?.Parent.Remove();
                            postList.Remove(post);
                            break;
                        }
                    }
                }

                //인덱스 다시 정렬
                for (int i = 0; i < postList.Count; i++)
                {
                    // Post numbers change here, so the account choices below must be rebuilt to
                    // match.
                    postList[i].idx = (i + 1).ToString();
                }

                // 계정 컨텐츠내역 초기화 및 넣어줌
                foreach (WorkAccount work in workList)
                {
                    // Each account's content choices are rebuilt from the renumbered posts,
                    // because WorkReady turns the chosen "idx : title" text back into postList[idx
                    // - 1]. For example, after post 1 is deleted, the old post 2 is listed as "1 :
                    // title".
                    work.displayContentList.Clear();

                    for (int i = 0; i < postList.Count; i++)
                    {
                        var post = postList[i];
                        work.displayContentList.Add(post.idx + " : " + post.postTitle);
                    }
                }
            });

            // 로컬 데이터 제거
            JsonController.SavePostJson();
        }

        /// <summary>
        /// 예약문구 입력 후 영역벗어나기시  HH:mm 형식 만족하도록 적용
        /// </summary>
        public void ReserveHourLostFocus()
        {
            try
            {
                // An empty field is refilled with the current hour without any message. The check
                // still counts as failed until the field passes a later check.
                if (reserveHour.Equals(string.Empty)) // 값이 비어있을시 디폴트값 지정
                {
                    reserveHour = DateTime.Now.ToString("HH");
                    // isReserveCheckOk is shared with ReserveMinuteLostFocus, so it holds the
                    // result of whichever field lost focus last. It starts true, because the
                    // fields start at the current hour and minute.
                    isReserveCheckOk = false;
                    return;
                }

                // int.Parse throws on letters, on text made only of spaces, and on values beyond
                // the int range. All of these reach the catch below.
                int intResult = int.Parse(reserveHour);

                // The accepted range is 0..23. For example, "24" shows a message and resets to the
                // current hour, while "7" passes and stays as "7".
                if (intResult > 23)
                {
                    DispatcherService.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, "예약 시간은 24시 이내로만 입력 가능합니다.");
                    });
                    reserveHour = DateTime.Now.ToString("HH");
                    isReserveCheckOk = false;
                    return;
                }

                if (intResult < 0)
                {
                    DispatcherService.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, "예약 시간은 00시 이후로만 입력 가능합니다.");
                    });
                    reserveHour = DateTime.Now.ToString("HH");
                    isReserveCheckOk = false;
                    return;
                }

                // Reached only when the text parsed and lies within 0..23.
                isReserveCheckOk = true;
            }
            catch
            {
                // Any parse failure shows the numbers-only message, resets the field to the
                // current hour and marks the check as failed.
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox(string.Empty, "예약 시간은 숫자만 입력 가능합니다.");
                });
                reserveHour = DateTime.Now.ToString("HH");
                isReserveCheckOk = false;
            }
        }

        /// <summary>
        /// 예약문구 입력 후 영역벗어나기시  HH:mm 형식 만족하도록 적용
        /// </summary>
        public void ReserveMinuteLostFocus()
        {
            try
            {
                // Same steps as the hour check, with a range of 0..59. For example, "60" is
                // refused and reset, and "5" passes and stays as "5".
                if (reserveMinute.Equals(string.Empty)) // 값이 비어있을시 디폴트값 지정
                {
                    reserveMinute = DateTime.Now.ToString("mm");
                    isReserveCheckOk = false;
                    return;
                }

                int intResult = int.Parse(reserveMinute);

                if (intResult > 59)
                {
                    DispatcherService.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, "예약 분은 59분 이내로만 입력 가능합니다.");
                    });
                    reserveMinute = DateTime.Now.ToString("mm");
                    isReserveCheckOk = false;
                    return;
                }

                if (intResult < 0)
                {
                    DispatcherService.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, "예약 분은 00분 이후로만 입력 가능합니다.");
                    });
                    reserveMinute = DateTime.Now.ToString("mm");
                    isReserveCheckOk = false;
                    return;
                }

                isReserveCheckOk = true;
            }
            catch
            {
                DispatcherService.Invoke(() =>
                {
                    Module_Main.ShowMessageBox(string.Empty, "예약 분은 숫자만 입력 가능합니다.");
                });
                reserveMinute = DateTime.Now.ToString("mm");
                isReserveCheckOk = false;
            }
        }

        /// <summary>
        /// 밴드선택 버튼 클릭시 해당 계정의 밴드리스트 보여주기
        /// </summary>
        public void SelectedBandList(object p)
        {
            if (Module_Main.IsWorking()) return;

            // A null parameter, or one that is not a WorkAccount, leaves select null and leads to
            // the same message.
            WorkAccount select = null;

            if (p != null)
                select = p as WorkAccount;

            if (select == null)
            {
                Module_Main.ShowMessageBox(string.Empty, "해당 계정의 밴드목록을 가져올 수 없습니다.");
                return;
            }

            // Bands only arrive through verification, so an unverified account is refused before
            // its band list is looked at.
            if (select.isCert == false)
            {
                Module_Main.ShowMessageBox(string.Empty, "계정 검증 후 밴드 목록을 가져올 수 있습니다.");
                return;
            }

            // A verified account with no bands has nothing to choose from, so no dialog opens.
            if (select.workAccountBandList.Count == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "해당 계정은 가입된 밴드 목록이 없습니다. 밴드 가입 후 진행 해주세요.");
                return;
            }

            // As with the editor, only one band list dialog is open at a time, tracked in
            // Module_Main._setBandListWindow. ShowDialog blocks until it closes.
            if (Module_Main._setBandListWindow == null)
            {
                //창이 떠있지 않은 경우
                Win_BandListBox Win = new Win_BandListBox();
                Module_Main._setBandListWindow = Win;
                _win_BandListBox = new Win_BandListBoxViewModel(this, select);
                Module_Main._setBandListWindow.DataContext = _win_BandListBox;
                Module_Main._setBandListWindow.Owner = Module_Main._mainWindow;
                Module_Main._setBandListWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                Module_Main._setBandListWindow.ShowDialog();
            }
        }

        /// <summary>
        /// 작업계정 파일 선택버튼 클릭시
        /// </summary>
        public void SelectFile()
        {
            // Refused while a job runs or while an earlier read is still alive, because both
            // import paths share Module_Main.fileThread.
            if (Module_Main.IsWorking()) return;

            // 파일 리딩이 진행중인경우
            if (Module_Main.fileThread != null && Module_Main.fileThread.IsAlive)
            {
                Module_Main.ShowMessageBox(string.Empty, "파일을 불러오는 중입니다. 잠시 후 시도해주세요.");
                return;
            }

            // The read runs on its own thread. The hint message and Module_Main.OpenFile are
            // called on that thread, and only the add to workList is sent to the UI thread.
            Module_Main.fileThread = new System.Threading.Thread(() =>
            {
                Module_Main.ShowMessageBox(string.Empty, "TXT파일형식을 지원하며 (아이디, 비밀번호, 타입은 [,]따음표 및 [TAB] 구분 아이디와 아이디는 엔터로 구분). \r\n예: 아이디,비밀번호,타입 다음 아이디는 줄바꾸고 다시 입력 하면됩니다.\r\n 타입은 휴대폰, 이메일, 네이버, 페북, 애플 입니다.");
                // TXT 열기
                List<string> dataList = Module_Main.OpenFile("파일이 열려있거나 파일형식이 맞지 않습니다.\r\n■텍스트파일(.txt)일 경우 쉼표(,)로 구분합니다\r\n아이디1,비밀번호1,타입1\r\n아이디1,비밀번호1,타입2\r\n아이디1,비밀번호1,타입3\r\n");

                // 리스트가 존재할경우
                if (dataList == null || dataList.Count == 0)
                {
                }
                else
                {
                    // One reading of the clock, counted up per account, so that accounts read
                    // within the same clock step still get their own tick.
                    long tick = DateTime.Now.Ticks;
                    foreach (var line in dataList)
                    {
                        // Lines without a comma, or with fewer than three fields, are skipped
                        // without notice.
                        if (!line.Contains(",")) continue;
                        if (line.Split(',').Length < 3) continue;

                        // Fields are read as id, password, type, as the messages show. For example,
                        // "a1,p1,이메일" gives id "a1", password "p1", type "이메일". Fields after
                        // the third are ignored.
                        string id = line.Split(',')[0];
                        string pwd = line.Split(',')[1];
                        string loginType = line.Split(',')[2];

                        // An id already in workList is skipped. Each new row is added through a
                        // blocking Invoke before the next line is read, so an id repeated later in
                        // the same file is skipped too.
                        if (workList.Count > 0)
                        {
                            bool isExists = false;

                            foreach (var work in workList)
                            {
                                if (work.workAccountId.Equals(id))
                                {
                                    isExists = true;
                                    break;
                                }
                            }

                            if (isExists) continue;
                        }


                        var workAccount = new WorkAccount();
                        // Each account takes the next tick value, which keeps the JSON keys in
                        // this batch distinct from one another.
                        workAccount.tick = (tick++).ToString();
                        // Read after earlier rows of the batch were added, so the numbers continue
                        // 1-based from the current count.
                        workAccount.idx = (workList.Count + 1).ToString();
                        workAccount.workAccountId = id;
                        workAccount.workAccountPwd = pwd;
                        workAccount.workAccountLoginType = loginType;
                        foreach (var post in postList)
                            workAccount.displayContentList.Add(post.idx + " : " + post.postTitle);

                        workAccount.workAccountLoginTypeList = loginTypeList.Clone();
                        workAccount.workCntList = workCntList.Clone();
                        // Run count and delay come from the page defaults, not from the file.
                        workAccount.workCnt = workCnt;

                        workAccount.workDelayList = workDelayList.Clone();
                        workAccount.workDelay = workDelay;

                        // The JSON entry is written before the row appears. WorkAccountJsonSave
                        // writes the whole work file once for each account.
                        WorkAccountJsonSave(workAccount);

                        DispatcherService.Invoke(() =>
                        {
                            workList.Add(workAccount);
                        });
                    }
                }
            });
            // ApartmentState must be set before Start. As a background thread, it does not keep
            // the process alive on exit.
            Module_Main.fileThread.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.fileThread.IsBackground = true;
            Module_Main.fileThread.Start();
        }

        /// <summary>
        /// 로컬 데이터 가져오기
        /// </summary>
        public void DataLocalImport()
        {
            if (Module_Main.IsWorking()) return;

            // 파일 리딩이 진행중인경우
            if (Module_Main.fileThread != null && Module_Main.fileThread.IsAlive)
            {
                Module_Main.ShowMessageBox(string.Empty, "파일을 불러오는 중입니다. 잠시 후 시도해주세요.");
                return;
            }

            // Same flow as SelectFile, but it reads the five-field rows that Save writes: type,
            // id, password, delay and count.
            Module_Main.fileThread = new System.Threading.Thread(() =>
            {
                // 파일 열기
                var dataList = Module_Main.OpenFile("파일이 열려있거나 파일형식이 맞지 않습니다.", true);

                // 리스트가 존재할경우
                if (dataList == null || dataList.Count == 0)
                {
                }
                else
                {
                    // 가져온 계정마다 다른 tick
                    long tick = DateTime.Now.Ticks;
                    foreach (var line in dataList)
                    {
                        if (!line.Contains(",")) continue; // ","가 포함되어있지 않을경우 예외 처리
                        if (line.Split(',').Length < 5) continue; // 만약 문자열 쪼갰을때 5개 미만일경우 예외처리

                        // 5가지 항목 입력
                        string loginType = line.Split(',')[0];
                        string id = line.Split(',')[1];
                        string pwd = line.Split(',')[2];
                        string delay = line.Split(',')[3];
                        string cnt = line.Split(',')[4];

                        // 워크리스트가 하나라도 존재할경우
                        if (workList.Count > 0)
                        {
                            bool isExists = false; //존재여부 초기화

                            foreach (WorkAccount work in workList) //워크리스트 모두 뒤지면서
                            {
                                if (work.workAccountId.Equals(id)) //아이디가 중복되는경우
                                {
                                    isExists = true; //존재여부 참으로 변동
                                    break; //뒤지기 종료
                                }
                            }

                            if (isExists) continue; //존재여부 참일경우 다음 아이템 검색
                        }

                        var workAccount = new WorkAccount(); //워크어카운트
                        workAccount.tick = (tick++).ToString();
                        workAccount.idx = (workList.Count + 1).ToString();
                        workAccount.workAccountId = id;
                        workAccount.workAccountPwd = pwd;
                        workAccount.workAccountLoginType = loginType;
                        foreach (var post in postList)
                            workAccount.displayContentList.Add(post.idx + " : " + post.postTitle);

                        workAccount.workAccountLoginTypeList = loginTypeList.Clone();
                        workAccount.workCntList = workCntList.Clone();
                        workAccount.workCnt = cnt;

                        workAccount.workDelayList = workDelayList.Clone();
                        workAccount.workDelay = delay;

                        WorkAccountJsonSave(workAccount);

                        DispatcherService.Invoke(() =>
                        {
                            workList.Add(workAccount);
                        });
                    }

                    // Logged whenever OpenFile returned at least one line, even if every line was
                    // skipped as malformed or duplicate.
                    AddLog("작업 데이터 불러오기 완료하였습니다.");
                }
            });
            Module_Main.fileThread.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.fileThread.IsBackground = true;
            Module_Main.fileThread.Start();
        }

        /// <summary>
        /// 작업데이터를 로컬에 저장하기
        /// </summary>
        public void DataLocalSave()
        {
            if (Module_Main.IsWorking()) return;

            // 파일 리딩이 진행중인경우
            if (Module_Main.saveThread != null && Module_Main.saveThread.IsAlive)
            {
                Module_Main.ShowMessageBox(string.Empty, "작업 데이터를 로컬에 저장 중입니다. 잠시 후 시도해주세요.");
                return;
            }

            //리스트 존재여부 확인
            if (workList.Count == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "로컬에 저장할 작업 데이터가 없습니다.");
                return;
            }

            Module_Main.saveThread = new System.Threading.Thread(() =>
            {
                // ToList() makes a separate list on the save thread, so Save works from that list
                // and not from the live workList.
                var excelList = workList.ToList().Clone(); // 데이터 정보 깊은 복사로 저장함
                // The name carries the current time to the minute and the row count, so three rows
                // give a name ending in "_3개". Save adds the .csv extension.
                string fileName = "[ B사등록기_작성등록탭_" + DateTime.Now.ToString("yyyyMMddHHmm") + " ] 로컬데이터_" + excelList.Count.ToString() + "개";
                Save(excelList, fileName);
                AddLog("작업 데이터 저장 완료하였습니다.");
            });
            Module_Main.saveThread.IsBackground = true;
            Module_Main.saveThread.Start();
        }

        public void Save(List<WorkAccount> workAccountList, string fileName)
        {

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "csv File|*.csv";

            saveFileDialog.FilterIndex = 1;
            // The path is built on the desktop folder. FileMode.Create overwrites a file saved
            // under the same name in the same minute, and the text is written with
            // Encoding.Default.
            string desktopPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            string path = desktopPath + @"\" + fileName;

            System.IO.FileStream objFileStreamcsv = new System.IO.FileStream(path + ".csv", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter objStreamWritercsv = new System.IO.StreamWriter(objFileStreamcsv, System.Text.Encoding.Default);

            try
            {
                if (saveFileDialog.FilterIndex == 1)
                {
                    foreach (WorkAccount work in workAccountList)
                    {
                        string outStr = string.Empty;
                        var loginType = work.workAccountLoginType;
                        var id = work.workAccountId;
                        var pwd = work.workAccountPwd;
                        var delay = work.workDelay;
                        var cnt = work.workCnt;

                        // The column order type, id, password, delay, count is exactly what
                        // DataLocalImport reads back, so no field may contain a comma or the
                        // columns would shift on import.
                        outStr = loginType + "," + id + "," + pwd + "," + delay + "," + cnt;

                        outStr += "\n";
                        objStreamWritercsv.Write(outStr);
                    }
                }

                // 바탕화면에 저장되었습니다 출력.
                DispatcherService.Invoke(() =>
                {
                    // The success message goes through the UI thread because Save runs on the save
                    // thread.
                    Module_Main.ShowMessageBox(string.Empty, "바탕화면에 저장 완료되었습니다.");
                });
            }
            catch (Exception e)
            {
                Module_Main.ShowMessageBox("저장에 실패하였습니다 잠시후 다시시도해주세요.", e.ToString());
            }
            finally
            {
                // The writer is closed before the stream so its buffered text is flushed into the
                // file.
                objStreamWritercsv.Close();
                objFileStreamcsv.Close();
            }
        }

        /// <summary>
        /// 로그 문구 작성시 자동 개행 추가하기
        /// </summary>
        public void AddLog(string Text)
        {
            // Worker threads and the UI thread both append, so the read-modify-write of
            // workResultText happens under logLock. Each entry reads "[ yyyy.MM.dd HH:mm:ss ]
            // text" followed by CRLF.
            lock (this.logLock)
                this.workResultText += "[ " + System.DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + " ] " + Text + "\r\n";
        }

        /// <summary>
        /// 작업 중인 로그 텍스트 컨트롤
        /// </summary>
        public void WorkLogControl()
        {
            // Toggles the status text color every 500 ms for as long as isWorkLogTextStatus stays
            // true. It blocks its caller, so it must run on a background thread.
            while (isWorkLogTextStatus)
            {
                if (workLogTextForeground.Equals("#b4b4b4"))
                {
                    workLogTextForeground = "#469656";
                }
                else
                {
                    workLogTextForeground = "#b4b4b4";
                }

                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 워커 로그 문구 세팅
        /// </summary>
        public void WorkLogModify(string text = "")
        {
            // Runs on the UI thread through Invoke. Empty text restores the waiting message and
            // its color; any other text replaces the message and keeps the current color.
            DispatcherService.Invoke(() =>
            {
                if (text.Equals(string.Empty))
                {
                    workLogTextForeground = "#b4b4b4";
                    workLogText = "작업 대기 중입니다.";
                }
                else
                {
                    workLogText = text;
                }
            });
        }

        /// <summary>
        ///  로그영역 저장버튼 클릭시
        /// </summary>
        public void WorkResultSave()
        {
            if (Module_Main.IsWorking())
                return;

            // With no log lines yet there is nothing to write.
            if (workResultText.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox(string.Empty, "저장할 로그내역이 없습니다.");
                return;
            }

            //로그내역 저장하기
            try
            {
                // 기본 정보 세팅
                string fileName = "[ B사등록기_작성등록탭_" + DateTime.Now.ToString("yyyyMMddHHmm") + " ] 로그내역.txt";
                // AppendText adds to the file if one with that name exists, so two saves within
                // the same minute end up in one file.
                string log_Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), fileName);
                System.IO.StreamWriter logfile = System.IO.File.AppendText(log_Path);

                logfile.WriteLine(workResultText);
                logfile.Close();

                Module_Main.ShowMessageBox(string.Empty, "바탕화면에 로그가 저장되었습니다.");
            }
            catch (Exception ex)
            {
                Module_Main.ShowMessageBox(string.Empty, "로그내역 저장 중 예외상황 발생하여 저장 실패되었습니다. :: " + ex.ToString());
            }
        }

        /// <summary>
        /// 옵션 팝업 visibility 변경
        /// </summary>
        public void OptionVisibility(string visibility)
        {
            // Opening is refused while a job runs, but closing is always allowed. Any value other
            // than "Hidden" closes the box.
            if (visibility.Equals("Hidden"))
            {

                if (Module_Main.IsWorking()) return;

                optionBoxVisible = "Visible";
            }
            else
            {
                optionBoxVisible = "Hidden";
            }
        }

        /// <summary>
        /// 계정검증 버튼 클릭시 발동
        /// </summary>
        public void AccountCert()
        {
            if (Module_Main.IsWorking()) return;

            //계정이 비어있을 경우
            if (workList.Count == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "검증할 계정을 추가해주세요.");
                return;
            }

            // This snapshot only tells whether anything is checked. The thread below walks
            // workList itself and reads isChecked again for each row.
            var workCheckList = workList.Where(work => work.isChecked).Clone();

            if (workCheckList.Count() == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "검증할 계정을 선택하십시오.");
                return;
            }

            // Verification runs on Module_Main.workThread, the same thread slot that WorkStart
            // uses and LogOut aborts.
            Module_Main.workThread = new System.Threading.Thread(() =>
            {
                // Cleared before the loop so a stop left over from an earlier run does not end
                // this one at once.
                Module_Main.IsWorkStop = false;

                foreach (var work in workList)
                {
                    if (!work.isChecked) continue;

                    AddLog("[ " + work.workAccountId + " ]계정 검증 진행합니다.");
                    WorkLogModify("[ " + work.workAccountId + " ]계정 검증 중");

                    // 웹뷰 인스턴스 생성
                    Module_Main.webBrowserView = new Win_WebBrowser(this, chromeWorker);

                    //공통으로 사용하는 기능 Filter ==========================================//
                    WorkFilter("cert", work); //본작업으로 가기전 공통으로 필요한 작업

                    // A stop ends the loop after the current account, and later accounts keep
                    // their earlier verification state.
                    if (Module_Main.IsWorkStop) break; //중지한 경우 브레이크
                }

                //작업진행도 컨트롤
                WorkStateStop(string.Empty);
            });
            // SetApartmentState must come before Start. A new browser view is created on this
            // thread for each account.
            Module_Main.workThread.SetApartmentState(System.Threading.ApartmentState.STA);
            Module_Main.workThread.IsBackground = true;
            Module_Main.workThread.Start();

            return;
        }

        /// <summary>
        /// 작업 시작 버튼 눌렀을 경우 
        /// </summary>
        public void WorkReady(bool isReserve)
        {
            if (Module_Main.IsWorking()) return;

            #region 예약작업 진행중에 시작버튼 눌렀을 경우

            // Start pressed while a reservation waits: after a yes, the reservation is dropped and
            // the checks below continue, so the job starts now.
            if (!isReserve && Module_Main.reserveThread != null && Module_Main.reserveThread.IsAlive) //예약 작업이 진행중일경우
            {
                Module_Main.ShowQuestionBox(string.Empty, "예약 작업 대기 중입니다. 예약 작업 취소 후 작업 진행하시겠습니까?");
                if (!Module_Main.IsYesNo) return;

                WorkLogModify(string.Empty);
                AddLog("예약 작업 취소되었습니다.");
                Module_Main.reserveThread.Abort();
                reserveWork = false;
            }
            else if (isReserve && Module_Main.reserveThread != null && Module_Main.reserveThread.IsAlive) //예약걸린상태에서 다시 예약버튼 눌렀을경우
            {
                // Reserve pressed while a reservation waits acts as a cancel: after a yes the
                // thread is aborted, and nothing new is scheduled.
                Module_Main.ShowQuestionBox(string.Empty, "예약 작업을 취소하시겠습니까 ?");
                if (!Module_Main.IsYesNo) return; //클릭 종료

                AddLog("예약 작업 취소되었습니다.");
                Module_Main.reserveThread.Abort();
                reserveWork = false;

                return;
            }

            #endregion

            // 작업 계정 없을 경우
            if (workList.Count == 0)
            {
                DispatcherService.Invoke(() => {
                    Module_Main.ShowMessageBox(string.Empty, "작업할 계정을 추가해주세요.");
                });
                return;
            }

            // 등록 문서 없을 경우
            if (postList.Count == 0)
            {
                DispatcherService.Invoke(() => {
                    Module_Main.ShowMessageBox(string.Empty, "등록 문서를 추가해주세요.");
                });
                return;
            }

            // 체크리스트 없을 경우
            var workCheckList = workList.Where(work => work.isChecked).Clone();
            if (workCheckList.Count() == 0)
            {
                DispatcherService.Invoke(() => {
                    Module_Main.ShowMessageBox(string.Empty, "작업할 계정을 선택하십시오.");
                });
                return;
            }

            #region 공통 체크사항

            // Counts the checked accounts that passed, so the number in a message is the position
            // among checked rows, not idx. For example, with row 1 unchecked, row 2 checked and
            // fine, and row 3 checked but unverified, the message says "2번째".
            int workCheckIdx = 0;
            try
            {
                // Each checked account is checked in this order: verified, has bands, has a chosen
                // post, has at least one checked band. The first failure shows its message and
                // returns without starting anything.
                foreach (var work in workList)
                {
                    if (!work.isChecked)
                        continue;

                    // 로그인 인증 여부 체크
                    if (!work.isCert)
                    {
                        DispatcherService.Invoke(() => {
                            Module_Main.ShowMessageBox(string.Empty, (workCheckIdx + 1).ToString() + "번째 작업 계정을 검증해주세요.");
                        });
                        return;
                    }

                    // 작업할 밴드가 없을경우
                    if (work.workAccountBandList.Count == 0)
                    {
                        DispatcherService.Invoke(() => {
                            Module_Main.ShowMessageBox(string.Empty, (workCheckIdx + 1).ToString() + "번째 작업 계정의 작업 가능한 밴드가 없습니다.");
                        });
                        return;
                    }

                    //작업문서 선택유무
                    if (!work.displayContent.Equals(string.Empty))
                    {
                        // displayContent holds "idx : title", and the text before ':' picks the
                        // post; for example, "2 : Notice" gives postList[1]. A title that contains
                        // ':' still works, because only part 0 is used.
                        int idx = int.Parse(work.displayContent.strSplit(":")[0].Trim());
                        work.workAccountContent = postList[idx - 1];
                    }
                    else
                    {
                        DispatcherService.Invoke(() => {
                            Module_Main.ShowMessageBox(string.Empty, (workCheckIdx + 1).ToString() + "번째 작업 계정의 작업문서를 선택해주세요.");
                        });
                        return;
                    }

                    // 선택된 밴드가 없을경우
                    bool isSelectContent = false;
                    foreach (var band in work.workAccountBandList)
                    {
                        if (band.isChecked)
                        {
                            isSelectContent = true;
                            break;
                        }
                    }

                    if (!isSelectContent)
                    {
                        DispatcherService.Invoke(() => {
                            Module_Main.ShowMessageBox(string.Empty, (workCheckIdx + 1).ToString() + "번째 작업 계정의 작업할 밴드를 선택해주세요.");
                        });
                        return;
                    }

                    workCheckIdx++;
                }

                #endregion

                if (isReserve)
                {
                    #region 예약 버튼 클릭 시 다른 세팅값 체크

                    try
                    {
                        // Returns while the last hour or minute check has not passed.
                        if (!isReserveCheckOk)
                        {
                            Module_Main.ShowMessageBox(string.Empty, "예약 작업 날짜 및 시간을 재설정해주세요.");
                            return;
                        }

                        // Joins the date text with the hour and minute, as in "… 14:30". Text that
                        // does not parse as a date and time ends in the catch below with the same
                        // reset message.
                        DateTime reserveDate = DateTime.Parse(selectReserveDate + " " + reserveHour + ":" + reserveMinute);
                        // The current time is cut to the minute before comparing, so the current
                        // minute is accepted. At 14:30:45, a set time of 14:30 passes, and the
                        // loop below starts the job on its first pass because 14:30:45 is already
                        // later than 14:30:00.
                        string nowDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

                        if (System.DateTime.Compare(DateTime.Parse(nowDate), reserveDate) > 0)
                        {
                            Module_Main.ShowMessageBox(string.Empty, "예약 작업시간은 현재 시간 보다 후로 지정해주세요.");
                            return;
                        }

                        // The button switches to its waiting look, and the planned time is written
                        // to the status line and the log.
                        reserveWork = true;
                        WorkLogModify("[ " + reserveDate.ToString("yyyy-MM-dd HH:mm") + " ] 예약 작업 대기중");
                        AddLog("[ " + reserveDate.ToString("yyyy-MM-dd HH:mm") + " ] 예약 작업 대기 중");

                        // The thread checks the clock every 5 seconds, so the job starts up to
                        // about 5 seconds after the set minute. WorkStart runs on this thread and
                        // starts its own worker thread.
                        Module_Main.reserveThread = new System.Threading.Thread(() =>
                        {
                            while (true)
                            {
                                if (DateTime.Now.CompareTo(reserveDate) > 0)
                                {
                                    break;
                                }

                                System.Threading.Thread.Sleep(5000);
                            }

                            // 예약일시가 지나갈 경우 reserveWork를 false로 해서 버튼 상태 변경
                            reserveWork = false;

                            // 예약 문구 설정 후 진행
                            WorkStart();
                        });
                        // A background thread. LogOut and both cancel branches above stop it with
                        // Abort.
                        Module_Main.reserveThread.IsBackground = true;
                        Module_Main.reserveThread.Start();
                    }
                    catch
                    {
                        Module_Main.ShowMessageBox(string.Empty, "예약 작업 날짜 및 시간을 재설정해주세요.");
                        return;
                    }

                    #endregion
                }
                else
                {
                    // 예약작업이 아닐경우바로 작업
                    WorkStart();
                }
            }
            catch (Exception e)
            {
                // Any other failure during the checks, such as an idx beyond postList or a number
                // that does not parse, is reported here and no job starts.
                Module_Main.ShowMessageBox(string.Empty, "세팅된 작업 체크 중 예외처리되었습니다.");
                AddLog("세팅된 작업 체크 중 예외처리되었습니다. => " + e.ToString());
            }
        }

        /// <summary>
        /// 작업시작 메서드
        /// </summary>
        public void WorkStart()
        {
            #region 메인설정 인스턴스화

            // The options are copied now, so changing the boxes during the run does not change it.
            chromeWorker.isWriteHeader = this.checkedRandomPrefix;
            chromeWorker.textWriteHeader = this.randomPrefixText;
            chromeWorker.isNotComment = this.checkedCommentNotAllow;

            #endregion

            // 작업 시작
            Module_Main.IsWorkStop = false;
            // The progress shows the running step before the thread starts.
            WorkProgressControl("ing");

            // 본작업 Task 진행
            Module_Main.workThread = new System.Threading.Thread(() =>
            {
                // Walks the live workList and handles each checked account in turn. WorkFilter
                // blocks until all rounds for that account end or a stop is seen.
                foreach (var work in workList)
                {
                    if (!work.isChecked) continue;

                    WorkLogModify("[ " + work.workAccountId + " ]계정 작업 시작합니다.");
                    AddLog("[ " + work.workAccountId + " ]계정 작업 시작합니다.");

                    //공통으로 사용하는 기능 Filter ==========================================//
                    WorkFilter("work", work); //본작업으로 가기전 공통으로 필요한 작업

                    // After a stop, the progress goes back to the first step and the finished step
                    // is skipped.
                    if (Module_Main.IsWorkStop)
                    {
                        // 중지한 경우 진행도 초기화 후 종료
                        WorkProgressControl(string.Empty);
                        return;
                    }

                    // The account is marked done even when some of its posts failed; only a stop
                    // returns before this line.
                    work.displayWorkAccountState = "작업완료";
                }

                // 작업진행도 컨트롤
                WorkProgressControl("end");
            });
            // STA is set before Start, because WorkFilter creates a browser view for each post on
            // this thread.
            Module_Main.workThread.SetApartmentState(System.Threading.ApartmentState.STA);
            Module_Main.workThread.IsBackground = true;
            Module_Main.workThread.Start();
        }


        /// <summary>
        /// 계정 등록탭 페이지 전환시 리스트항목 넓이 조절
        /// </summary>
        public void ChangeSize(Window window)
        {
            // 계정 리스트 및 문서 리스트영역 항목 넓이 조절
            double totalListWidth = window.ActualWidth * 0.82; // 여분 18% 남겨둠

            // Shares of 82% of the window width. A 1000-wide window gives 820, so id and password
            // get 65.6 each, bands 131.2 and content 155.8. Together the four columns take 51% of
            // that 820.
            workAccountIdWidth = (totalListWidth * 0.08).ToString(); //전체 사이즈의 8% 차지
            workAccountPwdWidth = (totalListWidth * 0.08).ToString(); //전체 사이즈의 8% 차지
            workAccountBandWidth = (totalListWidth * 0.16).ToString(); //전체 사이즈의 16% 차지
            workAccountContentWidth = (totalListWidth * 0.19).ToString(); //전체 사이즈의 19% 차지
        }

        /// <summary>
        /// 작업 진행도 control
        /// </summary>
        public void WorkProgressControl(string status)
        {
            DispatcherService.Invoke(() =>
            {
                // "ing" shows step two with the first two blocks white, and "end" shows step
                // three. Anything else, including an empty string, resets to step one.
                if (status.Equals("ing"))
                {
                    workProgressBarSource = "/Resources/Img_process_step02.png";
                    workProgressBarBlock1 = "White";
                    workProgressBarBlock2 = "White";
                    workProgressBarBlock3 = "#61677e";
                }
                else if (status.Equals("end"))
                {
                    workProgressBarSource = "/Resources/Img_process_step03.png";
                    workProgressBarBlock1 = "White";
                    workProgressBarBlock1 = "White";
                    workProgressBarBlock3 = "White";
                }
                else
                {
                    workProgressBarSource = "/Resources/Img_process_step01.png";
                    workProgressBarBlock1 = "White";
                    workProgressBarBlock2 = "#61677e";
                    workProgressBarBlock3 = "#61677e";
                }
            });
        }

        /// <summary>
        /// 작업 정지시 작업정지된 Text 표기 / 작업
        /// </summary>
        public void WorkStateStop(string type)
        {
            // Maps a type to a status text. Any other value, including the empty string that every
            // caller in this file passes, resets the status to the waiting text through
            // WorkLogModify.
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
                WorkLogModify("");
            }
        }

        /// <summary>
        /// WorkStart 시 타입 및 타입별 작업 include
        /// </summary>
        public void WorkFilter(string type, WorkAccount workAccount)
        {
            // type
            if (type.Equals("cert")) // 계정 검증할때
            {
                #region 계정검증 처리

                // Both the call's result and the account's isCert must be true. The stored login
                // settings are then saved, and the user number and band list are fetched; a
                // failure of either fetch clears isCert again.
                if (chromeWorker.WorkAccountCert(workAccount) && workAccount.isCert)
                {
                    #region 고유값가져오기

                    AddLog("[ " + workAccount.workAccountId + " ]계정 검증 성공");

                    WorkAccountJsonEdit(workAccount);

                    AddLog("[ " + workAccount.workAccountId + " ]계정의 고유 값을 가져오는 중입니다.");
                    WorkLogModify("[ " + workAccount.workAccountId + " ]계정 고유 값 조회 중");

                    // A failed user number lookup clears isCert, but the band list is still
                    // fetched afterwards.
                    if (!chromeWorker.GetBandUserNo())
                    {
                        AddLog("[ " + workAccount.workAccountId + " ]계정의 고유 값을 가져올 수 없습니다.");
                        workAccount.isCert = false;
                    }
                    else
                    {
                        AddLog("[ " + workAccount.workAccountId + " ]계정의 고유 값 조회 성공");
                    }

                    #endregion

                    #region 밴드리스트 가져오기

                    AddLog("[ " + workAccount.workAccountId + " ]계정의 밴드 목록을 가져오는 중입니다.");
                    WorkLogModify("[ " + workAccount.workAccountId + " ]계정 밴드 목록 조회 중");

                    // null means the list could not be read, and isCert is cleared. Otherwise the
                    // account's band list is replaced by the bands read now.
                    var getList = chromeWorker.SetBandList();

                    if (getList == null)
                    {
                        AddLog("[ " + workAccount.workAccountId + " ]계정의 밴드 목록을 가져올 수 없습니다.");
                        workAccount.isCert = false;
                    }
                    else
                    {
                        // The bound band list is replaced on the UI thread. displayBand is reset
                        // to the prompt, and the new count is shown as text.
                        DispatcherService.Invoke(() =>
                        {
                            workAccount.workAccountBandList.Clear();
                            foreach (var ba in getList)
                            {
                                workAccount.workAccountBandList.Add(ba);
                            }

                            workAccount.displayBand = "밴드를 선택해주세요.";
                            workAccount.workAccountBandCount = workAccount.workAccountBandList.Count.ToString();
                        });

                        AddLog("[ " + workAccount.workAccountId + " ]계정의 밴드 목록 조회 성공");
                    }

                    #endregion
                }
                else //계정검증 실패한경우
                {
                    // When the failure came from a stop request, the browser container is dropped
                    // and the status line reset before the failure is logged.
                    if (Module_Main.IsWorkStop)
                    {
                        chromeWorker.gchrome.container = null;
                        WorkStateStop(string.Empty);
                    }

                    AddLog("[ " + workAccount.workAccountId + " ]계정 검증 실패");
                    workAccount.isCert = false;
                }

                #endregion
            }
            else if (type.Equals("work")) // 본작업인경우
            {
                #region 본작업 처리

                // Local round counter, separate from the page's workCnt property. It counts
                // finished passes over the checked bands.
                int workCnt = 0;

                //작업예정건수 표출
                DispatcherService.Invoke(() =>
                {
                    // 체크된 밴드 갯수
                    int bandCnt = workAccount.workAccountBandList.Where(band => band.isChecked).Count();

                    // The waiting counter is set, not added to, for each account: checked bands
                    // times the run count, or once per band when the count is 0. For example, 3
                    // checked bands with "5" give 15, and with "0" give 3.
                    if (int.Parse(workAccount.workCnt) == 0)
                    {
                        postWaitStateNum = bandCnt.ToString();
                    }
                    else
                    {
                        postWaitStateNum = (int.Parse(workAccount.workCnt) * bandCnt).ToString();
                    }

                });


                // Each pass of this loop is one round over the checked bands. It ends after one
                // round for "0", after N rounds for count N, or on a stop.
                while (true)
                {
                    foreach (var ba in workAccount.workAccountBandList)
                    {
                        // Unchecked bands are skipped. For each checked band, all cookies are
                        // deleted (an empty url and name remove them for every host) and a new
                        // browser view is created before posting.
                        if (!ba.isChecked) continue;

                        // 웹 세션 DELETE
                        Cef.GetGlobalCookieManager().DeleteCookies("", "");
                        // 웹뷰 인스턴스 생성
                        Module_Main.webBrowserView = new Win_WebBrowser(this, chromeWorker);

                        // The band being posted is set on the account, which is what
                        // chromeWorker.PostWork receives.
                        workAccount.workAccountBand = ba;

                        #region 로그 및 출력문구 세팅진행

                        // Progress text per band is "n/1" for count 0 and "round/count" otherwise;
                        // for example, the second round of 5 reads "2/5".
                        if (int.Parse(workAccount.workCnt) == 0)
                        {
                            workAccount.displayWorkAccountState = (workCnt + 1).ToString() + "/1";

                            AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 1회 작업중");
                            WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 1회 작업중");
                        }
                        else
                        {
                            workAccount.displayWorkAccountState = (workCnt + 1).ToString() + "/" + workAccount.workCnt;

                            AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + (workCnt + 1).ToString() + "/" + workAccount.workCnt + "회 작업중");
                            WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + (workCnt + 1).ToString() + "/" + workAccount.workCnt + "회 작업중");
                        }

                        #endregion

                        // Success needs PostWork to return true and linkedUrl to be "1". Any other
                        // outcome counts as a failure and is matched against the cases below.
                        if (chromeWorker.PostWork(workAccount) && chromeWorker.linkedUrl == "1")
                        {
                            #region 작업 성공시

                            if (int.Parse(workAccount.workCnt) == 0)
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드  작업성공");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드  작업성공");
                            }
                            else
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + (workCnt + 1).ToString() + "/" + workAccount.workCnt + "회  작업성공");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + (workCnt + 1).ToString() + "/" + workAccount.workCnt + "회  작업성공");
                            }

                            // 문서 결과 카운팅 처리
                            DispatcherService.Invoke(() =>
                            {
                                // One post moves from waiting to done.
                                postWaitStateNum = (int.Parse(postWaitStateNum) - 1).ToString();
                                postOkStateNum = (int.Parse(postOkStateNum) + 1).ToString();
                            });

                            AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                            WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                            // The delay is in seconds, so "15" sleeps 15000 ms. The same pause
                            // follows every failed post, but not a stop.
                            System.Threading.Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                            #endregion
                        }
                        else
                        {
                            #region 작업 실패시

                            // On a stop, every post still waiting is counted as failed at once,
                            // the waiting counter drops to 0 and the foreach ends. The stop check
                            // after it then leaves the round loop.
                            if (Module_Main.IsWorkStop)
                            {
                                // 작업 실패 문구 설정
                                AddLog("작업 정지");

                                DispatcherService.Invoke(() =>
                                {
                                    // For example, 1 failed and 12 waiting become 13 failed and 0
                                    // waiting.
                                    postFailedStateNum = (int.Parse(postFailedStateNum) + int.Parse(postWaitStateNum)).ToString();
                                    postWaitStateNum = "0";
                                });

                                chromeWorker.gchrome.container = null;

                                WorkStateStop(string.Empty);

                                workAccount.displayWorkAccountState = "작업실패";
                                break;
                            }

                            // "writer Error" and "move Error" get their own log texts, and any
                            // other failure is logged as a plain failure. All three then wait out
                            // the delay and count one failed post.
                            if (chromeWorker.linkedUrl.Equals("writer Error"))
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 글쓰기 불가능");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 글쓰기 불가능");

                                AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                                WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                                System.Threading.Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                            }
                            else if (chromeWorker.linkedUrl.Equals("move Error"))
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 이동불가");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 이동불가");

                                AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                                WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                                System.Threading.Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                            }
                            else
                            {
                                AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 작업실패");
                                WorkLogModify("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 작업실패");

                                AddLog("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");
                                WorkLogModify("작업 딜레이 [ " + workAccount.workDelay + " ] 초 후 다음 글 작성");

                                System.Threading.Thread.Sleep(int.Parse(workAccount.workDelay) * 1000);
                            }

                            // One post moves from waiting to failed.
                            DispatcherService.Invoke(() =>
                            {
                                postWaitStateNum = (int.Parse(postWaitStateNum) - 1).ToString();
                                postFailedStateNum = (int.Parse(postFailedStateNum) + 1).ToString();
                            });

                            #endregion
                        }
                    }

                    if (Module_Main.IsWorkStop)
                        break;

                    #region 계정이 1회 작업했을경우

                    // Count "0" means one round only, so the account is finished after the first
                    // pass. The log names the last band that was posted.
                    if (int.Parse(workAccount.workCnt) == 0)
                    {
                        workAccount.displayWorkAccountState = "작업완료";
                        WorkStateStop(string.Empty);
                        AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 1회 작업완료");
                        break;
                    }

                    // Otherwise the round counter goes up, and the loop ends when it reaches the
                    // count; for example, count "5" stops after the fifth round, when workCnt
                    // becomes 5.
                    workCnt++;
                    if (workCnt >= int.Parse(workAccount.workCnt))
                    {
                        workAccount.displayWorkAccountState = "작업완료";
                        WorkStateStop(string.Empty);
                        AddLog("[ " + workAccount.workAccountId + " ]계정 [ " + workAccount.workAccountBand.name + " ]밴드 " + workCnt.ToString() + "/" + workAccount.workCnt + "회  작업완료");
                        break;
                    }

                    #endregion

                }

                #endregion
            }
        }

        /// <summary>
        /// 전체 작업 삭제메서드
        /// </summary>
        public void AllDelWork()
        {
            if (Module_Main.IsWorking()) return;

            if (workList.Count == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "삭제할 작업이 없습니다.");
                return;
            }

            Module_Main.ShowQuestionBox(string.Empty, "등록한 작업을 모두 삭제하시겠습니까?");
            if (!Module_Main.IsYesNo) return;

            // The list is cleared and the JSON object replaced by an empty one before saving, so
            // the work file holds no accounts afterwards.
            workList.Clear();
            JsonController.workJObject = new JObject();
            JsonController.SaveWorkJson();
        }

        /// <summary>
        /// 전체 컨텐츠 삭제메서드
        /// </summary>
        public void AllDelContent()
        {
            if (Module_Main.IsWorking()) return;

            if (postList.Count == 0)
            {
                Module_Main.ShowMessageBox(string.Empty, "삭제할 문서가 없습니다.");
                return;
            }

            Module_Main.ShowQuestionBox(string.Empty, "등록한 문서를 모두 삭제하시겠습니까?");
            if (!Module_Main.IsYesNo) return;

            // Posts are removed, and each account's content choices are emptied because they name
            // posts that no longer exist.
            postList.Clear();

            foreach (WorkAccount work in workList)
            {
                work.displayContentList.Clear();
            }

            JsonController.postJObject = new JObject();
            JsonController.SavePostJson();
        }

        /// <summary>
        /// 계정검증 성공시 json내역 변경
        /// </summary>
        public void WorkAccountJsonEdit(WorkAccount workAccount)
        {
            if (workAccount == null) return;

            // Overwrites the five stored fields under the account's tick. If that tick has no
            // entry, the indexer gives null and the assignment throws, which the general catch
            // logs. A ThreadAbortException from LogOut aborting the worker is caught without a
            // log, and the runtime raises it again at the end of that catch.
            try
            {
                // 키에 해당하는 value값만 바꾸기
                JsonController.workJObject[workAccount.tick]["workAccountLoginType"] = workAccount.workAccountLoginType;
                JsonController.workJObject[workAccount.tick]["workAccountId"] = workAccount.workAccountId;
                JsonController.workJObject[workAccount.tick]["workAccountPwd"] = workAccount.workAccountPwd;
                JsonController.workJObject[workAccount.tick]["workDelay"] = workAccount.workDelay;
                JsonController.workJObject[workAccount.tick]["workCnt"] = workAccount.workCnt;

                //json 내역저장
                JsonController.SaveWorkJson();
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception)
            {
                AddLog("[ " + workAccount.workAccountId + " ]계정의 변경된 작업 세팅을 로컬데이터에 수정 실패하였습니다.");
            }
        }

        /// <summary>
        /// 작업등록 시 워크계정 로컬 데이터에 저장하기
        /// </summary>
        public void WorkAccountJsonSave(WorkAccount workAccount)
        {
            if (workAccount == null) return;

            // Stores the same five fields that LoadWork reads back, keyed by the tick. JObject.Add
            // throws when that key already exists, so each account needs its own tick.
            JObject lineJ = new JObject();

            lineJ.Add("workAccountLoginType", workAccount.workAccountLoginType);
            lineJ.Add("workAccountId", workAccount.workAccountId);
            lineJ.Add("workAccountPwd", workAccount.workAccountPwd);
            lineJ.Add("workDelay", workAccount.workDelay);
            lineJ.Add("workCnt", workAccount.workCnt);

            JsonController.workJObject.Add(new JProperty(workAccount.tick, lineJ));
            // The whole work file is written on every call, once per account added.
            JsonController.SaveWorkJson();
        }

        /// <summary>
        /// 작업 등록 버튼 클릭시 
        /// </summary>
        public void WorkAccountAdd()
        {
            // Id and password must be non-empty, and a login type other than the "타입" placeholder
            // must be chosen.
            if (accountId.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox(string.Empty, "작업할 아이디를 입력해주세요.");
                return;
            }

            if (accountPwd.Equals(string.Empty))
            {
                Module_Main.ShowMessageBox(string.Empty, "작업할 비밀번호를 입력해주세요.");
                return;
            }

            if (selectLoginType.Equals(string.Empty) || selectLoginType.Equals("타입"))
            {
                Module_Main.ShowMessageBox(string.Empty, "계정 검증 타입을 선택해주세요.");
                return;
            }

            #region 메서드 동작

            // Ids are compared with Equals, so the match is exact and case-sensitive: "Abc" and
            // "abc" count as two accounts.
            if (workList.Count > 0)
            {
                foreach (var work in workList)
                {
                    if (work.workAccountId.Equals(accountId))
                    {
                        Module_Main.ShowMessageBox(string.Empty, "이미 추가된 계정입니다.");
                        return;
                    }
                }
            }

            var workAccount = new WorkAccount();
            // The current clock ticks become this account's JSON key.
            workAccount.tick = DateTime.Now.Ticks.ToString();
            workAccount.idx = (workList.Count + 1).ToString();
            workAccount.workAccountId = accountId;
            workAccount.workAccountPwd = accountPwd;
            workAccount.workAccountLoginType = selectLoginType;

            #region 포스트리스트
            if (postList.Count > 0)
            {
                foreach (var post in postList)
                {
                    workAccount.displayContentList.Add(post.idx + " : " + post.postTitle);
                }
            }
            #endregion

            workAccount.workAccountLoginTypeList = loginTypeList.Clone();
            workAccount.workCntList = workCntList.Clone();
            workAccount.workCnt = workCnt;

            workAccount.workDelayList = workDelayList.Clone();
            workAccount.workDelay = workDelay;

            // 작업내역 로컬 데이터 저장
            WorkAccountJsonSave(workAccount);

            // Added after the JSON save, so the row only appears if WorkAccountJsonSave did not
            // throw.
            workList.Add(workAccount);

            // Inputs are cleared for the next account, while type, delay and count keep their
            // current choices.
            accountId = string.Empty;
            accountPwd = string.Empty;

            #endregion
        }

        #endregion

    }
}
