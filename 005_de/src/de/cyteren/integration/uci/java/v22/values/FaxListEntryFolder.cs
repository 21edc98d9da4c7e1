/*
 * Implements a Java enum as a sealed class with four static instances, named and numbered by their
 * constructor arguments: NEW 0, OLD 1, PRIVATE 2, SENT 3.
 */
namespace de.cyteren.integration.uci.java.v22.values
{
	/// <summary>
	/// Java enum of the folders of the fax list; SENT (read through the field cyx) holds the
	/// outgoing faxes, the others incoming ones.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class FaxListEntryFolder : global::java.lang.Enum
	{
		internal static readonly FaxListEntryFolder newFolder = new FaxListEntryFolder("NEW", 0);

		internal static readonly FaxListEntryFolder oldFolder = new FaxListEntryFolder("OLD", 1);

		internal static readonly FaxListEntryFolder privateFolder = new FaxListEntryFolder("PRIVATE", 2);

		internal static readonly FaxListEntryFolder cyx = new FaxListEntryFolder("SENT", 3);

		/// <summary>
		/// Private, so these four instances are the only ones.
		/// </summary>
		private FaxListEntryFolder(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static FaxListEntryFolder NEW => newFolder;

		public static FaxListEntryFolder OLD => oldFolder;

		public static FaxListEntryFolder PRIVATE => privateFolder;

		public static FaxListEntryFolder SENT => cyx;

		/// <summary>
		/// Builds a new array on each call, so changing it leaves the constants alone.
		/// </summary>
		public static FaxListEntryFolder[] values()
		{
			return new FaxListEntryFolder[] { newFolder, oldFolder, privateFolder, cyx };
		}

		/// <summary>
		/// The name must match exactly: "SENT" returns cyx, while a name with no constant makes
		/// Enum.valueOf throw IllegalArgumentException.
		/// </summary>
		public static FaxListEntryFolder valueOf(string name)
		{
			return (FaxListEntryFolder)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<FaxListEntryFolder>.Value, name);
		}
	}
}
