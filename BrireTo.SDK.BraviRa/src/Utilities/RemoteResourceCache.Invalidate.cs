namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Forgetting what the cache knows.
    /// </summary>
    public partial class RemoteResourceCache
    {
        /// <summary>
        /// Forgets the versions and types known so far and the packages unpacked for them, so the
        /// next SetRemoteVersion fetches the package again. An unpack in progress runs on.
        /// </summary>
        public void Invalidate()
        {
            lock (_legacyMutex)
            {
                _versionPathMap.Clear();
                _versions.Clear();
                _types.Clear();
            }
        }
    }
}
