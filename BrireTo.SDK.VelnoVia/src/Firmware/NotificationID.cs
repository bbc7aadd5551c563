namespace BrireTo.SDK.VelnoVia.Firmware
{
	/// <summary>
	/// Id of the last notification a meter raised; None when it raised none.
	/// </summary>
	public enum NotificationID
	{
		None = 0
	}
}
