using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.VelveDor.Update
{
    /// <summary>
    /// Applies the updates a meter holds: the meter names the kinds waiting in its update status
    /// flags, each is started, and the update is finished.
    /// </summary>
    public class UpdateManager
    {
        /// <summary>
        /// Raised as the update goes on.
        /// </summary>
        public event EventHandler<ProgressEventArgs> UpdateProgress;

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

        private void Report(string message, int percent, Stage stage)
        {
            UpdateProgress?.Invoke(this, new ProgressEventArgs(message, percent)
            {
                Stage = new UpdateProgressStage(stage, message)
            });
        }
    }
}
