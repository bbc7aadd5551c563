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
        /// Id of the entry this one is nested under: <see cref="ParentId"/>.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Parent { get => ParentId; set => ParentId = value; }
    }
}
