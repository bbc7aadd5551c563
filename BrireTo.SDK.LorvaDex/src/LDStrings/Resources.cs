/*
 * Adds the push-settings dialog and message texts to the partial Resources class. As in its other
 * part, each getter returns its property name through nameof. Because both parts form one class, a
 * name declared in both parts fails to compile.
 */
namespace LDStrings
{
    /// <summary>
    /// Dialog and message texts. Display texts; the text of each key is the key's name.
    /// </summary>
    public static partial class Resources
    {
        public static string Close_Word => nameof(Close_Word);

        public static string DialogText_ExtendedPushExceptionCode => nameof(DialogText_ExtendedPushExceptionCode);

        public static string DialogText_ExtendedPushExceptionMessage => nameof(DialogText_ExtendedPushExceptionMessage);

        public static string DialogText_ExtendedPushResultCode => nameof(DialogText_ExtendedPushResultCode);

        public static string DialogText_PushingSettings => nameof(DialogText_PushingSettings);

        /// <summary>
        /// Returns the whole name with its digits: "Message_01547_FailedSettingPush".
        /// </summary>
        public static string Message_01547_FailedSettingPush => nameof(Message_01547_FailedSettingPush);

        public static string Message_02043 => nameof(Message_02043);

        public static string Message_02612_UploadCanceled => nameof(Message_02612_UploadCanceled);

        public static string PushSettingsSucceededString => nameof(PushSettingsSucceededString);
    }
}
