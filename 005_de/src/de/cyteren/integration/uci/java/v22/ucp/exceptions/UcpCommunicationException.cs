/*
 * Defines a subtype of UciException with no members of its own: every constructor hands its
 * arguments unchanged to the matching base constructor. The public constructors cover no
 * arguments, a message, and a message with a cause, and the protected one restores an instance
 * during .NET serialization.
 */
namespace de.cyteren.integration.uci.java.v22.ucp.exceptions
{
    [global::System.Serializable]
    public class UcpCommunicationException : global::de.cyteren.integration.uci.java.v22.exceptions.UciException
    {
        
        #region Constructors
        
        /// <summary>
        /// Java serialization version marker; changing it stops earlier serialized instances from
        /// being read back.
        /// </summary>
        private const long serialVersionUID = 1L;
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 188, 106 })]
        public UcpCommunicationException(string message, global::System.Exception cause) : base(message, cause)
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 166, 104 })]
        public UcpCommunicationException() : base()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 176, 105 })]
        public UcpCommunicationException(string message) : base(message)
        {
        }
        
        /// <summary>
        /// HideFromJava keeps this constructor, which is used when a serialized instance is read
        /// back, out of the Java view of the class.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected UcpCommunicationException(global::System.Runtime.Serialization.SerializationInfo serializationInfo, global::System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
        #endregion
    }
}
