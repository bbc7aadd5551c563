namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// File merge that takes as first the input whose measurement started at the earlier sample.
    /// </summary>
    public interface IMx21FileMerge : IM730FileMerge
    {
    }
}
