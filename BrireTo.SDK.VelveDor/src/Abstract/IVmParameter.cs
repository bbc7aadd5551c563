namespace BrireTo.SDK.VelveDor.Abstract
{
    /// <summary>
    /// A view model that takes a value when the page showing it is opened.
    /// </summary>
    public interface IVmParameter<T>
    {
        T Value { get; set; }
    }
}
