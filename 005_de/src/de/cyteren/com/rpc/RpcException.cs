/*
 * Defines a checked exception that carries an integer error code next to its message, and a table
 * of named code constants grouped by the side of a remote call that reports them. Both public
 * constructors store the code, getCode returns it, and the message and optional cause go to the
 * base exception. In the constants shown, every Client value is negative and every Server value
 * positive. Each name that appears in both tables differs only in sign, so the sign of a code
 * tells which table it comes from.
 */
namespace de.cyteren.com.rpc
{
    /// <summary>
    /// Serializable lets the .NET runtime serialize instances; reading one back goes through the
    /// protected serialization constructor below.
    /// </summary>
    [global::System.Serializable]
    public class RpcException : global::java.lang.Exception
    {
        
        #region Fields
        
        /// <summary>
        /// Error code returned by getCode; it starts at 0 and both public constructors overwrite it
        /// with the code passed in.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private int code = 0;
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Java serialization version identifier for this class; a stored instance written under a
        /// different value is rejected when read back.
        /// </summary>
        private const long serialVersionUID = -5442770316775135828L;
        
        /// <summary>
        /// Message goes to the base exception, code is stored as given; no range check is made, so
        /// 0 or a value outside the Codes tables is accepted unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 119, 105, 103 })]
        public RpcException(int errorCode, string errorMessage) : base(errorMessage)
        {
            code = errorCode;
        }
        
        /// <summary>
        /// Same as the two-argument form, but also records cause as the base exception's cause, so
        /// the underlying failure stays reachable through getCause.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 68, 106, 103 })]
        public RpcException(int errorCode, string errorMessage, global::System.Exception cause) : base(errorMessage, cause)
        {
            code = errorCode;
        }
        
        /// <summary>
        /// Serialization constructor for the .NET runtime, hidden from the Java-side view of the
        /// type; it passes both arguments to the base and sets nothing itself.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected RpcException(global::System.Runtime.Serialization.SerializationInfo serializationInfo, global::System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Returns the code given at construction; virtual, so a subclass may report a different
        /// value.
        /// </summary>
        public virtual int
        getCode()
        {
            return this.code;
        }
        #endregion
        
        #region Types
        
        /// <summary>
        /// Holder for the code constants only: neither it nor its nested classes keep instance
        /// state, so creating one gains nothing.
        /// </summary>
        public sealed class Codes : global::java.lang.Object
        {
            
            #region Constructors
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(26)]
            public Codes()
            {
            }
            #endregion
            
            #region Types
            
            /// <summary>
            /// Codes for failures on the calling side. Example: a parse failure is XML_PARSE_ERROR,
            /// -11 here, while the Server table uses 11 for the same name.
            /// </summary>
            public sealed class Client : global::java.lang.Object
            {
                
                #region Constructors
                
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTable(34)]
                public Client()
                {
                }
                #endregion
                
                #region Fields
                
                public const int PROXY_CREATION_FAILED = -1;
                
                public const int AUTH_CONVERTER_MISSING = -3;
                
                public const int AUTH_CONVERTER_EXCEPTION = -4;
                
                public const int AUTH_UNKNOWN = -5;
                
                public const int DEFAULT_SERVER_TOKEN_MISSING = -6;
                
                public const int AGENT_CREATION_FAILED = -7;
                
                public const int TRANSPORT_FAILURE = -8;
                
                public const int NO_RESPONSE_FROM_SERVER = -9;
                
                public const int RETURN_TYPE_MISMATCH = -10;
                
                public const int XML_PARSE_ERROR = -11;
                
                public const int XML_SERIALIZATION_ERROR = -12;
                
                public const int RETURN_TYPE_INVALID = -13;
                
                public const int VALUE_TRANSLATION_FAILED = -15;
                
                public const int PREPARED_CLIENT_THROWABLE = -16;
                
                public const int ASYNC_CALL_BUFFER_OVERFLOW = -17;
                
                public const int EXCEPTION_CONVERTER_ERROR = -17;
                
                /// <summary>
                /// The codes from -100 downward form separate bands: -101 here and -201 below,
                /// whose Server counterpart is 201.
                /// </summary>
                public const int XMPP_SERVICE_NAME_MISSING = -101;
                
                public const int DIRECT_SERVER_NOT_REGISTERED = -201;
                #endregion
            }
            
            /// <summary>
            /// Codes for failures reported by the serving side. Shared names keep the same
            /// magnitude as in Client, for example AUTH_UNKNOWN is 5 here and -5 there.
            /// </summary>
            public sealed class Server : global::java.lang.Object
            {
                
                #region Constructors
                
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTable(101)]
                public Server()
                {
                }
                #endregion
                
                #region Fields
                
                /// <summary>
                /// APPLICATION_EXCEPTION, PROCEDURE_NOT_AVAILABLE, PROCEDURE_EXECUTION_FAILED and
                /// SERVER_ERROR (1, 2, 6, 7) have no Client entries of the same name.
                /// </summary>
                public const int APPLICATION_EXCEPTION = 1;
                
                public const int PROCEDURE_NOT_AVAILABLE = 2;
                
                public const int AUTH_CONVERTER_MISSING = 3;
                
                public const int AUTH_CONVERTER_EXCEPTION = 4;
                
                public const int AUTH_UNKNOWN = 5;
                
                public const int PROCEDURE_EXECUTION_FAILED = 6;
                
                public const int SERVER_ERROR = 7;
                
                public const int TRANSPORT_FAILURE = 8;
                
                public const int XML_PARSE_ERROR = 11;
                
                public const int XML_SERIALIZATION_ERROR = 12;
                
                public const int VALUE_TRANSLATION_FAILED = 15;
                
                public const int PREPARED_CLIENT_THROWABLE = 16;
                
                public const int DIRECT_SERVER_NOT_REGISTERED = 201;
                
                /// <summary>
                /// Only this table has a code for a registration that already exists; 202 has no
                /// negative twin in Client.
                /// </summary>
                public const int DIRECT_SERVER_ALREADY_REGISTERED = 202;
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
