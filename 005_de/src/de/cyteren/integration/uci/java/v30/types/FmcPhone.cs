/*
 * Holds the settings of one FMC phone as an RPC value object with a public getter and setter for
 * every field. Unlike most types here, it can be built and changed entirely from outside the
 * assembly. Its schedules field holds FmcScheduleEntry objects. Deserialization through the IKVM
 * runtime restores all fields, and GetObjectData writes them out the same way.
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
	/// A fixed-mobile-convergence phone (a mobile number rung with the desk phone) and its schedule.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class FmcPhone : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// Primitive ints, so an unset id reads as 0.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int fmcId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int telephoneId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string number;

		// Stored as a plain int with no range check.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int delay;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool active;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool confirm;

		// Signature records FmcScheduleEntry as the element type of this raw list; it is null on a
		// new instance.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FmcScheduleEntry;>;")]
		internal global::java.util.List schedules;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FmcPhone()
		{
		}

		[HideFromJava]
		protected FmcPhone(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual int getFmcId()
		{
			return fmcId;
		}

		// This setter and the others in this class store their argument unchecked, so negative
		// ids, delays or a null number are kept as given.
		public virtual void setFmcId(int fmcId)
		{
			this.fmcId = fmcId;
		}

		public virtual int getTelephoneId()
		{
			return telephoneId;
		}

		public virtual void setTelephoneId(int telephoneId)
		{
			this.telephoneId = telephoneId;
		}

		public virtual string getNumber()
		{
			return number;
		}

		public virtual void setNumber(string number)
		{
			this.number = number;
		}

		public virtual int getDelay()
		{
			return delay;
		}

		public virtual void setDelay(int delay)
		{
			this.delay = delay;
		}

		public virtual bool isActive()
		{
			return active;
		}

		public virtual void setActive(bool active)
		{
			this.active = active;
		}

		public virtual bool isConfirm()
		{
			return confirm;
		}

		public virtual void setConfirm(bool confirm)
		{
			this.confirm = confirm;
		}

		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FmcScheduleEntry;>;")]
		public virtual global::java.util.List getSchedules()
		{
			return schedules;
		}

		// Keeps a reference to the caller's list, not a copy, so later changes the caller makes to
		// that list show up here.
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FmcScheduleEntry;>;)V")]
		public virtual void setSchedules(global::java.util.List schedules)
		{
			this.schedules = schedules;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(FmcPhone obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable method forwards here; writeObject stores all seven fields.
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
