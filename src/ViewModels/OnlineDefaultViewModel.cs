/*
 * Keeps track of which of the two work tabs is shown. currentPageViewModel points at either the
 * post view model or the backup view model, both owned by MainWindowViewModel. The tab commands
 * switch it through ShowTab, which also resets and focuses the header colours and has the target
 * tab fit its list to the main window. The constructor starts on the post tab and reads
 * mainWindowViewModel.postWorkViewModel, so that view model has to exist before this one is built.
 */
using System;
using System.Windows;
using System.Windows.Input;
using 밴드등록기.Utils;
using 밴드등록기.Works;

namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// 로그인 후 작업 페이지. 작성등록 탭과 백업 탭 중 하나를 보여줌
    /// </summary>
    public class OnlineDefaultViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowViewModel mainWindowViewModel;

        public string Name
        {
            // A fixed identifier that satisfies IPageViewModel; it does not change with the tab.
            get { return "OnlineDefaultViewModel"; }
        }

        private string _UserName = string.Empty;
        private string _DDay = string.Empty;
        private IPageViewModel _currentPageViewModel;

        private ICommand _PostTabCommand;
        private ICommand _BackupTabCommand;

        /// <summary>
        /// 탭 헤더 색상
        /// </summary>
        public Gradi gradi { get; } = new Gradi();

        public OnlineDefaultViewModel(MainWindowViewModel mainWindowViewModel)
        {
            this.mainWindowViewModel = mainWindowViewModel;

            // 처음에는 작성등록 탭
            gradi.Default();
            gradi.SetFocus("post");
            // The constructor sets the starting page without calling ChangeSize, unlike
            // PostTabCommand.
            currentPageViewModel = mainWindowViewModel.postWorkViewModel;
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; OnPropertyChanged("UserName"); }
        }

        public string DDay
        {
            get { return _DDay; }
            set { _DDay = value; OnPropertyChanged("DDay"); }
        }

        public IPageViewModel currentPageViewModel
        {
            get { return _currentPageViewModel; }
            set { _currentPageViewModel = value; OnPropertyChanged("currentPageViewModel"); }
        }

        public ICommand PostTabCommand
        {
            get
            {
                // The command is built once, but the lambda reads the tab's view model from
                // mainWindowViewModel each time it runs.
                if (_PostTabCommand == null)
                    _PostTabCommand = new RelayCommand(param => ShowTab("post", mainWindowViewModel.postWorkViewModel, mainWindowViewModel.postWorkViewModel.ChangeSize));
                return _PostTabCommand;
            }
        }

        public ICommand BackupTabCommand
        {
            get
            {
                if (_BackupTabCommand == null)
                    _BackupTabCommand = new RelayCommand(param => ShowTab("backup", mainWindowViewModel.backPostWorkViewModel, mainWindowViewModel.backPostWorkViewModel.ChangeSize));
                return _BackupTabCommand;
            }
        }

        /// <summary>
        /// 탭 전환: 헤더 색상, 창 크기에 맞춘 목록 너비, 보여줄 탭
        /// </summary>
        private void ShowTab(string tab, IPageViewModel page, Action<Window> changeSize)
        {
            gradi.Default();
            gradi.SetFocus(tab);
            // Each tab's own ChangeSize is passed in, so only the tab being shown is resized to
            // the main window's current size. This happens before the page switch, so its layout
            // values are set before it becomes current.
            changeSize(Module_Main._mainWindow);
            currentPageViewModel = page;
        }
    }
}
