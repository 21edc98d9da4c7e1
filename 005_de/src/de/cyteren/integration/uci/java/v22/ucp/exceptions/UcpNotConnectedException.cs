/*
 * Declares another UciException subtype that adds nothing but constructors, each forwarding its
 * arguments straight to the base class. Callers can raise it bare, with a message, or with a
 * message and the Exception that caused it. The protected constructor serves .NET deserialization.
 */
namespace de.cyteren.integration.uci.java.v22.ucp.exceptions
{
    [global::System.Serializable]
    public class UcpNotConnectedException : global::de.cyteren.integration.uci.java.v22.exceptions.UciException
    {
        
        #region Constructors
        
        /// <summary>
        /// Fixed at 1 as the Java serialization version of the class; a different value makes older
        /// serialized forms incompatible.
        /// </summary>
        private const long serialVersionUID = 1L;
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 104 })]
        public UcpNotConnectedException() : base()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 177, 105 })]
        public UcpNotConnectedException(string message) : base(message)
        {
        }
        
        /// <summary>
        /// Passes the message and the cause to the base class, in that order.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 189, 106 })]
        public UcpNotConnectedException(string message, global::System.Exception cause) : base(message, cause)
        {
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected UcpNotConnectedException(global::System.Runtime.Serialization.SerializationInfo serializationInfo, global::System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
        #endregion
    }
}
