using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Members the meter-list conversion reads and writes.
    /// </summary>
    public partial class ProjectEntry
    {
        /// <summary>
        /// Which list layout the project came from.
        /// </summary>
        public ProjectVersion ProjectVersion { get; set; } = ProjectVersion.Contemporary;

        /// <summary>
        /// Id of the project this one updates, when it was saved as an update of another.
        /// </summary>
        public int? ParentUpdateKey { get; set; }

        /// <summary>
        /// The project as JSON.
        /// </summary>
        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
