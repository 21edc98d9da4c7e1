/*
 * Reports the waiting-message state of one voicemail box: its id and name plus two status values,
 * all kept as strings. Like the other value objects here it has only getters, and serialization in
 * both directions goes through the IKVM helper.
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
	/// Message waiting state of a voicemail box.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class MessageWaitingIndicationInfo : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string voiceMailBoxId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string voiceMailBoxName;

		// Kept as a free-form string; this class does not define which values it may take.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string messageWatingIndication;

		// A count held as a string, so a caller must parse it and handle null or non-numeric text;
		// no range is enforced here.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string newMessagesCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageWaitingIndicationInfo()
		{
		}

		[HideFromJava]
		protected MessageWaitingIndicationInfo(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getVoiceMailBoxId()
		{
			return voiceMailBoxId;
		}

		public virtual string getVoiceMailBoxName()
		{
			return voiceMailBoxName;
		}

		public virtual string getMessageWatingIndication()
		{
			return messageWatingIndication;
		}

		// Returns the raw string; for example, a value of "3" must be converted with int.Parse or
		// similar before it can be used in arithmetic.
		public virtual string getNewMessagesCount()
		{
			return newMessagesCount;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(MessageWaitingIndicationInfo obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable.GetObjectData forwards here, so a subclass override changes
		// what .NET serialization stores.
		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
}
