using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.ObviRa.Entities
{
    /// <summary>
    /// Links a file id to the local file that holds it; SQLite assigns Id when the row is inserted.
    /// </summary>
    public class FileIndex : IEntity
    {
        public FileIndex()
        {
        }

        public FileIndex(int fileId, string fileName)
        {
            FileID = fileId;
            FileName = fileName;
        }

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        [SQLite.Indexed]
        public int FileID { get; set; }

        public string FileName { get; set; }

        [SQLite.Ignore]
        public string IdStr => Id.ToString();
    }
}
