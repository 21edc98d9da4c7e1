/*
 * Wraps an RpcException in an unchecked exception so it can pass through code that declares no
 * checked exceptions, while its message and error code stay readable from the wrapper.
 */
namespace de.cyteren.com.rpc
{
    [global::System.Serializable]
    public class RpcRuntimeException : global::java.lang.RuntimeException
    {
        
        #region Constructors
        
        private const long serialVersionUID = -1886989427159206949L;
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Narrows getCause to RpcException by casting the stored cause, which the constructor sets
        /// to the wrapped instance.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(39)]
        public virtual global::de.cyteren.com.rpc.RpcException
        getCause()
        {
            return (global::de.cyteren.com.rpc.RpcException)base.getCause();
        }
        
        /// <summary>
        /// Copies the wrapped exception's message as this exception's message and makes the wrapped
        /// exception the cause.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 111 })]
        public RpcRuntimeException(global::de.cyteren.com.rpc.RpcException rpcException) : base(global::java.lang.Throwable.instancehelper_getMessage(rpcException), rpcException)
        {
        }
        
        /// <summary>
        /// Reads the code from the wrapped exception, so it matches the code that RpcException was
        /// built with.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(50)]
        public virtual int
        getCode()
        {
            return this.getCause().getCode();
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected RpcRuntimeException(global::System.Runtime.Serialization.SerializationInfo serializationInfo, global::System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
        #endregion
    }
}
