namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// One entry of the device panel's tree: a collection (the projects, "not in project") or a
    /// meter. The same meter may appear under several entries.
    /// </summary>
    public interface ITabViewModel
    {
        int Id { get; }

        string Name { get; set; }

        /// <summary>
        /// The names from the root down to this entry, joined by '/'.
        /// </summary>
        string Path { get; }

        ITabViewModel Parent { get; set; }

        /// <summary>
        /// Whether the entry's header is selected; null while the entry has no header.
        /// </summary>
        bool? HeaderIsSelected { get; }

        bool IsNameEditable { get; set; }

        bool AutomaticDownload { get; set; }

        /// <summary>
        /// The topmost entry above this one; the entry itself when it has no parent.
        /// </summary>
        ITabViewModel GetRoot();

        /// <summary>
        /// Takes the entry out of view; it stays known and can be shown again.
        /// </summary>
        void HideMeter();

        /// <summary>
        /// Whether the entry stands for a meter that can be shown.
        /// </summary>
        bool ValidViewModelForMeter();
    }
}
