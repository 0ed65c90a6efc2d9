/*
 * ICommand wrapper that runs the given delegate with the command parameter. CanExecute is always
 * true. CanExecuteChanged subscribers are handed to CommandManager.RequerySuggested instead of
 * being stored here.
 */
using System;
using System.Windows.Input;

namespace 밴드등록기.Utils
{
    /// <summary>
    /// 버튼 등에서 실행할 동작을 담는 명령
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
