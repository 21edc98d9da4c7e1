/*
 * Carries a transfer failure as an exception that also implements FileTransferFailedEvent, so one
 * object can be thrown or passed wherever the event interface is expected. The code and the
 * transfer are fixed at construction. The message and cause are held by the base exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using global::java.lang;
using global::IKVM.Attributes;
namespace de.cyteren.com.rpc.services.filetransfer
{
	[Implements(new string[] { "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedEvent" })]
	[Serializable]
	public class FileTransferFailedException : global::java.lang.Exception, FileTransferFailedEvent
	{
		private const long serialVersionUID = -2573740260041251353L;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int _code;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private FileTransfer _fileTransfer;

		public virtual int getCode()
		{
			return _code;
		}

		[LineNumberTable(new byte[]
		{
			159, 170, 107, 103, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTransferFailedException(int errorCode, FileTransfer file, string message, global::System.Exception cause)
			: base(message, cause)
		{
			_code = errorCode;
			_fileTransfer = file;
		}

		[LineNumberTable(new byte[]
		{
			159, 164, 105, 103, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTransferFailedException(int errorCode, FileTransfer file, string message)
			: base(message)
		{
			_code = errorCode;
			_fileTransfer = file;
		}

		public virtual FileTransfer getFileTransfer()
		{
			return _fileTransfer;
		}

		// Returns the cause when one exists and otherwise this exception itself, so callers always
		// get a non-null exception describing the failure.
		[LineNumberTable(new byte[] { 10, 103, 99, 130 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::System.Exception getReasonThrowable()
		{
			global::System.Exception cause = this.getCause();
			if (cause == null)
			{
				return this;
			}
			return cause;
		}

		// The text shows only the code and the transfer; the message and cause are left out.
		[LineNumberTable(70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("FileTransferFailedException [_code=").append(_code)
				.append(", _fileTransfer=")
				.append(_fileTransfer)
				.append("]")
				.toString();
		}

		// Both explicit interface members forward to the base exception, so the event view returns
		// the same message and cause given to the constructor.
		string FileTransferFailedEvent.getMessage()
		{
			return base.getMessage();
		}

		global::System.Exception FileTransferFailedEvent.getCause()
		{
			return base.getCause();
		}

		[HideFromJava]
		protected FileTransferFailedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
