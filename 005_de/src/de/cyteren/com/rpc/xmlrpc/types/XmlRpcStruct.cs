/*
 * Holds an XML-RPC struct as a HashMap from String names to XmlRpcType members. The map is copied
 * on construction and again on getValue, so callers cannot add or remove members of the held map,
 * though the member objects themselves are shared. Equality and hashing delegate to the map, and
 * through it to each member's own equals and hashCode.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace de.cyteren.com.rpc.xmlrpc.types
{
    public class XmlRpcStruct : Object, XmlRpcType
    {
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Lde/cyteren/com/rpc/xmlrpc/types/XmlRpcType;>;")]
        private HashMap _value;

        [LineNumberTable(new byte[] { 159, 172, 104, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlRpcStruct()
        {
            _value = new HashMap();
        }

        [Signature("(Ljava/util/HashMap<Ljava/lang/String;Lde/cyteren/com/rpc/xmlrpc/types/XmlRpcType;>;)V")]
        [LineNumberTable(new byte[] { 159, 176, 104, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlRpcStruct(HashMap value)
        {
            // The copy is shallow, and a null map fails in the HashMap copy constructor.
            _value = new HashMap(value);
        }

        [Signature("()Ljava/util/HashMap<Ljava/lang/String;Lde/cyteren/com/rpc/xmlrpc/types/XmlRpcType;>;")]
        [LineNumberTable(39)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HashMap getValue() => new HashMap(_value);

        [LineNumberTable(new byte[] { 159, 189, 99, 98, 124 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            const int prime = 31;
            var result = 1;
            // A map's hash sums, over its entries, the key hash XOR the value hash. The map {"a":
            // XmlRpcInteger(5)} gives 97 ^ 36 = 69, so the result is 100, while an empty map gives
            // 31.
            result = prime * result + (_value != null ? _value.hashCode() : 0);
            return result;
        }

        [LineNumberTable(new byte[]
        {
            8, 100, 130, 99, 130, 110, 130, 103, 104, 104, 130, 115, 130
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
            var xmlRpcStruct2 = (XmlRpcStruct)obj;
            if (_value == null)
            {
                if (xmlRpcStruct2._value != null)
                    return false;
            }
            else if (!(_value.equals(xmlRpcStruct2._value)))
            {
                return false;
            }

            return true;
        }

        [Signature("()Ljava/lang/Class<*>;")]
        [LineNumberTable(83)]
        public virtual Class getJavaType() => ikvm.@internal.ClassLiteral<Map>.Value;
    }
}
