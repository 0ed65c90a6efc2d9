/*
 * Backs the band selection window for one WorkAccount. It exposes that account's own band
 * collection without copying it, so the checks made in the window stay on the account's Band
 * objects. The confirm command writes the number of checked bands into the account's displayBand
 * and then closes the window.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using 밴드등록기.Models;
using 밴드등록기.Utils;

namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// 계정의 밴드 목록에서 작업할 밴드 선택 (작성등록 탭과 백업 탭이 함께 씀)
    /// </summary>
    public class Win_BandListBoxViewModel : ObservableObject
    {
        private WorkAccount workAccount;

        private ICommand _ConfirmCommand;

        public Win_BandListBoxViewModel(object owner, WorkAccount workAccount)
        {
            this.workAccount = workAccount;
        }

        public ObservableCollection<Band> workAccountBandList
        {
            get { return workAccount.workAccountBandList; }
        }

        public ICommand ConfirmCommand
        {
            get
            {
                if (_ConfirmCommand == null)
                    _ConfirmCommand = new RelayCommand(param =>
                    {
                        // For example, 3 checked bands give "3개 밴드 선택"; when none are checked the
                        // text shows 0.
                        workAccount.displayBand = workAccountBandList.Count(band => band.isChecked).ToString() + "개 밴드 선택";
                        Module_Main.WindowClose(Module_Main._setBandListWindow);
                    });
                return _ConfirmCommand;
            }
        }
    }
}
