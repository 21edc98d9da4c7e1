/*
 * Emulates a Java enum of four fax list folders, NEW, OLD, PRIVATE and SENT with ordinals 0 to 3,
 * as a sealed java.lang.Enum subclass. Its static instances are reached through same-named
 * properties, values() and valueOf.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Java enum of the folders of the fax list; SENT holds the outgoing faxes.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FaxListEntryFolder;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class FaxListEntryFolder : global::java.lang.Enum
	{
		internal static readonly FaxListEntryFolder NEWInstance = new FaxListEntryFolder("NEW", 0);

		internal static readonly FaxListEntryFolder OLDInstance = new FaxListEntryFolder("OLD", 1);

		internal static readonly FaxListEntryFolder PRIVATEInstance = new FaxListEntryFolder("PRIVATE", 2);

		internal static readonly FaxListEntryFolder SENTInstance = new FaxListEntryFolder("SENT", 3);

		/// <summary>
		/// The constructor is private, so these four instances are the only ones and comparing by
		/// reference is enough.
		/// </summary>
		private FaxListEntryFolder(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static FaxListEntryFolder NEW => NEWInstance;

		public static FaxListEntryFolder OLD => OLDInstance;

		public static FaxListEntryFolder PRIVATE => PRIVATEInstance;

		public static FaxListEntryFolder SENT => SENTInstance;

		public static FaxListEntryFolder[] values()
		{
			// Returns a new array on each call. Each folder's index equals its ordinal, so
			// values()[3] is SENT.
			return new FaxListEntryFolder[] { NEWInstance, OLDInstance, PRIVATEInstance, SENTInstance };
		}

		public static FaxListEntryFolder valueOf(string name)
		{
			return (FaxListEntryFolder)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<FaxListEntryFolder>.Value, name);
		}

		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// These follow the same order as the instances, so (int)__Enum.PRIVATE equals
			/// PRIVATE.ordinal(), which is 2.
			/// </summary>
			NEW, OLD, PRIVATE, SENT
		}
	}
}
