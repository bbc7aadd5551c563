/*
 * Entity whose only field is an auto-increment int Id, under IEntity.
 */
namespace BrireTo.SDK.ObviRa.Entities
{
    using BrireTo.SDK.TeldeVex.Interface;

    public class FileManifest : IEntity
    {
        private int _id;
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id
        {
            get => _id;
            set => _id = value;

        }

        /// <summary>
        /// Computed text of Id that is not stored; an Id of 7 gives "7".
        /// </summary>
        [SQLite.Ignore]
        public string IdStr => _id.ToString();
    }
}
