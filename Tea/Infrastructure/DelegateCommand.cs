/*
 * Wraps an execute delegate and an optional predicate as an ICommand, so each command's work and
 * availability come from whoever constructs it; with no predicate, CanExecute always returns true.
 */
using System;
using System.Windows.Input;

namespace Tea.Infrastructure
{
    public class DelegateCommand : ICommand
    {
        private readonly Func<object, bool> canExecute;
        private readonly Action<object> executeAction;

        public DelegateCommand(Action<object> executeAction) : this(executeAction, null)
        {
        }

        /// <summary>
        /// executeAction is required, while canExecute may be null, which is what the one-argument
        /// constructor passes.
        /// </summary>
        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
        {
            if (executeAction == null)
            {
                throw new ArgumentNullException("executeAction");
            }

            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            var executeCondition = true;
            var conditionHandler = canExecute;

            if (conditionHandler != null)
            {
                executeCondition = conditionHandler(parameter);
            }

            return executeCondition;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Bound controls re-query CanExecute only when this event fires, so callers must invoke
        /// this after changing any state the predicate reads.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handlers = CanExecuteChanged;
            if (handlers != null)
            {
                handlers(this, new EventArgs());
            }
        }

        public void Execute(object parameter)
        {
            executeAction(parameter);
        }
    }
}
