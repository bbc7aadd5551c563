/*
 * Groups static helpers that each take an output FileStream already opened by the caller, together
 * with a manifest block, a post-calibration block with its header and footer, or a source file
 * path. It also holds private constants for file names and for the manifest version and entry
 * count.
 */
namespace BrireTo.SDK.TelvoTec.Utilities
{
    using System.IO;
    using BrireTo.SDK.LorvaDex.Core;

    public class SpartanDirectoryToFile
    {
        /// <summary>
        /// Names are kept exactly as given; OVERALL.BIN is the only one that carries an extension.
        /// </summary>
        private const string FILE_NAME_TIME_HIST = "TIMEHIST";
        private const string FILE_NAME_OVERALL_STORED = "OVERALL.BIN";
        private const string FILE_NAME_SYSHEALTH = "SYSHLTH";
        private const string FILE_NAME_SLOG = "SLOG";
        private const string FILE_NAME_NOTE = "NOTE";
        private const string FILE_NAME_SREC = "SREC";
        private const string FILE_NAME_MEAS_HIST = "Meas";
        private const int    VER_MANIFEST_FILE_2 = 2;
        private const int    NUM_MANIFEST_ENTRIES = 6;
        
        public static void WriteManifest(FileStream outStream, ManifestBlockSpartan_t manifest)
        {
        }
        /// <summary>
        /// The block header and footer are passed separately from the calibration payload, so the
        /// caller supplies the block's framing.
        /// </summary>
        public static void AppendPostCal(FileStream outStream, PrePostCalSpartan_v2_t postCal, BlockHeaderSpartan_t header, BlockFooterSpartan_t footer)
        {
        }
        public static void AppendSoundRecording(FileStream outStream, string filePath)
        {
        }
        public static void AppendFileData(FileStream outStream, string filePath)
        {
        }
    }
}
