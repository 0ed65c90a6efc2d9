/*
 * Code-behind for a simple message window that the user dismisses by clicking the close image or
 * by pressing Return or Space. Dismissing only closes the window and reports no answer.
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
    /// Win_MessageBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Win_MessageBox : System.Windows.Window
    {
        public Win_MessageBox()
        {
            this.InitializeComponent();
  
        }
       
        private void IMG_CLOSE_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return and Space both dismiss the box, so the usual confirm key closes it too. Every
            // other key is ignored.
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Space) this.Close(); 
        }

        private void Bd_Cancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           
        }
    }
}
