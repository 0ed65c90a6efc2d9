using System.Windows.Controls;
using 밴드등록기.ViewModels;

namespace 밴드등록기.Views
{
    /// <summary>
    /// 결제 페이지
    /// </summary>
    public partial class PaymentView : UserControl
    {
        public PaymentView()
        {
            InitializeComponent();
        }

        // 사용자가 기간을 고르면 금액과 만료 예정일 다시 계산
        // 페이지가 숨겨진 동안의 선택(시작 시 바인딩, Init)은 건너뜀: 금액과 날짜는 Init이 정함
        private void PeriodBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (periodBox.IsVisible && periodBox.SelectedItem != null)
                ((PaymentViewModel)DataContext).MonthChangeCommand.Execute(null);
        }
    }
}
