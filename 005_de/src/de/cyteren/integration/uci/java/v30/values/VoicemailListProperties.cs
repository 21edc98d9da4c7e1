/*
 * Enumerates ten keys for a voicemail list as a Java-style enum class. Each constant carries a
 * name, an ordinal and the java.lang.Class of its value: two keys use java.util.Date, four use
 * java.lang.String, three use java.lang.Integer and one uses java.util.List. The static
 * constructor creates the constants with ordinals 0 to 9 in that order and stores them in a
 * private array. values() returns copies of that array, and valueOf maps a name back to its
 * constant through java.lang.Enum. .NET callers use the static properties or the nested __Enum,
 * which repeats the ordinals as numbers.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// The attributes describe the class to Java as a public final enum of its own type; to .NET it
	/// is a sealed subclass of java.lang.Enum.
	/// </summary>
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/Voicemai"
		+ "lListProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed class VoicemailListProperties : global::java.lang.Enum
	{
		/// <summary>
		/// The body is empty. A call forces the explicit static constructor to run, because that
		/// constructor runs before any static member of the class is first touched.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// Holds startBefore, typed as java.util.Date. Its partner startAfter below has the same
		/// type.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			startBeforeValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			startAfterValue;

		/// <summary>
		/// mailboxRestriction is typed as java.lang.String, so the restriction value is carried as
		/// text.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			mailboxRestrictionValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			folderRestrictionValue;

		/// <summary>
		/// orderProperty and orderDirection are both typed as java.lang.String. This class places
		/// no limit on which texts may be stored under them.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			orderPropertyValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			orderDirectionValue;

		/// <summary>
		/// countOffset, countLimit and totalCount all use java.lang.Integer, the boxed class.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			countOffsetValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			countLimitValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			totalCountValue;

		/// <summary>
		/// entries is typed as the raw java.util.List class, with no element type recorded.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			entriesValue;

		/// <summary>
		/// Value type for this key, set once by the constructor and exposed through getType.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;

		/// <summary>
		/// Every constant in ordinal order, so ENUM[i].ordinal() equals i. This array is private
		/// and only ever copied out.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			[] ENUM;

		/// <summary>
		/// The constructor is private, so only the ten constants built in the static constructor
		/// exist. a and b become the java.lang.Enum name and ordinal, and c becomes the value type.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 29, 106, 103 }
			)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		private VoicemailListProperties(string a, int b, global::java.lang.Class c) : base
			(a, b)
		{
			this.type = c;
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs once before first use. It builds the constants in ordinal order 0 to 9 and fills
		/// ENUM last, so the array never holds a null entry after this method returns.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 165, 181, 245, 
			70, 245, 71, 245, 70, 245, 70, 245, 70, 245, 70, 245, 70, 245, 70, 246, 10 })]
		static VoicemailListProperties()
		{
			// Ordinal 0, typed as Date. Each following call passes the next ordinal, and the name
			// string must equal both the property name and the __Enum member so that lookups by
			// name line up.
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.startBeforeValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("startBefore", 0, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.startAfterValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("startAfter", 1, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.mailboxRestrictionValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("mailboxRestriction", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>
				.Value);
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.folderRestrictionValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("folderRestriction", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value
				);
			// Ordinals 4 and 5 hold the two ordering keys, both typed as String.
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.orderPropertyValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("orderProperty", 4, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value
				);
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.orderDirectionValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("orderDirection", 5, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value
				);
			// Ordinals 6 to 8 are the three Integer keys: countOffset, countLimit and totalCount.
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.countOffsetValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("countOffset", 6, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.countLimitValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("countLimit", 7, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.totalCountValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("totalCount", 8, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			// entries takes ordinal 9, the last one, giving ten constants in all.
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.entriesValue
				 = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				("entries", 9, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			// Keeps the creation order; for example, ENUM[6] is countOffsetValue and ENUM[9] is
			// entriesValue.
			global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.ENUM = 
				new global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				[] { global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.startBeforeValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.startAfterValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.mailboxRestrictionValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.folderRestrictionValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.orderPropertyValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.orderDirectionValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.countOffsetValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.countLimitValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.totalCountValue, global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				.entriesValue };
		}

		/// <summary>
		/// Returns the class given at construction. For example, startAfter.getType() gives the
		/// Class for java.util.Date, and entries.getType() gives the Class for java.util.List.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return this.type;
		}

		/// <summary>
		/// Looks a constant up by its exact, case-sensitive name through java.lang.Enum.valueOf, so
		/// valueOf("countLimit") returns countLimitValue, whose ordinal is 7. A name that matches
		/// no constant raises IllegalArgumentException, as java.lang.Enum.valueOf does.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			valueOf(string name)
		{
			// The shared lookup returns java.lang.Enum, so the result is cast through object to
			// this class.
			return (global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				>.Value, name);
		}

		/// <summary>
		/// Public .NET access to the startBefore constant. The getter is hidden from Java, which
		/// sees the enum constant through the modifier attribute.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			startBefore
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				// Returns the single shared instance, so comparing constants by reference is
				// reliable.
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.startBeforeValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			startAfter
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.startAfterValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			mailboxRestriction
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.mailboxRestrictionValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			folderRestriction
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.folderRestrictionValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			orderProperty
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.orderPropertyValue;
			}
		}

		/// <summary>
		/// Like every property here, it only returns the stored constant and does no lookup.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			orderDirection
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.orderDirectionValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			countOffset
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.countOffsetValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			countLimit
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.countLimitValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			totalCount
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.totalCountValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			entries
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
					.entriesValue;
			}
		}

		/// <summary>
		/// A .NET enum that mirrors the constants' ordinals; for example, totalCount = 8 matches
		/// the constant built with ordinal 8. Nothing connects it to the constants, so the two
		/// lists stay consistent only if both are edited together.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			/// <summary>
			/// Numbering starts at 0, as Java ordinals do.
			/// </summary>
			startBefore = 0,
			startAfter = 1,
			mailboxRestriction = 2,
			folderRestriction = 3,
			orderProperty = 4,
			orderDirection = 5,
			countOffset = 6,
			countLimit = 7,
			totalCount = 8,
			/// <summary>
			/// entries = 9 is the highest member, matching the last ordinal.
			/// </summary>
			entries = 9,
		}

		/// <summary>
		/// Returns a new shallow copy of ENUM on each call, so a caller may reorder or overwrite
		/// its array without affecting ENUM or other callers. The elements themselves are the
		/// shared constants.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
			[] values()
		{
			// Clone returns object, so the result is cast back to the array type.
			return (global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties
				[])global::de.cyteren.integration.uci.java.v30.values.VoicemailListProperties.
				ENUM.Clone();
		}
	}
}
