using System;
using BrireTo.SDK.LorvaDex.Services;

namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// A reader of one family of meter data files.
    /// </summary>
    public interface ILDTranslator
    {
        /// <summary>
        /// Translates a whole file in one call, returning the service status together with the
        /// parsed file information.
        /// </summary>
        Tuple<ServiceReply, IDataFileInfo> TranslateFileComplete(string fileName);
    }
}
