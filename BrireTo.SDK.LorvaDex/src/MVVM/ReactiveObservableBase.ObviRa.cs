using System.Runtime.CompilerServices;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.MVVM
{
    public abstract partial class ReactiveObservableBase
    {
        /// <summary>
        /// Sets the field and raises the change of the calling property when the value differs.
        /// </summary>
        protected TRet RaiseAndSetIfChanged<TRet>(ref TRet backingField, TRet newValue, [CallerMemberName] string propertyName = null) =>
            IReactiveObjectExtensions.RaiseAndSetIfChanged(this, ref backingField, newValue, propertyName);

        /// <summary>
        /// Raises the change of the calling property.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            IReactiveObjectExtensions.RaisePropertyChanged(this, propertyName);
    }
}
