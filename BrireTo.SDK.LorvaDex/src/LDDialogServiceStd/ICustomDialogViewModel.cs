namespace BrireTo.SDK.LDDialogServiceStd.Interface
{
    /// <summary>
    /// A dialog with a view of its own. <see cref="Result"/> is the user's answer: null when the
    /// dialog was closed without one.
    /// </summary>
    public interface ICustomDialogViewModel
    {
        bool? Result { get; set; }

        bool IsModal { get; set; }
    }
}
