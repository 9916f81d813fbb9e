/*
 * Two commands, one plain and one taking a typed parameter, wrap an async delegate and ignore any
 * run asked for while an earlier run is still being awaited. Each instance keeps its own
 * _isExecuting flag. The flag is set before the delegate is awaited and cleared in a finally
 * block, so a delegate that throws still lets the next tap run. CanExecute returns true in both
 * classes, so bound buttons stay enabled and the guard sits in ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;

namespace Cyvirex.Helpers.Command
{
    /// <summary>
    /// Runs one execution at a time: an execution asked for while one runs is ignored, so a double
    /// tap runs the action once.
    /// </summary>
    public class AsyncSingleCommand : IAsyncCommand
    {
        private readonly Func<Task> _execute;
        private bool _isExecuting;

        public AsyncSingleCommand(Func<Task> execute) => _execute = execute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter) => await ExecuteAsync();

        public async Task ExecuteAsync()
        {
            // A call that arrives while the flag is set returns a completed task without running
            // the delegate.
            if (_isExecuting)
                return;

            _isExecuting = true;
            try
            {
                await _execute();
            }
            finally
            {
                _isExecuting = false;
            }
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class AsyncSingleCommand<T> : IAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private bool _isExecuting;

        public AsyncSingleCommand(Func<T, Task> execute) => _execute = execute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        /// <summary>
        /// A parameter that is not a T, null included, fails the pattern match and becomes
        /// default(T) instead of causing a cast error.
        /// </summary>
        public async void Execute(object parameter) => await ExecuteAsync(parameter is T value ? value : default);

        public async Task ExecuteAsync(T parameter)
        {
            if (_isExecuting)
                return;

            _isExecuting = true;
            try
            {
                await _execute(parameter);
            }
            finally
            {
                _isExecuting = false;
            }
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
