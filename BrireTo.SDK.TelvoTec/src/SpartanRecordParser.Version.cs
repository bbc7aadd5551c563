using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.TelvoTec
{
    public partial class SpartanRecordParser
    {
        /// <summary>
        /// Version of the block this parser reads; Undefined until a parser for a fixed version
        /// sets it in its constructor.
        /// </summary>
        protected SpartanFileBlockVersion version;

        public SpartanFileBlockVersion Version => version;
    }
}
