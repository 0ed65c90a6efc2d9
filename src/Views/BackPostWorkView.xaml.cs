/*
 * Code-behind for the backup tab. Opening the account or band drop-down runs the view model's
 * ImportAccountCommand or AccountBandListCommand, so DataContext must be a BackPostWorkViewModel.
 */
using System;
using System.Windows.Controls;
using 밴드등록기.ViewModels;

namespace 밴드등록기.Views
{
    /// <summary>
    /// 백업 탭
    /// </summary>
    public partial class BackPostWorkView : UserControl
    {
        public BackPostWorkView()
        {
            InitializeComponent();
        }

        // 검증된 계정이 없으면 안내
        private void AccountBox_DropDownOpened(object sender, EventArgs e)
        {
            ((BackPostWorkViewModel)DataContext).ImportAccountCommand.Execute(null);
        }

        // 선택한 계정이 없으면 안내
        private void BandBox_DropDownOpened(object sender, EventArgs e)
        {
            ((BackPostWorkViewModel)DataContext).AccountBandListCommand.Execute(null);
        }
    }
}
