using System;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// What to do with a notification.
    /// </summary>
    public enum NotificationAction
    {
        RECEIVE,
        DISMISS
    }

    /// <summary>
    /// A notification for the user: its text, how many seconds it stays, and the menu it offers
    /// (see <see cref="MenuUtils"/>).
    /// </summary>
    public class NotificationArgs : EventArgs
    {
        public NotificationArgs(NotificationAction action, string message, int timeoutSeconds, string menu)
        {
            Action = action;
            Message = message;
            TimeoutSeconds = timeoutSeconds;
            Menu = menu;
        }

        public NotificationAction Action { get; }

        public string Message { get; }

        public int TimeoutSeconds { get; }

        public string Menu { get; }
    }

    /// <summary>
    /// The parts a notification's menu text is made of: the menu key, then its options, each
    /// followed by what it applies to.
    /// </summary>
    public static class MenuUtils
    {
        public const string MenuUpdateKey = "Update";

        public const string MenuPushOption = "|Push:";

        public const string MenuCancelOption = "|Cancel";

        /// <summary>
        /// The options of a menu text, without its key.
        /// </summary>
        public static string[] Options(string menu) =>
            string.IsNullOrEmpty(menu) ? Array.Empty<string>() : menu.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Keys of the dialog texts about failed updates.
    /// </summary>
    public static class DialogConstants
    {
        public const string FAILED_UPDATE_TIMEOUT_RETRY = nameof(FAILED_UPDATE_TIMEOUT_RETRY);

        public const string FAILED_UPDATE_TIMEOUT_SELECT_PREVIOUS_OR_RETRY = nameof(FAILED_UPDATE_TIMEOUT_SELECT_PREVIOUS_OR_RETRY);

        public const string FAILED_BOOTLOADER_UPDATE_TIMEOUT = nameof(FAILED_BOOTLOADER_UPDATE_TIMEOUT);
    }

    /// <summary>
    /// Tokens that dialog texts hold and that are replaced before they are shown.
    /// </summary>
    public static class Definitions
    {
        public const string DialogText_PushSettingsMacro_MeterNames = "{MeterNames}";

        public const string DIAG_StatusDisplayMacro = "{Status}";
    }
}
