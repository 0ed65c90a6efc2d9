/*
 * Hosts a CefSharp Chromium browser in a window that work classes drive and write progress to. The
 * two main constructors take either a PostWorkViewModel with a ChromeWork or a
 * BackPostWorkViewModel with a BackChromeWork. Each creates a GChrome around this window and
 * points resultLog at the on-screen log text. Workers report through PrintWorkLog and finish
 * through SendResult, which sets the dialog result and can raise Module_Main.IsWorkStop.
 */
using CefSharp.Wpf;
using System;
using System.Windows;
using 밴드등록기.WindowController;
using System.Management;
using System.Windows.Controls;
using System.Windows.Threading;
using 밴드등록기.Helper;
using Newtonsoft.Json;
using 밴드등록기.ViewModels;
using 밴드등록기.Works;

namespace 밴드등록기.Windows
{
    public partial class Win_WebBrowser : System.Windows.Window
    {
        /// <summary>
        /// Each main constructor creates this with the window passed in, and the finalizer clears
        /// its TaskManager.
        /// </summary>
        public GChrome gChrome { get; set; }
        public ChromeWork gChromeWorker { get; set; }
        public BackChromeWork gBackChromeWorker { get; set; }
       
        /// <summary>
        /// PrintWorkLog writes here, and only the two main constructors set it, to logTextBlock.
        /// </summary>
        public TextBlock resultLog { get; set; }
        public PostWorkViewModel postWorkViewModel;
        public BackPostWorkViewModel backPostWorkViewModel; 

        public Win_WebBrowser(PostWorkViewModel postView , ChromeWork chromeWorker)
        {
            this.InitializeComponent();
            postWorkViewModel = postView; 
            this.gChrome = new GChrome(this);
            this.resultLog = this.logTextBlock;
            this.gChromeWorker = chromeWorker;
            this.Label_Title1.Content = "";
            this.workFooter.Visibility = Visibility.Visible;
            this.previewFooter.Visibility = Visibility.Hidden;
        }


        ~Win_WebBrowser()
        {
            DispatcherService.Invoke(() =>
            {
                ChromeBrowser.Dispose();
                this.gChrome.TaskManager = null;
            });
        }
        /// <summary>
        /// 새글작성창 
        /// </summary>
        /// <param name="backPostView"></param>
        /// <param name="backChromeWorker"></param>
        public Win_WebBrowser(BackPostWorkViewModel backPostView, BackChromeWork backChromeWorker, bool isPreview =false)
        {
            // In preview mode the window shows the preview footer and a title. Otherwise the work
            // footer shows and the title stays blank, as in the first constructor.
            this.InitializeComponent();
            this.backPostWorkViewModel = backPostView;
            this.gChrome = new GChrome(this);
            this.resultLog = this.logTextBlock;
            this.gBackChromeWorker = backChromeWorker;
            if (isPreview)
            {
                this.Label_Title1.Content = "게시글 미리보기";
                this.workFooter.Visibility = Visibility.Hidden;
                this.previewFooter.Visibility = Visibility.Visible;
            }
            else
            {
                this.Label_Title1.Content = "";
                this.workFooter.Visibility = Visibility.Visible;
                this.previewFooter.Visibility = Visibility.Hidden;
            }
          
        }

        public Win_WebBrowser(string linkPath)
        {
            this.InitializeComponent();
            
        }

        /// <summary>
        /// When workStop is true, Module_Main.IsWorkStop is set first, then DialogResult is set and
        /// the window closes. Any exception from these steps is swallowed, such as the one WPF
        /// throws when DialogResult is set on a window not opened with ShowDialog.
        /// </summary>
        public void SendResult(bool boolResult, bool workStop = false)
        {
            try
            {
                if (workStop)
                {
                    Module_Main.IsWorkStop = true;
                }
                this.DialogResult = boolResult;
                this.Close();
                this.Close();
            }
            catch (Exception ex)
            {
            }
            
        }

        public void WorkStop()
        {
            try
            {
                Module_Main.workThread.Abort();
                Module_Main.loginThread.Abort();
                Module_Main.backWorkThread.Abort();
            }
            catch (Exception ex)
            {
            }
            
        }

        /// <summary>
        /// Off the UI thread the method first runs itself through the dispatcher. In either case it
        /// returns the ChromeBrowser control.
        /// </summary>
        public ChromiumWebBrowser GetBrowser()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() =>
                 {
                     this.GetBrowser();
                 });
            }
            return ChromeBrowser;
        }

        /// <summary>
        /// The update goes through DispatcherService so that worker threads can call this method.
        /// Each call replaces the log text rather than appending to it.
        /// </summary>
        public void PrintWorkLog(string text)
        {
            DispatcherService.Invoke(() =>
            {
                this.resultLog.Text = text;
            });
           
        }

        /// <summary>
        /// The stop button reports false and sets the shared stop flag.
        /// </summary>
        private void WorkStopBtn_Click(object sender, RoutedEventArgs e)
        {
            this.SendResult(false, true);
        }

        /// <summary>
        /// The OK button reports true and leaves the stop flag untouched.
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            this.SendResult(true, false);
           
        }
    }
   
}
