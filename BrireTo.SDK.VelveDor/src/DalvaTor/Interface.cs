using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.LDDialogServiceStd.Interface;

namespace BrireTo.SDK.DalvaTor.Interface
{
    /// <summary>
    /// The application's global settings: the flags kept from earlier versions, by name.
    /// </summary>
    public interface IGlobalSettings
    {
        IDictionary<string, bool> LegacyVariables { get; }

        /// <summary>
        /// Writes the settings out.
        /// </summary>
        void Save();
    }

    /// <summary>
    /// Shows dialogs that belong to the meters of a device container.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// What holds the meters the dialogs are about (the device panel).
        /// </summary>
        object DeviceContainer { get; }

        /// <summary>
        /// Shows <paramref name="dialog"/> modally; ends with its result when the view closes it.
        /// </summary>
        Task<bool?> ShowCustomModalDialog(ICustomDialogViewModel dialog);
    }
}
