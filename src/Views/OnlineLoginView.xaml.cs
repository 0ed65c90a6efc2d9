using System.Windows;
using System.Windows.Controls;
using 밴드등록기.ViewModels;

namespace 밴드등록기.Views
{
    /// <summary>
    /// 로그인 페이지
    /// </summary>
    public partial class OnlineLoginView : UserControl
    {
        public OnlineLoginView()
        {
            InitializeComponent();
        }

        // PasswordBox는 바인딩이 안 되므로 입력할 때마다 userPwd에 넣음
        private void PwdBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((OnlineLoginViewModel)DataContext).userPwd = pwdBox.Password;
        }
    }
}
