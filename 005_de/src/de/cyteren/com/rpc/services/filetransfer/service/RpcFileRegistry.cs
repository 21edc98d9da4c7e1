namespace de.cyteren.com.rpc.services.filetransfer.service
{
	/// <summary>
	/// The files a server offers for download, by their id.
	/// </summary>
	public class RpcFileRegistry : global::java.lang.Object
	{
		/// <summary>
		/// Used by the download services that were given no registry of their own.
		/// </summary>
		public static readonly RpcFileRegistry DEFAULT = new RpcFileRegistry();

		private global::java.util.Map files = new global::java.util.concurrent.ConcurrentHashMap();

		/// <summary>
		/// Returns the id the file can be downloaded with.
		/// </summary>
		public virtual string registerFile(RpcFile file)
		{
			this.files.put(file.getId(), file);
			return file.getId();
		}

		public virtual RpcFile getFile(string fileId)
		{
			return (RpcFile)this.files.get(fileId);
		}

		public virtual RpcFile unregisterFile(string fileId)
		{
			return (RpcFile)this.files.remove(fileId);
		}
	}
}
