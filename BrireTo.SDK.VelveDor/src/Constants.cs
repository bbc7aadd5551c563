namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// Values shared by the view models.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The id of the collection of meters that belong to no project (a meter's parent when it
        /// has neither a project nor a parent entry).
        /// </summary>
        public const int NotInProject = 0;

        /// <summary>
        /// Whether awaits in the view models return to the context they started on.
        /// </summary>
        public const bool CAPTURE_CONTEXT = true;
    }

    /// <summary>
    /// Texts put between parts of messages.
    /// </summary>
    public static class CommonResources
    {
        public const string CarriageReturn = "\r\n";
    }
}
