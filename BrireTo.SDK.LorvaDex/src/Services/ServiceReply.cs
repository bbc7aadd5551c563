/*
 * Data types for service replies and versioned file indexes. ServiceReply is a data contract
 * carrying a ServiceResponse code, a message, an optional JObject payload and a ParseError value,
 * each a DataMember backed by its own field. VersionedFileIndex groups VersionedFileEntry records
 * in two dictionaries, one keyed by ManualType for documents and one keyed by FirmwareType for
 * firmware. It also holds root folder names and an epoch, and ManualManagement loads it from
 * manual_index.json.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Services
{
    [DataContract(Namespace = "www.meterworks.example/2018/07")]
    public class ServiceReply
    {
        private ServiceResponse _response;
        private string _message;
        private JObject _json;
        private ParseError _parseErrors;

        /// <summary>
        /// Leaves Response at its enum default and Message, Json and ParseErrors null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ServiceReply() 
        { 
            { }
        }
        
        /// <summary>
        /// Sets Response and Message through their setters; Json and ParseErrors stay null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ServiceReply(ServiceResponse reason, string msg)
        { 
            {
                Response = reason;
                Message = msg;
            }
        }
        
        /// <summary>
        /// Same as the two-argument form plus the JObject payload; ParseErrors still stays null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ServiceReply(ServiceResponse reason, string msg, JObject json) 
        { 
            {
                Response = reason;
                Message = msg;
                Json = json;
            }
        }

        /// <summary>
        /// In a DataContract type only members marked DataMember take part in data-contract
        /// serialization, and all four properties carry it.
        /// </summary>
        [DataMember]
        public ServiceResponse Response
        {
            get => _response;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { _response = value; }
            }
        }

        [DataMember]
        public string Message
        {
            get => _message;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { _message = value; }
            }
        }

        [DataMember]
        public JObject Json
        {
            get => _json;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { _json = value; }
            }
        }

        [DataMember]
        public ParseError ParseErrors
        {
            get => _parseErrors;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { _parseErrors = value; }
            }
        }
    }

    /// <summary>
    /// One file record whose properties map to short JSON keys: "fn" for FileName, "sp" for
    /// ServerPath and "rev" for Revision.
    /// </summary>
    public class VersionedFileEntry
    {
        private string _fileName;
        private string _serverPath;
        private string _revision;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VersionedFileEntry() 
        { 
            { }
        }
        
        /// <summary>
        /// ManualManagement treats a null or empty FileName as having no file and skips the
        /// existence check for it.
        /// </summary>
        [JsonProperty("fn")]
        public string FileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        [JsonProperty("sp", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ServerPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { }
            }
        }

        [JsonProperty("rev")]
        public string Revision
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { }
            }
        }
    }

    /// <summary>
    /// Unlike VersionedFileEntry, no property here carries a JsonProperty attribute, so
    /// Newtonsoft.Json matches them by their own names.
    /// </summary>
    public class VersionedFileIndex
    {
        private int _epoch;
        private string _instRoot;
        private string _fwRoot;
        private string _docRoot;
        private Dictionary<ManualType, VersionedFileEntry> _docs;
        private Dictionary<FirmwareType, VersionedFileEntry> _firmware;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VersionedFileIndex() 
        { 
            { }
        }
        
        public int Epoch
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { }
            }
        }

        public string InstRoot
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { }
            }
        }

        public string FwRoot
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { }
            }
        }

        /// <summary>
        /// ManualManagement combines DocRoot with each document's FileName to build the path it
        /// checks in the data store.
        /// </summary>
        public string DocRoot
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Keyed by ManualType, so each manual type has at most one entry; ManualManagement calls
        /// ContainsKey before indexing into it.
        /// </summary>
        public Dictionary<ManualType, VersionedFileEntry> Docs
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Firmware entries use the same VersionedFileEntry record as documents but are keyed by
        /// FirmwareType.
        /// </summary>
        public Dictionary<FirmwareType, VersionedFileEntry> Firmware
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                { }
            }
        }
    }
}
