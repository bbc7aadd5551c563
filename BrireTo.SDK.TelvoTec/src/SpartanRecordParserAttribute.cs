using System;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Names the block a parser reads and the range of block versions it reads. A parser may carry
    /// several, one per block.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class SpartanRecordParserAttribute : Attribute
    {
        public SpartanRecordParserAttribute(SpartanFileBlock id, SpartanFileBlockVersion minVersion,
            SpartanFileBlockVersion maxVersion)
        {
            Id = id;
            Version = (minVersion, maxVersion);
        }

        public SpartanRecordParserAttribute(SpartanFileBlock id, SpartanFileBlockVersion version)
            : this(id, version, version)
        {
        }

        public SpartanFileBlock Id { get; }

        public (SpartanFileBlockVersion Min, SpartanFileBlockVersion Max) Version { get; }
    }
}
