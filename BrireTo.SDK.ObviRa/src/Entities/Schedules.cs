/*
 * Schedule record whose fields are all ints, stored in SQLite under the IEntity contract with
 * plain pass-through accessors.
 */
namespace BrireTo.SDK.ObviRa.Entities
{
    using System;
    using BrireTo.SDK.TeldeVex.Interface;

    /// <summary>
    /// Schedule record keyed by an auto-increment int Id that SQLite assigns on insert.
    /// </summary>
    public class Schedules : IEntity
    {
        private int _id;
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id
        {
            get => _id;
            set => _id = value;
        }

        private int _type;
        public int Type
        {
            get => _type;
            set => _type = value;

        }

        /// <summary>
        /// StartTime and StopTime are set independently with no check, so nothing here keeps
        /// StopTime at or after StartTime.
        /// </summary>
        private int _startTime;
        public int StartTime
        {
            get => _startTime;
            set => _startTime = value;
        }

        private int _stopTime;
        public int StopTime
        {
            get => _stopTime;
            set => _stopTime = value;
        }

        private int _doWDate;
        public int DoWDate
        {
            get => _doWDate;
            set => _doWDate = value;
        }

        private int _value;
        public int Value
        {
            get => _value;
            set => _value = value;
        }

        /// <summary>
        /// Created and Modified are ints like the other fields, and these setters do not update
        /// them automatically.
        /// </summary>
        private int _created;
        public int Created
        {
            get => _created;
            set => _created = value;
        }

        private int _modified;
        public int Modified
        {
            get => _modified;
            set => _modified = value;
        }

        /// <summary>
        /// Derived from _id at read time and kept out of the table; a record whose Id was never set
        /// yields "0".
        /// </summary>
        [SQLite.Ignore] public string IdStr => _id.ToString();

    }
}
