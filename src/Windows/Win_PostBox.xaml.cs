using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using 밴드등록기.Helper;
using 밴드등록기.Utils;

namespace 밴드등록기.Windows
{
    /// <summary>
    /// Win_PostBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Win_PostBox : System.Windows.Window
    {
        /// <summary>
        /// Only loads the XAML layout, the post form that binds to Win_PostBoxViewModel.
        /// </summary>
        public Win_PostBox()
        {
            this.InitializeComponent();
  
        }
    }
}
