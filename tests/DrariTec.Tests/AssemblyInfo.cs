using Xunit;

// The app runs on one phone stand-in per process (Xamarin.Forms' platform and the app's container
// are static), so the test classes take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
