/*
 * Wraps a string as an XML-RPC value. Because the string is immutable, the reference is stored and
 * returned without copying, and equals and hashCode defer to Java string semantics.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace de.cyteren.com.rpc.xmlrpc.types
{
	public class XmlRpcString : Object, XmlRpcType
	{
		private string _value;

		[LineNumberTable(new byte[] { 159, 165, 104, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlRpcString(string value)
		{
			_value = value;
		}

		public virtual string toStringValue() => _value;

		[LineNumberTable(new byte[] { 159, 178, 99, 98, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			const int prime = 31;
			var result = 1;
			// Java's string hash sums each char times powers of 31, so "a" hashes to 97 and the
			// result is 128, while a null value gives 31.
			result = prime * result + (_value != null ? String.instancehelper_hashCode(_value) : 0);
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 189, 100, 130, 99, 130, 110, 130, 103, 104, 104, 130,
			115, 130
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
			var xmlRpcString2 = (XmlRpcString) obj;
			// The comparison handles null: two instances holding null are equal, and non-null
			// values compare case-sensitively, char by char.
			if (_value == null)
			{
				if (xmlRpcString2._value != null)
					return false;
			}
			else if (!(String.instancehelper_equals(_value, xmlRpcString2._value)))
				return false;
			return true;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		[LineNumberTable(72)]
		public virtual Class getJavaType() => ClassLiteral<String>.Value;
    }
}
