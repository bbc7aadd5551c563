using System;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities.Requests
{
    /// <summary>
    /// Reads the calendar of the meter clock.
    /// </summary>
    public class Get_RTC_SendReadCalendarRequest : JsonRequest
    {
        public Get_RTC_SendReadCalendarRequest()
        {
            Command = (int)CommandEnum.GET_RTC_SEND_READ_CALENDAR;
        }
    }

    /// <summary>
    /// Reads the calendar the meter keeps on its SIM.
    /// </summary>
    public class Get_SIM_SendReadCalendarRequest : JsonRequest
    {
        public Get_SIM_SendReadCalendarRequest()
        {
            Command = (int)CommandEnum.GET_SIM_SEND_READ_CALENDAR;
        }
    }

    /// <summary>
    /// A calendar as the meter answers it.
    /// </summary>
    public class ReadCalendarCommandResponse
    {
        public long rtc_day_of_year;
        public long rtc_time_of_day_seconds;
        public long rtc_timer_us;
        public long rtc_timer_seconds;
        public long rtc_timer;

        /// <summary>
        /// CRC of the SIM's id, which tells whether the SIM is the one the calendar was set with.
        /// </summary>
        public long sim_id_crc;
    }

    /// <summary>
    /// Sets the meter's time zone: hours in the high nibble, minutes in the low nibble.
    /// </summary>
    public class Send_Time_Zone_Request : JsonRequest
    {
        public Send_Time_Zone_Request(int meterTimeZone)
        {
            Command = (int)CommandEnum.SEND_TIME_ZONE;
            Request = new JObject { { "time_zone", meterTimeZone } };
        }
    }

    /// <summary>
    /// Sets the meter's date, time and time zone.
    /// </summary>
    public class Send_Set_Time_Date_Request : JsonRequest
    {
        public Send_Set_Time_Date_Request(Local_Define_Time_and_Date time, int meterTimeZone)
        {
            if (time == null)
            {
                throw new ArgumentNullException(nameof(time));
            }
            Command = (int)CommandEnum.SEND_SET_TIME_DATE;
            Request = new JObject
            {
                { "year", time.Year },
                { "month", time.Month },
                { "day", time.Day },
                { "hour", time.Hour },
                { "minute", time.Minute },
                { "second", time.Second },
                { "time_zone", meterTimeZone }
            };
        }
    }

    /// <summary>
    /// The date and time sent with SEND_METER_CURRENT_DATE_AND_CURRENT_TIME.
    /// </summary>
    public class Send_Meter_Current_Date_and_Current_Time_Request
    {
        public int year;
        public int day_of_year;
        public int secondOfWeek;

        /// <summary>
        /// Time within the millennium in units of 10 ms, as the meter counts it.
        /// </summary>
        public long tenMillsOfMillennium;

        /// <summary>
        /// Whether the meter's SIM calendar is to be set as well.
        /// </summary>
        public bool sim;
    }

    /// <summary>
    /// Asks the meter whether its clock and SIM calendar agree after averaging the slew.
    /// </summary>
    public class AverageSlewCheckRequest : JsonRequest
    {
        public AverageSlewCheckRequest()
        {
            Command = (int)CommandEnum.AVERAGE_SLEW_CHECK;
        }

        /// <summary>
        /// Sends the check over <paramref name="connection"/> and waits for the answer.
        /// </summary>
        public AverageSlewCheckResult FromConnection(IDaemonConnection connection)
        {
            DaemonResponse response = Task.Run(() => connection.MakeRequest(this)).GetAwaiter().GetResult();
            return new AverageSlewCheckResult(response);
        }
    }

    /// <summary>
    /// The answer to an <see cref="AverageSlewCheckRequest"/>.
    /// </summary>
    public class AverageSlewCheckResult
    {
        public AverageSlewCheckResult(DaemonResponse response)
        {
            Response = response;
        }

        public DaemonResponse Response { get; }

        /// <summary>
        /// True when the check succeeded for the SIM whose id has the CRC
        /// <paramref name="simIdCrc"/>.
        /// </summary>
        public bool IsGoodAndCheckCRC(long simIdCrc)
        {
            if (Response == null || !Response.IsGood || Response.Resp == null)
            {
                return false;
            }
            try
            {
                JToken crc = JObject.Parse(Response.Resp)["sim_id_crc"];
                return crc != null && crc.Type == JTokenType.Integer && crc.Value<long>() == simIdCrc;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return false;
            }
        }
    }
}
