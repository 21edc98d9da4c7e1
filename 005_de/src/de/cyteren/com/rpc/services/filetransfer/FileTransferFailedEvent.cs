/*
 * Reports a failed transfer as the affected FileTransfer, a message, a numeric reason code and an
 * optional underlying exception.
 */
using System.Runtime.CompilerServices;
using global::IKVM.Attributes;
namespace de.cyteren.com.rpc.services.filetransfer
{
	public interface FileTransferFailedEvent
	{
		FileTransfer getFileTransfer();

		string getMessage();

		int getCode();

		global::System.Exception getCause();

		/// <summary>
		/// These are the values getCode returns. They run from 1 to 7, and no constant uses 0.
		/// </summary>
		public class Codes : global::java.lang.Object
		{
			public const int DENIED_BY_SERVER = 1;

			public const int ABORTED_BY_CLIENT = 2;

			public const int ABORTED_BY_SERVER = 3;

			public const int FILE_CORRUPT = 4;

			public const int RPC_EXCEPTION = 5;

			public const int FILE_IO_FAILURE = 6;

			public const int TIMEOUT = 7;

			[LineNumberTable(22)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Codes()
			{
			}
		}
	}
}
