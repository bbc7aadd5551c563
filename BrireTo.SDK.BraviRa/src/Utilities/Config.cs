using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Reading of saved configuration items.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Saved projects.
        /// </summary>
        public static class Project
        {
            /// <summary>
            /// The project saved in <paramref name="json"/>. A project saved as an update of another
            /// (it has a ParentUpdateKey) is merged into that one when
            /// <paramref name="applyUpdateKey"/> is set: the result carries the other project's id
            /// and no update key. Null when the text holds no project.
            /// </summary>
            public static ProjectEntry MergeFromJson(bool applyUpdateKey, string json)
            {
                if (string.IsNullOrWhiteSpace(json))
                {
                    return null;
                }
                ProjectEntry project;
                try
                {
                    project = JsonConvert.DeserializeObject<ProjectEntry>(json);
                }
                catch (JsonException)
                {
                    return null;
                }
                if (project != null && applyUpdateKey && project.ParentUpdateKey.HasValue)
                {
                    project.Id = project.ParentUpdateKey.Value;
                    project.ParentUpdateKey = null;
                }
                return project;
            }
        }
    }
}
