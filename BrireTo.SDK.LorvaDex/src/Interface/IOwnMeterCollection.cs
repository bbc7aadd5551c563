using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// The meters the application itself holds open.
    /// </summary>
    public interface IOwnMeterCollection
    {
        ObservableCollection<ILegacyCompliant> MeterCollection { get; }

        /// <summary>
        /// Raised when the password of a meter in the collection changed.
        /// </summary>
        event EventHandler PasswordChanged;

        void CloseAll<T>() where T : ILegacyCompliant;

        void CloseAllSpartans();

        /// <summary>
        /// How many meters of the collection match <paramref name="predicate"/>; none when there is
        /// no collection.
        /// </summary>
        int CountMatching(Func<ILegacyCompliant, bool> predicate) =>
            MeterCollection?.Count(predicate ?? throw new ArgumentNullException(nameof(predicate))) ?? 0;
    }
}
