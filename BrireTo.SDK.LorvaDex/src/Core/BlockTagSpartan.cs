/*
 * Numbers the kinds of tagged blocks that make up meter data, and gives each a display name
 * through its DisplayString attribute. It also holds the seed values for block start and end
 * markers. Tag numbers run without gaps from 0x00 to 0x19, and the aliases LastMeterBlockTag and
 * MaxTags reuse that last value, so the range can be walked with an integer loop. Invalid sits at
 * -1, outside it.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum BlockTagSpartan
    {
        /// <summary>
        /// Because Invalid is negative, a range test against 0 and LastMeterBlockTag rejects it, as
        /// does a plain equality check.
        /// </summary>
        Invalid                     = -1,               // 0xFFFFFFFF - TAG_INVALID
        /// <summary>
        /// The Name argument holds the shown text. Some names are plain words like this one, and
        /// some are GIDS_ prefixed identifiers, such as the one on Overall.
        /// </summary>
        [DisplayString("", DisplayStringType.DisplayString, Name = "Device Settings")]
        DeviceSettings              = 0x00,             // 0x00 - TAG_DEV_SETTINGS_A
        [DisplayString("", DisplayStringType.DisplayString, Name = "System Settings")]
        SystemSettings              = 0x01,             // 0x01 - TAG_SYS_SETTINGS_A
        [DisplayString("", DisplayStringType.DisplayString, Name = "Meas Settings")]
        MeasSettings                = 0x02,             // 0x02 - TAG_MEAS_SETTINGS_B
        /// <summary>
        /// Shown as Calibration Settings although the member is CalHistory, so a lookup by display
        /// text and one by member name use different words.
        /// </summary>
        [DisplayString("", DisplayStringType.DisplayString, Name = "Calibration Settings")]
        CalHistory                  = 0x03,             // 0x03 - TAG_CAL_HISTORY
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_OVERALL_DATA")]
        Overall                     = 0x04,             // 0x04 - TAG_OVERALL
        [DisplayString("", DisplayStringType.DisplayString, Name = "LN Table")]
        LnTable                     = 0x05,             // 0x05 - TAG_LN_TABLE
        [DisplayString("", DisplayStringType.DisplayString, Name = "OBA")]
        OBA                         = 0x06,             // 0x06 - TAG_OBA
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_TIME_HISTORY")]
        TimeHist                    = 0x07,             // 0x07 - TAG_TIME_HIST
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_SOUND_RECORDS")]
        SoundRecords                = 0x08,             // 0x08 - TAG_SOUND_RECORDS
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_SESSION_LOG")]
        SessionLog                  = 0x09,             // 0x09 - TAG_SESSION_LOG
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_NOTES")]
        Notes                       = 0x0a,             // 0x0a - TAG_NOTES
        /// <summary>
        /// Shown as File Contents, which does not match the member name Manifest either.
        /// </summary>
        [DisplayString("", DisplayStringType.DisplayString, Name = "File Contents")]
        Manifest                    = 0x0b,             // 0x0b - TAG_MANIFEST
        [DisplayString("", DisplayStringType.DisplayString, Name = "Device Info")]
        DeviceInfo                  = 0x0c,             // 0x0c - TAG_DEVICE_INFO
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_PRE_CALIBRATION")]
        PreCal                      = 0x0d,             // 0x0d - TAG_PRE_CAL
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_POST_CALIBRATION")]
        PostCal                     = 0x0e,             // 0x0e - TAG_POST_CAL
        [DisplayString("", DisplayStringType.DisplayString, Name = "GIDS_Exceedances")]
        Excd                        = 0x0f,             // 0x0f - TAG_EXCD_DATA
        [DisplayString("", DisplayStringType.DisplayString, Name = "LN")]
        Ln                          = 0x10,             // 0x10 - TAG_LN_LEVELS
        [DisplayString("", DisplayStringType.DisplayString, Name = "DailyLevels")]
        Daily                       = 0x11,             // 0x11 - TAG_DAILY_LEVELS
        [DisplayString("", DisplayStringType.DisplayString, Name = "MeasHistData")]
        MeasHistData                = 0x12,             // 0x12 - TAG_MEAS_HIST_DATA
        [DisplayString("", DisplayStringType.DisplayString, Name = "MeasHistAnyData")]
        MeasHistAnyData             = 0x13,             // 0x13 - TAG_MEAS_HIST_ANY_DATA
        [DisplayString("", DisplayStringType.DisplayString, Name = "ProfileData")]
        ProfileData                 = 0x14,             // 0x14 - TAG_PROFILE_DATA
        [DisplayString("", DisplayStringType.DisplayString, Name = "UISettings")]
        UISettings                  = 0x15,             // 0x15 - TAG_UI_SETTINGS // Also known as ProjectMgrGlobal_t in UI code
        [DisplayString("", DisplayStringType.DisplayString, Name = "RangeData")]
        RangeData                   = 0x16,             // 0x16 - TAG_RANGE_DATA
        [DisplayString("", DisplayStringType.DisplayString, Name = "DeviceDesc")]
        DeviceDesc                  = 0x17,             // 0x17 - TAG_DEVICE_DESC
        [DisplayString("", DisplayStringType.DisplayString, Name = "AgencyApproval")]
        AgencyApproval              = 0x18,             // 0x18 - TAG_AGENCY_APPROVAL
        /// <summary>
        /// LnConfig is the highest tag, 0x19. A tag added after it must also move
        /// LastMeterBlockTag, which MaxTags follows.
        /// </summary>
        [DisplayString("", DisplayStringType.DisplayString, Name = "Ln Config")]
        LnConfig                    = 0x19,             // 0x19

        //  NOTE !!! be sure to update LastMeterBlockTag as you add tags created on the device side

        LastMeterBlockTag           = 0x19, ///< enum for last legal tag number
        /// <summary>
        /// MaxTags is the last tag value, 25, not a count: tags 0x00 to 0x19 number 26, so a loop
        /// up to MaxTags needs &lt;= to reach LnConfig. LnConfig, LastMeterBlockTag and MaxTags
        /// share one value, so ToString on 25 may return any of the three names.
        /// </summary>
        MaxTags                     = LastMeterBlockTag,

        /// <summary>
        /// Both seeds lie far outside the tag range, and EndTagSeed is exactly StartTagSeed
        /// negated.
        /// </summary>
        StartTagSeed                = 730000000,        // start tag
        EndTagSeed                  = -730000000        // end tag
    }
}
