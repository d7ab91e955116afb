using System;
using System.Windows.Input;

namespace DlaNexo_WPF.ViewModels.Commands
{
    /// <summary>
    /// Wraps either a parameterless action or one taking the command parameter. Each constructor
    /// sets only one of them.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Pola składowe
        private readonly Action _executeNoParam;
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Inicjuje nową instancję klasy RelayCommand wykonującej działanie bez parametrów
        /// </summary>
        public RelayCommand(Action execute)
            : this(execute, null)
        {

        }

        /// <summary>
        /// Inicjuje nową instancję klasy RelayCommand wykonującej działanie bez parametrów, Action udostępnia metodę CanExecute
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _executeNoParam = execute;

            // Without a condition the command can always execute. A parameterless condition is
            // wrapped to ignore the parameter.
            _canExecute = canExecute == null ? (_ => true) : new Predicate<object>(_ => canExecute());
        }

        /// <summary>
        /// Inicjuje nową instancję klasy RelayCommand.
        /// </summary>
        /// <param name="execute">Delegat, który zawiera logikę metody Execute obiektu RelayCommand.</param>
        /// <param name="canExecute">Delegat, który zawiera logikę metody CanExecute obiektu RelayCommand.</param>
        /// <exception cref="ArgumentNullException">Parametr execute ma wartość null.</exception>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion

        #region ICommand

        #region Metody
        public bool CanExecute(object parameter)
        {
            // No predicate means the command can always execute.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        /// <summary>
        /// WPF re-queries CanExecute whenever CommandManager raises RequerySuggested.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        #endregion Metody

        #region Funkcje

        /// <summary>
        /// Only one delegate is set per instance, so exactly one runs.
        /// </summary>
        public void Execute(object parameter)
        {
            _executeNoParam?.Invoke();
            _execute?.Invoke(parameter);
        }

        #endregion Funkcje

        #endregion ICommand
    }
}
