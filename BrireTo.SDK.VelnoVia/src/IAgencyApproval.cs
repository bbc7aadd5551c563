namespace BrireTo.SDK.VelnoVia
{
	/// <summary>
	/// Marks the table of agency-approved firmware versions.
	/// </summary>
	public interface IAgencyApproval
	{
	}
}
