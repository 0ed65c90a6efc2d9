using System.Windows.Controls;

namespace 밴드등록기.Views
{
    /// <summary>
    /// 로그인 후 작업 페이지 (작성등록, 백업 탭)
    /// </summary>
    public partial class OnlineDefaultView : UserControl
    {
        public OnlineDefaultView()
        {
            InitializeComponent();
        }
    }
}
