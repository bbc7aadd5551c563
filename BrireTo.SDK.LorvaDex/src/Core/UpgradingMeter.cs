/*
 * Holds the details of one meter upgrade: serial number, model, host and port, project id, upgrade
 * type, the previous and new firmware and Ble versions, and a previous options version. Every
 * property is write-only, and each setter copies its value into the matching private field. The
 * constructor takes no arguments, so an instance is filled in by setting properties one by one,
 * for example with an object initializer.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class UpgradingMeter
    {
        public string SerialNumber
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _serialNumber = value;
            }
        }

        public MeterType Model
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _model = value;
            }
        }

        public string Host
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _host = value;
            }
        }

        /// <summary>
        /// Port is an int, so it is not limited to the 0 to 65535 range of a TCP port.
        /// </summary>
        public int Port
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _port = value;
            }
        }

        public int ProjectId
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _projectId = value;
            }
        }

        public UpgradeType TypeOfUpgrade
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _typeOfUpgrade = value;
            }
        }

        /// <summary>
        /// The previous and new firmware and Ble versions are strings, so values are stored exactly
        /// as given.
        /// </summary>
        public string PrevFirmwareVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _prevFirmwareVersion = value;
            }
        }

        public string PrevBleVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _prevBleVersion = value;
            }
        }

        /// <summary>
        /// The options version is a uint, unlike the string firmware and Ble versions.
        /// </summary>
        public uint PrevOptionsVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _prevOptionsVersion = value;
            }
        }

        public string NewFirmwareVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _newFirmwareVersion = value;
            }
        }

        public string NewBleVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _newBleVersion = value;
            }
        }

        private string _serialNumber;
        private MeterType _model;
        private string _host;
        private int _port;
        private int _projectId;
        private UpgradeType _typeOfUpgrade;
        private string _prevFirmwareVersion;
        private string _prevBleVersion;
        private uint _prevOptionsVersion;
        private string _newFirmwareVersion;
        private string _newBleVersion;

        /// <summary>
        /// Takes no input; every field keeps its default value until its setter runs.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public UpgradingMeter ()
        {

        }
    }
}
