namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using System.Reactive.Concurrency;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Keeps static path strings and one persistence manager that are shared by the whole process.
    /// </summary>
    public static class GetPathProgData462
    {
        private static string appDataPath;
        private static string myDocsPath;
        private static IPersistenceManager _persistenceManager;
        public static readonly string ConstDefAppPath;
        public static readonly string ConstDefFilesPath;

        /// <summary>
        /// Only stores the manager in a static field, so each assignment replaces the previous one
        /// for every user of this class.
        /// </summary>
        public static IPersistenceManager PersistenceManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                _persistenceManager = value;
        }
    }
}
