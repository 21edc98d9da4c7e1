/*
 * Receives one file for a transfer. initializeTransfer sets the state to IN_PROGRESS, then opens a
 * temporary file and a per-block digest. receiveBlock checks each block and appends it.
 * completeTransfer closes the file, compares the whole-file digest and hands the file to the
 * RpcFile. Both receive methods do nothing unless the state is IN_PROGRESS, so calls that come
 * after a failure, cancel, timeout or completion are dropped. A failed check goes through
 * failAndThrow, which runs cleanUpOnAbort, tells the listener and throws.
 */
namespace de.cyteren.com.rpc.services.filetransfer.common
{
	/// <summary>
	/// Receives one file block by block into a temporary file, checking the digest of every block
	/// and of the whole file.
	/// </summary>
	public class IncomingFileTransfer : FileTransferBase
	{
		/// <summary>
		/// The file is opened with the hash method's name and returns the whole-file digest when it
		/// is closed, so this class itself only hashes single blocks.
		/// </summary>
		private IncomingFile incomingFile = new IncomingFile();

		/// <summary>
		/// MessageDigest.digest resets the digest after each call, so this one instance checks
		/// every block independently.
		/// </summary>
		private global::java.security.MessageDigest blockDigest;

		public IncomingFileTransfer(string id, RpcFile rpcFile, FileTransfer.HashMethod hashMethod, FileTransferEventListener listener, bool serverSide)
			: base(id, rpcFile, hashMethod, listener, serverSide)
		{
		}

		public virtual void initializeTransfer()
		{
			// initialize runs first, so the listener hears that the transfer started even when
			// opening the file fails right after.
			this.initialize();
			try
			{
				// The enum name of the hash method is used as the JCA algorithm name, for example
				// MD5 for the default.
				this.blockDigest = global::java.security.MessageDigest.getInstance(this.getHashMethod().name());
				this.incomingFile.openWithDigestNameAndDesiredName(this.getHashMethod().name(), this.getRpcFile().getFileInfo().getFileName());
			}
			catch (global::java.lang.Exception e)
			{
				this.failAndThrow(FileTransferFailedEvent.Codes.FILE_IO_FAILURE, "Could not create a temporary file for the incoming file.", e);
			}
		}

		public virtual bool allBytesTransferred()
		{
			// A file of size 0 counts as fully transferred before any block arrives; receiveBlock
			// never counts past the file size.
			return this.getTransferredBytes() >= this.getRpcFile().getFileInfo().getFileSize();
		}

		/// <summary>
		/// The sender always sends whole buffers; only the bytes still missing from the file are
		/// kept.
		/// </summary>
		public virtual void receiveBlock(FileBlock block)
		{
			// Blocks that arrive after the transfer has ended are ignored without an error.
			if (this.getState() != FileTransfer.State.IN_PROGRESS)
			{
				return;
			}
			byte[] data = block == null ? null : block.getData();
			// A null block, a block without data, or a block whose digest differs from the one
			// sent with it fails the transfer as FILE_CORRUPT. failAndThrow always throws, so the
			// code below only sees checked data.
			if (data == null || !global::java.util.Arrays.equals(this.blockDigest.digest(data), block.getBlockDigest()))
			{
				this.failAndThrow(FileTransferFailedEvent.Codes.FILE_CORRUPT, "A received block of " + this.getRpcFile() + " is corrupt.");
			}
			// Trims the unused tail of the last buffer. With a file size of 10000, 8192 bytes
			// already stored and an 8192-byte block, only min(8192, 1808) = 1808 bytes are
			// written. The result fits an int because the array length caps it.
			int length = (int)global::java.lang.Math.min(data.Length, this.getRpcFile().getFileInfo().getFileSize() - this.getTransferredBytes());
			try
			{
				this.incomingFile.write(data, length);
			}
			catch (global::java.io.IOException e)
			{
				this.failAndThrow(FileTransferFailedEvent.Codes.FILE_IO_FAILURE, "Could not write to " + this.incomingFile.getName(), e);
			}
			// The count grows only after a successful write, so it matches the number of bytes in
			// the temporary file.
			this.incrementTransferredBytes(length);
			this.signalProgress();
		}

		public virtual void completeTransfer(FileEnd fileEnd)
		{
			if (this.getState() != FileTransfer.State.IN_PROGRESS)
			{
				return;
			}
			byte[] digest = null;
			try
			{
				digest = this.incomingFile.closeAndComputeDigest();
			}
			catch (global::java.io.IOException e)
			{
				this.failAndThrow(FileTransferFailedEvent.Codes.FILE_IO_FAILURE, "Could not close " + this.incomingFile.getName(), e);
			}
			// A missing FileEnd is treated the same as a whole-file digest mismatch.
			if (fileEnd == null || !global::java.util.Arrays.equals(digest, fileEnd.getFileDigest()))
			{
				this.failAndThrow(FileTransferFailedEvent.Codes.FILE_CORRUPT, "The received file " + this.getRpcFile() + " is corrupt.");
			}
			// The RpcFile receives the temporary file only after both checks pass; complete then
			// sets COMPLETED and tells the listener.
			this.getRpcFile().setFile(this.incomingFile.getFile());
			this.complete();
		}

		/// <summary>
		/// Takes the state the other side answered with; a transfer it no longer runs fails here.
		/// </summary>
		public virtual void setIncomingServerState(FileTransfer.State serverState)
		{
			// Returns when the other side still runs or has finished the transfer, or when this
			// side has already ended it. UNKNOWN is let through, so a transfer refused before
			// initializeTransfer can still fail.
			if (serverState == FileTransfer.State.IN_PROGRESS || serverState == FileTransfer.State.COMPLETED || this.getState() != FileTransfer.State.IN_PROGRESS && this.getState() != FileTransfer.State.UNKNOWN)
			{
				return;
			}
			// REJECTED and FILE_NOT_FOUND map to DENIED_BY_SERVER, which failAndThrow turns into
			// the REJECTED state. Every other state maps to ABORTED_BY_SERVER and ends as FAILED.
			int code = serverState == FileTransfer.State.REJECTED || serverState == FileTransfer.State.FILE_NOT_FOUND ? FileTransferFailedEvent.Codes.DENIED_BY_SERVER : FileTransferFailedEvent.Codes.ABORTED_BY_SERVER;
			this.failAndThrow(code, "The other side ended the transfer with state " + serverState + ".");
		}

		protected internal override void cleanUpOnAbort()
		{
			// Called from abort after the state has changed, so the partly written temporary file
			// is dropped on failure, cancel or timeout.
			this.incomingFile.deleteSilently();
		}
	}
}
