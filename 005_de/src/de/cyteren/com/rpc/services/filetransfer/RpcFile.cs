/*
 * Pairs a transfer id with an optional local File and the FileInfo describing it. Each constructor
 * validates its own required arguments and then calls init. init replaces a missing id with a
 * random UUID string and builds a missing FileInfo from the File. A file can be attached later
 * through setFile, but once set it cannot be swapped for a different one.
 */
using System;
using System.Runtime.CompilerServices;
using global::java.io;
using global::java.lang;
using global::java.util;
using global::IKVM.Attributes;
namespace de.cyteren.com.rpc.services.filetransfer
{
	public class RpcFile : global::java.lang.Object
	{
		private string id;

		private File file;

		private FileInfo fileInfo;

		[LineNumberTable(new byte[] { 1, 104, 114, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RpcFile(File file)
		{
			// Validate.notNull throws with this message, so a null file fails here before init
			// tries to build a FileInfo from it.
			org.apache.commons.lang3.Validate.notNull(file, "file=null", new object[0]);
			this.init(null, file, null);
		}

		public virtual File getFile()
		{
			return file;
		}

		public virtual FileInfo getFileInfo()
		{
			return fileInfo;
		}

		public virtual string getId()
		{
			return id;
		}

		[LineNumberTable(new byte[] { 159, 174, 104, 114, 127, 16, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RpcFile(string id, FileInfo fileInfo)
		{
			org.apache.commons.lang3.Validate.notNull(fileInfo, "fileInfo", new object[0]);
			// Validate.notEmpty rejects both null and "", so an id passed here is always kept by
			// init and never replaced.
			org.apache.commons.lang3.Validate.notEmpty(CharSequence.Cast(id), "id=empty", new object[0]);
			this.init(id, null, fileInfo);
		}

		[LineNumberTable(new byte[] { 7, 120, 146, 135, 103, 99, 137, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init(string id, File file, FileInfo fileInfo)
		{
			// isEmpty is true for null and "". A whitespace-only id therefore counts as present
			// and is kept.
			if (org.apache.commons.lang3.StringUtils.isEmpty(CharSequence.Cast(id)))
			{
				this.id = UUID.randomUUID().toString();
			}
			else
			{
				this.id = id;
			}
			this.file = file;
			if (fileInfo != null)
			{
				this.fileInfo = fileInfo;
			}
			else
			{
				// Reached only when no FileInfo was passed. The one public constructor that does
				// this also requires a non-null file.
				this.fileInfo = new FileInfo(file);
			}
		}

		[LineNumberTable(new byte[] { 159, 169, 104, 114, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RpcFile(FileInfo fileInfo)
		{
			org.apache.commons.lang3.Validate.notNull(fileInfo, "fileInfo", new object[0]);
			// Gives a record with no local file; getFile returns null until setFile supplies one.
			this.init(null, null, fileInfo);
		}

		[LineNumberTable(new byte[] { 159, 180, 104, 114, 114, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RpcFile(File file, FileInfo fileInfo)
		{
			org.apache.commons.lang3.Validate.notNull(fileInfo, "fileInfo=null", new object[0]);
			org.apache.commons.lang3.Validate.notNull(file, "file=null", new object[0]);
			this.init(null, file, fileInfo);
		}

		/// <summary>
		/// A file may be set when none is set, re-set to an equal file, or cleared with null.
		/// Replacing a set file with a different one throws IllegalStateException: after A is set,
		/// setFile(A) succeeds, setFile(B) throws, and setFile(null) clears so that B can follow.
		/// fileInfo is never updated here.
		/// </summary>
		[LineNumberTable(new byte[] { 33, 121, 144, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFile(File file)
		{
			if (file != null && this.file != null && !file.equals(this.file))
			{
				string text = "The file for the RpcFile instance can be set only once.";
				throw new IllegalStateException(text);
			}
			this.file = file;
		}

		[LineNumberTable(new byte[] { 159, 186, 104, 127, 16, 114, 114, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RpcFile(string id, File file, FileInfo fileInfo)
		{
			org.apache.commons.lang3.Validate.notEmpty(CharSequence.Cast(id), "id=empty", new object[0]);
			org.apache.commons.lang3.Validate.notNull(fileInfo, "fileInfo=null", new object[0]);
			org.apache.commons.lang3.Validate.notNull(file, "file=null", new object[0]);
			this.init(id, file, fileInfo);
		}

		[LineNumberTable(91)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("RpcFile [id=").append(id).append(", file=")
				.append(file)
				.append(", fileInfo=")
				.append(fileInfo)
				.append("]")
				.toString();
		}
	}
}
