namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// Marks the utilities that take a meter's firmware out of the zip archives it comes in.
    /// </summary>
    public interface IZippedFirmwareFile
    {
    }
}
