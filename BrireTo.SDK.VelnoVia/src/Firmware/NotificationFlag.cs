using System;

namespace BrireTo.SDK.VelnoVia.Firmware
{
	/// <summary>
	/// Notification flags a meter holds until they are reset; None when no flag is set.
	/// </summary>
	[Flags]
	public enum NotificationFlag
	{
		None = 0
	}
}
