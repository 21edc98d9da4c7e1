/*
 * Holds one call as a serializable value object for the RPC layer. Every field carries an RpcValue
 * attribute with minVersion 30. Many fields have only a getter, so they are filled by
 * deserialization or by code in this assembly. Setters exist only for id, state, caller, recorder,
 * conferenceAdmin, internalCall and consultationCall. Serialization in both directions goes
 * through ikvm.internal.Serialization: the protected constructor reads, and GetObjectData writes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v30.values;

namespace de.cyteren.integration.uci.java.v30.types
{
	/// <summary>
	/// One call of the user as the server reports it: parties, state and the flags of the call.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class Call : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// This is the Java serialization version id. Changing it makes forms written under the old
		// value incompatible by Java serialization rules.
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal CallState state;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledName;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerName;

		// All three lists are raw java.util.List holding strings, per their Signature attributes.
		// They are null until something assigns them.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		internal global::java.util.List peerNames;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		internal global::java.util.List channelNames;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		internal global::java.util.List sipCallIds;

		// Boxed java.lang.Boolean, so it can be null as well as true or false. recorder below is
		// the same.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean caller;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean recorder;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string avatarHash;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string doorlineCamUrl;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string doorlineDtmfCode;

		// Boxed java.lang.Integer, so its absence shows as null rather than 0.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Integer doorlineImageProviderId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal ForwardType forwardType;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string forwarderCallerIdName;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string forwarderCallerIdNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string conferenceRoomId;

		// A primitive bool, so an unset value reads as false and cannot be told apart from an
		// explicit false.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool conferenceAdmin;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string referenceOfConsultation;

		// Held as a long here, whereas CallInfo and CallListEntry keep their durations as int.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal long duration;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool internalCall;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool consultationCall;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string jabberId;

		// Leaves every reference field null, every bool false and duration 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Call()
		{
		}

		// Deserialization constructor: it restores the fields by calling
		// ikvm.internal.Serialization.readObject, which is the counterpart of GetObjectData below.
		[HideFromJava]
		protected Call(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual void setId(string id)
		{
			this.id = id;
		}

		public virtual CallState getState()
		{
			return state;
		}

		public virtual void setState(CallState state)
		{
			this.state = state;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual string getCalledName()
		{
			return calledName;
		}

		public virtual string getCallerNumber()
		{
			return callerNumber;
		}

		public virtual string getCallerName()
		{
			return callerName;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getPeerNames()
		{
			// Returns the field itself rather than a copy, so changing the returned list changes
			// this Call. getChannelNames and getSipCallIds behave the same way.
			return peerNames;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getChannelNames()
		{
			return channelNames;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getSipCallIds()
		{
			return sipCallIds;
		}

		// May return null, so unboxing the result without a check can throw.
		public virtual global::java.lang.Boolean isCaller()
		{
			return caller;
		}

		public virtual void setCaller(global::java.lang.Boolean caller)
		{
			this.caller = caller;
		}

		public virtual global::java.lang.Boolean isRecorder()
		{
			return recorder;
		}

		public virtual void setRecorder(global::java.lang.Boolean recorder)
		{
			this.recorder = recorder;
		}

		public virtual string getAvatarHash()
		{
			return avatarHash;
		}

		public virtual string getDoorlineCamUrl()
		{
			return doorlineCamUrl;
		}

		public virtual string getDoorlineDtmfCode()
		{
			return doorlineDtmfCode;
		}

		public virtual global::java.lang.Integer getDoorlineImageProviderId()
		{
			return doorlineImageProviderId;
		}

		public virtual ForwardType getForwardType()
		{
			return forwardType;
		}

		public virtual string getForwarderCallerIdName()
		{
			return forwarderCallerIdName;
		}

		public virtual string getForwarderCallerIdNumber()
		{
			return forwarderCallerIdNumber;
		}

		public virtual string getConferenceRoomId()
		{
			return conferenceRoomId;
		}

		public virtual bool isConferenceAdmin()
		{
			return conferenceAdmin;
		}

		public virtual void setConferenceAdmin(bool conferenceAdmin)
		{
			this.conferenceAdmin = conferenceAdmin;
		}

		public virtual string getReferenceOfConsultation()
		{
			return referenceOfConsultation;
		}

		public virtual long getDuration()
		{
			return duration;
		}

		public virtual bool isInternalCall()
		{
			return internalCall;
		}

		public virtual void setInternalCall(bool internalCall)
		{
			this.internalCall = internalCall;
		}

		public virtual bool isConsultationCall()
		{
			return consultationCall;
		}

		public virtual void setConsultationCall(bool consultationCall)
		{
			this.consultationCall = consultationCall;
		}

		public virtual string getJabberId()
		{
			return jabberId;
		}

		// Lets a Call be passed wherever a java.io.Serializable is expected, by converting through
		// Serializable.Cast.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(Call obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// Writes the object with ikvm.internal.Serialization.writeObject. Because it is virtual, a
		// subclass can override how it is written.
		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		// The explicit ISerializable implementation forwards to the virtual method above, so any
		// override is the one that runs.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
}
