/*
 * Wraps a double as an XML-RPC value. It keeps the number in its own boxed java.lang.Double and
 * hands out a fresh box on each toBoxedValue call. Equality and hashing follow Double's rules on
 * the wrapped value.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace de.cyteren.com.rpc.xmlrpc.types
{
	public class XmlRpcDouble : Object, XmlRpcType
	{
		private Double _value;

		[LineNumberTable(new byte[] { 159, 165, 104, 118 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlRpcDouble(Double value)
		{
			// Unboxing first means a null argument fails here, and the stored box is never the
			// caller's.
			double num = value.doubleValue();
			_value = new Double(num);
		}

		[LineNumberTable(new byte[] { 159, 169, 104, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlRpcDouble(double value)
		{
			_value = new Double(value);
		}

		[LineNumberTable(32)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Double toBoxedValue()
		{
			return new Double(_value.doubleValue());
		}

		[LineNumberTable(36)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double toPrimitiveValue() => _value.doubleValue();

		[LineNumberTable(new byte[] { 159, 186, 99, 98, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			const int prime = 31;
			var result = 1;
			// Double's hash folds the upper and lower 32 bits of the raw bits. For 1.0 the bits
			// are 0x3FF0000000000000, which gives 1072693248 and a result of 1072693279, while 0.0
			// gives 31.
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
			var xmlRpcDouble2 = (XmlRpcDouble)obj;
			// Double.equals compares raw bit patterns, so NaN equals NaN while 0.0 and -0.0 are
			// unequal.
			if (_value == null)
			{
				if (xmlRpcDouble2._value != null)
					return false;
			}
			else if (!(_value.equals(xmlRpcDouble2._value)))
				return false;
			return true;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		[LineNumberTable(80)]
		public virtual Class getJavaType() => ClassLiteral<Double>.Value;
	}
}
