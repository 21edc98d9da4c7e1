/*
 * Defines twenty kinds of function key as singletons of a java.lang.Enum subclass, each carrying
 * only a name and an ordinal from 0 to 19. The static constructor creates them in ordinal order
 * and then gathers them into allValues. values() hands out copies of that array, and valueOf
 * resolves an upper-case name through java.lang.Enum. Each static property returns the same
 * instance as its matching field, and the nested __Enum repeats the names in order. Adding a key
 * means a new field, a constructor call with the next ordinal, an allValues entry, a property and
 * an __Enum member, all at the same position.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using ManagedSystem = System;
using ManagedThread = System.Threading.Thread;

namespace de.cyteren.integration.uci.java.v22.values
{
	#pragma warning disable 109, 1591

	[Serializable]
	public sealed class FunctionKeyType : global::java.lang.Enum
	{
		internal static FunctionKeyType busyLampField;
		
		internal static FunctionKeyType quickDial;
		
		internal static FunctionKeyType groupLogin;
		
		internal static FunctionKeyType signalNumber;
		
		internal static FunctionKeyType moduleActivation;
		
		internal static FunctionKeyType doNotDisturb;
		
		internal static FunctionKeyType completionOfCallsToBusySubscriber;
		
		internal static FunctionKeyType parkAndOrbit;
		
		internal static FunctionKeyType forwardCallUnconditional;
		
		internal static FunctionKeyType forwardCallBusy;
		
		internal static FunctionKeyType forwardCallNoResponse;
		
		internal static FunctionKeyType forwardNumberUnconditional;
		
		internal static FunctionKeyType separator;
		
		internal static FunctionKeyType phoneContactSearch;
		
		internal static FunctionKeyType phoneContactList;
		
		internal static FunctionKeyType phoneCalllistIncoming;
		
		internal static FunctionKeyType phoneCalllistMissed;
		
		internal static FunctionKeyType phoneCalllistOutgoing;
		
		internal static FunctionKeyType phoneGenericUrl;
		
		internal static FunctionKeyType phoneDtmf;
		
		/// <summary>
		/// Array order is ordinal order, from busyLampField at index 0 to phoneDtmf at index 19, so
		/// values()[k].ordinal() equals k for every k.
		/// </summary>
		private static FunctionKeyType[] allValues;

		// Constructors from FunctionKeyType
		[SignatureAttribute("()V")]
		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FunctionKeyType(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
		
		// Methods from FunctionKeyType
		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FunctionKeyType[] values()
		{
			// A fresh clone on each call keeps the shared array unchanged, so the rule that index
			// equals ordinal holds whatever callers do with the returned copy.
			return (FunctionKeyType[])allValues.Clone();
		}
		
		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FunctionKeyType valueOf(string name)
		{
			// Matching uses the exact strings given to the constructor: "PHONE_DTMF" resolves to
			// phoneDtmf, while the field name "phoneDtmf" matches no constant and makes
			// java.lang.Enum.valueOf throw IllegalArgumentException.
			return (FunctionKeyType)(object)global::java.lang.Enum.valueOf(ClassLiteral<FunctionKeyType>.Value, name);
		}

		// Static initializer
		[LineNumberTable(new byte[] {
                        159, 183, 240, 74, 240, 85, 240, 77, 240, 84, 240, 80, 
                        240, 87, 240, 81, 240, 90, 240, 88, 241, 90, 241, 88, 
                        241, 70, 209, 209, 209, 209, 209, 209, 209, 241, 158, 230
                    })]
		static FunctionKeyType()
		{
			// Each call fixes a constant's name and ordinal; the names are the upper-case forms
			// returned by name() and accepted by valueOf, not the camelCase field names.
			busyLampField = new FunctionKeyType("BUSY_LAMP_FIELD", 0);
			quickDial = new FunctionKeyType("QUICK_DIAL", 1);
			groupLogin = new FunctionKeyType("GROUP_LOGIN", 2);
			signalNumber = new FunctionKeyType("SIGNAL_NUMBER", 3);
			moduleActivation = new FunctionKeyType("MODULE_ACTIVATION", 4);
			doNotDisturb = new FunctionKeyType("DO_NOT_DISTURB", 5);
			completionOfCallsToBusySubscriber = new FunctionKeyType("COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBER", 6);
			parkAndOrbit = new FunctionKeyType("PARK_AND_ORBIT", 7);
			forwardCallUnconditional = new FunctionKeyType("FORWARD_CALL_UNCONDITIONAL", 8);
			forwardCallBusy = new FunctionKeyType("FORWARD_CALL_BUSY", 9);
			forwardCallNoResponse = new FunctionKeyType("FORWARD_CALL_NO_RESPONSE", 10);
			forwardNumberUnconditional = new FunctionKeyType("FORWARD_NUMBER_UNCONDITIONAL", 11);
			// Ordinals are positions, so inserting a constant anywhere before this one would shift
			// SEPARATOR and every later kind up by one, and would change the int values of the
			// matching __Enum members as well.
			separator = new FunctionKeyType("SEPARATOR", 12);
			phoneContactSearch = new FunctionKeyType("PHONE_CONTACT_SEARCH", 13);
			phoneContactList = new FunctionKeyType("PHONE_CONTACT_LIST", 14);
			phoneCalllistIncoming = new FunctionKeyType("PHONE_CALLLIST_INCOMING", 15);
			phoneCalllistMissed = new FunctionKeyType("PHONE_CALLLIST_MISSED", 16);
			phoneCalllistOutgoing = new FunctionKeyType("PHONE_CALLLIST_OUTGOING", 17);
			phoneGenericUrl = new FunctionKeyType("PHONE_GENERIC_URL", 18);
			phoneDtmf = new FunctionKeyType("PHONE_DTMF", 19);
			// Assigned only after all twenty constructors have run, so no slot is null; the
			// element count must stay equal to the number of constants.
			allValues = new FunctionKeyType[]{busyLampField, quickDial, groupLogin, signalNumber, moduleActivation, doNotDisturb, completionOfCallsToBusySubscriber, parkAndOrbit, forwardCallUnconditional, forwardCallBusy, forwardCallNoResponse, forwardNumberUnconditional, separator, phoneContactSearch, phoneContactList, phoneCalllistIncoming, phoneCalllistMissed, phoneCalllistOutgoing, phoneGenericUrl, phoneDtmf};
		}
		
		/// <summary>
		/// Getters return the instances created in the static constructor, so BUSY_LAMP_FIELD and
		/// busyLampField are the same object and compare equal by reference.
		/// </summary>
		public static FunctionKeyType BUSY_LAMP_FIELD
		{
			[HideFromJava]
			get { return busyLampField; }
		}
		
		public static FunctionKeyType QUICK_DIAL
		{
			[HideFromJava]
			get { return quickDial; }
		}
		
		public static FunctionKeyType GROUP_LOGIN
		{
			[HideFromJava]
			get { return groupLogin; }
		}
		
		public static FunctionKeyType SIGNAL_NUMBER
		{
			[HideFromJava]
			get { return signalNumber; }
		}
		
		public static FunctionKeyType MODULE_ACTIVATION
		{
			[HideFromJava]
			get { return moduleActivation; }
		}
		
		public static FunctionKeyType DO_NOT_DISTURB
		{
			[HideFromJava]
			get { return doNotDisturb; }
		}
		
		public static FunctionKeyType COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBER
		{
			[HideFromJava]
			get { return completionOfCallsToBusySubscriber; }
		}
		
		public static FunctionKeyType PARK_AND_ORBIT
		{
			[HideFromJava]
			get { return parkAndOrbit; }
		}
		
		public static FunctionKeyType FORWARD_CALL_UNCONDITIONAL
		{
			[HideFromJava]
			get { return forwardCallUnconditional; }
		}
		
		public static FunctionKeyType FORWARD_CALL_BUSY
		{
			[HideFromJava]
			get { return forwardCallBusy; }
		}
		
		public static FunctionKeyType FORWARD_CALL_NO_RESPONSE
		{
			[HideFromJava]
			get { return forwardCallNoResponse; }
		}
		
		public static FunctionKeyType FORWARD_NUMBER_UNCONDITIONAL
		{
			[HideFromJava]
			get { return forwardNumberUnconditional; }
		}
		
		public static FunctionKeyType SEPARATOR
		{
			[HideFromJava]
			get { return separator; }
		}
		
		public static FunctionKeyType PHONE_CONTACT_SEARCH
		{
			[HideFromJava]
			get { return phoneContactSearch; }
		}
		
		public static FunctionKeyType PHONE_CONTACT_LIST
		{
			[HideFromJava]
			get { return phoneContactList; }
		}
		
		public static FunctionKeyType PHONE_CALLLIST_INCOMING
		{
			[HideFromJava]
			get { return phoneCalllistIncoming; }
		}
		
		public static FunctionKeyType PHONE_CALLLIST_MISSED
		{
			[HideFromJava]
			get { return phoneCalllistMissed; }
		}
		
		public static FunctionKeyType PHONE_CALLLIST_OUTGOING
		{
			[HideFromJava]
			get { return phoneCalllistOutgoing; }
		}
		
		public static FunctionKeyType PHONE_GENERIC_URL
		{
			[HideFromJava]
			get { return phoneGenericUrl; }
		}
		
		public static FunctionKeyType PHONE_DTMF
		{
			[HideFromJava]
			get { return phoneDtmf; }
		}
		
		// Nested type __Enum
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Default numbering gives BUSY_LAMP_FIELD 0 through PHONE_DTMF 19, matching the
			/// ordinals, so casting a member to int gives the ordinal of the like-named constant.
			/// </summary>
			BUSY_LAMP_FIELD,
			QUICK_DIAL,
			GROUP_LOGIN,
			SIGNAL_NUMBER,
			MODULE_ACTIVATION,
			DO_NOT_DISTURB,
			COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBER,
			PARK_AND_ORBIT,
			FORWARD_CALL_UNCONDITIONAL,
			FORWARD_CALL_BUSY,
			FORWARD_CALL_NO_RESPONSE,
			FORWARD_NUMBER_UNCONDITIONAL,
			SEPARATOR,
			PHONE_CONTACT_SEARCH,
			PHONE_CONTACT_LIST,
			PHONE_CALLLIST_INCOMING,
			PHONE_CALLLIST_MISSED,
			PHONE_CALLLIST_OUTGOING,
			PHONE_GENERIC_URL,
			PHONE_DTMF
		}
	}
}
