using System.Reactive.Disposables;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    public partial class DfuMeterTypeDialogViewModel
    {
        /// <summary>
        /// Starts the dialog's subscriptions and picks the type its check boxes say.
        /// </summary>
        private Task InitializeAsync()
        {
            this._disposables = new CompositeDisposable();
            this.InitializeDisposables(this._disposables);
            this.SelectedDfuMeterType = this._isMx21Checked ? MeterType.Mx21 : MeterType.M250;
            return Task.CompletedTask;
        }
    }
}
