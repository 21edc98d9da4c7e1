/*
 * Holds one call record as a value object that the RPC layer transfers: the class carries an
 * RpcValueObject annotation, and each field carries an RpcValue annotation with minVersion 30.
 * Code in the same assembly can set the internal fields directly, and the serialization
 * constructor can fill them through the IKVM runtime. GetObjectData writes the same fields back
 * out. From outside the assembly, only the fax and monitor flags can be changed; everything else
 * is read through getters.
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
	/// A call detail record sent while and after a call.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class CdrDataInfo : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// Java serialization compares this identifier when it reads data back, so changing it
		// breaks the reading of streams written under the old value.
		private const long serialVersionUID = 1L;

		// Boxed Long, so the value is null until something sets it, not 0 as a primitive long
		// would be; callers that unbox it must handle null.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Long id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Long startTime;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerCallerId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledCallerId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callbackNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal CallListEntryResult cdrCallResult;

		// Boxed Boolean, so the flag has three states, true, false and null when unset, and
		// unboxing a null throws.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean faxAvailable;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean monitorAvailable;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CdrDataInfo()
		{
		}

		// The runtime calls this during .NET deserialization, and readObject fills every field
		// from info; context is not used.
		[HideFromJava]
		protected CdrDataInfo(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual global::java.lang.Long getId()
		{
			return id;
		}

		public virtual global::java.lang.Long getStartTime()
		{
			return startTime;
		}

		public virtual string getCallerCallerId()
		{
			return callerCallerId;
		}

		public virtual string getCalledCallerId()
		{
			return calledCallerId;
		}

		public virtual string getCallbackNumber()
		{
			return callbackNumber;
		}

		public virtual CallListEntryResult getCdrCallResult()
		{
			return cdrCallResult;
		}

		public virtual global::java.lang.Boolean isFaxAvailable()
		{
			return faxAvailable;
		}

		// The value is stored as given, including null, with no check.
		public virtual void setFaxAvailable(global::java.lang.Boolean faxAvailable)
		{
			this.faxAvailable = faxAvailable;
		}

		public virtual global::java.lang.Boolean isMonitorAvailable()
		{
			return monitorAvailable;
		}

		public virtual void setMonitorAvailable(global::java.lang.Boolean monitorAvailable)
		{
			this.monitorAvailable = monitorAvailable;
		}

		// Lets an instance be passed wherever java.io.Serializable is expected without an explicit
		// cast.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(CdrDataInfo obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable method forwards here, so a subclass that overrides this
		// method changes what .NET serialization writes.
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
