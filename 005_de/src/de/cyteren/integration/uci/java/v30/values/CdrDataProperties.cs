/*
 * Defines a fixed set of thirty-two keys, each tied to the Java class its value is expected to
 * have: Long, Integer, String or Boolean. Like the keys in CcbsCallProperties, the type runs as a
 * java.lang.Enum on .NET through IKVM. The static constructor creates each instance with a name,
 * an ordinal and a value class, then fills the private _values array in ordinal order. values()
 * copies that array, valueOf() finds a key by its exact name and getType() reports the value
 * class. The static properties and the nested __Enum give .NET code typed access to the same set,
 * and nothing changes once the static constructor has finished.
 */
using System;

namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// The class is sealed and has a private constructor, so the instances built in the static
	/// constructor are the only ones, and keys compare by reference. It shares key names such as id
	/// with CcbsCallProperties, but the two sets are separate types: CdrDataProperties.id records
	/// Long, whereas the other id records String.
	/// </summary>
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CdrDataProperties;>;")]
	[Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
	public sealed class CdrDataProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Ordinal 0, value class java.lang.Long. The field is internal, so .NET code outside the
		/// assembly uses the id property, while the Modifiers attribute shows it to Java as a
		/// public static final constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _id;

		/// <summary>
		/// Ordinal 1, value class java.lang.Integer, so a boxed int is expected here rather than a
		/// long.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _callStepId;

		/// <summary>
		/// Ordinal 2, java.lang.String; valueOf needs the exact spelling "callLegUUID", including
		/// the upper-case ending.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _callLegUUID;

		/// <summary>
		/// Ordinal 3, value class java.lang.Integer.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _cdrAccountId;

		/// <summary>
		/// Ordinal 4, java.lang.Integer. The caller and called pairs at ordinals 4 to 7 alternate
		/// between Integer for the account id and String for the caller id.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _callerAccountId;

		/// <summary>
		/// Ordinal 5, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _callerCallerId;

		/// <summary>
		/// Ordinal 6, value class java.lang.Integer.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _calledAccountId;

		/// <summary>
		/// Ordinal 7, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _calledCallerId;

		/// <summary>
		/// Ordinal 8, value class java.lang.Integer.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _serviceId;

		/// <summary>
		/// Ordinal 9, java.lang.Long. Ordinals 9 to 12 form a run of four time keys that all use
		/// Long; this set has no key whose value class is Date.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _startTime;

		/// <summary>
		/// Ordinal 10, value class java.lang.Long.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _ringingTime;

		/// <summary>
		/// Ordinal 11, value class java.lang.Long.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _linkTime;

		/// <summary>
		/// Ordinal 12, java.lang.Long, the last of the four consecutive time keys.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _callResultTime;

		/// <summary>
		/// Ordinal 13, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _cdrCallResult;

		/// <summary>
		/// Ordinal 14, java.lang.Integer, whereas the result key just before it at ordinal 13 is a
		/// String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _callResultCausedBy;

		/// <summary>
		/// Ordinal 15, java.lang.Integer; it is paired with lineName at ordinal 16, which is a
		/// String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _lineId;

		/// <summary>
		/// Ordinal 16, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _lineName;

		/// <summary>
		/// Ordinal 17, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _callbackNumber;

		/// <summary>
		/// Ordinal 18, value class java.lang.String, although the name reads like a flag. A Boolean
		/// stored under this key would not match what getType() reports.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _answeredElsewhere;

		/// <summary>
		/// Ordinal 19, java.lang.Boolean, the first of seven consecutive Boolean keys that end with
		/// privateCall at ordinal 25.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _incoming;

		/// <summary>
		/// Ordinal 20, value class java.lang.Boolean.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _answered;

		/// <summary>
		/// Ordinal 21, value class java.lang.Boolean; the three availability keys at ordinals 21 to
		/// 23 share this value class.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _voicemailAvailable;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _monitorAvailable;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _faxAvailable;

		/// <summary>
		/// Ordinal 24, value class java.lang.Boolean.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _deleted;

		/// <summary>
		/// Ordinal 25, java.lang.Boolean, the end of the Boolean run that starts at incoming.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _privateCall;

		/// <summary>
		/// Ordinal 26, java.lang.String. comment, commentAuthor and commentModified form a triple
		/// of String, String and Long, and the calledBack keys at 29 to 31 follow the same pattern
		/// except for their Boolean first member.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _comment;

		/// <summary>
		/// Ordinal 27, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _commentAuthor;

		/// <summary>
		/// Ordinal 28, java.lang.Long, the same value class as the time keys at ordinals 9 to 12.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _commentModified;

		/// <summary>
		/// Ordinal 29, java.lang.Boolean, the only Boolean key outside the run at ordinals 19 to
		/// 25.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _calledBack;

		/// <summary>
		/// Ordinal 30, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _calledBackAuthor;

		/// <summary>
		/// Ordinal 31, java.lang.Long. As the last entry, it fixes the length of every array
		/// returned by values() at 32.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CdrDataProperties _calledBackModified;

		/// <summary>
		/// Set once by the constructor and returned unchanged by getType(). It holds one of four
		/// Class objects (Long, Integer, String or Boolean), never a value of that class.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;

		/// <summary>
		/// Master list in ordinal order, so index i holds the instance whose ordinal is i; for
		/// example index 13 holds cdrCallResult. It is never handed out directly, only copied by
		/// values().
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static CdrDataProperties[] _values;

		/// <summary>
		/// The body is empty. Because the type declares an explicit static constructor, calling
		/// this method first runs that constructor, so all thirty-two constants exist afterwards;
		/// NoInlining keeps the call from being folded away.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		/// <summary>
		/// The name and ordinal go to the java.lang.Enum base, which backs name(), ordinal() and
		/// the lookup in valueOf(). The name string therefore has to equal the key spelling callers
		/// use, and the ordinal has to equal the instance's position in _values.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			4,
			106,
			103
		})]
		private CdrDataProperties(string name, int ordinal, global::java.lang.Class valueType) : base(name, ordinal)
		{
			type = valueType;
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a shallow copy: each call allocates a new 32-element array that callers may
		/// reorder or overwrite without affecting _values or later calls. The elements are still
		/// the shared instances, so values()[19] == incoming holds.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		public static CdrDataProperties[] values()
		{
			return (CdrDataProperties[])_values.Clone();
		}

		/// <summary>
		/// Resolves through java.lang.Enum.valueOf with this class's Class literal, matching names
		/// exactly and case-sensitively. "faxAvailable" yields the ordinal 23 instance, while
		/// "FaxAvailable" or an unknown name throws IllegalArgumentException and a null name throws
		/// NullPointerException. The same name passed to CcbsCallProperties.valueOf gives an
		/// unrelated instance or fails.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		public static CdrDataProperties valueOf(string name)
		{
			return (CdrDataProperties)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CdrDataProperties>.Value, name);
		}

		/// <summary>
		/// Tells a consumer which Java class a value under this key should have, so it can check or
		/// convert before storing. For example startTime returns the Long class, lineId the Integer
		/// class and deleted the Boolean class.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}

		/// <summary>
		/// Runs once, before first use of the type. Every instance must be assigned before the
		/// array literal reads the fields, or _values would contain nulls. The ordinals passed run
		/// 0 to 31 in declaration order without gaps or repeats, which keeps ordinal() equal to the
		/// index in values() and to the value of the matching __Enum member.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			160,
			117,
			117,
			117,
			117,
			117,
			117,
			117,
			117,
			117,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			246,
			32
		})]
		static CdrDataProperties()
		{
			_id = new CdrDataProperties("id", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			_callStepId = new CdrDataProperties("callStepId", 1, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_callLegUUID = new CdrDataProperties("callLegUUID", 2, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_cdrAccountId = new CdrDataProperties("cdrAccountId", 3, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_callerAccountId = new CdrDataProperties("callerAccountId", 4, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_callerCallerId = new CdrDataProperties("callerCallerId", 5, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_calledAccountId = new CdrDataProperties("calledAccountId", 6, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_calledCallerId = new CdrDataProperties("calledCallerId", 7, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_serviceId = new CdrDataProperties("serviceId", 8, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_startTime = new CdrDataProperties("startTime", 9, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			_ringingTime = new CdrDataProperties("ringingTime", 10, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			_linkTime = new CdrDataProperties("linkTime", 11, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			_callResultTime = new CdrDataProperties("callResultTime", 12, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			_cdrCallResult = new CdrDataProperties("cdrCallResult", 13, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_callResultCausedBy = new CdrDataProperties("callResultCausedBy", 14, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_lineId = new CdrDataProperties("lineId", 15, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_lineName = new CdrDataProperties("lineName", 16, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_callbackNumber = new CdrDataProperties("callbackNumber", 17, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_answeredElsewhere = new CdrDataProperties("answeredElsewhere", 18, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_incoming = new CdrDataProperties("incoming", 19, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_answered = new CdrDataProperties("answered", 20, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_voicemailAvailable = new CdrDataProperties("voicemailAvailable", 21, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_monitorAvailable = new CdrDataProperties("monitorAvailable", 22, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_faxAvailable = new CdrDataProperties("faxAvailable", 23, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_deleted = new CdrDataProperties("deleted", 24, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_privateCall = new CdrDataProperties("privateCall", 25, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_comment = new CdrDataProperties("comment", 26, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_commentAuthor = new CdrDataProperties("commentAuthor", 27, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_commentModified = new CdrDataProperties("commentModified", 28, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			_calledBack = new CdrDataProperties("calledBack", 29, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_calledBackAuthor = new CdrDataProperties("calledBackAuthor", 30, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_calledBackModified = new CdrDataProperties("calledBackModified", 31, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			// The order here must stay the same as the ordinals given above. If two entries were
			// swapped, values()[i].ordinal() would no longer equal i, and code indexing by ordinal
			// would pick the wrong key.
			_values = new CdrDataProperties[]
			{
				_id,
				_callStepId,
				_callLegUUID,
				_cdrAccountId,
				_callerAccountId,
				_callerCallerId,
				_calledAccountId,
				_calledCallerId,
				_serviceId,
				_startTime,
				_ringingTime,
				_linkTime,
				_callResultTime,
				_cdrCallResult,
				_callResultCausedBy,
				_lineId,
				_lineName,
				_callbackNumber,
				_answeredElsewhere,
				_incoming,
				_answered,
				_voicemailAvailable,
				_monitorAvailable,
				_faxAvailable,
				_deleted,
				_privateCall,
				_comment,
				_commentAuthor,
				_commentModified,
				_calledBack,
				_calledBackAuthor,
				_calledBackModified
			};
		}

		/// <summary>
		/// A plain .NET enum with one member per key, whose numeric values equal the ordinals:
		/// __Enum.callResultTime is 12, matching callResultTime.ordinal(). It is hidden from Java
		/// so only .NET code switches on it. Adding, removing or reordering keys means changing
		/// this list, the static constructor and _values together.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			id,
			callStepId,
			callLegUUID,
			cdrAccountId,
			callerAccountId,
			callerCallerId,
			calledAccountId,
			calledCallerId,
			serviceId,
			startTime,
			ringingTime,
			linkTime,
			callResultTime,
			cdrCallResult,
			callResultCausedBy,
			lineId,
			lineName,
			callbackNumber,
			answeredElsewhere,
			incoming,
			answered,
			voicemailAvailable,
			monitorAvailable,
			faxAvailable,
			deleted,
			privateCall,
			comment,
			commentAuthor,
			commentModified,
			calledBack,
			calledBackAuthor,
			calledBackModified
		}

		/// <summary>
		/// .NET-facing access to the ordinal 0 instance. The getter is hidden from Java, which
		/// reads the field directly. Like every property in this class, it returns the cached field
		/// and never allocates.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties id
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _id;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties callStepId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callStepId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties callLegUUID
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callLegUUID;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties cdrAccountId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _cdrAccountId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties callerAccountId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callerAccountId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties callerCallerId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callerCallerId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties calledAccountId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _calledAccountId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties calledCallerId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _calledCallerId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties serviceId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _serviceId;
			}
		}

		/// <summary>
		/// Returns the ordinal 9 instance, the first of the four Long-typed time keys; the instance
		/// is the same object found at index 9 of any values() copy.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties startTime
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _startTime;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties ringingTime
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _ringingTime;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties linkTime
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _linkTime;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties callResultTime
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callResultTime;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties cdrCallResult
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _cdrCallResult;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties callResultCausedBy
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callResultCausedBy;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties lineId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _lineId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties lineName
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _lineName;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties callbackNumber
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callbackNumber;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties answeredElsewhere
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _answeredElsewhere;
			}
		}

		/// <summary>
		/// Returns the ordinal 19 instance, the first Boolean key; its getType() is the Boolean
		/// class.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties incoming
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _incoming;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties answered
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _answered;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties voicemailAvailable
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _voicemailAvailable;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties monitorAvailable
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _monitorAvailable;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties faxAvailable
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _faxAvailable;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties deleted
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _deleted;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties privateCall
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _privateCall;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties comment
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _comment;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties commentAuthor
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _commentAuthor;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties commentModified
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _commentModified;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties calledBack
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _calledBack;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties calledBackAuthor
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _calledBackAuthor;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CdrDataProperties calledBackModified
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Returns the ordinal 31 instance, the final key; a new key needs a field, a
				// constructor call, an array entry, an __Enum member and a property like this one.
				return _calledBackModified;
			}
		}
	}
}
