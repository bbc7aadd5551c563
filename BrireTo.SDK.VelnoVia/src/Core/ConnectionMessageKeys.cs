namespace BrireTo.SDK.VelnoVia.Core
{
	/// <summary>
	/// Message names a meter connection reports under; a report carries the MessageKeys name of
	/// what happened as its payload.
	/// </summary>
	public static class ConnectionMessageKeys
	{
		public const string OnReportError = nameof(OnReportError);

		public const string OnReportDetail = nameof(OnReportDetail);
	}
}
