namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Command numbers of requests sent to a meter through its daemon.
    /// </summary>
    public enum CommandEnum
    {
        SWITCH_TO_APP,
        GET_ENDPOINT_STATS,
        SET_ENDPOINT_PARM,
        SEND_METER_CURRENT_DATE_AND_CURRENT_TIME,
        GET_RTC_SEND_READ_CALENDAR,
        GET_SIM_SEND_READ_CALENDAR,
        AVERAGE_SLEW_CHECK,
        SEND_TIME_ZONE,
        SEND_SET_TIME_DATE,
        SEND_LOCAL_DEFINE_TIME_AND_DATE
    }
}
