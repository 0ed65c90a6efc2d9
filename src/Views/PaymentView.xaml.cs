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

        // 기간을 고르면 금액과 만료 예정일 다시 계산
        private void PeriodBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (periodBox.SelectedItem != null)
                ((PaymentViewModel)DataContext).MonthChangeCommand.Execute(null);
        }
    }
}
