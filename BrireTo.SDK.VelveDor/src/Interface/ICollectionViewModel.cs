using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// An entry of the device panel that holds others (a project, "not in project").
    /// </summary>
    public interface ICollectionViewModel : ITabViewModel
    {
        ObservableCollection<ITabViewModel> MeterList { get; }

        /// <summary>
        /// The id the collection is stored under: the project id, or the "not in project" id.
        /// </summary>
        int GetIdentifier();

        /// <summary>
        /// The meters below this collection, at any depth, hidden ones included.
        /// </summary>
        IEnumerable<IMeterViewModel> GetMeterModelCollection();
    }

    /// <summary>
    /// A project of the device panel.
    /// </summary>
    public interface IProjectViewModel : ICollectionViewModel
    {
    }
}
