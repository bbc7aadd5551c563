
/*
 * Declares a generic event handler whose event args share the handler's type parameter T.
 */
namespace BrireTo.SDK.LorvaDex.Utilities {
    public delegate void NotifyBatchCollectionChangedEventHandler<T>(object sender, BatchCollectionUpdateEventArgs<T> e);
}
