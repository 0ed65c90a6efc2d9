/*
 * Code-behind for the post tab. When the reservation hour or minute box loses focus, the matching
 * PostWorkViewModel command runs its format check, so DataContext must be that view model.
 */
using System.Windows;
using System.Windows.Controls;
using 밴드등록기.ViewModels;

namespace 밴드등록기.Views
{
    /// <summary>
    /// 작성등록 탭
    /// </summary>
    public partial class PostWorkView : UserControl
    {
        public PostWorkView()
        {
            InitializeComponent();
        }

        // 예약 시, 분 입력칸을 벗어나면 형식 검사
        private void ReserveHourBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ((PostWorkViewModel)DataContext).ReserveHourLostFocusCommand.Execute(null);
        }

        /// <summary>
        /// Same as the hour box, but it runs ReserveMinuteLostFocusCommand.
        /// </summary>
        private void ReserveMinuteBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ((PostWorkViewModel)DataContext).ReserveMinuteLostFocusCommand.Execute(null);
        }
    }
}
