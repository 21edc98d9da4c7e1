namespace de.cyteren.com.rpc.services.filetransfer.common
{
	/// <summary>
	/// State, byte count and events of one transfer, shared by the sending and the receiving
	/// side. Every failure ends the transfer, tells the listener and throws.
	/// </summary>
	public abstract class FileTransferBase : global::java.lang.Object, FileTransfer
	{
		private string id;

		private RpcFile rpcFile;

		private FileTransfer.HashMethod hashMethod;

		private FileTransferEventListener listener;

		private bool serverSide;

		private FileTransfer.State state;

		private long transferredBytes;

		/// <summary>
		/// A null hash method means MD5. serverSide tells whether this end is the RPC server.
		/// </summary>
		protected internal FileTransferBase(string id, RpcFile rpcFile, FileTransfer.HashMethod hashMethod, FileTransferEventListener listener, bool serverSide)
		{
			this.id = id;
			this.rpcFile = rpcFile;
			this.hashMethod = hashMethod ?? FileTransfer.HashMethod.MD5;
			this.listener = listener;
			this.serverSide = serverSide;
			this.state = FileTransfer.State.UNKNOWN;
		}

		public virtual string getId()
		{
			return this.id;
		}

		public virtual RpcFile getRpcFile()
		{
			return this.rpcFile;
		}

		public virtual FileTransfer.HashMethod getHashMethod()
		{
			return this.hashMethod;
		}

		public virtual FileTransfer.State getState()
		{
			return this.state;
		}

		public virtual long getTransferredBytes()
		{
			return this.transferredBytes;
		}

		public virtual bool isServerSide()
		{
			return this.serverSide;
		}

		protected internal virtual void incrementTransferredBytes(long bytes)
		{
			this.transferredBytes += bytes;
		}

		protected internal virtual void initialize()
		{
			this.state = FileTransfer.State.IN_PROGRESS;
			this.listener.fileTransferInitialized(this);
		}

		public virtual void signalProgress()
		{
			this.listener.fileTransferProgress(this);
		}

		protected internal virtual void complete()
		{
			this.state = FileTransfer.State.COMPLETED;
			this.listener.fileTransferCompleted(this);
		}

		public virtual void failAndThrow(int code, string message)
		{
			this.failAndThrow(code, message, null);
		}

		public virtual void failAndThrow(int code, string message, global::System.Exception cause)
		{
			FileTransferFailedException exception = new FileTransferFailedException(code, this, message, cause);
			this.abort(code == FileTransferFailedEvent.Codes.DENIED_BY_SERVER ? FileTransfer.State.REJECTED : FileTransfer.State.FAILED, exception);
			throw exception;
		}

		/// <summary>
		/// The other side gave up the transfer; no exception is thrown.
		/// </summary>
		public virtual void cancelFromClientAndSendEvent()
		{
			this.abort(FileTransfer.State.CANCELED, new FileTransferFailedException(FileTransferFailedEvent.Codes.ABORTED_BY_CLIENT, this, "The file transfer was cancelled by the client."));
		}

		/// <summary>
		/// No block arrived within the timeout of the registry.
		/// </summary>
		public virtual void timeout()
		{
			this.abort(FileTransfer.State.TIMEOUT, new FileTransferFailedException(FileTransferFailedEvent.Codes.TIMEOUT, this, "The file transfer timed out."));
		}

		private void abort(FileTransfer.State state, FileTransferFailedException exception)
		{
			this.state = state;
			this.cleanUpOnAbort();
			this.listener.fileTransferFailed(exception);
		}

		protected internal abstract void cleanUpOnAbort();

		public override string toString()
		{
			return "FileTransfer [id=" + this.id + ", state=" + this.state + ", transferredBytes=" + this.transferredBytes + ", rpcFile=" + this.rpcFile + "]";
		}
	}
}
