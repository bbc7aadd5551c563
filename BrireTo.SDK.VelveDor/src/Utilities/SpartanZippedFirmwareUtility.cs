/*
 * Implements IZippedFirmwareFile over a meter view model, which the constructor keeps in a
 * read-only field for the object's life.
 */
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.VelveDor.Interface;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace BrireTo.SDK.VelveDor.Utilities
{
    public class SpartanZippedFirmwareUtility : IZippedFirmwareFile {
        private readonly IMeterViewModel _vm;

        public SpartanZippedFirmwareUtility(IMeterViewModel vm) {
            _vm = vm;
        }
    }
}
