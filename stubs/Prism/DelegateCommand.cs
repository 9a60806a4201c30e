// Stand-in for Prism (Prism.Commands.DelegateCommand): an ICommand over delegates.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>A command that calls a delegate and asks another whether it can run.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;
        private readonly SynchronizationContext _context;

        /// <summary>Creates the command; <paramref name="canExecute"/> may be null (always executable).</summary>
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
            _context = SynchronizationContext.Current;
        }

        /// <summary>Raised when the result of CanExecute may have changed.</summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>Runs the command.</summary>
        public void Execute()
        {
            _execute();
        }

        /// <summary>Whether the command can run; true when no predicate was given.</summary>
        public bool CanExecute()
        {
            return _canExecute == null || _canExecute();
        }

        void ICommand.Execute(object parameter)
        {
            Execute();
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        /// <summary>Raises CanExecuteChanged on the context the command was created on.</summary>
        public void RaiseCanExecuteChanged()
        {
            if (_context != null && _context != SynchronizationContext.Current)
            {
                _context.Post(_ => OnCanExecuteChanged(), null);
            }
            else
            {
                OnCanExecuteChanged();
            }
        }

        /// <summary>Raises CanExecuteChanged whenever the property named by <paramref name="propertyExpression"/> changes.</summary>
        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            Expression body = propertyExpression.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            var member = (MemberExpression)body;
            var getOwner = Expression.Lambda<Func<object>>(Expression.Convert(member.Expression, typeof(object))).Compile();
            if (getOwner() is INotifyPropertyChanged owner)
            {
                string name = member.Member.Name;
                owner.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == name)
                    {
                        RaiseCanExecuteChanged();
                    }
                };
            }

            return this;
        }

        private void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
