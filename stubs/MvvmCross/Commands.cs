// Stand-in for the MvvmCross commands (MvvmCross.Core.ViewModels) in the shapes the app uses:
// MvxCommand, MvxCommand<T> and the 4.x-shaped MvxAsyncCommand<T> : IMvxAsyncCommand, which by
// default refuses a second run while one is going.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
        bool CanExecute();
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// This is protected here, while MvvmCross's RaiseCanExecuteChanged is public, so view
        /// models can call it on a command.
        /// </summary>
        protected void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Execute()
        {
            Execute(null);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public abstract void Execute(object parameter);

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;

        public MvxCommand(Action execute)
        {
            _execute = execute;
        }

        public override void Execute(object parameter)
        {
            _execute();
        }
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand
    {
        private readonly Action<T> _execute;

        public MvxCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public override void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }

    public class MvxAsyncCommand<T> : MvxCommandBase, IMvxAsyncCommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private readonly bool _allowConcurrentExecutions;
        private int _running;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            _execute = execute;
            _canExecute = canExecute;
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public override bool CanExecute(object parameter)
        {
            return (_allowConcurrentExecutions || _running == 0)
                && (_canExecute == null || _canExecute((T)parameter));
        }

        public override async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
                return;
            _running++;
            RaiseCanExecuteChanged();
            try
            {
                await _execute((T)parameter);
            }
            finally
            {
                _running--;
                RaiseCanExecuteChanged();
            }
        }
    }
}
