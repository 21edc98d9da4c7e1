/*
 * Holds a mailbox id and name as a serializable RPC value object, whose equality and hash depend
 * on exactly those two fields.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.types
{
	[Serializable]
	[global::de.cyteren.com.rpc.annotation.RpcValueObject]
	[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
	public class Mailbox : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// Both fields stay null after construction, so toString prints null for them until the
		// setters run.
		[global::IKVM.Attributes.LineNumberTable(16)]
		public Mailbox()
			: base()
		{
		}

		[global::IKVM.Attributes.LineNumberTable(29)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("Mailbox [id=").append(id).append(", name=")
				.append(name)
				.append("]")
				.toString();
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual void setId(string id)
		{
			this.id = id;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		// With both fields null, the hash is 31 * (31 * 1 + 0) + 0 = 961. Equal id and name always
		// give equal hashes, as equals requires.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			0, 99, 98, 124, 124
		})]
		public override int hashCode()
		{
			int num = 1;
			num = 31 * num + ((id != null) ? global::java.lang.String.instancehelper_hashCode(id) : 0);
			num = 31 * num + ((name != null) ? global::java.lang.String.instancehelper_hashCode(name) : 0);
			return num;
		}

		// A null id or name equals only null on the other side. The runtime types must match
		// exactly, so a subclass instance never equals a plain Mailbox.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			9, 100, 130, 99, 130, 110, 130, 103, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130
		})]
		public override bool equals(object obj)
		{
			if ((object)this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if ((object)GetType() != (object)obj.GetType())
			{
				return false;
			}
			Mailbox other = (Mailbox)obj;
			if (id == null)
			{
				if (other.id != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(id, (object)other.id))
			{
				return false;
			}
			if (name == null)
			{
				if (other.name != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(name, (object)other.name))
			{
				return false;
			}
			return true;
		}

		// Wraps the mailbox in the java.io.Serializable struct for code that expects that Java
		// interface type.
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(Mailbox value)
		{
			global::java.io.Serializable serializable = default(global::java.io.Serializable);
			serializable.__n419d09ce27d40ccf8a2fb2a7 = value;
			return serializable;
		}

		// Writes the fields through the IKVM serialization runtime. The data is read back by the
		// protected constructor below.
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Security.SecurityCritical]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		// Restores id and name from the SerializationInfo written by GetObjectData.
		[global::IKVM.Attributes.HideFromJava]
		protected Mailbox(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}

		private const long serialVersionUID = 1L;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private string id;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private string name;
	}
}
