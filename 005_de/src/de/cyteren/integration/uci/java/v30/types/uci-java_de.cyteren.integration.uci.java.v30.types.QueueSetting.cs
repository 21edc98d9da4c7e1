/*
 * Describes one queue's settings: an id, an account id, a size, a maximum waiting time and a name,
 * each tagged with the RpcValue attribute and a minVersion value of 30. The class is a plain
 * mutable holder with unchecked setters. equals and hashCode cover all five fields, so settings
 * objects can act as keys in hash-based collections. Serialization is handed to the IKVM runtime
 * helpers.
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
	public class QueueSetting : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// This number differs from the 1L used by the other value types here.
		private const long serialVersionUID = -4590501213645332276L;
		// Like the other fields here, id carries minVersion 30 in its RpcValue attribute. The
		// setters accept any int, including zero and negative values.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;",
			"minVersion",
			30
		})]
		internal int id;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;",
			"minVersion",
			30
		})]
		internal int accountId;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;",
			"minVersion",
			30
		})]
		internal int size;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;",
			"minVersion",
			30
		})]
		internal int maxWaitingTime;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;",
			"minVersion",
			30
		})]
		internal string name;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 185, 104
		})]
		public QueueSetting() {
		}

		public virtual int getId() {
			return id;
		}

		public virtual int getAccountId() {
			return accountId;
		}

		public virtual int getSize() {
			return size;
		}

		public virtual int getMaxWaitingTime() {
			return maxWaitingTime;
		}

		public virtual string getName() {
			return name;
		}

		public virtual void setName(string name) {
			this.name = name;
		}

		public virtual void setId(int id) {
			this.id = id;
		}

		public virtual void setAccountId(int accountId) {
			this.accountId = accountId;
		}

		public virtual void setSize(int size) {
			this.size = size;
		}

		public virtual void setMaxWaitingTime(int maxWaitingTime) {
			this.maxWaitingTime = maxWaitingTime;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			88, 99, 98, 108, 108, 108,
			124, 108
		})]
		public override int hashCode() {
			int num = 1;
			// The int fields are added as they are, and a null name adds 0. With every field 0 and
			// name null the steps give 31, 961, 29791, 923521 and finally 28629151. Larger values
			// wrap on overflow in the default unchecked context.
			num = 31 * num + accountId;
			num = 31 * num + id;
			num = 31 * num + maxWaitingTime;
			num = 31 * num + (name != null ? global::java.lang.String.instancehelper_hashCode(name) : 0);
			num = 31 * num + size;
			return num;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			103, 100, 130, 99, 130, 110, 130, 103, 110, 130,
			110, 130, 110, 130, 104, 104, 130, 115, 130, 110,
			130
		})]
		public override bool equals(object obj) {
			QueueSetting queueSetting = this;
			if ((object)this == obj) {
				return true;
			}
			if (obj == null) {
				return false;
			}
			// Requires the exact same runtime type, so instances of a subclass never equal a plain
			// QueueSetting.
			if ((object)queueSetting.GetType() != (object)obj.GetType()) {
				return false;
			}
			QueueSetting queueSetting2 = (QueueSetting)obj;
			// The int fields are compared before the name, and the first mismatch ends the check.
			// The name uses the null-safe pattern, in which null matches only null.
			if (accountId != queueSetting2.accountId) {
				return false;
			}
			if (id != queueSetting2.id) {
				return false;
			}
			if (maxWaitingTime != queueSetting2.maxWaitingTime) {
				return false;
			}
			if (name == null) {
				if (queueSetting2.name != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(name, (object)queueSetting2.name)) {
				return false;
			}
			if (size != queueSetting2.size) {
				return false;
			}
			return true;
		}

		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(QueueSetting arg_06_0) {
			// Lets a QueueSetting be used as a java.io.Serializable through the IKVM
			// Serializable.Cast helper.
			return global::java.io.Serializable.Cast(arg_06_0);
		}

		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// The IKVM runtime writes the object's state into the SerializationInfo. Subclasses
			// can override this method, and the explicit interface implementation below reaches
			// the override.
			global::ikvm.@internal.Serialization.writeObject(this, arg_06_0);
		}

		void ISerializable.GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			GetObjectData(arg_06_0, arg_06_1);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected QueueSetting(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// Deserialization constructor: readObject restores the fields, and the public
			// constructor does not run.
			global::ikvm.@internal.Serialization.readObject(this, arg_06_0);
		}
	}
}
