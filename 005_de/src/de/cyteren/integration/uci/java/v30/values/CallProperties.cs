/*
 * Defines a Java-style enumeration of thirty constants, each created once in the static
 * constructor with a name, an ordinal from 0 to 29 and the java.lang.Class that getType() returns
 * for it. Sixteen constants carry java.lang.String, seven java.lang.Boolean, three java.util.List,
 * two java.util.Date, and one each java.lang.Integer and java.lang.Long. The static constructor
 * stores every constant in an internal static field read by a matching static property, then
 * gathers them in ordinal order into the array kept by the nested holder class. values() copies
 * that array and valueOf() resolves an exact name through java.lang.Enum. Both rely on the static
 * constructor having run first, which C# ensures before any static member is touched.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;



using RemappedClassAttribute = IKVM.Attributes.RemappedClassAttribute;
using RemappedInterfaceMethodAttribute = IKVM.Attributes.RemappedInterfaceMethodAttribute;
using SignatureAttribute = global::IKVM.Attributes.SignatureAttribute;

namespace de.cyteren.integration.uci.java.v30.values
{
	[Serializable]
	[SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class CallProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Plain C# counterpart of the constants: members are numbered from 0 upward, so each value
		/// equals the ordinal given to the same-named constant, from id at 0 to jabberId at 29.
		/// Reordering either list without the other breaks that one-to-one match.
		/// </summary>
		[Serializable, HideFromJava]
		public enum __Enum
		{
			id,
			state,
			timestamp,
			calledNumber,
			calledName,
			callerNumber,
			callerName,
			groupId,
			peerNames,
			channelNames,
			sipCallIds,
			caller,
			connectedTimestamp,
			recorder,
			recorded,
			recordOwner,
			avatarHash,
			doorlineCamUrl,
			doorlineDtmfCode,
			doorlineImageProviderId,
			forwardType,
			forwarderCallerIdName,
			forwarderCallerIdNumber,
			conferenceRoomId,
			conferenceAdmin,
			referenceOfConsultation,
			duration,
			internalCall,
			consultationCall,
			jabberId,
		}
		
		/// <summary>
		/// Like every property below, this returns the field set in the static constructor and has
		/// no setter; the getter carries HideFromJava, so Java code does not see it.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties id
		{
			[HideFromJava]
			get
			{
				return id_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties state
		{
			[HideFromJava]
			get
			{
				return state_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties timestamp
		{
			[HideFromJava]
			get
			{
				return timestamp_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties calledNumber
		{
			[HideFromJava]
			get
			{
				return calledNumber_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties calledName
		{
			[HideFromJava]
			get
			{
				return calledName_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties callerNumber
		{
			[HideFromJava]
			get
			{
				return callerNumber_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties callerName
		{
			[HideFromJava]
			get
			{
				return callerName_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties groupId
		{
			[HideFromJava]
			get
			{
				return groupId_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties peerNames
		{
			[HideFromJava]
			get
			{
				return peerNames_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties channelNames
		{
			[HideFromJava]
			get
			{
				return channelNames_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties sipCallIds
		{
			[HideFromJava]
			get
			{
				return sipCallIds_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties caller
		{
			[HideFromJava]
			get
			{
				return caller_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties connectedTimestamp
		{
			[HideFromJava]
			get
			{
				return connectedTimestamp_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties recorder
		{
			[HideFromJava]
			get
			{
				return recorder_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties recorded
		{
			[HideFromJava]
			get
			{
				return recorded_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties recordOwner
		{
			[HideFromJava]
			get
			{
				return recordOwner_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties avatarHash
		{
			[HideFromJava]
			get
			{
				return avatarHash_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties doorlineCamUrl
		{
			[HideFromJava]
			get
			{
				return doorlineCamUrl_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties doorlineDtmfCode
		{
			[HideFromJava]
			get
			{
				return doorlineDtmfCode_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties doorlineImageProviderId
		{
			[HideFromJava]
			get
			{
				return doorlineImageProviderId_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties forwardType
		{
			[HideFromJava]
			get
			{
				return forwardType_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties forwarderCallerIdName
		{
			[HideFromJava]
			get
			{
				return forwarderCallerIdName_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties forwarderCallerIdNumber
		{
			[HideFromJava]
			get
			{
				return forwarderCallerIdNumber_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties conferenceRoomId
		{
			[HideFromJava]
			get
			{
				return conferenceRoomId_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties conferenceAdmin
		{
			[HideFromJava]
			get
			{
				return conferenceAdmin_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties referenceOfConsultation
		{
			[HideFromJava]
			get
			{
				return referenceOfConsultation_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties duration
		{
			[HideFromJava]
			get
			{
				return duration_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties internalCall
		{
			[HideFromJava]
			get
			{
				return internalCall_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties consultationCall
		{
			[HideFromJava]
			get
			{
				return consultationCall_Renamed_Field;
			}
			
		}
		
		/// <summary>
		/// Last constant: its property, field, __Enum member and array slot all sit at the end, at
		/// ordinal 29.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallProperties jabberId
		{
			[HideFromJava]
			get
			{
				return jabberId_Renamed_Field;
			}
			
		}
		
		#region Constant fields
		
		/// <summary>
		/// Backing fields for the properties above. They are plain static fields in C#, so the
		/// Final modifier binds only the Java view; the static constructor assigns each one exactly
		/// once, and nothing else in this class writes them.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties id_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties state_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties timestamp_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties calledNumber_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties calledName_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties callerNumber_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties callerName_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties groupId_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties peerNames_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties channelNames_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties sipCallIds_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties caller_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties connectedTimestamp_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties recorder_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties recorded_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties recordOwner_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties avatarHash_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties doorlineCamUrl_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties doorlineDtmfCode_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties doorlineImageProviderId_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties forwardType_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties forwarderCallerIdName_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties forwarderCallerIdNumber_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties conferenceRoomId_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties conferenceAdmin_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties referenceOfConsultation_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties duration_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties internalCall_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties consultationCall_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallProperties jabberId_Renamed_Field;
		#endregion
		
		/// <summary>
		/// Java class attached to one constant and returned unchanged by getType(). It is a class
		/// object, such as java.lang.Long for duration, not a value of that class, and the
		/// constructor sets it once.
		/// </summary>
		[SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		
		/// <summary>
		/// Returns a fresh 30-element copy of the shared array on each call, so writing into the
		/// result, such as setting slot 0 to null, leaves the shared array and later calls
		/// untouched. The copy is shallow: its elements are the same constant objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallProperties[] values()
		{
			return (CallProperties[]) ((CallProperties[]) CallProperties_Fields.Instance.ValuesField.Clone());
		}
		
		/// <summary>
		/// Resolves a name through java.lang.Enum.valueOf using this class's Class object. The
		/// match is exact and case-sensitive: "duration" yields the ordinal-26 constant, whose
		/// getType() is java.lang.Long. "Duration" or a name not given in the static constructor
		/// makes Java throw IllegalArgumentException, and a null name throws NullPointerException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallProperties valueOf(string name_Renamed)
		{
			return (CallProperties) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CallProperties>.Value, name_Renamed);
		}
		
		
		/// <summary>
		/// Private, so the thirty objects created in the static constructor are the only instances.
		/// The base call stores the name and ordinal behind java.lang.Enum's name(), ordinal(),
		/// toString() and compareTo(). The name given here is the string valueOf matches against.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		private CallProperties(string _enum, int index, global::java.lang.Class type) : 
				base(_enum, index)
		{
			this.type = type;
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Reports the value class chosen in the static constructor, e.g. java.util.Date for
		/// timestamp. A check of a value against it must use the Java class, since
		/// java.lang.Boolean or java.lang.Long are not System.Boolean or System.Int64.
		/// </summary>
		[SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}
		/// <summary>
		/// Runs once before the first use of any static member. Each call passes the next ordinal
		/// in sequence, and the array is built only after all thirty assignments, so none of its
		/// slots is null. Adding a constant in the middle shifts every later ordinal, along with
		/// the __Enum numbering and any order based on ordinal(); appending after jabberId keeps
		/// existing ordinals.
		/// </summary>
		static CallProperties()
		{
			// id and state, ordinals 0 and 1, both carry java.lang.String, as do the name and
			// number constants that follow.
			id_Renamed_Field = new CallProperties("id", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			state_Renamed_Field = new CallProperties("state", 1, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// timestamp carries java.util.Date, the Java date class rather than System.DateTime;
			// connectedTimestamp at ordinal 12 is the only other Date constant.
			timestamp_Renamed_Field = new CallProperties("timestamp", 2, global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			calledNumber_Renamed_Field = new CallProperties("calledNumber", 3, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			calledName_Renamed_Field = new CallProperties("calledName", 4, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			callerNumber_Renamed_Field = new CallProperties("callerNumber", 5, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			callerName_Renamed_Field = new CallProperties("callerName", 6, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			groupId_Renamed_Field = new CallProperties("groupId", 7, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// peerNames, channelNames and sipCallIds, ordinals 8 to 10, carry the raw
			// java.util.List class, so getType() gives no element type.
			peerNames_Renamed_Field = new CallProperties("peerNames", 8, global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			channelNames_Renamed_Field = new CallProperties("channelNames", 9, global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			sipCallIds_Renamed_Field = new CallProperties("sipCallIds", 10, global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			// caller is the first of seven java.lang.Boolean constants; the others are recorder,
			// recorded, recordOwner, conferenceAdmin, internalCall and consultationCall.
			caller_Renamed_Field = new CallProperties("caller", 11, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			connectedTimestamp_Renamed_Field = new CallProperties("connectedTimestamp", 12, global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			recorder_Renamed_Field = new CallProperties("recorder", 13, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			recorded_Renamed_Field = new CallProperties("recorded", 14, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			recordOwner_Renamed_Field = new CallProperties("recordOwner", 15, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			// avatarHash through doorlineDtmfCode, ordinals 16 to 18, return to java.lang.String.
			avatarHash_Renamed_Field = new CallProperties("avatarHash", 16, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			doorlineCamUrl_Renamed_Field = new CallProperties("doorlineCamUrl", 17, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			doorlineDtmfCode_Renamed_Field = new CallProperties("doorlineDtmfCode", 18, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// doorlineImageProviderId is the only constant typed java.lang.Integer.
			doorlineImageProviderId_Renamed_Field = new CallProperties("doorlineImageProviderId", 19, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			forwardType_Renamed_Field = new CallProperties("forwardType", 20, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// forwarderCallerIdName and forwarderCallerIdNumber, ordinals 21 and 22, are both
			// java.lang.String, like forwardType before them.
			forwarderCallerIdName_Renamed_Field = new CallProperties("forwarderCallerIdName", 21, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			forwarderCallerIdNumber_Renamed_Field = new CallProperties("forwarderCallerIdNumber", 22, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// conferenceRoomId is a java.lang.String while conferenceAdmin next to it is a
			// java.lang.Boolean, so neighbouring constants need not share a type.
			conferenceRoomId_Renamed_Field = new CallProperties("conferenceRoomId", 23, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			conferenceAdmin_Renamed_Field = new CallProperties("conferenceAdmin", 24, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			// referenceOfConsultation, ordinal 25, is a String, while consultationCall at ordinal
			// 28 is a Boolean.
			referenceOfConsultation_Renamed_Field = new CallProperties("referenceOfConsultation", 25, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// duration is the only constant typed java.lang.Long, the boxed 64-bit Java integer.
			duration_Renamed_Field = new CallProperties("duration", 26, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			internalCall_Renamed_Field = new CallProperties("internalCall", 27, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			consultationCall_Renamed_Field = new CallProperties("consultationCall", 28, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			// jabberId is the last constant, at ordinal 29, which is why values() returns 30
			// elements.
			jabberId_Renamed_Field = new CallProperties("jabberId", 29, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// Lists the constants in exactly the ordinal order used above, so
			// values()[n].ordinal() equals n; for example, slot 26 holds duration. Leaving out or
			// repeating an entry here would make values() disagree with the ordinals.
			CallProperties_Fields.Instance.ValuesField = new CallProperties[]{id_Renamed_Field, state_Renamed_Field, timestamp_Renamed_Field, calledNumber_Renamed_Field, calledName_Renamed_Field, callerNumber_Renamed_Field, callerName_Renamed_Field, groupId_Renamed_Field, peerNames_Renamed_Field, channelNames_Renamed_Field, sipCallIds_Renamed_Field, caller_Renamed_Field, connectedTimestamp_Renamed_Field, recorder_Renamed_Field, recorded_Renamed_Field, recordOwner_Renamed_Field, avatarHash_Renamed_Field, doorlineCamUrl_Renamed_Field, doorlineDtmfCode_Renamed_Field, doorlineImageProviderId_Renamed_Field, forwardType_Renamed_Field, forwarderCallerIdName_Renamed_Field, forwarderCallerIdNumber_Renamed_Field, conferenceRoomId_Renamed_Field, conferenceAdmin_Renamed_Field, referenceOfConsultation_Renamed_Field, duration_Renamed_Field, internalCall_Renamed_Field, consultationCall_Renamed_Field, jabberId_Renamed_Field};
		}
		
		/// <summary>
		/// Keeps the values array on a single instance created when this nested class is first
		/// touched. The outer static constructor writes ValuesField once, and values() only reads
		/// and clones it.
		/// </summary>
		class CallProperties_Fields
		{
			private CallProperties_Fields()
			{
			}
			
			public CallProperties[] ValuesField;
			public static CallProperties_Fields Instance = new CallProperties_Fields();
		}
	}
}
