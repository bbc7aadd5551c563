namespace BrireTo.SDK.VelnoVia.Firmware
{
	/// <summary>
	/// Setting change a meter model acts on: clearing the notification flags, deleting the stored
	/// results, or uploading the pending resource files.
	/// </summary>
	public enum UseCase
	{
		ResetFlags = 0,
		ClearReports = 1,
		UploadResourceFiles = 2
	}
}
