using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// An image (a function key image or an avatar): its data, MIME type and hash.
	/// </summary>
	[RpcValueObject]
	public class Image : global::java.lang.Object
	{
		[RpcValue]
		private byte[] data;

		[RpcValue]
		private string mimeType;

		[RpcValue]
		private string hash;

		public virtual byte[] getData()
		{
			return this.data;
		}

		public virtual void setData(byte[] data)
		{
			this.data = data;
		}

		public virtual string getMimeType()
		{
			return this.mimeType;
		}

		public virtual void setMimeType(string mimeType)
		{
			this.mimeType = mimeType;
		}

		public virtual string getHash()
		{
			return this.hash;
		}

		public virtual void setHash(string hash)
		{
			this.hash = hash;
		}
	}
}
