/*
 * Carries one monitor list entry as a mutable value object: nine fields, each tagged with the
 * RpcValue attribute and exposed through plain get/set pairs that neither check nor convert their
 * input. equals and hashCode both walk all nine fields, so two entries are equal only when every
 * field matches, with a null field matching only null. toString renders every field. The remaining
 * members connect the class to .NET serialization by passing the object to the IKVM runtime's
 * Serialization.writeObject and readObject helpers.
 */
using System;
using System.Runtime.Serialization;

namespace de.cyteren.integration.uci.java.v30.types
{
	[Serializable]
	[global::de.cyteren.com.rpc.annotation.RpcValueObject(new object[] {
		(byte)64,
		"Lde/cyteren/com/rpc/annotation/RpcValueObject;"
	})]
	[global::IKVM.Attributes.Implements(new string[] {
		"java.io.Serializable"
	})]
	public class MonitorListEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;
		// Every field below is used by equals, hashCode and toString; a new field has to be added
		// to equals and hashCode together, or two equal entries could get different hash codes.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string id;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string cdrId;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string callercallerid;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string calledcallerid;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string callbacknumber;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string file;
		// The getters and setters for both Date fields pass the same Date reference in and out.
		// Changing that Date later through a held reference changes this entry's equals result and
		// hash code, which matters once the entry sits in a hash-based collection.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private global::java.util.Date monitortimestart;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private global::java.util.Date monitortimeend;
		// Stored as given; nothing in this class derives it from monitortimestart and
		// monitortimeend or checks it against them.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private long duration;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(25)]
		public MonitorListEntry() {
		}

		public virtual string getId() {
			return id;
		}

		public virtual void setId(string id) {
			this.id = id;
		}

		public virtual string getCallercallerid() {
			return callercallerid;
		}

		public virtual void setCallercallerid(string callercallerid) {
			this.callercallerid = callercallerid;
		}

		public virtual string getCalledcallerid() {
			return calledcallerid;
		}

		public virtual void setCalledcallerid(string calledcallerid) {
			this.calledcallerid = calledcallerid;
		}

		public virtual string getCallbacknumber() {
			return callbacknumber;
		}

		public virtual void setCallbacknumber(string callbacknumber) {
			this.callbacknumber = callbacknumber;
		}

		public virtual string getFile() {
			return file;
		}

		public virtual void setFile(string file) {
			this.file = file;
		}

		public virtual global::java.util.Date getMonitortimestart() {
			return monitortimestart;
		}

		public virtual void setMonitortimestart(global::java.util.Date monitortimestart) {
			this.monitortimestart = monitortimestart;
		}

		public virtual global::java.util.Date getMonitortimeend() {
			return monitortimeend;
		}

		public virtual void setMonitortimeend(global::java.util.Date monitortimeend) {
			this.monitortimeend = monitortimeend;
		}

		public virtual long getDuration() {
			return duration;
		}

		public virtual void setDuration(long duration) {
			this.duration = duration;
		}

		public virtual string getCdrId() {
			return cdrId;
		}

