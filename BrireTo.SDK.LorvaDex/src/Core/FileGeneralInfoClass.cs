/*
 * Collects descriptive data for a file (device model, serial number, firmware version, user,
 * location, job description and note), plus a limit-line flag and a limit-line value, each stored
 * through a set-only property.
 */
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public partial class FileGeneralInfoClass
    {
        private string _model;
        private string _serialNumber;
        private string _firmwareVersion;
        private string _user;
        private string _location;
        private string _jobDescription;
        private string _note;
        /// <summary>
        /// Defaults to false until DisplayLimitLine is assigned.
        /// </summary>
        private bool _displayLimitLine;
        /// <summary>
        /// Defaults to 0.0 and is stored independently of _displayLimitLine, so setting one leaves
        /// the other unchanged.
        /// </summary>
        private double _limitLineValue;

        public string Model { [MethodImpl(MethodImplOptions.NoInlining)] set { _model = value; } }
        public string SerialNumber { [MethodImpl(MethodImplOptions.NoInlining)] set { _serialNumber = value; } }
        public string FirmwareVersion { [MethodImpl(MethodImplOptions.NoInlining)] set { _firmwareVersion = value; } }
        public string User { [MethodImpl(MethodImplOptions.NoInlining)] set { _user = value; } }
        public string Location { [MethodImpl(MethodImplOptions.NoInlining)] set { _location = value; } }
        public string JobDescription { [MethodImpl(MethodImplOptions.NoInlining)] set { _jobDescription = value; } }
        public string Note { [MethodImpl(MethodImplOptions.NoInlining)] set { _note = value; } }
        public bool DisplayLimitLine { [MethodImpl(MethodImplOptions.NoInlining)] set { _displayLimitLine = value; } }
        public double LimitLineValue { [MethodImpl(MethodImplOptions.NoInlining)] set { _limitLineValue = value; } }
        /// <summary>
        /// Leaves every string field null until the setters fill it.
        /// </summary>
        public FileGeneralInfoClass() { }

    }
}
