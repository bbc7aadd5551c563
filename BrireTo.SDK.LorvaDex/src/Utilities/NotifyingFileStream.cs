/*
 * Raises an event after each successful write carrying the written buffer slice, and another when
 * the stream closes. A failing write raises the close event carrying the failure cause, closes the
 * stream unless it is already closed, then rethrows the exception.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using System;
using System.IO;
using System.IO.Compression;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class NotifyingFileStream : FileStream, INotifyingStream
	{
		public event FileReadEventHandler NotifyRead;
		public event FileWriteEventHandler NotifyWrite;
		public event FileEventHandler NotifyClose;

		public bool IsClosed { get; private set; }

		public NotifyingFileStream(string path, FileMode mode)
			: base(path, mode)
		{
		}

		public override void Write(byte[] array, int offset, int count)
		{
			try
			{
				base.Write(array, offset, count);
				NotifyWrite?.Invoke(this, new FileWriteEventArgs { Buffer = array, Offset = offset, Count = count });
			}
			catch
			{
				if (!IsClosed)
				{
					Failed(FileEventCause.Failure);
					// Close raises NotifyClose again, so a failed write yields two close
					// notifications: one with the cause, then one with default arguments.
					Close();
				}

				throw;
			}
		}

		public override void Close()
		{
			base.Close();
			IsClosed = true;
			NotifyClose?.Invoke(this, new FileEventArgs());
		}

		public void Failed(FileEventCause cause = FileEventCause.Failure, string message = "")
		{
			NotifyClose?.Invoke(this, new FileEventArgs { Cause = cause, Message = message });
		}
	}
}
