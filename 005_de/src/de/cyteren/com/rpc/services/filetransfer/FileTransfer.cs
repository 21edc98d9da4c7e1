namespace de.cyteren.com.rpc.services.filetransfer
{
	/// <summary>
	/// One file sent in blocks between client and server, as the listeners of a transfer see it.
	/// </summary>
	public interface FileTransfer
	{
		string getId();

		RpcFile getRpcFile();

		State getState();

		HashMethod getHashMethod();

		long getTransferredBytes();

		/// <summary>
		/// Java enum of the states of a transfer; both sides report it with every answer.
		/// RUNNING and UNKNOWN_TRANSFER are the names the download side uses for IN_PROGRESS and
		/// UNKNOWN.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public sealed class State : global::java.lang.Enum
		{
			public static readonly State UNKNOWN = new State("UNKNOWN", 0);
			public static readonly State IN_PROGRESS = new State("IN_PROGRESS", 1);
			public static readonly State COMPLETED = new State("COMPLETED", 2);
			public static readonly State REJECTED = new State("REJECTED", 3);
			public static readonly State FILE_NOT_FOUND = new State("FILE_NOT_FOUND", 4);
			public static readonly State FAILED = new State("FAILED", 5);
			public static readonly State CANCELED = new State("CANCELED", 6);
			public static readonly State TIMEOUT = new State("TIMEOUT", 7);

			[global::IKVM.Attributes.HideFromJava]
			public static State RUNNING => IN_PROGRESS;

			[global::IKVM.Attributes.HideFromJava]
			public static State UNKNOWN_TRANSFER => UNKNOWN;

			private State(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static State[] values()
			{
				return new State[] { UNKNOWN, IN_PROGRESS, COMPLETED, REJECTED, FILE_NOT_FOUND, FAILED, CANCELED, TIMEOUT };
			}

			public static State valueOf(string name)
			{
				return (State)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<State>.Value, name);
			}
		}

		/// <summary>
		/// Java enum of the digests that check blocks and whole files; the name is the
		/// MessageDigest algorithm.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public sealed class HashMethod : global::java.lang.Enum
		{
			public static readonly HashMethod MD5 = new HashMethod("MD5", 0);
			public static readonly HashMethod SHA1 = new HashMethod("SHA1", 1);

			private HashMethod(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static HashMethod[] values()
			{
				return new HashMethod[] { MD5, SHA1 };
			}

			public static HashMethod valueOf(string name)
			{
				return (HashMethod)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<HashMethod>.Value, name);
			}
		}
	}
}
