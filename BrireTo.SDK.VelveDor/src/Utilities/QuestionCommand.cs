using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Windows.Input;
using BrireTo.SDK.LorvaDex.Utilities;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// A command that asks a yes/no question (is an update there? may the meter connect?):
    /// <see cref="Query"/> gives each answer, <see cref="CommandBase"/> whether it is running.
    /// </summary>
    public class QuestionCommand : ICommand
    {
        private readonly ReactiveCommand<Unit, bool> _command;

        public QuestionCommand(Func<Task<bool>> query, IObservable<bool> canExecute = null)
        {
            if (query == null)
            {
                throw new ArgumentNullException(nameof(query));
            }

            _command = ReactiveCommand.CreateFromTask(query, canExecute);
            CommandBase = new ExecutingCommand(_command);
        }

        /// <summary>
        /// The answers, one per execution.
        /// </summary>
        public IObservable<bool> Query => _command;

        /// <summary>
        /// The command as its running state: true while it executes.
        /// </summary>
        public ExecutingCommand CommandBase { get; }

        public event EventHandler CanExecuteChanged
        {
            add => CommandBase.CanExecuteChanged += value;
            remove => CommandBase.CanExecuteChanged -= value;
        }

        public bool CanExecute(object parameter) => CommandBase.CanExecute(parameter);

        public void Execute(object parameter) => CommandBase.Execute(parameter);

        /// <summary>
        /// Asks the question; false when it could not be asked (not executable, or it failed).
        /// </summary>
        public async Task<bool> SafeExecute()
        {
            try
            {
                if (!await _command.CanExecute.FirstAsync())
                {
                    return false;
                }

                return await _command.Execute().ToTask().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Error("Command failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Tells the bound views to ask again whether the command can run.
        /// </summary>
        public void SafeOnCanExecuteChanged() => CommandBase.SafeOnCanExecuteChanged();
    }

    /// <summary>
    /// A reactive command seen as its running state: observers get true when it starts and false
    /// when it ends.
    /// </summary>
    public class ExecutingCommand : ICommand, IObservable<bool>
    {
        private readonly ICommand _command;
        private readonly IObservable<bool> _isExecuting;

        public ExecutingCommand(ReactiveCommand<Unit, bool> command)
        {
            _command = command ?? throw new ArgumentNullException(nameof(command));
            _isExecuting = command.IsExecuting;
            _command.CanExecuteChanged += (s, e) => SafeOnCanExecuteChanged();
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _command.CanExecute(parameter);

        public void Execute(object parameter) => _command.Execute(parameter);

        public IDisposable Subscribe(IObserver<bool> observer) => _isExecuting.Subscribe(observer);

        /// <summary>
        /// Raises <see cref="CanExecuteChanged"/> on the UI thread; a failing handler is logged, not
        /// thrown.
        /// </summary>
        public void SafeOnCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler == null)
            {
                return;
            }

            IoC.DispatcherHelper.CheckBeginInvokeOnUi(() =>
            {
                try
                {
                    handler(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    Log.Error("CanExecuteChanged handler failed", ex);
                }
            });
        }
    }

    public static class CommandExtensions
    {
        /// <summary>
        /// Executes the command; the task ends with its result.
        /// </summary>
        public static Task<TResult> ExecuteAsync<TResult>(this ReactiveCommandBase<Unit, TResult> command) =>
            command.Execute(Unit.Default).ToTask();
    }
}
