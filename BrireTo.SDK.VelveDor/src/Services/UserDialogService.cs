using System;
using System.Threading.Tasks;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// The dialogs the device panel shows the user. Each call hands the dialog to the dialog
    /// service, which asks its view to show it; the task ends with the answer the user closed it
    /// with.
    /// </summary>
    public interface IUserDialogService
    {
        Task<LDMessageBoxResult> ShowMessageDialog(MessageDialogViewModel dialog);

        Task<bool?> ShowUnhideMeterDialog(UnhideMeterDialogViewModel dialog);

        Task<bool?> ShowPushSettingsToAllMetersDialog(PushSettingsDialogViewModel dialog);
    }

    /// <summary>
    /// Shows the dialogs through an <see cref="ILDDialogService"/>: the registered one, else the
    /// default.
    /// </summary>
    public class UserDialogService : IUserDialogService
    {
        private readonly ILDDialogService _dialogService;

        public UserDialogService()
            : this(IoC.Get<ILDDialogService>() ?? DialogService.Default)
        {
        }

        public UserDialogService(ILDDialogService dialogService)
        {
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        }

        public Task<LDMessageBoxResult> ShowMessageDialog(MessageDialogViewModel dialog) =>
            _dialogService.ShowMessageDialog(dialog);

        public Task<bool?> ShowUnhideMeterDialog(UnhideMeterDialogViewModel dialog) =>
            _dialogService.ShowCustomModalDialog(dialog);

        public Task<bool?> ShowPushSettingsToAllMetersDialog(PushSettingsDialogViewModel dialog) =>
            _dialogService.ShowCustomModalDialog(dialog);
    }
}
