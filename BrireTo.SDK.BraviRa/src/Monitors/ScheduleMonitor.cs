/*
 * Runs a daily timed pass that corrects device clocks across the connections held by the
 * connections manager. SetupAlarmClock parses the TriggerTime option as hours and minutes and arms
 * a Timer that is due at the next occurrence of that time and repeats every 24 hours. It runs from
 * the constructor, whenever the trigger time option changes, and again after each pass's tasks
 * finish. AlarmCallback proceeds only when the corrected current time lies in a window of
 * TriggerWindow minutes ending at the trigger time. It then starts one task per monitor, and only
 * LDLEG monitors do work. That work corrects each connection by one of three routes: legacy RTC
 * endpoint writes, a direct date and time write, or an RTC and SIM calendar comparison followed by
 * a current-time request.
 */
namespace BrireTo.SDK.BraviRa.Monitors
{
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;
    using BrireTo.SDK.LorvaDex.Utilities;
    using BrireTo.SDK.BraviRa.Interface;
    using BrireTo.SDK.BraviRa.Utilities;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using BrireTo.SDK.BraviRa.Utilities.Requests;
    using BrireTo.SDK.BraviRa.Models;

    public partial class ScheduleMonitor : IDisposable
    {
        /// <summary>
        /// Only each monitor's ConnectionType is read. An LDLEG monitor's task walks every
        /// connection of the connections manager, so each connection is handled once per LDLEG
        /// monitor in the list.
        /// </summary>
        private readonly IEnumerable<IMonitor> _monitors;
        private readonly KnownMeterManager _deviceManager;
        private readonly ILogProvider _logProvider;
        private readonly IDeviceInfoQueryService _deviceQuery;
        private readonly ILogFile _log;
        private readonly IPersistenceManager _options;
        /// <summary>
        /// Replaced on each SetupAlarmClock call; the previous timer is disposed first so that only
        /// one schedule fires.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Converts between seconds, milliseconds and microseconds. It is also the base of the 10^6
        /// and 10^9 powers used in the legacy RTC arithmetic.
        /// </summary>
        const int milliMicroFactor = 1000;
        /// <summary>
        /// The trigger time in minutes after midnight, for example "01:30" gives 90.
        /// SetupAlarmClock writes it and AlarmCallback reads it on the timer thread.
        /// </summary>
        int _triggerTimeTotalMinutes;

        public ScheduleMonitor(IEnumerable<IMonitor> monitors, KnownMeterManager devMan, ILogProvider logProvider, IDeviceInfoQueryService deviceInfoQueryService)
        {
            _monitors = monitors;
            _deviceManager = devMan;
            _deviceQuery = deviceInfoQueryService;
            _logProvider = logProvider;
            // Every failure in a pass that has no device-specific log is written to this file.
            _log = _logProvider.CreateLog("ScheduleMonitorLog.txt");
            _options = global::BrireTo.SDK.LorvaDex.Core.BrireTo.Instance.Persistence;
            // The timer is armed during construction. Later changes to the trigger time re-arm it
            // through the OptionsChanged handler.
            SetupAlarmClock();
            _options.OptionsChanged += _options_OptionsChanged;
        }

        void _options_OptionsChanged(object sender, global::BrireTo.SDK.LorvaDex.Core.OptionChangeType e)
        {
            // Only a trigger time change re-arms the timer. TriggerWindow and the correction flags
            // are read on each callback, so their changes take effect without re-arming.
            if (e == global::BrireTo.SDK.LorvaDex.Core.OptionChangeType.TRIGGER_TIME)
            {
                SetupAlarmClock();
            }
        }

