/*
 * Holds an XML-RPC date-time as a java.util.Date and clones it both when storing and when
 * returning it, so no caller can change the held instant through a shared reference.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace de.cyteren.com.rpc.xmlrpc.types
{
    public class XmlRpcDateTime : Object, XmlRpcType
    {
        private Date _value;

        [LineNumberTable(new byte[] { 159, 167, 104, 113 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlRpcDateTime(Date value)
        {
            // A null argument fails at the clone call.
            _value = (Date) value.clone();
        }

        [LineNumberTable(30)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Date getValue() => (Date) _value.clone();

        [Signature("()Ljava/lang/Class<*>;")]
        public virtual Class getJavaType() => null;
    }
}
