/*
 * Implements the persistence interface for the mobile app: the key paths and the manufacturing
 * flag are kept in fields, OptionsChanged subscribers are held in a delegate field, and the set
 * and delete operations return without storing or removing anything.
 */
using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using Plugin.Geolocator;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    public partial class PersistenceManagerMobile : IPersistenceManager
    {
        private string _keyRootPath;
        private string _keyBasePath;
        private string _keyCurrPath;
        private bool _inManufacturing;
        public string KeyRootPath { get { return _keyRootPath; } set => _keyRootPath = value; }
        public string KeyBasePath { get { return _keyBasePath; } set => _keyBasePath = value; }
        public string KeyCurrPath { get { return _keyCurrPath; } set => _keyCurrPath = value; }
        public bool InManufacturing { get { return _inManufacturing; } set => _inManufacturing = value; }
        private EventHandler<OptionChangeType> _optionsChanged;
        public event EventHandler<OptionChangeType> OptionsChanged
        {
            // Combining with += builds a new multicast delegate, so a handler added twice is
            // listed twice and each remove takes off one copy.
            add { _optionsChanged += value; }
            remove { _optionsChanged -= value; }
        }

        /// <summary>
        /// altKeyBasePath defaults to empty; both arguments are ignored.
        /// </summary>
        public void DeleteAllSubkeys( string subKey, string altKeyBasePath = "" )
        {
        }

        public void DeleteSubkeyValue( string subKey, string val )
        {
        }

        public void Set<T>( string subKey, string keyName, T val )
        {
        }

        /// <summary>
        /// These explicit implementations are reachable only through an IPersistenceManager
        /// reference, so a call to Set on the class itself picks the string-key overload.
        /// </summary>
        void IPersistenceManager.DeleteSubkeyValue<K>( string subKey, K val )
        {
        }

        void IPersistenceManager.Set<K, T>( string subKey, K valName, T val )
        {
        }
    }
}
