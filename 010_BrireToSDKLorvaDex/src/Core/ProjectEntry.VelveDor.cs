namespace BrireTo.SDK.LorvaDex.Core
{
    public partial class ProjectEntry
    {
        /// <summary>
        /// What the entry stands for in the project tree.
        /// </summary>
        public EntryRole Role { get; set; }

        /// <summary>
        /// Position of the entry among its siblings.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Id of the entry this one is nested under.
        /// </summary>
        public int Parent { get; set; }
    }
}
