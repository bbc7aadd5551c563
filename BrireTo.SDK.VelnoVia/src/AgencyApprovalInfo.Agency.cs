using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.VelnoVia
{
	public partial class AgencyApprovalInfo
	{
		/// <summary>
		/// Acronym of the agency whose code the record holds; empty when the record names no
		/// agency or an unknown one.
		/// </summary>
		private string AgencyFromLDRecord(ILDRecord rec)
		{
			switch ((Agency)rec.SoundRecord.AgencyCode)
			{
				case Agency.ETL:
					return "ETL";
				case Agency.CSA:
					return "CSA";
				case Agency.OIML:
					return "OIML";
				case Agency.BIT:
					return "BIT";
				case Agency.CaliforniaNRRL:
					return "NRRL";
				default:
					return string.Empty;
			}
		}
	}
}
