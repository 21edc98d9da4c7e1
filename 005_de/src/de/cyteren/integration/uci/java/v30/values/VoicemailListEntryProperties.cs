/*
 * Lists the eleven properties of a voicemail list entry as a Java-style enum. Each constant
 * carries a default OrderDirection and the Java Class of its value. The static constructor creates
 * the constants with ordinals 0 to 10, then fills the array that values() copies. valueOf looks a
 * constant up by its exact name. startTime is the one constant with OrderDirection.desc and the
 * only one typed as java.util.Date. Every other constant defaults to asc and is typed String,
 * except duration, which is Integer.
 */
using System;
using System.Runtime.CompilerServices;
using global::java.lang;
using global::ikvm.@internal;
using global::IKVM.Attributes;
namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/VoicemailListEntryProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Serializable]
	public sealed class VoicemailListEntryProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Builds the constants in ordinal order, id at 0 through callerJabberId at 10, before
		/// assigning valuesArray. This way each array index equals the ordinal it was given and no
		/// slot is null. The order here, the array and __Enum must stay aligned when a constant is
		/// added.
		/// </summary>
		static VoicemailListEntryProperties()
		{
			int num = 0;
			VoicemailListEntryProperties.idConstant = new VoicemailListEntryProperties("id", num, OrderDirection.asc, ClassLiteral<string>.Value);
			int num2 = 1;
			VoicemailListEntryProperties.mailboxIdConstant = new VoicemailListEntryProperties("mailboxId", num2, OrderDirection.asc, ClassLiteral<string>.Value);
			int num3 = 2;
			VoicemailListEntryProperties.mailboxNameConstant = new VoicemailListEntryProperties("mailboxName", num3, OrderDirection.asc, ClassLiteral<string>.Value);
			int num4 = 3;
			VoicemailListEntryProperties.folderConstant = new VoicemailListEntryProperties("folder", num4, OrderDirection.asc, ClassLiteral<string>.Value);
			int num5 = 4;
			VoicemailListEntryProperties.calledNumberConstant = new VoicemailListEntryProperties("calledNumber", num5, OrderDirection.asc, ClassLiteral<string>.Value);
			int num6 = 5;
			VoicemailListEntryProperties.callerNumberConstant = new VoicemailListEntryProperties("callerNumber", num6, OrderDirection.asc, ClassLiteral<string>.Value);
			int num7 = 6;
			VoicemailListEntryProperties.callDescriptionConstant = new VoicemailListEntryProperties("callDescription", num7, OrderDirection.asc, ClassLiteral<string>.Value);
			int num8 = 7;
			// Unlike every other constant, startTime defaults to descending order.
			// getDefaultOrderDirection() on it returns desc, while on callerNumber, for example,
			// it returns asc.
			VoicemailListEntryProperties.startTimeConstant = new VoicemailListEntryProperties("startTime", num8, OrderDirection.desc, ClassLiteral<global::java.util.Date>.Value);
			int num9 = 8;
			// duration is the only Integer-typed constant here. getType() returns the Integer
			// class for it and String or Date for the rest.
			VoicemailListEntryProperties.durationConstant = new VoicemailListEntryProperties("duration", num9, OrderDirection.asc, ClassLiteral<global::java.lang.Integer>.Value);
			int num10 = 9;
			VoicemailListEntryProperties.groupIdConstant = new VoicemailListEntryProperties("groupId", num10, OrderDirection.asc, ClassLiteral<string>.Value);
			int num11 = 10;
			VoicemailListEntryProperties.callerJabberIdConstant = new VoicemailListEntryProperties("callerJabberId", num11, OrderDirection.asc, ClassLiteral<string>.Value);
			VoicemailListEntryProperties.valuesArray = new VoicemailListEntryProperties[]
			{
				VoicemailListEntryProperties.idConstant,
				VoicemailListEntryProperties.mailboxIdConstant,
				VoicemailListEntryProperties.mailboxNameConstant,
				VoicemailListEntryProperties.folderConstant,
				VoicemailListEntryProperties.calledNumberConstant,
				VoicemailListEntryProperties.callerNumberConstant,
				VoicemailListEntryProperties.callDescriptionConstant,
				VoicemailListEntryProperties.startTimeConstant,
				VoicemailListEntryProperties.durationConstant,
				VoicemailListEntryProperties.groupIdConstant,
				VoicemailListEntryProperties.callerJabberIdConstant
			};
		}

		/// <summary>
		/// Receives the default sort direction and the value class. The base Enum constructor keeps
		/// the name used by valueOf and the ordinal used for ordering.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lde/cyteren/integration/uci/java/v30/values/OrderDirection;Ljava/lang/Class<*>;)V")]
		private VoicemailListEntryProperties(string name, int ordinal, OrderDirection defaultOrderDirection, Class type) : base(name, ordinal)
		{
			this.defaultOrderDirection = defaultOrderDirection;
			this.type = type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static VoicemailListEntryProperties[] values()
		{
			// Copies the eleven-element array on every call, so callers cannot disturb the shared
			// order stored in valuesArray.
			return (VoicemailListEntryProperties[])VoicemailListEntryProperties.valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static VoicemailListEntryProperties valueOf(string name)
		{
			// Matches the constructor's name string exactly, so valueOf("startTime") returns
			// startTimeConstant. Any unknown name makes java.lang.Enum.valueOf throw
			// IllegalArgumentException.
			return (VoicemailListEntryProperties)global::java.lang.Enum.valueOf(ClassLiteral<VoicemailListEntryProperties>.Value, name);
		}

		public OrderDirection getDefaultOrderDirection()
		{
			// Returns the direction fixed at construction: desc for startTime and asc for the
			// other ten constants.
			return this.defaultOrderDirection;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public Class getType()
		{
			// Returns the value class stored at construction: String for most constants, Date for
			// startTime and Integer for duration.
			return this.type;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties id
		{
			[HideFromJava]
			get
			{
				// Returns the single id instance from the static constructor, identical to
				// values()[0], so constants can be compared by reference.
				return VoicemailListEntryProperties.idConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties mailboxId
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.mailboxIdConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties mailboxName
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.mailboxNameConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties folder
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.folderConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties calledNumber
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.calledNumberConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties callerNumber
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.callerNumberConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties callDescription
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.callDescriptionConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties startTime
		{
			[HideFromJava]
			get
			{
				// Gives the one constant whose default direction is desc and whose value class is
				// Date.
				return VoicemailListEntryProperties.startTimeConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties duration
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.durationConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties groupId
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.groupIdConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static VoicemailListEntryProperties callerJabberId
		{
			[HideFromJava]
			get
			{
				return VoicemailListEntryProperties.callerJabberIdConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties idConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties mailboxIdConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties mailboxNameConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties folderConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties calledNumberConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties callerNumberConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties callDescriptionConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties startTimeConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties durationConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties groupIdConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly VoicemailListEntryProperties callerJabberIdConstant;

		/// <summary>
		/// Written only in the constructor. This and the type field are the per-constant data
		/// beyond the name and ordinal held by the base Enum.
		/// </summary>
		private OrderDirection defaultOrderDirection;

		[Signature("Ljava/lang/Class<*>;")]
		private Class type;

		/// <summary>
		/// Holds all eleven constants in ordinal order. It is only read through values(), which
		/// returns a clone.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static VoicemailListEntryProperties[] valuesArray;

		/// <summary>
		/// Mirrors the constants as a plain .NET enum in the same order, so each member's numeric
		/// value equals the ordinal, for instance startTime = 7 and callerJabberId = 10.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			id,
			mailboxId,
			mailboxName,
			folder,
			calledNumber,
			callerNumber,
			callDescription,
			startTime,
			duration,
			groupId,
			callerJabberId
		}
	}
}
