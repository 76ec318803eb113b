/*
 * ICommand implementation that wraps delegates and has an async mode. In that mode IsExecuting
 * stays true until the returned task ends, and CanExecute reports false meanwhile. Each change of
 * IsExecuting raises PropertyChanged and CanExecuteChanged so bound controls re-query.
 * CanExecuteChanged handlers are split between a weak event source and a strongly held list. The
 * extension method lets code holding only an ICommand raise the event when it is a
 * DelegateCommand.
 */
using VelteVik.Common;
using System;
using System.Reactive.Linq;
using System.Reflection;

namespace LorneRo.Shared.ViewModel
{
    public static class DelegateCommandExtensions
    {
        public static void InvokeCanExecuteChanged(this System.Windows.Input.ICommand command)
        {
            command.As<DelegateCommand>()?.InvokeCanExecuteChanged();
        }
    }

    public class DelegateCommand : ObservableBase, System.Windows.Input.ICommand
    {
        /// <summary>
        /// When false, tasks started by Execute are waited on synchronously instead of tracked in
        /// the background; the constructor's existing task is always tracked.
        /// </summary>
        public static bool AllowAsync { get; set; } = true;

        public bool IsAsync { get; protected set; }

        private bool _isExecuting;
        public bool IsExecuting
        {
            get { return _isExecuting; }
            protected set
            {
                if (_isExecuting == value) return;

                _isExecuting = value;
                OnPropertyChanged("IsExecuting");
                InvokeCanExecuteChanged();
            }
        }

        public String Label { get; set; }
        public String IsExecutingLabel { get; set; }

        public Func<Object, bool> CanExecuteDelegate { get; set; }
        public Action<Object> ExecuteDelegate { get; set; }


        private event EventHandler _canExecuteChangedHandler;

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Handlers with a target or a static method go to the weak source; one with no
                // method info, or an instance method with a null target, is held strongly.
                if (value.GetMethodInfo() != null && (value.GetMethodInfo().IsStatic || value.Target != null))
                {
                    _canExecuteChanged.Subscribe(value);
                }
                else
                {
                    _canExecuteChangedHandler += value;
                }
            }
            remove
            {
                if (value.GetMethodInfo() != null && (value.GetMethodInfo().IsStatic || value.Target != null))
                {
                    _canExecuteChanged.Unsubscribe(value);
                }
                else
                {
                    _canExecuteChangedHandler -= value;
                }
            }
        }

        private WeakEventSourceWithArgs<EventArgs> _canExecuteChanged = new WeakEventSourceWithArgs<EventArgs>();

        public DelegateCommand(Func<Object, bool> canExecute, Action<Object> execute)
        {
            CanExecuteDelegate = canExecute;
            ExecuteDelegate = execute;
        }

        public DelegateCommand(Func<bool> canExecute, Action execute)
        {
            CanExecuteDelegate = (parameter) => canExecute();
            ExecuteDelegate = (parameter) => execute();
        }

        public DelegateCommand(Func<bool> canExecute, Func<System.Threading.Tasks.Task> execute)
            : this(canExecute, execute, null)
        { }

        /// <summary>
        /// A non-null existingExecute marks the command as executing from construction until that
        /// task ends; null leaves it idle.
        /// </summary>
        public DelegateCommand(Func<bool> canExecute, Func<System.Threading.Tasks.Task> execute, System.Threading.Tasks.Task existingExecute)
        {
            IsAsync = true;

            CanExecuteDelegate = (parameter) => canExecute();
            ExecuteDelegate = (parameter) => BindIsExecutingToTask(execute(), false);
            BindIsExecutingToTask(existingExecute, true);
        }

        public bool CanExecute(object parameter)
        {
            // Sync commands ignore IsExecuting and depend only on the delegate.
            return (!IsAsync || !IsExecuting) && CanExecuteDelegate(parameter);
        }

        public void Execute(object parameter)
        {
            // Sync commands set false; async ones set true before starting, and
            // BindIsExecutingToTask clears it when the task ends.
            IsExecuting = IsAsync;
            ExecuteDelegate(parameter);
        }

        public void InvokeCanExecuteChanged()
        {
            _canExecuteChanged.Raise(this, EventArgs.Empty);

            // Strongly held handlers are called one at a time; one that throws is removed so it is
            // not called again, and the rest still run.
            foreach (var handler in _canExecuteChangedHandler?.GetInvocationList() ?? new Delegate[] { })
            {
                try
                {
                    handler.DynamicInvoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    _canExecuteChangedHandler -= (EventHandler)handler;
                }
            }
        }

        /// <summary>Raises CanExecuteChanged whenever the given property of the passed object changes. This is useful when using DelegateCommands in UI bound classes and the canExecute delegate's return value depends on more than just IsExecuting.</summary>
        /// <param name="obj">The object instance associated with the propertyName parameter</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The delegate command instance.</returns>
        public DelegateCommand WatchCanExecuteDependantProperty<T>(T obj, String propertyName) where T : System.ComponentModel.INotifyPropertyChanged, IDisposableContainer
        {
            // Needs an IApp registered in Container, since the change is observed on its
            // SynchronizationContext; the subscription is handed to obj through HoldDisposable,
            // and the command is returned for chaining.
            obj.ObserveProperty(propertyName).ObserveOn(Container.Get<IApp>().SynchronizationContext).Subscribe((args) => InvokeCanExecuteChanged()).HoldDisposable(obj);
            return this;
        }

        public void BindIsExecutingToTask(System.Threading.Tasks.Task executingTask, bool fromConstructor)
        {
            if (executingTask == null) return;

            if (AllowAsync || fromConstructor)
            {
                IsExecuting = true;
                // The continuation also runs when the task faults or is cancelled, and the reset
                // goes through RunOnUi so bindings update on the UI thread.
                executingTask.ContinueWith((task) =>
                {
                    Container.Get<IApp>().RunOnUi(() => IsExecuting = false);
                });
            }
            else
            {
                // Blocks the caller until the task finishes.
                executingTask.Wait();
                IsExecuting = false;
            }
        }
    }
}
