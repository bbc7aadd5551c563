using System;
using System.IO;
using System.Linq;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Interface;

namespace BrireTo.SDK.VelveDor
{
    public static class ModelFactoryExtensions
    {
        /// <summary>
        /// Endings of the firmware images a meter in DFU mode takes.
        /// </summary>
        public static readonly string[] DfuImageExtensions = { ".dfu", ".bin" };

        /// <summary>
        /// Looks in <paramref name="updatePath"/> for the firmware images a meter in DFU mode can
        /// take and logs what it found.
        /// </summary>
        public static void TriggerDfuScan(this IModelFactory factory, string updatePath, ILogProvider logProvider)
        {
            ILogFile log = logProvider?.Log;
            if (string.IsNullOrEmpty(updatePath) || !Directory.Exists(updatePath))
            {
                log?.WriteLine("DFU scan: no update folder at {0}", updatePath ?? string.Empty);
                return;
            }

            string[] images = Directory.EnumerateFiles(updatePath)
                .Where(f => DfuImageExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
                .ToArray();
            log?.WriteLine("DFU scan: {0} image(s) in {1}", images.Length, updatePath);
            foreach (string image in images)
            {
                log?.WriteLine("DFU scan: {0}", Path.GetFileName(image));
            }
        }
    }
}
