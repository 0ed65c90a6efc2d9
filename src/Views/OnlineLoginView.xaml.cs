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
            // 로그인 페이지가 다시 보일 때마다 userPwd를 비밀번호 칸에 다시 보여줌 (로그아웃 후 빈 칸)
            IsVisibleChanged += (sender, e) =>
            {
                if (IsVisible && DataContext != null)
                    pwdBox.Password = ((OnlineLoginViewModel)DataContext).userPwd;
            };
        }

        // PasswordBox는 바인딩이 안 되므로 입력할 때마다 userPwd에 넣음
        private void PwdBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((OnlineLoginViewModel)DataContext).userPwd = pwdBox.Password;
        }
    }
}
