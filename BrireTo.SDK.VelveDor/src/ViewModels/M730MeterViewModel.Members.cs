using System.Threading.Tasks;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    public partial class M730MeterViewModel
    {
        public M730MeterViewModel()
        {
            _initialization = base.Initialization;
        }

        /// <summary>
        /// The model 730 shows its alert state in the colours all Spartans use.
        /// </summary>
        protected override Task SetAlertStateColor()
        {
            ApplyAlertStateColor();
            return Task.CompletedTask;
        }
    }
}
