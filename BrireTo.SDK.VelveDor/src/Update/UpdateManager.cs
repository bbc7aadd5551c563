using System;
using System.IO;
using System.IO.Hashing;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Base;
using BrireTo.SDK.VelveDor.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Update
{
    /// <summary>
    /// Applies the updates a meter holds, or one update to a meter: the image is sent (StartUpload with its size and CRC-32, the
    /// blocks, EndUpload), the meter is asked whether it holds the update of the kind asked for, that
    /// update alone is started, its stages are followed as the meter reports them
    /// (GetUpdateStatus: stage, percent, message, and at the end the version) and it is finished.
    /// </summary>
    public class UpdateManager
    {
        /// <summary>
        /// The stages the meter reports when its update is over.
        /// </summary>
        public const string DoneStage = "Done";
        public const string FailedStage = "Failed";

        /// <summary>
        /// Raised as the update goes on.
        /// </summary>
        public event EventHandler<ProgressEventArgs> UpdateProgress;

        /// <summary>
        /// How long to wait between two questions to the meter about its update.
        /// </summary>
        public TimeSpan PollInterval { get; set; } = TimeSpan.FromMilliseconds(250);

        /// <summary>
        /// Starts every update the meter holds and finishes them; false when the meter holds none
        /// or refused one.
        /// </summary>
        public async Task<bool> UpdateAll(IMeterModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            Report("Checking for updates", 0, Stage.IdentificationStage);
            string flags = await model.CheckUpdateStatusFlagsAsync().ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(flags))
            {
                Report("No update waiting", 100, Stage.IdentificationStage);
                return false;
            }

            UpdateType[] types = (UpdateType[])Enum.GetValues(typeof(UpdateType));
            int started = 0;
            for (int i = 0; i < types.Length; i++)
            {
                string utype = types[i].ToString();
                if (flags.IndexOf(utype, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }

                Report($"Updating {utype}", (i + 1) * 100 / (types.Length + 1), Stage.UpdateStage);
                JsonResponse response = await model.StartUpdateAsync(utype).ConfigureAwait(false);
                if (response == null || !response.Success)
                {
                    Report($"The meter refused the {utype} update", 100, Stage.UpdateStage);
                    return false;
                }
                started++;
            }

            if (started == 0)
            {
                Report("No update waiting", 100, Stage.IdentificationStage);
                return false;
            }

            JsonResponse finished = await model.FinishUpdateAsync().ConfigureAwait(false);
            bool success = finished != null && finished.Success;
            Report(success ? "Update complete" : "The meter did not finish the update", 100, Stage.UpdateStage);
            return success;
        }

        /// <summary>
        /// Sends <paramref name="image"/> as the update of <paramref name="job"/>'s type and runs it
        /// to its end; the job's stage follows the reports and its new version is the one the meter
        /// reports. False when the meter refused a step or the update failed.
        /// </summary>
        public async Task<bool> Update(IMeterModel model, UpdateMeter job, string image)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            if (job == null)
            {
                throw new ArgumentNullException(nameof(job));
            }

            string utype = job.UpdateType.ToString();
            string name = Path.GetFileName(image);
            byte[] data = await Task.Run(() => File.ReadAllBytes(image)).ConfigureAwait(false);

            Report(job, $"Sending {name}", 0, Stage.DownloadStage);
            JsonResponse step = await model.StartUploadAsync(name, utype, data.Length, 0, Crc32.HashToUInt32(data)).ConfigureAwait(false);
            for (int offset = 0, sequence = 0; step.Success && offset < data.Length; offset += MeterModelBase.MAX_BLOCK_SIZE, sequence++)
            {
                int length = Math.Min(MeterModelBase.MAX_BLOCK_SIZE, data.Length - offset);
                byte[] block = new byte[length];
                Array.Copy(data, offset, block, 0, length);
                step = await model.UploadBinaryDataAsync(block, length, sequence, "0", CancellationToken.None).ConfigureAwait(false);
                Report(job, $"Sending {name}", (int)((offset + length) * 100L / data.Length), Stage.DownloadStage);
            }
            if (!step.Success)
            {
                await model.EndUploadAsync("failed").ConfigureAwait(false);
                return Fail(job, $"The meter refused {name}: {Reason(step)}", Stage.DownloadStage);
            }
            step = await model.EndUploadAsync("done").ConfigureAwait(false);
            if (!step.Success)
            {
                return Fail(job, $"The meter refused {name}: {Reason(step)}", Stage.DownloadStage);
            }

            Report(job, "Checking for updates", 0, Stage.IdentificationStage);
            string flags = await model.CheckUpdateStatusFlagsAsync().ConfigureAwait(false);
            if (flags == null || flags.IndexOf(utype, StringComparison.OrdinalIgnoreCase) < 0)
            {
                return Fail(job, $"The meter holds no {utype} update", Stage.IdentificationStage);
            }

            step = await model.StartUpdateAsync(utype).ConfigureAwait(false);
            string stage = null;
            while (step.Success && stage != DoneStage && stage != FailedStage)
            {
                stage = step.Json?.Value<string>("stage");
                Report(job, $"{utype}: {stage}", step.Json?.Value<int?>("percent") ?? 0, Stage.UpdateStage);
                if (stage != DoneStage && stage != FailedStage)
                {
                    await Task.Delay(PollInterval).ConfigureAwait(false);
                    step = await model.GetUpdateStatusAsync(utype).ConfigureAwait(false);
                }
            }
            string version = step.Success ? step.Json?.Value<string>("version") : null;
            if (!step.Success || stage == FailedStage)
            {
                string reason = step.Success ? step.Json?.Value<string>("message") : Reason(step);
                await model.FinishUpdateAsync().ConfigureAwait(false);
                return Fail(job, $"The {utype} update failed: {reason}", Stage.UpdateStage);
            }

            step = await model.FinishUpdateAsync().ConfigureAwait(false);
            if (!step.Success)
            {
                return Fail(job, $"The meter did not finish the update: {Reason(step)}", Stage.UpdateStage);
            }
            job.NewVersion = version ?? job.NewVersion;
            Report(job, $"Update complete: {job.NewVersion}", 100, Stage.UpdateStage);
            return true;
        }

        private static string Reason(JsonResponse response) =>
            (response.Json as JObject)?.Value<string>("error") ?? response.ErrorMsg ?? response.Error.ToString();

        private bool Fail(UpdateMeter job, string message, Stage stage)
        {
            Report(job, message, 100, stage);
            return false;
        }

        private void Report(string message, int percent, Stage stage)
        {
            UpdateProgress?.Invoke(this, new ProgressEventArgs(message, percent)
            {
                Stage = new UpdateProgressStage(stage, message)
            });
        }

        private void Report(UpdateMeter job, string message, int percent, Stage stage)
        {
            job.UpdateStage = new UpdateProgressStage(stage, message);
            UpdateProgress?.Invoke(this, new ProgressEventArgs(message, percent) { Stage = job.UpdateStage });
        }
    }
}
