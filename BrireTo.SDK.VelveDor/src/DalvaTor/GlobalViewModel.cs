using BrireTo.SDK.LDDialogServiceStd;

namespace BrireTo.SDK.DalvaTor.ViewModels
{
    /// <summary>
    /// The services the whole application shares: the file dialogs.
    /// </summary>
    public class GlobalViewModel
    {
        public GlobalViewModel()
            : this(new FileDialogService())
        {
        }

        public GlobalViewModel(FileDialogService fileDialogService)
        {
            FileDialogService = fileDialogService ?? new FileDialogService();
        }

        /// <summary>
        /// Asks the view for files to open and save.
        /// </summary>
        public FileDialogService FileDialogService { get; }
    }
}