		public virtual void setCdrId(string cdrId) {
			this.cdrId = cdrId;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			160, 95, 99, 98, 124, 124,
			124, 124, 119, 124, 124, 124, 124
		})]
		public override int hashCode() {
			// Java-style hash: start at 1, then for each field multiply by 31 and add the field's
			// hash, with null fields adding 0. In C#'s default unchecked context the int
			// arithmetic wraps on overflow. The field order here fixes the resulting value, so
			// reordering the lines changes every hash.
			int num = 1;
			num = 31 * num + (callbacknumber != null ? global::java.lang.String.instancehelper_hashCode(callbacknumber) : 0);
			num = 31 * num + (calledcallerid != null ? global::java.lang.String.instancehelper_hashCode(calledcallerid) : 0);
			num = 31 * num + (callercallerid != null ? global::java.lang.String.instancehelper_hashCode(callercallerid) : 0);
			num = 31 * num + (cdrId != null ? global::java.lang.String.instancehelper_hashCode(cdrId) : 0);
			// Folds the 64-bit duration into 32 bits by XOR-ing the high half into the low half.
			// For duration 2^32+5 the shifted value is 1, the XOR is 2^32+4, and the int cast
			// keeps 4. For -1 the XOR gives 0xFFFFFFFF00000000, which casts to 0.
			num = 31 * num + (int)(duration ^ (long)((ulong)duration >> 32));
			num = 31 * num + (file != null ? global::java.lang.String.instancehelper_hashCode(file) : 0);
			num = 31 * num + (id != null ? global::java.lang.String.instancehelper_hashCode(id) : 0);
			// Date.hashCode is derived from the date's millisecond value, so two Dates for the
			// same instant add the same amount.
			num = 31 * num + ((monitortimeend != null) ? ((int)monitortimeend.hashCode()) : 0);
			num = 31 * num + ((monitortimestart != null) ? ((int)monitortimestart.hashCode()) : 0);
			return num;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			160, 114, 100, 130, 99, 130, 110, 130, 103, 104,
			104, 130, 115, 130, 104, 104, 130, 115, 130, 104,
			104, 130, 115, 130, 104, 104, 130, 115, 130, 110,
			130, 104, 104, 130, 115, 130, 104, 104, 130, 115,
			130, 104, 104, 130, 115, 130, 104, 104, 130, 115,
			130
		})]
		public override bool equals(object obj) {
			MonitorListEntry monitorListEntry = this;
			if ((object)this == obj) {
				return true;
			}
			if (obj == null) {
				return false;
			}
			// Requires the exact same runtime type, so an instance of a subclass never equals a
			// plain MonitorListEntry, even when all nine fields match.
			if ((object)monitorListEntry.GetType() != (object)obj.GetType()) {
				return false;
			}
			MonitorListEntry monitorListEntry2 = (MonitorListEntry)obj;
			// Each string field uses the same null-safe check: null equals only null, otherwise
			// String equality, which compares the characters and is case-sensitive. The first
			// mismatch returns false right away.
			if (callbacknumber == null) {
				if (monitorListEntry2.callbacknumber != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(callbacknumber, (object)monitorListEntry2.callbacknumber)) {
				return false;
			}
			if (calledcallerid == null) {
				if (monitorListEntry2.calledcallerid != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(calledcallerid, (object)monitorListEntry2.calledcallerid)) {
				return false;
			}
			if (callercallerid == null) {
				if (monitorListEntry2.callercallerid != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(callercallerid, (object)monitorListEntry2.callercallerid)) {
				return false;
			}
			if (cdrId == null) {
				if (monitorListEntry2.cdrId != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(cdrId, (object)monitorListEntry2.cdrId)) {
				return false;
			}
			// duration is compared as an exact long value, with no tolerance.
			if (duration != monitorListEntry2.duration) {
				return false;
			}
			if (file == null) {
				if (monitorListEntry2.file != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(file, (object)monitorListEntry2.file)) {
				return false;
			}
			if (id == null) {
				if (monitorListEntry2.id != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(id, (object)monitorListEntry2.id)) {
				return false;
			}
			// Date.equals compares millisecond values, so separate Date objects for the same
			// instant count as equal.
			if (monitortimeend == null) {
				if (monitorListEntry2.monitortimeend != null) {
					return false;
				}
			} else if (!monitortimeend.equals(monitorListEntry2.monitortimeend)) {
				return false;
			}
			if (monitortimestart == null) {
				if (monitorListEntry2.monitortimestart != null) {
					return false;
				}
			} else if (!monitortimestart.equals(monitorListEntry2.monitortimestart)) {
				return false;
			}
			return true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(305)]
		public override string toString() {
			// Null string or Date fields appear as the text null. The Dates are rendered through
			// their own toString, and duration is written as a decimal number.
			return new global::java.lang.StringBuilder().append("MonitorListEntry [id=").append(id).append(", cdrId=").append(cdrId).append(", callercallerid=").append(callercallerid).append(", calledcallerid=").append(calledcallerid).append(", callbacknumber=").append(callbacknumber).append(", file=")
				.append(file)
				.append(", monitortimestart=")
				.append((object)monitortimestart)
				.append(", monitortimeend=")
				.append((object)monitortimeend)
				.append(", duration=")
				.append(duration)
				.append("]")
				.toString();
		}

		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(MonitorListEntry arg_06_0) {
			// Lets a MonitorListEntry be passed wherever a java.io.Serializable is expected,
			// through the IKVM Serializable.Cast helper.
			return global::java.io.Serializable.Cast(arg_06_0);
		}

		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// Serialization for .NET: the IKVM runtime writes the object's state into the
			// SerializationInfo. Subclasses can override this protected virtual method.
			global::ikvm.@internal.Serialization.writeObject(this, arg_06_0);
		}

		void ISerializable.GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// The explicit interface implementation only forwards to the virtual method above, so
			// an override in a subclass is also reached through ISerializable.
			GetObjectData(arg_06_0, arg_06_1);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected MonitorListEntry(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// Deserialization constructor: the IKVM runtime fills the fields from the
			// SerializationInfo. The public constructor does not run on this path.
			global::ikvm.@internal.Serialization.readObject(this, arg_06_0);
		}
	}
}
