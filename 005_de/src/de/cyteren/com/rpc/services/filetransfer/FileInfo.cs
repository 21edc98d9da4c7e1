/*
 * Describes a file for RPC transfer as four marked values: description, file name, MIME type and
 * size. Constructors read these from a local File, take them directly, or copy another instance.
 * Every path except the copy goes through init, which trims the strings and turns null into an
 * empty string. Each constructor first sets the three strings to empty. equals and hashCode
 * compare the same four fields, so a change to either must be made in both.
 */
using System;
using System.Runtime.CompilerServices;
using global::de.cyteren.com.rpc.annotation;
using global::de.cyteren.com.rpc.services.filetransfer.common;
using global::java.io;
using global::java.lang;
using global::java.net;
using global::IKVM.Attributes;
namespace de.cyteren.com.rpc.services.filetransfer
{
	[RpcValueObject]
	public class FileInfo : global::java.lang.Object
	{
		[RpcValue]
		private string description;

		[RpcValue]
		private string fileName;

		[RpcValue]
		private string mimeType;

		[RpcValue]
		private long fileSize;

		public virtual string getDescription()
		{
			return description;
		}

		public virtual string getFileName()
		{
			return fileName;
		}

		public virtual string getMimeType()
		{
			return mimeType;
		}

		[LineNumberTable(new byte[]
		{
			159, 188, 232, 43, 171, 171, 235, 80, 134, 99,
			136, 100, 136, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileInfo(File file, string description, string fileName, string mimeType)
		{
			this.description = "";
			this.fileName = "";
			this.mimeType = "";
			// Validation runs before file.getName() or file.length() is read, so a rejected file
			// stops construction before anything is taken from it.
			OutgoingFile.validateFile(file);
			// Only null falls back to the file's own name; an empty string passed in is kept and
			// stays empty after init.
			if (fileName == null)
			{
				fileName = file.getName();
			}
			// The guess uses the resolved name, so it follows the file's own name when the caller
			// passed none. When the extension has no known mapping the guess is null, and init
			// stores an empty string.
			if (mimeType == null)
			{
				mimeType = URLConnection.guessContentTypeFromName(fileName);
			}
			// file.length() supplies the size; java.io.File reports 0 for a file that does not
			// exist.
			this.init(description, fileName, mimeType, file.length());
		}

		[LineNumberTable(new byte[]
		{
			159, 180, 232, 51, 171, 171, 235, 72, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		[Deprecated]
		public FileInfo(string description, string fileName, string mimeType, long fileSize)
		{
			this.description = "";
			this.fileName = "";
			this.mimeType = "";
			// The size is stored as given with no check, so a negative or mismatched value is kept
			// unchanged.
			this.init(description, fileName, mimeType, fileSize);
		}

		public virtual long getFileSize()
		{
			return fileSize;
		}

		[LineNumberTable(new byte[] { 159, 185, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileInfo(File file)
			: this(file, null, null, null)
		{
		}

		/// <summary>
		/// Normalises all three strings with trimToEmpty, so " report.pdf " becomes "report.pdf"
		/// and null becomes "". Objects built through this method therefore never return null from
		/// the string getters.
		/// </summary>
		[LineNumberTable(new byte[] { 9, 108, 108, 108, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init(string description, string fileName, string mimeType, long fileSize)
		{
			this.description = org.apache.commons.lang3.StringUtils.trimToEmpty(description);
			this.fileName = org.apache.commons.lang3.StringUtils.trimToEmpty(fileName);
			this.mimeType = org.apache.commons.lang3.StringUtils.trimToEmpty(mimeType);
			this.fileSize = fileSize;
		}

		/// <summary>
		/// Gives the same state init would produce for all-null strings and size 0.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			15, 232, 24, 171, 171, 235, 100
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileInfo()
		{
			description = "";
			fileName = "";
			mimeType = "";
		}

		/// <summary>
		/// Copies the four fields directly, without trimming. A null fileStart throws at its first
		/// field read, after the empty defaults are set.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			19, 232, 20, 171, 171, 235, 103, 108, 108, 108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileInfo(FileInfo fileStart)
		{
			description = "";
			fileName = "";
			mimeType = "";
			description = fileStart.description;
			fileName = fileStart.fileName;
			mimeType = fileStart.mimeType;
			fileSize = fileStart.fileSize;
		}

		[LineNumberTable(94)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("FileInfo [description=").append(description).append(", fileName=")
				.append(fileName)
				.append(", mimeType=")
				.append(mimeType)
				.append(", fileSize=")
				.append(fileSize)
				.append("]")
				.toString();
		}

		/// <summary>
		/// Starts at 1, then multiplies by 31 before adding each field in the order description,
		/// file name, size, MIME type. A null string adds 0.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			50, 99, 98, 124, 124, 119, 124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int num = 1;
			num = 31 * num + ((description != null) ? global::java.lang.String.instancehelper_hashCode(description) : 0);
			num = 31 * num + ((fileName != null) ? global::java.lang.String.instancehelper_hashCode(fileName) : 0);
			// Folds the 64-bit size into 32 bits by XORing its high and low halves: a size of
			// 0x100000002 gives 1 ^ 2 = 3. The unsigned shift keeps sign bits out of the high
			// half.
			num = 31 * num + (int)(fileSize ^ (long)((ulong)fileSize >> 32));
			return 31 * num + ((mimeType != null) ? global::java.lang.String.instancehelper_hashCode(mimeType) : 0);
		}

		[LineNumberTable(new byte[]
		{
			61, 100, 130, 99, 130, 110, 130, 103, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130, 110, 130,
			104, 104, 130, 115, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Compares exact runtime types, so a subclass instance is never equal to a plain
			// FileInfo, even with identical fields.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			FileInfo fileInfo = (FileInfo)obj;
			if (description == null)
			{
				if (fileInfo.description != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(description, fileInfo.description))
			{
				return false;
			}
			if (fileName == null)
			{
				if (fileInfo.fileName != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(fileName, fileInfo.fileName))
			{
				return false;
			}
			// Size is checked before the MIME type, so records of different size return false
			// without comparing that string.
			if (fileSize != fileInfo.fileSize)
			{
				return false;
			}
			if (mimeType == null)
			{
				if (fileInfo.mimeType != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(mimeType, fileInfo.mimeType))
			{
				return false;
			}
			return true;
		}
	}
}
