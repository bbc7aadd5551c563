using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.ObviRa.Entities
{
    /// <summary>
    /// Stored summary of one measurement file, keyed by an auto-increment Id that SQLite assigns on
    /// insert.
    /// </summary>
    public class FileSummary : IEntity
    {
    
        /// <summary>
        /// Every property has only a setter, so values can be written into the object but cannot be
        /// read back through these properties.
        /// </summary>
        private int _id;   
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id
        {
            set { _id = value; }
        }

        private string _model;
        public string Model
        {
            set { _model = value; }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            set { _serialNumber = value; }
        }

        private string _project;
        public string Project
        {
            set { _project = value; }
        }

        private string _metric1Type;
        public string Metric1Type
        {
            set { _metric1Type = value; }
        }

        private float _metric1Level;
        public float Metric1Level
        {
            set { _metric1Level = value; }
        }

        /// <summary>
        /// uint holds only non-negative values, so a negative start time or run time cannot be
        /// stored here.
        /// </summary>
        private uint _startTime;
        public uint StartTime
        {
            set { _startTime = value; }
        }

        private uint _runTime;
        public uint RunTime
        {
            set { _runTime = value; }
        }

        /// <summary>
        /// long allows file sizes larger than int.MaxValue.
        /// </summary>
        private long _fileSize;
        public long FileSize
        {
            set { _fileSize = value; }
        }

        private string _filePath;
        public string FilePath
        {
            set { _filePath = value; }
        }
 
        private string _user;
        public string User
        {
            set { _user = value; }
        }

        private string _location;
        public string Location
        {
            set { _location = value; }
        }

        private string _jobDescription;
        public string JobDescription
        {
            set { _jobDescription = value; }
        }

        private string _notes;
        public string Notes
        {
            set { _notes = value; }
        }

        private int _numEvents;
        public int NumEvents
        {
            set { _numEvents = value; }
        }

        private int _numOverloads;
        public int NumOverloads
        {
            set { _numOverloads = value; }
        }

        private string _fwVersion;
        public string FwVersion
        {
            set { _fwVersion = value; }
        }

        /// <summary>
        /// Stored as long, unlike the uint StartTime.
        /// </summary>
        private long _lastModifiedTime;
        public long LastModifiedTime
        {
            set { _lastModifiedTime = value; }
        }

        private string _fileType;
        public string FileType
        {
            set { _fileType = value; }
        }

        /// <summary>
        /// IdStr is not stored in the table.
        /// </summary>
        [SQLite.Ignore] public string IdStr { get; }
    }

  
}
