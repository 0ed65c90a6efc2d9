using System.Windows.Controls;

namespace 밴드등록기.Views
{
    /// <summary>
    /// 작업 상태 영역 (작성등록, 백업 탭 공통)
    /// </summary>
    public partial class WorkStatusView : UserControl
    {
        public WorkStatusView()
        {
            InitializeComponent();
        }
    }
}
