/*
 * Code-behind for a yes/no question window that passes the answer to Module_Main.YesNo as the
 * string "Yes" or "No" and then closes. The OK button and the Return or Space keys answer Yes, and
 * the cancel button answers No. The close image closes the window without calling YesNo at all.
 */
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using 밴드등록기.Helper;
using 밴드등록기.Utils;
using Newtonsoft.Json;
using 밴드등록기.ViewModels;

namespace 밴드등록기.Windows
{
    /// <summary>
    /// Win_QuestionBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Win_QuestionBox : System.Windows.Window
    {
        public Win_QuestionBox()
        {
            this.InitializeComponent();
  
        }

        private void IMG_CLOSE_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Bd_OK_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The answer is handed over before Close, and the cancel handler follows the same
            // order.
            Module_Main.YesNo("Yes");
            this.Close();
        }
        private void Bd_Cancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Module_Main.YesNo("No");
            this.Close();
        }


        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keyboard confirmation mirrors the OK button, and other keys do nothing.
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Space)
            {
                Module_Main.YesNo("Yes");
                this.Close();
            }
        }
    }
}
