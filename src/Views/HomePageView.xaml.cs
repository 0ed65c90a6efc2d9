using System.Windows.Controls;

namespace 밴드등록기.Views
{
    /// <summary>
    /// 업체 홈페이지 (계정 찾기, 회원가입)
    /// </summary>
    public partial class HomePageView : UserControl
    {
        public HomePageView()
        {
            InitializeComponent();
        }
    }
}
