/*
 * Code-behind for a window whose constructor only loads its XAML layout. It holds no state,
 * handlers or logic of its own.
 */
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using 밴드등록기.Helper;
using 밴드등록기.Utils;
using Newtonsoft.Json;
using 밴드등록기.ViewModels;

namespace 밴드등록기.Windows
{
    /// <summary>
    /// Win_BandListBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Win_BandListBox : System.Windows.Window
    {
        public Win_BandListBox()
        {
            this.InitializeComponent();
  
        }
    }
}
