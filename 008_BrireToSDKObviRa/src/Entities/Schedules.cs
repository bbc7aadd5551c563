namespace BrireTo.SDK.ObviRa.Entities
{
    using System;
    using BrireTo.SDK.TeldeVex.Interface;

    /// <summary>
    /// Schedule record keyed by a string Id rather than an auto-increment int.
    /// </summary>
    public class Schedules : IEntity
    {
        private string _id;
        public string Id
        {
            set => _id = value;
        }

        private int _type;
        public int Type
        {
            set => _type = value;

        }

        /// <summary>
        /// Start, stop, created and modified times are all stored as int, so values must fit in the
        /// 32-bit signed range.
        /// </summary>
        private int _startTime;
        public int StartTime
        {
            set => _startTime = value;
        }

        private int _stopTime;
        public int StopTime
        {
            set => _stopTime = value;
        }

        private int _doWDate;
        public int DoWDate
        {
            set => _doWDate = value;
        }

        private int _value;
        public int Value
        {
            set => _value = value;
        }

        private int _created;
        public int Created
        {
            set => _created = value;
        }

        private int _modified;
        public int Modified
        {
            set => _modified = value;
        }

        /// <summary>
        /// IdStr is not stored in the table.
        /// </summary>
        [SQLite.Ignore] public string IdStr { get; }

    }
}
