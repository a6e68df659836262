// Stand-in for Prism's Microsoft.Practices.Prism.Commands: only the members the app calls.
namespace Microsoft.Practices.Prism.Commands
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that calls delegates.
    /// </summary>
    /// <typeparam name="T">The type of the command's parameter.</typeparam>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand{T}"/> class.
        /// </summary>
        /// <param name="execute">Runs the command.</param>
        /// <param name="canExecute">Tells whether the command can run; null when it always can.</param>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Occurs when whether the command can run may have changed; the stand-in never raises it.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Tells whether the command can run.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True when it can run.</returns>
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute((T)parameter);
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
