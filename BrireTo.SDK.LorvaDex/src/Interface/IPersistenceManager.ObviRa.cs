namespace BrireTo.SDK.LorvaDex.Interface
{
    public partial interface IPersistenceManager
    {
        /// <summary>
        /// The option stored under <paramref name="valName"/>, or default when there is none.
        /// </summary>
        T Get<T>(string valName);

        /// <summary>
        /// The option stored under <paramref name="valName"/>; when there is none,
        /// <paramref name="defaultValue"/> is stored and returned.
        /// </summary>
        T GetOrSet<T>(string valName, T defaultValue);
    }
}
