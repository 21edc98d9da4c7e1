/*
 * Keeps one authentication token per thread. setCurrentAuthToken stores a token for the calling
 * thread, getCurrentAuthToken later reads it on that same thread, and removeCurrentAuthToken
 * clears it. Another thread sees no token unless one is set there too.
 */
namespace de.cyteren.com.rpc.common.authentication
{
    
    public class RpcAuth : global::java.lang.Object
    {
        
        #region Fields
        
        /// <summary>
        /// One ThreadLocal for all callers; each thread sees only its own slot, which stays filled
        /// until that thread removes it.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/lang/ThreadLocal<Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;")]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static global::java.lang.ThreadLocal authTokenPerThread = new global::java.lang.ThreadLocal();
        #endregion
        
        #region Constructors
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(20)]
        public RpcAuth()
        {
        }
        #endregion
        
        #region Methods
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("<AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>()TAuthToken;")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 181, 144, 99, 106, 144 })]
        [global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalStateException" })]
        public static de.cyteren.com.rpc.common.authentication.RpcAuthToken
        getCurrentAuthToken()
        {
            global::de.cyteren.com.rpc.common.authentication.RpcAuthToken a;
            // The ThreadLocal is untyped here, so the stored object is cast back to RpcAuthToken.
            a = (global::de.cyteren.com.rpc.common.authentication.RpcAuthToken)authTokenPerThread.get();
            if (a == null)
            {
                
                // Drops this thread's entry before throwing, so a slot that held an explicit null
                // is not left behind.
                authTokenPerThread.remove();
                string b0;
                b0 = "Authentication information is not available for current execution.";
                throw new global::java.lang.IllegalStateException(b0);
            }
            
            return a;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 5, 109 })]
        public static void
        setCurrentAuthToken(de.cyteren.com.rpc.common.authentication.RpcAuthToken authToken)
        {
            // Replaces any earlier token for this thread. Passing null makes the next
            // getCurrentAuthToken throw IllegalStateException.
            authTokenPerThread.set(authToken);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 12, 108 })]
        public static void
        removeCurrentAuthToken()
        {
            // Clears this thread's token; getCurrentAuthToken then throws until a new token is
            // set.
            authTokenPerThread.remove();
        }
        #endregion
    }
}
