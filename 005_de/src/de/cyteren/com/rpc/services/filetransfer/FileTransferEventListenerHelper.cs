/*
 * Implements every FileTransferEventListener callback as an empty method. A subclass can then
 * override only the events it needs and ignore the rest.
 */
using System.Runtime.CompilerServices;
using global::IKVM.Attributes;
namespace de.cyteren.com.rpc.services.filetransfer
{
	public class FileTransferEventListenerHelper : global::java.lang.Object, FileTransferEventListener
	{
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTransferEventListenerHelper()
		{
		}

		public virtual void fileTransferProgress(FileTransfer file)
		{
		}

		public virtual void fileTransferCompleted(FileTransfer file)
		{
		}

		public virtual void fileTransferInitialized(FileTransfer file)
		{
		}

		public virtual void fileTransferFailed(FileTransferFailedEvent @event)
		{
		}
	}
}
