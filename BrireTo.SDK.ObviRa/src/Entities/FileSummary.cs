/*
 * Describes one recorded file as a flat SQLite row: device identity, project and job text, a typed
 * metric level, timing, size, path, event and overload counts, firmware and file type. Every
 * property is a plain getter and setter over its backing field with no validation, so values pass
 * unchanged to and from the table. SQLite assigns Id on insert, and IdStr derives its text from
 * Id.
 */
using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.ObviRa.Entities
{
    public partial class FileSummary : IEntity
    {
    
        /// <summary>
        /// Holds 0 until SQLite assigns an id on insert, after which IdStr reflects the new value.
        /// </summary>
        private int _id;   
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _model;
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        private string _project;
        public string Project
        {
            get { return _project; }
            set { _project = value; }
        }

        private string _metric1Type;
        public string Metric1Type
        {
            get { return _metric1Type; }
            set { _metric1Type = value; }
        }

        /// <summary>
        /// Metric1Level is a float read together with the string in Metric1Type; nothing here links
        /// the two or limits the range.
        /// </summary>
        private float _metric1Level;
        public float Metric1Level
        {
            get { return _metric1Level; }
            set { _metric1Level = value; }
        }

        /// <summary>
        /// StartTime and RunTime are unsigned, so they cannot hold negative values.
        /// </summary>
        private uint _startTime;
        public uint StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        private uint _runTime;
        public uint RunTime
        {
            get { return _runTime; }
            set { _runTime = value; }
        }

        /// <summary>
        /// A long lets sizes above the int limit of 2,147,483,647 be stored.
        /// </summary>
        private long _fileSize;
        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
 
        private string _user;
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _location;
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        private string _jobDescription;
        public string JobDescription
        {
            get { return _jobDescription; }
            set { _jobDescription = value; }
        }

        private string _notes;
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        /// <summary>
        /// The counts are signed ints, and no lower bound is enforced.
        /// </summary>
        private int _numEvents;
        public int NumEvents
        {
            get { return _numEvents; }
            set { _numEvents = value; }
        }

        private int _numOverloads;
        public int NumOverloads
        {
            get { return _numOverloads; }
            set { _numOverloads = value; }
        }

        private string _fwVersion;
        public string FwVersion
        {
            get { return _fwVersion; }
            set { _fwVersion = value; }
        }

        /// <summary>
        /// Stored as a long, unlike the uint StartTime.
        /// </summary>
        private long _lastModifiedTime;
        public long LastModifiedTime
        {
            get { return _lastModifiedTime; }
            set { _lastModifiedTime = value; }
        }

        private string _fileType;
        public string FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }

        /// <summary>
        /// Computed on each read and ignored by SQLite; an Id of 42 yields "42".
        /// </summary>
        [SQLite.Ignore] public string IdStr => _id.ToString();
    }

  
}
