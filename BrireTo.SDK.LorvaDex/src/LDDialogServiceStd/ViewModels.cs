using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;

namespace BrireTo.SDK.LDDialogServiceStd.ViewModels
{
    /// <summary>
    /// A message with buttons. The view shows it and calls <see cref="Close"/> with the button the
    /// user pressed.
    /// </summary>
    public class MessageDialogViewModel : ReactiveObject
    {
        private readonly TaskCompletionSource<LDMessageBoxResult> _closed =
            new TaskCompletionSource<LDMessageBoxResult>(TaskCreationOptions.RunContinuationsAsynchronously);

        private string _title;
        private string _message;
        private LDMessageBoxButton _button;
        private LDMessageBoxImage _image;
        private LDMessageBoxResult _dialogResult;

        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        public string Message
        {
            get => _message;
            set => this.RaiseAndSetIfChanged(ref _message, value);
        }

        public LDMessageBoxButton Button
        {
            get => _button;
            set
            {
                this.RaiseAndSetIfChanged(ref _button, value);
                this.RaisePropertyChanged(nameof(Results));
            }
        }

        public LDMessageBoxImage Image
        {
            get => _image;
            set => this.RaiseAndSetIfChanged(ref _image, value);
        }

        /// <summary>
        /// The button the dialog was closed with; None while it is open.
        /// </summary>
        public LDMessageBoxResult DialogResult
        {
            get => _dialogResult;
            private set => this.RaiseAndSetIfChanged(ref _dialogResult, value);
        }

        /// <summary>
        /// The answers the buttons give, in the order they are shown.
        /// </summary>
        public IReadOnlyList<LDMessageBoxResult> Results
        {
            get
            {
                switch (Button)
                {
                    case LDMessageBoxButton.OKCancel:
                        return new[] { LDMessageBoxResult.OK, LDMessageBoxResult.Cancel };
                    case LDMessageBoxButton.YesNo:
                        return new[] { LDMessageBoxResult.Yes, LDMessageBoxResult.No };
                    case LDMessageBoxButton.YesNoCancel:
                        return new[] { LDMessageBoxResult.Yes, LDMessageBoxResult.No, LDMessageBoxResult.Cancel };
                    default:
                        return new[] { LDMessageBoxResult.OK };
                }
            }
        }

        public bool IsClosed => _closed.Task.IsCompleted;

        /// <summary>
        /// Ends with the answer when the dialog is closed.
        /// </summary>
        public Task<LDMessageBoxResult> WhenClosed => _closed.Task;

        /// <summary>
        /// Closes the dialog with the answer; later calls change nothing.
        /// </summary>
        public void Close(LDMessageBoxResult result)
        {
            if (_closed.Task.IsCompleted)
                return;

            DialogResult = result;
            _closed.TrySetResult(result);
            this.RaisePropertyChanged(nameof(IsClosed));
        }
    }

    /// <summary>
    /// A request to pick files to open or a file to save. The view shows it and calls
    /// <see cref="Close"/> with the user's choice.
    /// </summary>
    public class FileDialogViewModel : ReactiveObject
    {
        private readonly TaskCompletionSource<bool?> _closed =
            new TaskCompletionSource<bool?>(TaskCreationOptions.RunContinuationsAsynchronously);

        private Task _initialization;
        private string _title;
        private string _filter;
        private bool _multiSelect;
        private string _directoryName;
        private string _defaultPath;
        private bool _shouldShowFileDialog = true;
        private bool? _result;
        private IReadOnlyList<string> _fullFileNames = Array.Empty<string>();

        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        /// <summary>
        /// The file types offered, as "Name|*.ext;*.EXT" pairs joined by '|'.
        /// </summary>
        public string Filter
        {
            get => _filter;
            set => this.RaiseAndSetIfChanged(ref _filter, value);
        }

        public bool MultiSelect
        {
            get => _multiSelect;
            set => this.RaiseAndSetIfChanged(ref _multiSelect, value);
        }

        /// <summary>
        /// The folder the dialog opens in.
        /// </summary>
        public string DirectoryName
        {
            get => _directoryName;
            set => this.RaiseAndSetIfChanged(ref _directoryName, value);
        }

        /// <summary>
        /// The folder used when <see cref="DirectoryName"/> is missing.
        /// </summary>
        public string DefaultPath
        {
            get => _defaultPath;
            set => this.RaiseAndSetIfChanged(ref _defaultPath, value);
        }

        /// <summary>
        /// Whether the user wants the dialog shown again next time.
        /// </summary>
        public bool ShouldShowFileDialog
        {
            get => _shouldShowFileDialog;
            set => this.RaiseAndSetIfChanged(ref _shouldShowFileDialog, value);
        }

        /// <summary>
        /// True when the user chose, false when cancelled, null while open.
        /// </summary>
        public bool? Result
        {
            get => _result;
            private set => this.RaiseAndSetIfChanged(ref _result, value);
        }

        /// <summary>
        /// The full names of the chosen files.
        /// </summary>
        public IReadOnlyList<string> FullFileNames
        {
            get => _fullFileNames;
            private set => this.RaiseAndSetIfChanged(ref _fullFileNames, value);
        }

        /// <summary>
        /// Started on first use, after the properties are set: settles the folder the dialog opens
        /// in (<see cref="DirectoryName"/>, else <see cref="DefaultPath"/>, whichever exists).
        /// </summary>
        public Task Initialization => _initialization ?? (_initialization = Task.Run(() =>
        {
            if (string.IsNullOrEmpty(DirectoryName) || !Directory.Exists(DirectoryName))
                DirectoryName = !string.IsNullOrEmpty(DefaultPath) && Directory.Exists(DefaultPath) ? DefaultPath : DirectoryName;
        }));

        public Task<bool?> WhenClosed => _closed.Task;

        /// <summary>
        /// Closes the dialog: with files chosen, or cancelled when <paramref name="fileNames"/> is
        /// null or empty. Later calls change nothing.
        /// </summary>
        public void Close(IEnumerable<string> fileNames)
        {
            if (_closed.Task.IsCompleted)
                return;

            var names = fileNames?.Where(n => !string.IsNullOrWhiteSpace(n)).ToList() ?? new List<string>();
            if (!MultiSelect && names.Count > 1)
                names = names.Take(1).ToList();

            FullFileNames = names;
            Result = names.Count > 0;
            _closed.TrySetResult(Result);
        }
    }
}