        void SetupAlarmClock()
        {
            var trigger_time = _options.TriggerTime;
            // A value without a colon makes index 1 out of range, and a non-numeric part makes
            // int.Parse throw; either way the exception leaves the constructor or the options
            // handler.
            string[] trigger_split = trigger_time.Split(':');
            int trigger_hour = int.Parse(trigger_split[0]);
            int trigger_minute = int.Parse(trigger_split[1]);
            _triggerTimeTotalMinutes = trigger_hour * 60 + trigger_minute;
            // Uses the manager's corrected current time, not the machine clock, so both midnight
            // and the elapsed time ts come from that corrected time.
            DateTime now = this._deviceManager.GetUTCCorrectedNow();
            var midnight = now.Date;
            var tomorrow = midnight.AddDays(1);
            TimeSpan ts = now - midnight;

            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            // Milliseconds left until the next midnight; at 22:00 this is 7,200,000.
            int timeShift = Convert.ToInt32((tomorrow - midnight - ts).TotalMilliseconds);
            TimeSpan boot = new TimeSpan(0, trigger_hour, trigger_minute, 0);

            // The due time is the time until midnight plus the trigger offset, taken modulo one
            // day. For example, at 22:00 with a trigger of 01:30 the timer fires in 2 h + 1.5 h =
            // 3.5 h, and then once every 24 h. The timer is armed on the same schedule whether or
            // not a sync is active. If one is active, the skip is logged.
            _timer = new Timer(new TimerCallback(AlarmCallback), null,
                (int)((timeShift + boot.TotalMilliseconds) % TimeSpan.FromDays(1).TotalMilliseconds),
                (int)TimeSpan.FromDays(1).TotalMilliseconds);
            if (MutexGroup.IsSyncActive)
            {
                _log.Log(new Exception("Scheduled sync triggered after already actively syncing, skipping this cycle..."), LogType.FILE, "LDLEG");
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. It returns early outside the trigger window;
        /// otherwise it starts the correction tasks and does not wait for them itself.
        /// </summary>
        void AlarmCallback(object state)
        {
            DateTime utcNow = this._deviceManager.GetUTCCorrectedNow();
            int Hour = utcNow.Hour;
            int Minute = utcNow.Minute;

            // Minutes since midnight of the corrected time, from 0 to 1439.
            int nowTime = (Hour * 60) + Minute;

            if (nowTime < 0)
            {
                nowTime += 24 * 60;
            }

            // The double modulo keeps the window start in 0..1439, because C#'s % keeps the sign
            // of a negative left operand. For a trigger of 90 and a window of 120, 90 - 120 = -30
            // and (-30 + 1440) % 1440 = 1410. Since 1410 is past the trigger, the window crosses
            // midnight: 23:40 (1420) and 01:00 (60) proceed, while 02:00 (120) does not.
            int ttStart = (((_triggerTimeTotalMinutes - _options.TriggerWindow) % (24 * 60)) + (24 * 60)) % (24 * 60);
            bool canProceed = false;
            // When the window does not cross midnight, the time must lie between start and
            // trigger. When it does cross midnight, it must be at or after start, or at or before
            // the trigger. If the two are equal, nothing proceeds.
            if (ttStart < _triggerTimeTotalMinutes)
            {
                canProceed = nowTime >= ttStart && nowTime <= _triggerTimeTotalMinutes;
            }
            else if (ttStart > _triggerTimeTotalMinutes)
            {
                canProceed = nowTime >= ttStart || nowTime <= _triggerTimeTotalMinutes;
            }

            if (!canProceed)
            {
                return;
            }

            // Task.Run starts each monitor's work at once. The list is only collected so WhenAll
            // can wait for all of it before re-arming.
            List<Task> tasks = new List<Task>();
            foreach (var monitor in _monitors)
            {
                tasks.Add(Task.Run(async () =>
                {
                    // A monitor that is not LDLEG completes its task immediately and touches no
                    // connection.
                    if (monitor.ConnectionType != global::BrireTo.SDK.LorvaDex.Legacy.ConnectionType.LDLEG)
                    {
                        return;
                    }
                    // The device info query finishes before the connections are enumerated, so the
                    // loop sees the connection set as it stands after the query.
                    await _deviceQuery.ConductQueryAsync();
                    foreach (var connection in global::BrireTo.SDK.LorvaDex.Core.BrireTo.Instance.ConnectionsManager.Connections())
                    {
                        // Per-connection try: any failure, including a bad response, is logged to
                        // the monitor log and the loop moves on to the next connection.
                        try
                        {
                            var entry = connection.KnownEntry;

                            // A legacy connection without HLD support uses the RTC endpoint route,
                            // and only when PerformRTCCorrection is set; otherwise it gets
                            // nothing. Every other connection gets a direct date write if
                            // KeepUSBDeviceTimeAccurate is set, and the calendar route otherwise.
                            if (connection is ILDLegConnection legacyConnection && !legacyConnection.SupportsHLD)
                            {
                                // Legacy RTC set
                                if (_options.PerformRTCCorrection)
                                {
                                    // The body runs at most once. Every path through it ends at a
                                    // break or throws to the per-connection catch.
                                    while (true)
                                    {
                                        // A fresh EndpointEntry supplies only the memory location
                                        // and length used for both stats reads.
                                        EndpointEntry ep = new EndpointEntry();
                                        var rsp = await connection.MakeRequest(new JsonRequest()
                                        {
                                            Command = (int)CommandEnum.GET_ENDPOINT_STATS,
                                            Endpoint = (int)EndpointEntry.Endpoint.Comms,
                                            Param = ep.MemoryLocation,
                                            Length = ep.MemoryLength
                                        }
                                        );
                                        // A failed stats read ends the legacy correction for this
                                        // connection before anything is written to the device.
                                        if (rsp.IsGood == false)
                                        {
                                            break;
                                        }
                                        JObject obj = (JObject)rsp.Result;
                                        // The stats bytes arrive Base64-encoded under the
                                        // "response" key of the result object.
                                        byte[] serializedObj = Convert.FromBase64String(obj["response"].Value<string>());

                                        // The stats struct starts at the offset of the "stats"
                                        // field in EndpointEntry, so copying statsSize bytes from
                                        // there isolates it. A response shorter than hdrSz +
                                        // statsSize makes BlockCopy throw into the per-connection
                                        // catch.
                                        int hdrSz = Marshal.OffsetOf(typeof(EndpointEntry), "stats").ToInt32();
                                        int statsSize = Marshal.SizeOf(typeof(EndpointEntry.CommStats));
                                        byte[] statsBytes = new byte[statsSize];

                                        Buffer.BlockCopy(serializedObj, hdrSz, statsBytes, 0, statsSize);

                                        // The array is pinned so its address stays fixed while
                                        // PtrToStructure reads it; the handle is released right
                                        // after.
                                        GCHandle handle = GCHandle.Alloc(statsBytes, GCHandleType.Pinned);
                                        EndpointEntry.CommStats stats = (EndpointEntry.CommStats)Marshal.PtrToStructure(
                                            handle.AddrOfPinnedObject(),
                                            typeof(EndpointEntry.CommStats));
                                        handle.Free();

                                        // The device clock is ticks times 10 ms (150 ticks is
                                        // 1,500 ms). The wall value is seconds times 1,000 plus
                                        // microseconds divided by 1,000, so 12 s and 345,678 us
                                        // give 12,345 ms.
                                        long currentTimeMs = stats.rtcTimerTicks * 10;
                                        long wallMs = ((long)stats.rtcWallTimer_s) * milliMicroFactor +
                                                ((long)stats.rtcWallTimer_us) / milliMicroFactor;
                                        long lagMs = (wallMs - currentTimeMs);

                                        // The high four bits of rtcSupport give the hours and the
                                        // low four bits the minutes, so 0x53 gives 5 h 3 min,
                                        // which is added to the corrected server time.
                                        Byte tmzHBites = (Byte)(stats.rtcSupport >> 4);
                                        int tmzHrs = tmzHBites;
                                        Byte tmzMBites = (byte)(stats.rtcSupport & 0x0F);
                                        int tmzMin = tmzMBites;

                                        DateTime now =
                                            this.LDCommSvr.Logger.GetUTCCorrectedServerTime().Add(
                                            new TimeSpan(0, tmzHrs, tmzMin, 0, 0));

                                        TimeSpan ts = new TimeSpan(0, now.Hour, now.Minute, now.Second);
                                        // Packs the year times 10^10, the day of year times 10^7
                                        // and the seconds of the day times 10^6 into one long.
                                        // That long is then sent as an eight-byte value.
                                        long targetTime =
                                            now.Year * (long)Math.Pow(10, 10) +
                                            now.DayOfYear * (long)Math.Pow(10, 7) +
                                            ((long)(ts.TotalSeconds)) * (long)Math.Pow(milliMicroFactor, 2);

                                        // The entry's "src" time plus the meter delta since the
                                        // last sync; it is recorded under this connection's label
                                        // once the writes are done.
                                        DateTime targetMeterTime =
                                            ((DateTime)entry["src"]).Add(entry.MeterTimeDeltaSinceLastSync);

                                        // Keeps the last nine digits of the wall time scaled by
                                        // 10^6. For example, 12,345 ms gives 12,345,000,000 mod
                                        // 1,000,000,000 = 345,000,000.
                                        long wallMicroTime = (wallMs * (long)Math.Pow(milliMicroFactor, 2)) % ((long)Math.Pow(milliMicroFactor, 3));

                                        try
                                        {
                                            // If this first write throws, the outer catch skips
                                            // the microsecond write, the meter time record and the
                                            // stats re-read, and only logs the exception.
                                            var wru = await connection.MakeRequest(new JsonRequest()
                                            {
                                                Command = (int)CommandEnum.SET_ENDPOINT_PARM,
                                                Endpoint = (int)EndpointEntry.Endpoint.Comms,
                                                Param = 0x12,
                                                Length = sizeof(UInt64),
                                                Data = targetTime.ToBase64()
                                            });
                                            var connId = connection.Label;

                                            try
                                            {
                                                // A failure of the microsecond write is only logged,
                                                // so the meter time is still recorded and the stats
                                                // are still re-read afterwards.
                                                wru = await connection.MakeRequest(new JsonRequest()
                                                {
                                                    Command = (int)CommandEnum.SET_ENDPOINT_PARM,
                                                    Endpoint = (int)EndpointEntry.Endpoint.Comms,
                                                    Param = 0x1A,
                                                    Length = sizeof(Int32),
                                                    Data = wallMicroTime.ToBase64()

                                                });
                                            }
                                            catch(Exception microE)
                                            {
                                                _log.Log(microE, LogType.FILE, "LDLEG");
                                            }

                                            _deviceManager.EnterTimeIntoLastMeterTimes(connId, targetMeterTime);
                                            // The re-read uses the same location and length and is
                                            // decoded into the same reused statsBytes buffer.
                                            rsp = await connection.MakeRequest(new JsonRequest()
                                            {
                                                Command = (int)CommandEnum.GET_ENDPOINT_STATS,
                                                Endpoint = (int)EndpointEntry.Endpoint.Comms,
                                                Param = ep.MemoryLocation,
                                                Length = ep.MemoryLength
                                            }
                                            );

                                            obj = (JObject)rsp.Result;
                                            serializedObj = Convert.FromBase64String(obj["response"].Value<string>());

                                            Buffer.BlockCopy(serializedObj, hdrSz, statsBytes, 0, statsSize);
                                            handle = GCHandle.Alloc(statsBytes, GCHandleType.Pinned);
                                            EndpointEntry.CommStats newStats = (EndpointEntry.CommStats)Marshal.PtrToStructure(
                                                handle.AddrOfPinnedObject(),
                                                typeof(EndpointEntry.CommStats));
                                            handle.Free();
                                            long newWallMs = ((long)newStats.rtcWallTimer_s) * milliMicroFactor +
                                                ((long)newStats.rtcWallTimer_us) / milliMicroFactor;
                                            long newLagMs = (newWallMs - now.Millisecond);
                                        }
                                        catch(Exception secondE)
                                        {
                                            _log.Log(secondE, LogType.FILE, "LDLEG");
                                        }

                                        // Runs whether or not the writes succeeded. The connection
                                        // is taken off the hold list and put back only when
                                        // CheckIfConnectionWasBusyPriorDisconnect returns true.
                                        LDCommSvr.DevicesWithHoldForRelease.Remove(connection);
                                        bool checkPassed = CheckIfConnectionWasBusyPriorDisconnect(connection);
                                        if (checkPassed)
                                        {
                                            LDCommSvr.DevicesWithHoldForRelease.Add(connection);
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            { 
                                // Both sub-routes below use this time: the corrected server time
                                // moved by the entry's MinutesOffsetFromUTC in minutes.
                                Local_Define_Time_and_Date defTimeDate = new Local_Define_Time_and_Date();
                                DateTime now = this.LDCommSvr.Logger.GetUTCCorrectedServerTime().Add(
                                    new TimeSpan(0, 
                                        0, 
                                        entry.MinutesOffsetFromUTC, 
                                        0, 
                                        0));

                                if (_options.KeepUSBDeviceTimeAccurate)
                                {
                                    // Each field is cast to a byte, with the year stored as its
                                    // offset from 2000. The write receives the connection and
                                    // device string as its callback state.
                                    defTimeDate.Year = (Byte)(now.Year - 2000);
                                    defTimeDate.Month = (Byte)now.Month;
                                    defTimeDate.Day = (Byte)now.Day;
                                    defTimeDate.Hour = (Byte)now.Hour;
                                    defTimeDate.Minute = (Byte)now.Minute;
                                    defTimeDate.Second = (Byte)now.Second;
                                    defTimeDate.WriteToDevice(
                                        connection,
                                        callback_state:
                                            new Tuple<ILDConnection, string>(connection, entry.DeviceString));
                                }
                                else
                                {
                                    // The log is taken from the connection itself when it owns log
                                    // state; otherwise it comes from its sub connection.
                                    var outerS = connection as ILogServerStateOwner;
                                    ILogFile hldLog = null;
                                    // The sub connection state is asked once for its log; without
                                    // one, the monitor's own log is used.
                                    if (outerS == null)
                                    {
                                        var s = connection.SubConnectionState() as ILogServerStateOwner;
                                        hldLog = s?.LDLegLog ?? _log;
                                    }

                                    if (outerS != null)
                                    {
                                        hldLog = outerS.LDLegLog;
                                    }

                                    // Reads the RTC calendar with a 1000 timeout. A result that is
                                    // not good skips the calendar comparison and goes straight to
                                    // the current-time request.
                                    var result = await connection.MakeRequest(new Get_RTC_SendReadCalendarRequest(), 1000, 0);

                                    if (result.IsGood)
                                    {
                                        try
                                        {
                                            var rtcCalendar =
                                                Newtonsoft.Json.JsonConvert.DeserializeObject<ReadCalendarCommandResponse>(result.Resp);

                                            // Convert.ToInt32 throws on a value it cannot convert;
                                            // that is caught below and logged to the chosen log.
                                            int rtc_day_of_year = Convert.ToInt32(rtcCalendar.rtc_day_of_year);
                                            int rtc_time_of_day_seconds = Convert.ToInt32(rtcCalendar.rtc_time_of_day_seconds);
                                            int rtc_time_us = Convert.ToInt32(rtcCalendar.rtc_timer_us);
                                            int rtc_time_s = Convert.ToInt32(rtcCalendar.rtc_timer_seconds);
                                            int rtc_timer = Convert.ToInt32(rtcCalendar.rtc_timer);

                                            // Splits the server's current UTC offset into an hour
                                            // part and a remainder.
                                            var (serverTZHours, serverTZMinutes) = DateTimeOffset.Now.Offset.DivideAndGetRemainder(TimeSpan.FromHours(1));
                                            float floatHours = (float)serverTZHours;
                                            float floatMinutes = (float)serverTZMinutes;

                                            // The hours are shifted above the low four bits and
                                            // the minutes ORed in; a negative offset subtracts
                                            // that packed value from 80. With hours 2 and minutes
                                            // 0 this gives 32, and with hours -2 it gives 80 - 32
                                            // = 48.
                                            int meterTimeZ =
                                                floatHours < 0 ?
                                                80 - ((Math.Abs((int)floatHours) << 4) | (int)floatMinutes) :
                                                ((int)floatHours << 4) | (int)floatMinutes;

                                            // The SIM calendar is read only when the slew check
                                            // passes against the RTC calendar's sim_id_crc;
                                            // otherwise the abort message is logged.
                                            if (new AverageSlewCheckRequest().FromConnection(connection)
                                                .IsGoodAndCheckCRC(rtcCalendar.sim_id_crc))
                                            {
                                                // A SIM read that is not good ends the comparison
                                                // silently, and the current-time request below still
                                                // runs.
                                                var result1 = await connection.MakeRequest(new Get_SIM_SendReadCalendarRequest());

                                                if (result1.IsGood)
                                                {
                                                    var simCalendar =
                                                        Newtonsoft.Json.JsonConvert.DeserializeObject<ReadCalendarCommandResponse>(result1.Resp);
                                                    int sim_day_of_year = Convert.ToInt32(simCalendar.rtc_day_of_year);
                                                    int sim_time_of_day_seconds = Convert.ToInt32(simCalendar.rtc_time_of_day_seconds);
                                                    int sim_time_us = Convert.ToInt32(simCalendar.rtc_timer_us);

                                                    int sim_id_crc = Convert.ToInt32(simCalendar.sim_id_crc);
                                                    //convert us to 3.3 vs 8.8

                                                    bool calendarsAreEqual =
                                                        (rtc_day_of_year == sim_day_of_year) &&
                                                        (rtc_time_of_day_seconds == sim_time_of_day_seconds) &&
                                                        (rtc_time_us == sim_time_us);

                                                    // Matching day, seconds and microseconds lead to a
                                                    // time set. Any mismatch instead logs the details
                                                    // and may send a time zone, so one pass never does
                                                    // both.
                                                    bool setTime = false;

                                                    if (!calendarsAreEqual)
                                                    {
                                                        hldLog.Log($"SM_MSG: SIM doesn't match, AVG SLEW ISN'T PERFORMED for hwid:{connection.Label} DETAILS: DOYm:{sim_day_of_year},DOYd:{rtc_day_of_year};SOD;{sim_time_of_day_seconds}-{rtc_time_of_day_seconds};us:{sim_time_us}-{rtc_time_us})");
                                                        // The time zone is sent only when the hour or minute
                                                        // part of the server offset is non-zero.
                                                        if (!FloatingPointCore.FpCore.BitwiseEquals(0.0f, floatHours)
                                                            || !FloatingPointCore.FpCore.BitwiseEquals(0.0f, floatMinutes))
                                                        {
                                                            // Only call into this if we actually have a time zone to set, else well just give a pass because it triggers a reset which causes the calendar values to mismatch
                                                            var rsp = await connection.MakeRequest(new Send_Time_Zone_Request(meterTimeZ));


                                                            if (rsp.IsGood)
                                                            {
                                                                hldLog.Log($"SM_MSG:Successfully sent timezone {meterTimeZ}");
                                                            }
                                                            else
                                                            {
                                                                hldLog.Log($"SM_MSG:Failed Sending timezone {meterTimeZ}");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            hldLog.Log($"SM_MSG: HOLD UP: Since our device automatically resets on a good time zone write, we're handling this a little more gently by skipping this write if it's the same time for now it probably won't hurt anything");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        rtc_time_s += 4;
                                                        rtc_time_s %= 60; //this needs to be in local time                           
                                                        setTime = true;
                                                    }

                                                    if (setTime)
                                                    {
                                                        // Sets the device from the local current time
                                                        // together with the packed time zone, with a 1000
                                                        // timeout; the outcome is only logged.
                                                        var localNow = Local_Define_Time_and_Date.GetNowAsLocal_Define_Time_and_Date();
                                                        var rsp = await connection.MakeRequest(new Send_Set_Time_Date_Request(localNow, meterTimeZ), 1000);

                                                        if (rsp.IsGood)
                                                        {
                                                            hldLog.Log($"SM_MSG: Successfully time corrected {connection.Label}");
                                                        }
                                                        else
                                                        {
                                                            hldLog.Log($"SM_MSG:: Failed time correcting {connection.Label}");

                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                hldLog.Log($"SM_MSG: Since there's an issue we're aborting the sync and sth");
                                            }
                                        }
                                        catch(Exception err)
                                        {
                                            hldLog.Log(err, LogType.FILE, "LDLEG");
                                        }
                                    }

                                    /*
                                    Usually we do (attempt to) sync the devices gmtoff/tzid space here,
                                    there is a facility in the legacy device which will attempt to update
                                    the actual mapping of devs to ports if the current space is violated.
                                    Because of the peculiarites of our new devices, we are opting to not
                                    support this "feature" for HLD only. #no_timezone_sync
                                    */
                                    JsonRequest jsonRequest = new JsonRequest();
                                    // Sent on every pass through this branch, whatever the
                                    // calendar steps did, but only when KeepUSBDeviceTimeAccurate
                                    // is off.
                                    Send_Meter_Current_Date_and_Current_Time_Request r = new Send_Meter_Current_Date_and_Current_Time_Request();
                                    r.year = now.Year;
                                    r.day_of_year = now.DayOfYear;
                                    // Gives the start of the current day in seconds, counting from
                                    // Sunday as 0, so Wednesday gives 3 * 86,400 = 259,200. The
                                    // time of day is not added.
                                    r.secondOfWeek = (int)now.DayOfWeek * 24 * 60 * 60;
                                    // Sums (Year - 1) / 1000 times 10^8, the hour, minute and
                                    // second converted to seconds times 10^5, and two
                                    // sub-millisecond terms. For example, 01:02:03 contributes
                                    // 3,723 * 100,000 = 372,300,000.
                                    r.tenMillsOfMillennium =
                                        (long)((now.Year - 1) / 1000) * (int)Math.Pow(10, 8) +
                                        (long)now.Hour * 60 * 60 * (int)Math.Pow(10, 5) +
                                        (long)now.Minute * 60 * (int)Math.Pow(10, 5) +
                                        (long)now.Second * (int)Math.Pow(10, 5) +
                                        ((now.Millisecond % 10) * (int)Math.Pow(10, 4)) + ((int)(now.Ticks % TimeSpan.TicksPerMillisecond / 10) * (int)Math.Pow(10, 4)) / 1000;
                                    // The sim flag is set only when the connection reports its
                                    // features; otherwise the request keeps its default.
                                    if (connection.SupportedFeatures != null)
                                    {
                                        r.sim = connection.SupportedFeatures.HasFlag(SupportedFeaturesFlags.SIMS_STRM);
                                    }

                                    jsonRequest.Command = (int)CommandEnum.SEND_METER_CURRENT_DATE_AND_CURRENT_TIME;
                                    jsonRequest.Request = r;

                                    // Sent with a 5000 timeout.
                                    var response = await connection.MakeRequest(jsonRequest, 5000, 3);
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            _log.Log(err);
                        }
                    }
                }));
            }

            // The tasks are already running by this point. Only the wait for them and the
            // re-arming happen inside the callback given to MutexGroup.EnterSyncOnlyIfClear.
            MutexGroup.EnterSyncOnlyIfClear(() =>
            {
                Task.WhenAll(tasks).ContinueWith((t) =>
                {
                    // Re-arming recomputes the due time from the corrected current time after the
                    // pass, so the next run lands on the next trigger time.
                    SetupAlarmClock();
                });
            });
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // The timer is disposed once; _disposedValue turns later Dispose calls into
                    // no-ops.
                    _timer.Dispose();
                    _timer = null;
                }

                _disposedValue = true;
            }
        }

        private bool _disposedValue;

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
    }
}
