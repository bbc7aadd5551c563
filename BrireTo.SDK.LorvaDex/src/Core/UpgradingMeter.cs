using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Record of one meter's firmware upgrade: the target meter and endpoint, plus firmware, BLE
    /// and options versions before the upgrade and firmware and BLE versions after it.
    /// </summary>
    public class UpgradingMeter
    {
        /// <summary>
        /// Every property on this type is write-only. Values set here can only be read through the
        /// private fields.
        /// </summary>
        public string SerialNumber
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brm = value;
            }
        }

        public MeterType Model
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brn = value;
            }
        }

        public string Host
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                bro = value;
            }
        }

        /// <summary>
        /// Stored as given, with no check against the valid TCP port range of 0 to 65535.
        /// </summary>
        public int Port
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brp = value;
            }
        }

        public int ProjectId
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brq = value;
            }
        }

        public UpgradeType TypeOfUpgrade
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brr = value;
            }
        }

        public string PrevFirmwareVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brs = value;
            }
        }

        public string PrevBleVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brt = value;
            }
        }

        /// <summary>
        /// Options version is a uint, while the firmware and BLE versions are strings, so the two
        /// kinds of version cannot be compared directly.
        /// </summary>
        public uint PrevOptionsVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                bru = value;
            }
        }

        /// <summary>
        /// There is no new options version, only firmware and BLE.
        /// </summary>
        public string NewFirmwareVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brv = value;
            }
        }

        public string NewBleVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                brw = value;
            }
        }

        private string brm;
        private MeterType brn;
        private string bro;
        private int brp;
        private int brq;
        private UpgradeType brr;
        private string brs;
        private string brt;
        private uint bru;
        private string brv;
        private string brw;

        /// <summary>
        /// Parameterless, so properties are filled by setters after construction.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public UpgradingMeter ()
        {

        }
    }
}
