namespace BrireTo.SDK.VelnoVia.Core
{
	/// <summary>
	/// One entry of a Spartan meter's file list, as a meter model caches it between directory
	/// reads.
	/// </summary>
	public class SpartanFileListItem
	{
	}
}
