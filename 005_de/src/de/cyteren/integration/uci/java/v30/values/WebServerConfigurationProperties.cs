/*
 * Enumerates five configuration keys as a Java-style enum: httpPort, httpsPort, httpActive,
 * httpsActive and redirectHttpToHttpsActive. Each constant also records the Java class its value
 * is expected to have. The two port keys carry java.lang.Integer and the three switches carry
 * java.lang.Boolean. getType returns that class per key, while values and valueOf give the usual
 * lookups over the one set of instances that the static constructor creates.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
    [global::System.Serializable]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/WebServerConfigurationProperties;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    public sealed class WebServerConfigurationProperties : global::java.lang.Enum
    {
        
        #region Fields
        
        /// <summary>
        /// httpPort key, ordinal 0, paired with java.lang.Integer; set once by the static
        /// constructor and returned by the httpPort property.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpPortValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpsPortValue;
        
        /// <summary>
        /// httpActive key, ordinal 2, the first of the three keys paired with java.lang.Boolean.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpActiveValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpsActiveValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties redirectHttpToHttpsActiveValue;
        
        /// <summary>
        /// Expected value class for this key; assigned only in the constructor and never reassigned
        /// in the code shown, so getType always returns the class given at creation.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        
        /// <summary>
        /// All five keys in ordinal order; private so that only copies leave the class through
        /// values.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties[] allValues;
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Private, so the static constructor is the only place keys are created and each key is a
        /// single shared object. Name and ordinal go to java.lang.Enum; type is kept for getType.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 160, 106, 103 })]
        private WebServerConfigurationProperties(string name, int ordinal, global::java.lang.Class type) : base(name, ordinal)
        {
            this.type = type;
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// getClassFromTypeHandle turns the .NET type of java.lang.Integer or java.lang.Boolean
        /// into the matching java.lang.Class object. Example: httpsPort gets ordinal 1 and the
        /// Integer class, and redirectHttpToHttpsActive gets ordinal 4 and the Boolean class.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 152, 117, 117, 117, 117, 245, 59 })]
        static WebServerConfigurationProperties()
        {
            httpPortValue = new global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties("httpPort", 0, ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::java.lang.Integer).TypeHandle));
            httpsPortValue = new global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties("httpsPort", 1, ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::java.lang.Integer).TypeHandle));
            httpActiveValue = new global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties("httpActive", 2, ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::java.lang.Boolean).TypeHandle));
            httpsActiveValue = new global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties("httpsActive", 3, ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::java.lang.Boolean).TypeHandle));
            redirectHttpToHttpsActiveValue = new global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties("redirectHttpToHttpsActive", 4, ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::java.lang.Boolean).TypeHandle));
            // Position equals ordinal, so allValues[3] is httpsActive; reordering one list without
            // the other breaks that match.
            allValues =
                new global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties[]
                {
                    httpPortValue, 
                    httpsPortValue, 
                    httpActiveValue, 
                    httpsActiveValue, 
                    redirectHttpToHttpsActiveValue
                };
        }
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Returns a new copy on each call, so changing the returned array leaves the shared one
        /// and other callers untouched.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(9)]
        public static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties[]
        values()
        {
            return (global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties[])allValues.Clone();
        }
        
        /// <summary>
        /// Exact-name lookup through java.lang.Enum.valueOf; names are lower camel case.
        /// valueOf("redirectHttpToHttpsActive") returns that key, whose getType is the Boolean
        /// class. "HttpPort" matches nothing and raises IllegalArgumentException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(9)]
        public static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties
        valueOf(string name)
        {
            return ((global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties)global::java.lang.Enum.valueOf(ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties).TypeHandle), name));
        }
        
        /// <summary>
        /// Returns the class recorded at creation. Both port keys return the same Integer class
        /// object, so the class alone cannot tell httpPort from httpsPort.
        /// </summary>
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class
        getType()
        {
            return this.type;
        }
        #endregion
        
        #region Properties
        
        /// <summary>
        /// The properties are hidden from the Java-side view and give .NET callers the shared
        /// instances; the httpPort getter returns the ordinal-0 key.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpPort
        {
            get { return httpPortValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpsPort
        {
            get { return httpsPortValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpActive
        {
            get { return httpActiveValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties httpsActive
        {
            get { return httpsActiveValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.WebServerConfigurationProperties redirectHttpToHttpsActive
        {
            get { return redirectHttpToHttpsActiveValue; }
        }
        #endregion
        
        #region Types
         /// <summary>
         /// Plain .NET enum with the same names; its numbers equal the ordinals (httpsActive = 3),
         /// so it must be changed together with the static constructor.
         /// </summary>
         [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            httpPort = 0,
            httpsPort = 1,
            httpActive = 2,
            httpsActive = 3,
            redirectHttpToHttpsActive = 4
        }
        #endregion
    }
}
