/*
 * Describes one time window on chosen weekdays as an RPC value object. Begin and end are stored as
 * strings, alongside one bool per weekday, and every field has a public getter and setter.
 * FmcPhone keeps a list of these objects. Deserialization through the IKVM runtime restores all
 * fields.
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
	/// A time span on chosen weekdays in which an FMC phone is rung.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class FmcScheduleEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// Held as plain text; this class neither parses the two times nor checks that timeBegin
		// comes before timeEnd.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string timeBegin;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string timeEnd;

		// Seven independent primitive bools, all false on a new instance, so a fresh entry selects
		// no weekday until a setter or deserialization sets one.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool monday;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool tuesday;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool wednesday;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool thursday;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool friday;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool saturday;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool sunday;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FmcScheduleEntry()
		{
		}

		// Runs during .NET deserialization; readObject restores the times and all seven weekday
		// flags.
		[HideFromJava]
		protected FmcScheduleEntry(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getTimeBegin()
		{
			return timeBegin;
		}

		// Accepts any string, including null.
		public virtual void setTimeBegin(string timeBegin)
		{
			this.timeBegin = timeBegin;
		}

		public virtual string getTimeEnd()
		{
			return timeEnd;
		}

		public virtual void setTimeEnd(string timeEnd)
		{
			this.timeEnd = timeEnd;
		}

		public virtual bool isMonday()
		{
			return monday;
		}

		// Each weekday setter changes only its own flag; the others keep their values.
		public virtual void setMonday(bool monday)
		{
			this.monday = monday;
		}

		public virtual bool isTuesday()
		{
			return tuesday;
		}

		public virtual void setTuesday(bool tuesday)
		{
			this.tuesday = tuesday;
		}

		public virtual bool isWednesday()
		{
			return wednesday;
		}

		public virtual void setWednesday(bool wednesday)
		{
			this.wednesday = wednesday;
		}

		public virtual bool isThursday()
		{
			return thursday;
		}

		public virtual void setThursday(bool thursday)
		{
			this.thursday = thursday;
		}

		public virtual bool isFriday()
		{
			return friday;
		}

		public virtual void setFriday(bool friday)
		{
			this.friday = friday;
		}

		public virtual bool isSaturday()
		{
			return saturday;
		}

		public virtual void setSaturday(bool saturday)
		{
			this.saturday = saturday;
		}

		public virtual bool isSunday()
		{
			return sunday;
		}

		public virtual void setSunday(bool sunday)
		{
			this.sunday = sunday;
		}

		// Lets an instance be used where java.io.Serializable is expected without an explicit
		// cast.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(FmcScheduleEntry obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable method below calls this, and writeObject stores every field.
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
