using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.VelveDor.Utility;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// The memory card of a meter as its view shows it: the task running on it and the progress
    /// messages of work whose length is not known, the latest on top.
    /// </summary>
    public class SdCardViewModel : ReactiveObservableBase
    {
        private readonly Stack<string> _indeterminate = new Stack<string>();
        private string _currentTask;

        public string CurrentTask
        {
            get => _currentTask;
            set => RaiseAndSetIfChanged(ref _currentTask, value);
        }

        /// <summary>
        /// Whether work of unknown length is running.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                lock (_indeterminate)
                {
                    return _indeterminate.Count > 0;
                }
            }
        }

        /// <summary>
        /// Shows <paramref name="message"/> as running until it is removed.
        /// </summary>
        public void PushIndeterminateProgress(string message)
        {
            lock (_indeterminate)
            {
                _indeterminate.Push(message);
            }
            CurrentTask = message;
            RaisePropertyChanged(nameof(IsIndeterminate));
        }

        /// <summary>
        /// Ends the latest running message; the one before it shows again.
        /// </summary>
        public void RemoveIndeterminateProgress()
        {
            string current = null;
            lock (_indeterminate)
            {
                if (_indeterminate.Count > 0)
                {
                    _indeterminate.Pop();
                }
                if (_indeterminate.Count > 0)
                {
                    current = _indeterminate.Peek();
                }
            }
            CurrentTask = current;
            RaisePropertyChanged(nameof(IsIndeterminate));
        }
    }

    /// <summary>
    /// The list of a meter's files as its view shows it.
    /// </summary>
    public class MeterFileListViewModel : ReactiveObservableBase
    {
        private SelectMode _selectMode = SelectMode.Multiple;

        /// <summary>
        /// How many files may be selected; none while the list is busy.
        /// </summary>
        public SelectMode SelectMode
        {
            get => _selectMode;
            set => RaiseAndSetIfChanged(ref _selectMode, value);
        }
    }
}
