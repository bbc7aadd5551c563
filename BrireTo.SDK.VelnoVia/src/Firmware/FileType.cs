namespace BrireTo.SDK.VelnoVia.Firmware
{
	/// <summary>
	/// Kind of file a meter stores, as named in file commands.
	/// </summary>
	public enum FileType
	{
		Results = 0
	}
}
