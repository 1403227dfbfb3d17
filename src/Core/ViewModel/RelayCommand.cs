using System;
using System.Windows.Input;

namespace Calc.Core.ViewModel
{
    /// <summary>
    /// A command that can always run and runs the given action.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _action;

        public RelayCommand(Action action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
