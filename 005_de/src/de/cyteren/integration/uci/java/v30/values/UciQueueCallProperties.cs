/*
 * Defines eleven queue-call property keys as a Java-style enum class. Each constant pairs its name
 * and ordinal, which are held by java.lang.Enum, with a java.lang.Class naming the type of value
 * that belongs under that key. The static constructor builds every constant once, in ordinal
 * order, and only then records them all in a private array. values() hands out copies of that
 * array, and valueOf resolves a name through java.lang.Enum. .NET callers reach the constants
 * through static properties or switch on the nested __Enum, whose numbers mirror the ordinals.
 * Adding or moving a key means keeping the field, the constructor call, the array, the property
 * and __Enum in step.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// The attributes present the class to the Java side as a public final enum over its own type,
	/// while .NET sees a sealed subclass of java.lang.Enum that no other class can extend.
	/// </summary>
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/UciQueueCall"
		+ "Properties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed class UciQueueCallProperties : global::java.lang.Enum
	{
		/// <summary>
		/// The body is empty. Calling it only forces the static constructor to run: because the
		/// class declares an explicit static constructor, that constructor runs before the first
		/// access to any static member. NoInlining keeps this a real call.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// Backing field for the callId constant. It is null until the static constructor assigns
		/// it. Because it is internal, code outside this assembly reads it through the callId
		/// property.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callIdValue;

		/// <summary>
		/// Holds the callerName constant, whose value type is java.lang.String. Like every constant
		/// field here, it is assigned once in the static constructor and nowhere else in the shown
		/// code.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callerNameValue;

		/// <summary>
		/// callerNumber is also typed as java.lang.String, so the value under this key is text
		/// rather than a numeric type.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callerNumberValue;

		/// <summary>
		/// The spelling incommingTime is the constant's actual name, so valueOf("incommingTime")
		/// finds it while valueOf("incomingTime") does not.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			incommingTimeValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			connectedTimeValue;

		/// <summary>
		/// queueAccountId carries java.lang.Integer, the boxed class, not the class of primitive
		/// int.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			queueAccountIdValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			priorityValue;

		/// <summary>
		/// The state key's value type is the QueueCallState class rather than a string.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			stateValue;

		/// <summary>
		/// agents is typed as the raw java.util.List class, so the element type of the list is not
		/// recorded anywhere in this key.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			agentsValue;

		/// <summary>
		/// callerLegUuid is typed as java.lang.String, whereas callId uses java.util.UUID, so the
		/// two identifiers carry different value types.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callerLegUuidValue;

		/// <summary>
		/// position is the last constant and gets ordinal 10, giving eleven constants in all.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			positionValue;

		/// <summary>
		/// Value type for this constant, fixed by the constructor and read back by getType. The
		/// Class&lt;*&gt; signature accepts any class, so only the arguments in the static
		/// constructor tie a key to its type.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;

		/// <summary>
		/// Master list of all constants in ordinal order, so ENUM[i].ordinal() equals i. It is
		/// private, and values() only ever returns copies of it, never the array itself.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties[]
			ENUM;

		/// <summary>
		/// The constructor is private, so the eleven instances made in the static constructor are
		/// the only ones that exist. a and b go to java.lang.Enum as the constant's name and
		/// ordinal, and c becomes the value type that getType returns.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 11, 106, 103 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		private UciQueueCallProperties(string a, int b, global::java.lang.Class c) : base
			(a, b)
		{
			this.type = c;
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs once, before any static member is used. It creates the constants with ordinals 0 to
		/// 10 in that order and fills ENUM only after all of them exist, so ENUM contains no null
		/// entries once this method finishes.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 159, 213, 213, 
			213, 213, 213, 213, 213, 213, 213, 214, 246, 20 })]
		static UciQueueCallProperties()
		{
			// Ordinal 0, with java.util.UUID as the value type. Each later call passes the next
			// ordinal, and each name string must match its property and __Enum member so that name
			// lookups and .NET names agree.
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.callIdValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("callId", 0, ikvm.@internal.ClassLiteral<global::java.util.UUID>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.callerNameValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("callerName", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.callerNumberValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("callerNumber", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value)
				;
			// Both time keys, incommingTime here and connectedTime next, carry java.util.Date.
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.incommingTimeValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("incommingTime", 3, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.connectedTimeValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("connectedTime", 4, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.queueAccountIdValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("queueAccountId", 5, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value
				);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.priorityValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("priority", 6, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.stateValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("state", 7, ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.QueueCallState
				>.Value);
			// agents, ordinal 8, stores the raw List class, so no element type is attached.
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.agentsValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("agents", 8, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.callerLegUuidValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("callerLegUuid", 9, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value
				);
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.positionValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				("position", 10, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			// Collects the constants in ordinal order. For example, ENUM[7] is stateValue, the
			// constant created with ordinal 7, and ENUM[10] is positionValue.
			global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.ENUM
				 = new global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				[] { global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				callIdValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				callerNameValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				callerNumberValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				incommingTimeValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				connectedTimeValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				queueAccountIdValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				priorityValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				stateValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				agentsValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				callerLegUuidValue, global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
				positionValue };
		}

		/// <summary>
		/// Returns the value type fixed at construction. For example, callId.getType() gives the
		/// Class for java.util.UUID, and priority.getType() gives the Class for java.lang.Integer.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return this.type;
		}

		/// <summary>
		/// Resolves a constant by its exact, case-sensitive name through java.lang.Enum.valueOf,
		/// using this class's literal. valueOf("priority") yields priorityValue. An unknown name
		/// such as "Priority" raises IllegalArgumentException, and a null name raises
		/// NullPointerException, as java.lang.Enum.valueOf does.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)13)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			valueOf(string name)
		{
			// The cast through object converts the java.lang.Enum result of the shared lookup back
			// to this class.
			return (global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				>.Value, name);
		}

		/// <summary>
		/// Exposes the callId constant to .NET callers. The getter is hidden from Java, while the
		/// modifier attribute lets Java see the member as a public static final enum constant.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callId
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				// Returns the same instance on every call, so constants can be compared by
				// reference. Reading this property triggers static initialisation, so the field is
				// already assigned when it is returned.
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					callIdValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callerName
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					callerNameValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callerNumber
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					callerNumberValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			incommingTime
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					incommingTimeValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			connectedTime
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					connectedTimeValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			queueAccountId
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					queueAccountIdValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			priority
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					priorityValue;
			}
		}

		/// <summary>
		/// Like the other properties, this one only returns the stored instance and does no lookup
		/// by name or ordinal.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			state
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					stateValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			agents
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					agentsValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			callerLegUuid
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					callerLegUuidValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			position
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.
					positionValue;
			}
		}

		/// <summary>
		/// A plain .NET enum that mirrors the constants for switch statements and other .NET use.
		/// Each number equals the ordinal passed in the static constructor; for example, state = 7
		/// matches the constant built with ordinal 7. Nothing links the two lists, so they agree
		/// only as long as both are edited together.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			/// <summary>
			/// Numbering starts at 0, as Java ordinals do.
			/// </summary>
			callId = 0,
			callerName = 1,
			callerNumber = 2,
			/// <summary>
			/// This member keeps the same incommingTime spelling as the constant's name.
			/// </summary>
			incommingTime = 3,
			connectedTime = 4,
			queueAccountId = 5,
			priority = 6,
			state = 7,
			agents = 8,
			callerLegUuid = 9,
			/// <summary>
			/// position = 10 is the highest number, matching the last ordinal.
			/// </summary>
			position = 10,
		}

		/// <summary>
		/// Returns a fresh array on each call, cloned from ENUM, so a caller that sorts or
		/// overwrites its copy cannot disturb other callers. The clone is shallow, so its elements
		/// are the same shared constants.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)13)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		public static global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
			[] values()
		{
			// Clone returns object, so the result is cast back to the array type.
			return (global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties
				[])global::de.cyteren.integration.uci.java.v30.values.UciQueueCallProperties.ENUM
				.Clone();
		}
	}
}
