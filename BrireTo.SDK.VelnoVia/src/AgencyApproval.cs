/*
 * Holds a fixed table of firmware versions, each tied to a meter type and an agency, and a class
 * that summarizes the agency-approval state of one record. AgencyApprovalInfo keeps the record
 * passed to its constructor and fills its properties only when Validate runs. Validate first turns
 * the record's parse-error bits into per-field Invalid flags plus a merged flag, then checks the
 * calibration bits. It then copies the model, firmware, hardware, sensitivity, date and seal
 * values from the record's sub-records and builds a multi-line microphone text block.
 */
using System;
using System.Text;
using BrireTo.SDK.MimeMex.Properties;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.VelnoVia
{
	/// <summary>
	/// One row of the approval table: a firmware version string paired with the meter type and the
	/// agency it applies to.
	/// </summary>
	public struct AgencyFirmware_t
	{
		public string    		Version;
		public MeterType 		MeterType;
		public Agency    		Agency;
	}
	public class AgencyApproval : IAgencyApproval
	{
		/// <summary>
		/// Rows are grouped by agency, and the same version appears under several agencies and both
		/// meter types, so a lookup has to match all three fields, not the version alone. Versions
		/// are stored as text in the two-part "01.nn" form.
		/// </summary>
		public static readonly AgencyFirmware_t[] AgencyFirmware = new[]
		{
			new AgencyFirmware_t() { Version = "01.58", MeterType = MeterType.SoundPro,      Agency = Agency.ETL },
			new AgencyFirmware_t() { Version = "01.87", MeterType = MeterType.SoundPro,      Agency = Agency.ETL },
			new AgencyFirmware_t() { Version = "01.88", MeterType = MeterType.SoundPro,      Agency = Agency.ETL },
       
			new AgencyFirmware_t() { Version = "01.58", MeterType = MeterType.SoundPro,      Agency = Agency.CSA },
			new AgencyFirmware_t() { Version = "01.72", MeterType = MeterType.SoundExpert,   Agency = Agency.CSA },
			new AgencyFirmware_t() { Version = "01.88", MeterType = MeterType.SoundExpert,   Agency = Agency.CSA },
       
			new AgencyFirmware_t() { Version = "01.59", MeterType = MeterType.SoundPro,      Agency = Agency.OIML },
			new AgencyFirmware_t() { Version = "01.73", MeterType = MeterType.SoundExpert,   Agency = Agency.OIML },
			new AgencyFirmware_t() { Version = "01.76", MeterType = MeterType.SoundExpert,   Agency = Agency.OIML },
			new AgencyFirmware_t() { Version = "01.88", MeterType = MeterType.SoundExpert,   Agency = Agency.OIML },
       
			new AgencyFirmware_t() { Version = "01.58", MeterType = MeterType.SoundPro,      Agency = Agency.BIT },
			new AgencyFirmware_t() { Version = "01.72", MeterType = MeterType.SoundExpert,    Agency = Agency.BIT },
			new AgencyFirmware_t() { Version = "01.73", MeterType = MeterType.SoundExpert,    Agency = Agency.BIT },
			new AgencyFirmware_t() { Version = "01.76", MeterType = MeterType.SoundExpert,    Agency = Agency.BIT },
			new AgencyFirmware_t() { Version = "01.88", MeterType = MeterType.SoundExpert,    Agency = Agency.BIT },
		};
	}

	public partial class AgencyApprovalInfo : IAgencyApprovalInfo
	{
		/// <summary>
		/// A single bit, bit 23, of the PtbParseErrors word. Unlike the other checks in Validate,
		/// it comes from this constant rather than from an LDRecordSoundFlags mask.
		/// </summary>
		public const  uint       _ptbParseErrorMask = 0x0080_0000;

		/// <summary>
		/// Every value in Validate is read from this record. It is set once by the constructor and
		/// never replaced.
		/// </summary>
		private readonly ILDRecord _rec;

		public bool HasAgencyApprovalOption { get; set; }

		public string SealValidString { get; set; }

		public bool IsFirmwareApproved { get; set; }

		public string AgencyAcronym { get; set; }

		public string PreampName { get; set; }

		public string AgencyFirmwareVersion { get; set; }

		public string HardwareVersion { get; set; }

		public string FullModelString { get; set; }

		public string MicrophoneInfo { get; set; }

		public uint CalDateTime { get; set; }

		public uint Timestamp { get; set; }

		public float CertifiedMicSensitivity { get; set; }

		public float ActualMicSensitivity { get; set; }

		public uint SealState { get; set; }

		public uint SealStateFlags { get; set; }

		public bool InvalidMerged { get; private set; }

		public bool InvalidCalibration { get; private set; }

		public bool InvalidSensitivity { get; private set; }

		public bool InvalidOption { get; private set; }

		public bool InvalidFirmware { get; private set; }

		public bool InvalidHardware { get; private set; }

		public bool InvalidMic { get; private set; }

		public bool InvalidMicCorrection { get; private set; }

		public bool InvalidMode { get; private set; }

		public bool InvalidNF30 { get; private set; }

		public bool InvalidPreamp { get; private set; }

		public bool InvalidParseError { get; private set; }
		/// <summary>
		/// Only stores the record and the option flag. Nothing is read from the record until
		/// Validate is called, so every other property keeps its default until then.
		/// </summary>
		public AgencyApprovalInfo(ILDRecord rec, bool optionEnabled)
		{
			this.HasAgencyApprovalOption = optionEnabled;
			_rec = rec;
		}
		/// <summary>
		/// Each call rereads the same record and overwrites every result of an earlier call.
		/// </summary>
		public void Validate()
		{
			// Any set parse error flag means the information contained in this
			// record can’t be fully trusted.
			this.InvalidSensitivity = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.SENS_MASK) != 0;
			this.InvalidOption = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.OPT_MASK) != 0;
			this.InvalidFirmware = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.FW_MASK) != 0;
			this.InvalidHardware = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.HW_MASK) != 0;
			this.InvalidMic = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.MIC_MASK) != 0;
			this.InvalidMicCorrection = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.MC_MASK) != 0;
			this.InvalidMode = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.MODE_MASK) != 0;
			this.InvalidPreamp = (_rec.SoundRecord.PtbParseErrors & LDRecordSoundFlags.PRE_MASK) != 0;
			this.InvalidParseError = (_rec.SoundRecord.PtbParseErrors & _ptbParseErrorMask) != 0;

			// Bitwise OR on bools evaluates every operand, so the merged flag is true if any one
			// field flag is set. It must come after the individual flags above it.
			// InvalidCalibration is computed afterwards and is not part of it.
			this.InvalidMerged = this.InvalidSensitivity | this.InvalidOption | this.InvalidFirmware | this.InvalidHardware |
			                     this.InvalidMic         | this.InvalidMicCorrection | this.InvalidMode | this.InvalidNF30 | 
			                     this.InvalidPreamp | this.InvalidParseError;
			// Now check calibration
			this.InvalidCalibration = (_rec.CalBits & LDRecordCalBits.MaskWord) == 0;

			// The PreAmpOverloaded bit doesn’t need to be checked since a unit won’t enter this mode while collecting the
			// data used to qualify a measurement. The UsedSensitivityLevel bit doesn’t need to be checked since it is a proprietary
			// bit that will never be set (in the meter located within a data file at least). This bit indicates that the Leq included
			// in this file was derived using the extended sensitivity range

			// The Full model string and only the full string
			this.FullModelString = _rec.SoundRecord.ModelString;

			// The agency acronym will be deduced from the record’s agency code
			this.AgencyAcronym = this.AgencyFromLDRecord(_rec);

			// The firmware comes from ptb17
			this.AgencyFirmwareVersion = _rec.FWRecord.SingleBoardFirmware;

			// Agency hardware information
			this.HardwareVersion = _rec.FWRecord.HardwareVersionString;

			// Microphone information
			var micInfo     = new MeasurementSystem.MicInfo();

			var sb = new StringBuilder();

			// Turns the sensitivity code into a 100 dB window. For a code of 56 the text reads
			// "Sens: 20 - 120 dB", since (56 - 54) * 10 = 20 and 20 + 100 = 120. Each line ends
			// with CR LF.
			sb.AppendFormat("Sens: {0} - {1} dB\r\n", (micInfo.SensLower54ToUpper54 - 54) * 10, ((micInfo.SensLower54ToUpper54 - 54) * 10) + 100);
			sb.AppendFormat("Pol.: {0}\r\n", polarizationStr(micInfo.Polarization));
			sb.AppendFormat("S/N: {0}\r\n", serialNumberStr(micInfo.SerialNumber));

			this.MicrophoneInfo = sb.ToString();

			// Certified and actual sensitivities
			this.CertifiedMicSensitivity = (float)Math.Round(_rec.SoundRecord.StoredMicSensitivity_dB, 1);
			// The actual sensitivity adds the measured correction to the stored value before
			// rounding to one decimal, so -26.04 + 0.37 = -25.67 gives -25.7. Math.Round rounds
			// exact midpoints to the even digit.
			this.ActualMicSensitivity = (float)Math.Round(_rec.SoundRecord.StoredMicSensitivity_dB + _rec.SoundRecord.MeasMicSensCorrection_dB, 1);

			// CalDateTime comes from the record's date sub-record, while Timestamp is the header's
			// current date and time, so the two can differ.
			this.CalDateTime = _rec.DateRecord.Value;
			this.Timestamp = _rec.HeaderRecord.CurrentDateTime.Value;

			//Seal bits, in order from least to most significant
			this.SealState = (uint)_rec.SealState;
			// The flags are copied as the raw uint with no decoding.
			this.SealStateFlags = _rec.SealStateFlags;

			// Any polarization outside the three named values falls to the Unknown resource text
			// rather than throwing.
			string polarizationStr(ResponsePolarization_t polarization)
			{
				switch(polarization)
				{
					case ResponsePolarization_t.ResponsePolarization_None:
						return Resources.MicInfo_Polarization_None;
					case ResponsePolarization_t.ResponsePolarization_0V:
						return Resources.MicInfo_Polarization_0V;
					case ResponsePolarization_t.ResponsePolarization_200V:
						return Resources.MicInfo_Polarization_200V;
					default:
						return Resources.MicInfo_Unknown;
				}
			}

			// Left-pads with zeros to at least five characters, so 42 becomes "00042". Numbers of
			// five or more digits are returned unchanged.
			string serialNumberStr(int snInt)
			{
				var snString = snInt.ToString();

				if(snString.Length < 5)
					snString = new string('0', 5 - snString.Length) + snString;

				return snString;
			}
		}
	}
}
