using System;

namespace BrireTo.SDK.VelnoVia.Firmware
{
	/// <summary>
	/// Status bits a meter model adds to its run state when it reports the meter state. The run
	/// state takes the four low bits, so these start at bit 4.
	/// </summary>
	[Flags]
	public enum MeterState
	{
		Logging = 0x10,
		Limited = 0x20,
		Pgood   = 0x40
	}
}
