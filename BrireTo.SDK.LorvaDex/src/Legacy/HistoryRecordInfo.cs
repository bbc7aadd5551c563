using System;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Entry of a measurement object in a sound level meter record: the block level and block
    /// number it belongs to, its category and kind, the time it stands for and the object itself.
    /// A record finds an object again by level, number, category and kind.
    /// </summary>
    [Serializable]
    public class HistoryRecordInfo
    {
        public HistoryRecordInfo(int blockLevel, int blockNumber, MeasObjCat category, MeasObjType objectType,
            DateTime time, object measurement)
        {
            BlockLevel = blockLevel;
            BlockNumber = blockNumber;
            Category = category;
            ObjectType = objectType;
            Time = time;
            Measurement = measurement;
        }

        public int BlockLevel { get; }

        public int BlockNumber { get; }

        public MeasObjCat Category { get; }

        public MeasObjType ObjectType { get; }

        public DateTime Time { get; }

        /// <summary>
        /// The measurement object this entry was made for.
        /// </summary>
        public object Measurement { get; }

        /// <summary>
        /// True when this entry is the object of the given level, block number, category and kind.
        /// </summary>
        public bool Matches(int blockLevel, int blockNumber, MeasObjCat category, MeasObjType objectType)
        {
            return BlockLevel == blockLevel && BlockNumber == blockNumber && Category == category &&
                   ObjectType == objectType;
        }
    }
}
