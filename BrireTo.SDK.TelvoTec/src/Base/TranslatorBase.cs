using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Services;
using Newtonsoft.Json.Linq;
using System;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec.Base
{
    /// <summary>
    /// This is the base class providing core functionality for translators
    /// </summary>
    public abstract partial class TranslatorBase : ILDTranslator
    {
        /// <summary>
        /// Translates a whole file in one call, returning the service status together with the
        /// parsed file information.
        /// </summary>
        public abstract Tuple<ServiceReply, IDataFileInfo> TranslateFileComplete(string fileName);
    }
}
