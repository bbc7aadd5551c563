using System;
using System.Globalization;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// Run-state and clock handling every meter view model shares.
    /// </summary>
    public static class MeterRunStateCommands
    {
        private static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The meter time given as seconds and microseconds since 1970 (UTC).
        /// </summary>
        public static DateTime ToDateTime(uint seconds, uint microseconds) =>
            s_epoch.AddSeconds(seconds).AddTicks(microseconds * (TimeSpan.TicksPerMillisecond / 1000));

        /// <summary>
        /// The PC's time now and the meter's time, both as local date and time texts.
        /// </summary>
        public static Tuple<string, string> FormatPcAndMeterTime(uint seconds, uint microseconds)
        {
            string pcTime = DateTime.Now.ToString("G", CultureInfo.CurrentCulture);
            string meterTime = ToDateTime(seconds, microseconds).ToLocalTime().ToString("G", CultureInfo.CurrentCulture);
            return Tuple.Create(pcTime, meterTime);
        }

        /// <summary>
        /// Asks the meter to change its run state by the raw <paramref name="option"/> code; null
        /// without a model.
        /// </summary>
        public static Task<JObject> SetRunState(IMeterModel model, int option) =>
            model == null ? Task.FromResult<JObject>(null) : model.ChangeMeterState(option, model.MeterRunState);

        /// <summary>
        /// Runs, stops or pauses the meter to reach <paramref name="state"/>; null without a model
        /// or for a state no command leads to.
        /// </summary>
        public static Task<JsonResponse> SetRunStateAsync(IMeterModel model, RunState state)
        {
            if (model == null)
            {
                return Task.FromResult<JsonResponse>(null);
            }

            switch (state)
            {
                case RunState.Start:
                case RunState.Running:
                case RunState.StopStart:
                    return model.RunAsync();
                case RunState.Stop:
                case RunState.StartStop:
                case RunState.Off:
                    return model.StopAsync();
                case RunState.Waiting:
                case RunState.Sleep:
                    return model.PauseAsync();
                default:
                    return Task.FromResult<JsonResponse>(null);
            }
        }
    }
}
