/*
 * Wraps delegates as a WPF ICommand that logs failures instead of throwing them. Execute and
 * CanExecute run the stored delegates inside try/catch and pass any exception to Logger.Error.
 * Handlers subscribed to CanExecuteChanged are attached both to CommandManager.RequerySuggested,
 * for WPF's automatic requery, and to a private event that NotifyCanExecuteChanged raises on
 * demand.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Solar.Core
{
    public class LegacyRelayCommand : ICommand
    {
        private Action<object> _execute;
        private Predicate<object> _canExecute;

        private event EventHandler CanExecuteChangedInternal;

        /// <summary>
        /// Leaves ExecuteAction null, so calling Execute before assigning it ends in a logged
        /// exception.
        /// </summary>
        public LegacyRelayCommand()
        {
        }

        public LegacyRelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public LegacyRelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            ExecuteAction = execute ?? throw new ArgumentNullException(nameof(execute));
            CanExecuteAction = canExecute;
        }

        public Action<object> ExecuteAction
        {
            get { return _execute; }
            set { _execute = value; }
        }

        public Predicate<object> CanExecuteAction
        {
            get { return _canExecute; }
            set { _canExecute = value; }
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            try
            {
                // With no predicate set, the command counts as enabled; a predicate that throws
                // disables it by returning false.
                return CanExecuteAction?.Invoke(parameter) ?? true;
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
                return false;
            }
        }
            
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
                this.CanExecuteChangedInternal += value;
            }
            remove
            {
                // Removal mirrors add so a handler leaves both events.
                CommandManager.RequerySuggested -= value;
                this.CanExecuteChangedInternal -= value;
            }
        }

        public void Execute(object parameter)
        {
            try 
            { 
                this.ExecuteAction(parameter); 
            }
            catch (Exception e) 
            {
                Logger.Error(e, true);
            }
        }

        public void NotifyCanExecuteChanged() 
        { 
            this.CanExecuteChangedInternal?.Invoke(this, EventArgs.Empty); 
        }
    }
}
