/*
 * Wraps an int as an XML-RPC value in a java.lang.Integer that is exposed boxed or primitive.
 * Equals and hashCode match on the numeric value, so equal numbers compare and hash alike.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace de.cyteren.com.rpc.xmlrpc.types
{
    public class XmlRpcInteger : Object, XmlRpcType
    {
        private Integer _value;

        [LineNumberTable(new byte[] { 159, 165, 104, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlRpcInteger(Integer value)
        {
            // The box is stored as given, so a null Integer is accepted. After that,
            // toPrimitiveValue fails, hashCode returns 31, and equals matches only another
            // instance holding null.
            _value = value;
        }

        [LineNumberTable(new byte[] { 159, 169, 104, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlRpcInteger(int value)
        {
            // valueOf may return a shared cached box for small values, and this is harmless
            // because the box is immutable.
            _value = Integer.valueOf(value);
        }

        public virtual Integer toBoxedValue() => _value;

        [LineNumberTable(36)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int toPrimitiveValue() => _value.intValue();

        [LineNumberTable(new byte[] { 159, 186, 99, 98, 124 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            const int prime = 31;
            var result = 1;
            // Integer's hash is the number itself, so 5 gives 31 * 1 + 5 = 36.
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
            // Exact runtime-class comparison means an instance of a subclass never equals a plain
            // XmlRpcInteger, even when it holds the same number.
            if (!ByteCodeHelper.getClassFromObject(this).equals(ByteCodeHelper.getClassFromObject(obj)))
                return false;
            var xmlRpcInteger2 = (XmlRpcInteger) obj;
            if (_value == null)
            {
                if (xmlRpcInteger2._value != null)
                    return false;
            }
            else if (!(_value.equals(xmlRpcInteger2._value)))
                return false;
            return true;
        }

        [Signature("()Ljava/lang/Class<*>;")]
        [LineNumberTable(80)]
        public virtual Class getJavaType() => ClassLiteral<Integer>.Value;
    }
}
