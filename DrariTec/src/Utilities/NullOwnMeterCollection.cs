/*
 * Implements the meter-collection interface with no behaviour: the close calls return at once and
 * the password event keeps no handlers.
 */
using System.Collections.ObjectModel;
using BrireTo.SDK.LorvaDex.Interface;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    public class NullOwnMeterCollection : IOwnMeterCollection
    {
        private readonly ObservableCollection<ILegacyCompliant> _meterCollection;
        /// <summary>
        /// Nothing in the class assigns this property, so it reads as null rather than as an empty
        /// collection.
        /// </summary>
        public ObservableCollection<ILegacyCompliant> MeterCollection { get; }

        #region IOwnMeterCollection

        /// <summary>
        /// Never raised: the collection holds no meters.
        /// </summary>
        public event System.EventHandler PasswordChanged { add { } remove { } }

        public void CloseAll<T>() where T : ILegacyCompliant
        {
        }

        public void CloseAllSpartans()
        {
        }

        #endregion
    }
}
