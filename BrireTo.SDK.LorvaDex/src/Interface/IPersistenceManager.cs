using System;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Persistent options store. Values live under KeyRootPath\KeyBasePath\subKey\name and
    /// OptionsChanged reports changes made from outside.
    /// </summary>
    public partial interface IPersistenceManager
    {
        event EventHandler<OptionChangeType> OptionsChanged;

        /// <summary>
        /// Version of the options file layout, used to pick the matching data store.
        /// </summary>
        string OptionsFileVersion { get; }

        string KeyRootPath { get; set; }
        string KeyBasePath { get; set; }
        string KeyCurrPath { get; }

        /// <summary>
        /// True when the current user may revert the store into a manufacturing state.
        /// </summary>
        bool InManufacturing { get; }

        void DeleteAllSubkeys(string subKey, string altKeyBasePath = "");
        void DeleteSubkeyValue<K>(string subKey, K val) where K : Enum;
        void DeleteSubkeyValue(string subKey, string val);
        void SetPath(string subKey, string pathName, string path);
        void Set<K, T>(string subKey, K valName, T val) where K : Enum;
        void Set<T>(string subKey, string valName, T val);
    }
}
