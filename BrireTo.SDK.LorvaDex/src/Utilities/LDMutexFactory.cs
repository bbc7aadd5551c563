namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Threading;
    using BrireTo.SDK.LorvaDex.Core;

    /// <summary>
    /// Mutex factory
    /// </summary>
    public class LDMutexFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LDMutexFactory"/> class.
        /// </summary>
        public LDMutexFactory()
        {
        }
    }
}
