/*
 * Wraps a single boolean as a value object for the XML-RPC type set. Both constructors normalize
 * to a boxed java.lang.Boolean, the accessors hand it back boxed or primitive, and equals and
 * hashCode compare by that wrapped value, so two instances holding the same flag behave alike as
 * map keys.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace de.cyteren.com.rpc.xmlrpc.types
{
	public class XmlRpcBoolean : Object, XmlRpcType
	{
		private Boolean _value;

		[LineNumberTable(new byte[] { 159, 165, 104, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlRpcBoolean(Boolean value)
		{
			// The argument must not be null, because it is unboxed before being boxed again
			// through valueOf.
			_value = Boolean.valueOf(value.booleanValue());
		}

		[LineNumberTable(new byte[] { 159, 136, 162, 104, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlRpcBoolean(bool value)
		{
			_value = Boolean.valueOf(value);
		}

		public virtual Boolean toBoxedValue() => _value;

		[LineNumberTable(36)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool toPrimitiveValue() => _value.booleanValue();

		[LineNumberTable(new byte[] { 159, 186, 99, 98, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			const int prime = 31;
			var result = 1;
			// Java's Boolean hash is 1231 for true and 1237 for false, so the result is 1262 or
			// 1268.
			result = prime * result + (_value != null ? _value.hashCode() : 0);
			return result;
		}

		[LineNumberTable(new byte[]
		{
			5, 100, 130, 99, 130, 110, 130, 103, 104, 104, 130, 115, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
				return true;
			if (obj == null)
				return false;
			if (!ByteCodeHelper.getClassFromObject(this).equals(ByteCodeHelper.getClassFromObject(obj)))
				return false;
			var xmlRpcBoolean2 = (XmlRpcBoolean) obj;
			if (_value == null)
			{
				if (xmlRpcBoolean2._value != null)
					return false;
			}
			else if (!(_value.equals(xmlRpcBoolean2._value)))
				return false;
			return true;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		[LineNumberTable(80)]
		public virtual Class getJavaType() => ClassLiteral<Boolean>.Value;
	}
}
