/*
 * Reads and rebuilds the block layout of SLM records held as byte arrays.
 * InitializeTagOrderDictionary walks a record's blocks from its start to its end. It fills a
 * caller's dictionary that maps each block tag to the block's offset and a printable tag, and
 * throws SlmRecordException on a repeated single-instance tag or an impossible block length.
 * InsertAudioIntoSlmRecord builds a new byte image from the record's meta blocks, its events data
 * and a wav file, then puts that image in slmRec.Record. The constructor sets props-only mode,
 * creates empty meta blocks and passes the history-limit flag to its SlmBlockParser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.TelvoTec.Base;
using BrireTo.SDK.TelvoTec.Interface;
using Newtonsoft.Json;

namespace BrireTo.SDK.TelvoTec
{
	public partial class SlmTranslator : TranslatorBase, ILDTranslator, ISlmTranslator
	{
		#region Private Members

		private readonly int _manifestTokenOffset;

		private readonly int _maxBufferSize;

		private readonly string _tokenSeparator;

		private readonly int IntSize;

		private List<string> blkHdrFailureMsgList;

		private IDataFileInfo _dataRecords;

		private string _machineName;

		private long _actualEndPos;

		private long _maxRecordLength;

		private bool _propsOnly;

		private bool _gotMeasProps;

		private bool _gotUserProps;

		private bool _gotSysProps;

		private bool _gotOverallProps;

		private bool _gotSessionLog;

		private bool _gotEventTriggerProps;

		private GeneralMetaBlock _generalBlock;

		private EditBandMetaBlock _editBandBlock;

		private CommentMetaBlock _commentBlock;

		private ChartMetaBlock _chartBlock;

		private SoundRecordMetaBlock _soundRecordBlock;

		private ManifestMetaBlock _manifestBlock;

		/// <summary>
		/// Holds the constructor's limitMeasHist; the same flag is given to _blockParser when it is
		/// created.
		/// </summary>
		private bool _limitFor32Bit;

		private SlmBlockParser _blockParser;

		#endregion Private Members

		#region Public Properties

		private IDataFileInfo DataRecords
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public string MachineName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public long ActualEndPos
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public long MaxRecordLength
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool PropsOnly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotMeasProps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotUserProps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotSysProps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotOverallProps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotSessionLog
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotEventTriggerProps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public GeneralMetaBlock GeneralBlock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public EditBandMetaBlock EditBandBlock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public CommentMetaBlock CommentBlock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public ChartMetaBlock ChartBlock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public SoundRecordMetaBlock SoundRecordBlock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public ManifestMetaBlock ManifestBlock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		#endregion Public Properties		

		#region .ctors

		/// <summary>
		/// Every meta-block field and the header-failure list start as new empty objects rather
		/// than null. limitMeasHist, true by default, is stored in _limitFor32Bit and also handed
		/// to the SlmBlockParser.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SlmTranslator(bool limitMeasHist = true)
		{
			_propsOnly = true;
			_generalBlock = new GeneralMetaBlock();
			_editBandBlock = new EditBandMetaBlock();
			_commentBlock = new CommentMetaBlock();
			_chartBlock = new ChartMetaBlock();
			_manifestBlock = new ManifestMetaBlock();
			_soundRecordBlock = new SoundRecordMetaBlock();
			blkHdrFailureMsgList = new List<string>();
			_limitFor32Bit = limitMeasHist;
			_blockParser = new SlmBlockParser(limitMeasHist);
		}

		#endregion .ctors

		#region Parsers

		/// <summary>
		/// Fills dict with one entry per block of rec, keyed by tag. Each value pairs the block's
		/// offset in rec.PageData with a printable form of the tag. Entries already in dict count
		/// as seen, so a caller passing a non-empty dict can trigger the duplicate check below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeTagOrderDictionary(Dictionary<BlockTag, Tuple<int, string>> dict,
			SlmRecord rec,
			DataFileHeader_t dfh)
		{
			long recordStartPos;
			// Legacy records start at offset 0 of PageData. Other records are located backwards
			// from the next record's address: NextRecordAddress 4096 and SLMRecordLength 1024 give
			// start 3072 and end 4096.
			if (rec.RecordType == RecordType_t.RT_LEGACY_SLM)
			{
				recordStartPos = 0L;
			}
			else
			{
				var slmHeader = rec.SlmHeader;
				recordStartPos = slmHeader.NextRecordAddress - slmHeader.SLMRecordLength;
			}

			var endPos = recordStartPos + rec.SlmHeader.SLMRecordLength;
			// The header field and the walk position are both int, so the long record start is
			// cast down here.
			dfh.BlockStart_ = (int)recordStartPos;
			var currentPos = dfh.BlockStart_;
			var tagSize = dfh.TagSize_;
			var offsetSize = dfh.OffsetSize_;
			var prevHdr = BlockTag.NONE_DEFINED;
			while (currentPos < endPos)
			{
				BlockTag mappedTag;
				// A legacy block carries a 16-bit tag at Tag_Offset inside the block, which is
				// mapped back to a BlockTag; other blocks begin with a 64-bit tag.
				if (rec.RecordType == RecordType_t.RT_LEGACY_SLM)
				{
					var legacyTag = BitConverter.ToUInt16(rec.PageData, currentPos + FileUtilities.Tag_Offset);
					mappedTag = BlockHeader.MapTagBackwardsFromTar(legacyTag);
				}
				else
				{
					mappedTag = (BlockTag)BitConverter.ToUInt64(rec.PageData, currentPos);
				}

				var tagValue = mappedTag.ToUInt64();
				// A zero tag is labelled "NULL 0"; any other tag is labelled by its decimal value.
				var formattedTag = string.Format(mappedTag.ToUInt64() == 0UL ? "NULL {0}" : "{0}", tagValue);
				// Tags in this list may occur only once per record, and a second one throws
				// SlmRecordException naming the first offset and the current one. Other repeats
				// fall through, and unless they are excluded below they reach dict.Add, which
				// throws ArgumentException for an existing key.
				if (dict.ContainsKey(mappedTag) == true)
				{
					switch (mappedTag)
					{
						case BlockTag.MT_MeasurementSettings:
						case BlockTag.MT_UserSettings:
						case BlockTag.MT_SystemSettings:
						case BlockTag.MT_LockedSettings:
						case BlockTag.MT_SessionLogBlockTag:
						case BlockTag.MT_FileManifest:
						case BlockTag.MT_RawMeasHist:
						case BlockTag.MT_Overall:
						case BlockTag.MT_Run:
						case BlockTag.DMT_MachineId:
						case BlockTag.MT_FatigueHeader:
						case BlockTag.MT_FatigueSeries:
						case BlockTag.MT_Settings:
						case BlockTag.MT_SectionStart:
						case BlockTag.MT_TimeHist:
							throw new SlmRecordException(
								"Multiple Tags of type {0} found.  Was {1} now {2}".FormatString(tagValue,
									dict[mappedTag].Item1, currentPos));
					}
				}

				// Blocks tagged MT_Sound, MT_RawMeasHist, MT_Manifest or MT_OverallFatigue are
				// stepped over without an entry, so repeats of them pass.
				if (mappedTag != BlockTag.MT_Sound && mappedTag != BlockTag.MT_RawMeasHist &&
				    mappedTag != BlockTag.MT_Manifest && mappedTag != BlockTag.MT_OverallFatigue)
				{
					dict.Add(mappedTag, new Tuple<int, string>(currentPos, formattedTag));
					// Two tags also get an alias entry at the same offset. A zero tag also fills
					// MT_Wav, and MT_DataType_Legacy also fills MT_Dt, each only for the first
					// such block.
					switch (mappedTag.ToUInt64())
					{
						case 0UL:
							if (dict.ContainsKey(BlockTag.MT_Wav) == false)
							{
								dict.Add(BlockTag.MT_Wav, new Tuple<int, string>(currentPos, formattedTag));
							}

							break;
						case (ulong)BlockTag.MT_DataType_Legacy:
							if (dict.ContainsKey(BlockTag.MT_Dt) == false)
							{
								dict.Add(BlockTag.MT_Dt, new Tuple<int, string>(currentPos, formattedTag));
							}

							break;
					}
				}

				// The block right after an MT_Wav block is also stored under NONE_DEFINED with a
				// hex label, once per dict. prevHdr is updated only at the end of each pass, so
				// here it still holds the previous block's tag.
				if (prevHdr == BlockTag.MT_Wav && dict.ContainsKey(BlockTag.NONE_DEFINED) == false)
				{
					dict.Add(BlockTag.NONE_DEFINED,
						new Tuple<int, string>(currentPos, "{0:X2}".FormatString(tagValue)));
				}

				// A legacy block has the fixed BlockHeaderSize length; other blocks store a 64-bit
				// length right after the tag, at currentPos plus TagSize_.
				var blockLength = rec.RecordType == RecordType_t.RT_LEGACY_SLM
					? FileUtilities.BlockHeaderSize
					: BitConverter.ToUInt64(rec.PageData, currentPos + tagSize).ToInt32();
				// A length of zero or less would stall or reverse the walk, and a non-legacy
				// length past endPos would run outside the record, so both throw.
				if (blockLength <= 0 ||
				    (rec.RecordType != RecordType_t.RT_LEGACY_SLM && blockLength > endPos - currentPos))
				{
					throw new SlmRecordException(
						"Invalid block length {0} for tag {1} at {2}".FormatString(blockLength, tagValue, currentPos));
				}

				currentPos += blockLength;
				// Legacy positions are aligned up to a multiple of 8: 37 becomes 44 and then 40,
				// while 40 becomes 47 and then stays 40.
				if (rec.RecordType == RecordType_t.RT_LEGACY_SLM)
				{
					currentPos += 7;
					currentPos = currentPos / 8 * 8;
				}

				prevHdr = mappedTag;
			}
		}

		/// <summary>
		/// Rebuilds slmRec.Record as a sound file image. The image holds a FileHeaderSize header,
		/// the meta blocks, a DMT_DataType block carrying the DMT_Events data, and, at offset
		/// newPageDataSize, a 32-byte MT_Wav header followed by wavFileBytes. AddOffset is called
		/// on the non-settings meta blocks, so the list's blocks change as well as Record.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InsertAudioIntoSlmRecord(SlmRecord slmRec, byte[] wavFileBytes)
		{
			var mrhSize = 32;
			var blockHeaderSize = FileUtilities.BlockHeaderSize;
			var blockFooterSize = FileUtilities.BlockFooterSize;
			// The record must hold exactly one DMT_Events block. SingleOrDefault throws when there
			// are several, and when there are none it returns null, which has no Data.
			var data = slmRec.MetaBlockList.SingleOrDefault(metaB => metaB.BlockTag == BlockTag.DMT_Events)
				.Data;
			// Running offset for re-based blocks. It starts past a 32-byte header, one block
			// header and footer, and 128 more bytes, then grows by 16 plus each block's length.
			var offset = mrhSize + blockHeaderSize + blockFooterSize + 128;
			const int headerFooterSize = 16;
			var newPageDataSize = 0;
			var pageData = slmRec.PageData;
			foreach (var metaBlock in slmRec.MetaBlockList)
			{
				var dataItemLength = (int)metaBlock.Length;
				byte[] blockBytes;
				// Settings blocks keep their bytes as found in PageData at their own Offset and
				// Length; all other blocks get a new offset and use their Data array. Whichever
				// branch runs, each block adds its bytes plus a block header and footer to
				// newPageDataSize.
				switch (metaBlock.BlockTag)
				{
					case BlockTag.MTB_System:
					case BlockTag.MTB_User:
					case BlockTag.MT_SystemSettings:
					case BlockTag.MT_UserSettings:
						dataItemLength = (int)metaBlock.Length;
						blockBytes = new byte[dataItemLength];
						Array.ConstrainedCopy(pageData, (int)metaBlock.Offset, blockBytes, 0, dataItemLength);
						break;
					default:
						metaBlock.AddOffset(offset, 0);
						blockBytes = metaBlock.Data;
						offset += headerFooterSize + dataItemLength;
						break;
				}

				newPageDataSize += blockBytes.Length + blockHeaderSize + blockFooterSize;
			}

			// Pads the meta data to a 64-byte boundary. Example: 200 bytes give 56 bytes of
			// padding, and a size that is already a multiple of 64 still gets a full 64. Padding of
			// less than 32 bytes gets 64 more, as the 32-byte wav block header is written there.
			var padding = 64 - newPageDataSize % 64;
			if (padding < 32)
			{
				padding += 64;
			}
			var newRecord = new byte[newPageDataSize + wavFileBytes.Length + padding];
			var fileHeader = new byte[FileUtilities.FileHeaderSize];
			// Bytes 0 to 7 of the header hold the total record length, bytes 16 to 23 hold the
			// "SoundV02" text, and the byte 10 from the end holds the SLM sound file type.
			var recordLengthBytes = ((ulong)newRecord.Length).ConvertTo<byte>();
			Array.ConstrainedCopy(recordLengthBytes, 0, fileHeader, 0, 8);
			Array.ConstrainedCopy(Encoding.Default.GetBytes("SoundV02"), 0, fileHeader, 16, 8);
			fileHeader[FileUtilities.FileHeaderSize - 10] = (byte)SoundFileTypes.SLM;
			// The first record address is the header length plus the wav bytes and padding. For a
			// 64-byte header, 1000 wav bytes and 56 bytes of padding it is 64 + 1056 = 1120. It is
			// byte-reversed before writing, unlike the record length at byte 0.
			var firstRecordAddressBytes = ((ulong)(fileHeader.Length + (newRecord.Length - newPageDataSize))).ConvertTo<byte>();
			ByteArrayExtensions.ReverseArray(firstRecordAddressBytes);
			Array.ConstrainedCopy(firstRecordAddressBytes, 0, fileHeader, FirstRecordAddressOffset, 8);
			Array.ConstrainedCopy(fileHeader, 0, newRecord, 0, fileHeader.Length);
			var writeOffset = fileHeader.Length;
			var nextRecordOffset = 0;
			// Second pass: writes the blocks in list order, starting just after the file header.
			// MT_RawMeasHist and DMT_Events are left out here; the events data is written below as
			// the data-type block.
			foreach (var metaBlock2 in slmRec.MetaBlockList)
			{
				byte[] blockBytes;
				switch (metaBlock2.BlockTag)
				{
					case BlockTag.MT_RawMeasHist:
						break;
					case BlockTag.DMT_Events:
						break;
					// Settings blocks are copied raw from PageData, with no new header added.
					case BlockTag.MTB_System:
					case BlockTag.MTB_User:
					case BlockTag.MT_SystemSettings:
					case BlockTag.MT_UserSettings:
						blockBytes = new byte[(int)metaBlock2.Length];
						Array.ConstrainedCopy(pageData, (int)metaBlock2.Offset, blockBytes, 0,
							(int)metaBlock2.Length);
						Array.ConstrainedCopy(blockBytes, 0, newRecord, writeOffset, blockBytes.Length);
						writeOffset += blockBytes.Length;
						break;
					// Other blocks write their Data first and then a 32-byte header after it. The
					// header holds the tag at 0, the length at 8, nine info bytes at 16 and the
					// byte-reversed next record address at 24.
					default:
						blockBytes = metaBlock2.Data;
						Array.ConstrainedCopy(blockBytes, 0, newRecord, writeOffset, blockBytes.Length);
						writeOffset += blockBytes.Length;
						var blockHeader = new byte[32];
						var tagBytes = metaBlock2.BlockTag.ToUInt64().ConvertTo<byte>();
						var lengthBytes = ((ulong)blockBytes.Length).ConvertTo<byte>();
						var blockInfoBytes = new byte[9] { 3, 0, 245, 1, 4, 0, 245, 1, 2 };
						// nextRecordOffset is never advanced, so every block in this loop gets the same
						// next record address.
						var nextRecordAddressBytes = ((ulong)(newRecord.Length - (newPageDataSize + nextRecordOffset))).ConvertTo<byte>();
						ByteArrayExtensions.ReverseArray(nextRecordAddressBytes);
						Array.ConstrainedCopy(tagBytes, 0, blockHeader, 0, 8);
						Array.ConstrainedCopy(lengthBytes, 0, blockHeader, 8, 8);
						Array.ConstrainedCopy(blockInfoBytes, 0, blockHeader, 16, blockInfoBytes.Length);
						Array.ConstrainedCopy(nextRecordAddressBytes, 0, blockHeader, 24, 8);
						Array.ConstrainedCopy(blockHeader, 0, newRecord, writeOffset, blockHeader.Length);
						writeOffset += blockHeader.Length;
						break;
				}
			}

			// The data-type block puts its 32-byte header first and the events bytes after it, the
			// reverse of the order used in the loop above. Its length field is the length of the
			// events data.
			var dataTypeBlockHeader = new byte[32];
			var dataTypeTagBytes = ((ulong)BlockTag.DMT_DataType).ConvertTo<byte>();
			var dataLengthBytes = ((ulong)data.Count<byte>()).ConvertTo<byte>();
			var dataTypeInfoBytes = new byte[9] { 3, 0, 245, 2, 4, 0, 245, 2, 2 };
			var nextRecordAddressBytes2 = ((ulong)(newRecord.Length - (newPageDataSize + nextRecordOffset))).ConvertTo<byte>();
			ByteArrayExtensions.ReverseArray(nextRecordAddressBytes2);
			Array.ConstrainedCopy(dataTypeTagBytes, 0, dataTypeBlockHeader, 0, 8);
			Array.ConstrainedCopy(dataLengthBytes, 0, dataTypeBlockHeader, 8, 8);
			Array.ConstrainedCopy(dataTypeInfoBytes, 0, dataTypeBlockHeader, 16, dataTypeInfoBytes.Length);
			Array.ConstrainedCopy(nextRecordAddressBytes2, 0, dataTypeBlockHeader, 24, 8);
			Array.ConstrainedCopy(dataTypeBlockHeader, 0, newRecord, writeOffset, dataTypeBlockHeader.Length);
			writeOffset += dataTypeBlockHeader.Length;
			Array.ConstrainedCopy(data.ToArray(), 0, newRecord, writeOffset, data.ToArray().Length);
			// The wav block is placed at newPageDataSize rather than at writeOffset, with its
			// 32-byte header followed directly by wavFileBytes.
			var wavBlockHeader = new byte[32];
			var wavTagBytes = ((ulong)BlockTag.MT_Wav).ConvertTo<byte>();
			var wavLengthBytes = ((ulong)wavFileBytes.Length).ConvertTo<byte>();
			var wavInfoBytes = new byte[32] { 3, 0, 245, 3, 0, 0, 245, 3, 0, 0, 244, 5, 0, 0, 244, 5, 0, 0, 117,
				0, 0, 0, 117, 0, 0, 0, 117, 0, 0, 0, 51, 0 };
			var nextRecordAddressBytes3 = ((ulong)0).ConvertTo<byte>();
			ByteArrayExtensions.ReverseArray(nextRecordAddressBytes3);
			Array.ConstrainedCopy(wavTagBytes, 0, wavBlockHeader, 0, 8);
			Array.ConstrainedCopy(wavLengthBytes, 0, wavBlockHeader, 8, 8);
			// Only the first 16 of the 32 info bytes are copied, filling the header from byte 16
			// to its end.
			Array.ConstrainedCopy(wavInfoBytes, 0, wavBlockHeader, 16, 16);
			Array.ConstrainedCopy(wavBlockHeader, 0, newRecord, newPageDataSize, wavBlockHeader.Length);
			Array.ConstrainedCopy(wavFileBytes, 0, newRecord, newPageDataSize + 32, wavFileBytes.Length);
			newRecord[newRecord.Length - 1] = 0;
			// The old Record array is replaced, not edited; PageData is only read in this method.
			slmRec.Record = newRecord;
		}

		#endregion
	}
}
