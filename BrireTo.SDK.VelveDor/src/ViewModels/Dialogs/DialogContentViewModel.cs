using BrireTo.SDK.LorvaDex.MVVM;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// What a busy or progress dialog shows: a header and a line of text under it.
    /// </summary>
    public class DialogContentViewModel : ReactiveObservableBase
    {
        private string _header;
        private string _content;

        public string Header
        {
            get => _header;
            set => RaiseAndSetIfChanged(ref _header, value);
        }

        public string Content
        {
            get => _content;
            set => RaiseAndSetIfChanged(ref _content, value);
        }

        public override string ToString() => string.IsNullOrEmpty(Content) ? Header : $"{Header}: {Content}";
    }
}
