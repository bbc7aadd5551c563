using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Data read from the transducer electronic data sheet of the connected sensor.
    /// </summary>
    [Serializable]
    public class TEDSData
    {
        public string Manufacturer { get; set; } = string.Empty;

        public string Model { get; set; } = string.Empty;

        public string SerialNumber { get; set; } = string.Empty;

        /// <summary>
        /// Sensitivity of each axis, X, Y and Z.
        /// </summary>
        public double[] Sensitivity { get; } = new double[3];

        public DateTime CalibrationDate { get; set; }

        public bool IsValid => !string.IsNullOrEmpty(SerialNumber);
    }
}
