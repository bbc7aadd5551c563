using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.ObviRa.Base;
using SQLite;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// A Spartan meter as the local database keeps it, by serial number.
    /// </summary>
    [Table("SpartanMeter")]
    public class SpartanMeterRecord
    {
        [PrimaryKey]
        public string SerialNumber { get; set; }

        public string ModelName { get; set; }

        public string FirmwareVersion { get; set; }

        public DateTime LastSaved { get; set; }
    }

    /// <summary>
    /// The local database of the Spartan meters seen ("spartan.db3" in the application's data
    /// folder).
    /// </summary>
    public static class LDSpartanDatabase
    {
        public const string FileName = "spartan.db3";

        private static readonly SemaphoreSlim s_open = new SemaphoreSlim(1, 1);
        private static SQLiteAsyncConnection s_connection;

        /// <summary>
        /// Stores the meter of <paramref name="model"/> (replacing what was kept under its serial
        /// number); the number of rows written, none without a model or serial number.
        /// </summary>
        public static async Task<int> InsertOrUpdateAsync(MeterModelBase model)
        {
            string serialNumber = model?.SerialNumber;
            if (string.IsNullOrEmpty(serialNumber))
            {
                return 0;
            }

            var record = new SpartanMeterRecord
            {
                SerialNumber = serialNumber,
                ModelName = model.ModelName,
                FirmwareVersion = model.FirmwareVersion,
                LastSaved = DateTime.UtcNow,
            };
            SQLiteAsyncConnection connection = await OpenAsync().ConfigureAwait(false);
            return await connection.InsertOrReplaceAsync(record).ConfigureAwait(false);
        }

        /// <summary>
        /// What is kept for <paramref name="serialNumber"/>; null when nothing is.
        /// </summary>
        public static async Task<SpartanMeterRecord> FindAsync(string serialNumber)
        {
            SQLiteAsyncConnection connection = await OpenAsync().ConfigureAwait(false);
            return await connection.FindAsync<SpartanMeterRecord>(serialNumber).ConfigureAwait(false);
        }

        private static async Task<SQLiteAsyncConnection> OpenAsync()
        {
            await s_open.WaitAsync().ConfigureAwait(false);
            try
            {
                if (s_connection == null)
                {
                    string folder = IoC.Get<ILdEnvironment>()?.LocalDataFolder;
                    if (string.IsNullOrEmpty(folder))
                    {
                        folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    }
                    Directory.CreateDirectory(folder);
                    var connection = new SQLiteAsyncConnection(Path.Combine(folder, FileName));
                    await connection.CreateTableAsync<SpartanMeterRecord>().ConfigureAwait(false);
                    s_connection = connection;
                }
                return s_connection;
            }
            finally
            {
                s_open.Release();
            }
        }
    }
}
