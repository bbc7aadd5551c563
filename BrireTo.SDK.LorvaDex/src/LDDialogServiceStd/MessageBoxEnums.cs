namespace BrireTo.SDK.LDDialogServiceStd
{
    /// <summary>
    /// The buttons a message dialog offers.
    /// </summary>
    public enum LDMessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    /// <summary>
    /// The picture a message dialog shows beside its text.
    /// </summary>
    public enum LDMessageBoxImage
    {
        None = 0,
        Error = 16,
        Hand = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }

    /// <summary>
    /// The button the user closed a message dialog with; None when it was closed otherwise.
    /// </summary>
    public enum LDMessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
