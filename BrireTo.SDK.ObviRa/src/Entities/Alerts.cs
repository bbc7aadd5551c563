/*
 * Plain data entity that pairs a schedule id with a user id, both strings, under the shared
 * IEntity contract.
 */
namespace BrireTo.SDK.ObviRa.Entities
{
    using BrireTo.SDK.TeldeVex.Interface;

    public class Alerts : IEntity
    {
        private string _scheduleId;
        public string ScheduleId
        {
            get => _scheduleId;
            set => _scheduleId = value;
        }

        private string _userId;
        public string UserId
        {
            get => _userId;
            set => _userId = value;

        }

        /// <summary>
        /// The Ignore attribute keeps IdStr out of the SQLite columns.
        /// </summary>
        [SQLite.Ignore]
        public string IdStr { get; }
    }
}
