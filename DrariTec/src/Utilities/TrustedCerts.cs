/*
 * Keeps a list of trusted certificate bytes that is read from the DataStore on construction and
 * written back after each change, so adding or clearing certificates persists them at once.
 */
using BrireTo.SDK.LorvaDex.Utilities;
using System.Collections.Generic;
using System;
using System.Linq;

namespace DrariTec.Utilities
{
    public class TrustedCerts : ITrustCerts
    {
        private DataStore _dataSource;
        private List<byte[]> _certList; 
        public TrustedCerts()
        {
            InitConfigStorage();
        }
        
        public List<byte[]> CertList { get; private set; }
        
        public void AddTrustedCert( byte[] cert )
        {
            // SequenceEqual compares contents byte by byte, since arrays otherwise compare by
            // reference; a duplicate cert leaves both the list and the store unchanged.
            if (!CertList.Any( c => c.SequenceEqual( cert ) ))
            {
                CertList.Add( cert );
                SerializeItems();
            }
        }

        public void ClearCerts()
        {
            CertList.Clear();
            SerializeItems();
        }

        private void InitConfigStorage()
        {
            // Same file name and store path as SerializeItems, so the two must change together.
            var fileName = "Trusted.certs";
            var certStorePath = GeneralUtilities.GetPersistenceFile( "local.certs" );
            // A null read is replaced by an empty list, so CertList is non-null after
            // construction.
            CertList = DataStore.ReadObject<List<byte[]>>( fileName, certStorePath ) ?? new List<byte[]>();
        }

        public void SerializeItems()
        {
            var certStorePath = GeneralUtilities.GetPersistenceFile( "local.certs" );
            var fileName = "Trusted.certs";
            DataStore.WriteObject( fileName, CertList, certStorePath );
        }
    }
}
