/*
 * Defines seven logging levels as a Java-style enum: NONE, TRACE, DEBUG, INFO, WARN, ERROR and
 * FATAL, with ordinals 0 to 6 in that order. The static constructor creates each instance once and
 * stores all of them, in declaration order, in a private array. values and valueOf look up that
 * same set of instances, and the read-only properties expose them to .NET code. The nested __Enum
 * repeats the names with numbers equal to the ordinals.
 */
namespace de.cyteren.com.rpc.annotation
{
    [global::System.Serializable]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/com/rpc/annotation/RpcLoggingLevel;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    public sealed class RpcLoggingLevel : global::java.lang.Enum
    {
        
        #region Fields
        
        /// <summary>
        /// NONE instance, ordinal 0; set once by the static constructor and returned by the NONE
        /// property. The fields below follow the same pattern for the other levels.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel noneValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel traceValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel debugValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel infoValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel warnValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel errorValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel fatalValue;
        
        /// <summary>
        /// Every level in ordinal order; kept private so values can hand out copies and no caller
        /// can reorder or replace the shared entries.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel[] allValues;
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Private, so only the static constructor creates instances; each level is therefore a
        /// single shared object and can be compared by reference. Name and ordinal go to
        /// java.lang.Enum, which returns them from name() and ordinal().
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()V")]
        [global::IKVM.Attributes.LineNumberTable(14)]
        private RpcLoggingLevel(string name, int ordinal) : base(name, ordinal)
        {
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The creation order sets the ordinals. java.lang.Enum compares constants by ordinal, so
        /// TRACE (1) sorts before FATAL (6). Moving a line here changes those comparisons and must
        /// be matched in allValues and __Enum.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 112, 112, 112, 112, 112, 112, 240, 57 })]
        static RpcLoggingLevel()
        {
            noneValue = new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel("NONE", 0);
            traceValue = new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel("TRACE", 1);
            debugValue = new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel("DEBUG", 2);
            infoValue = new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel("INFO", 3);
            warnValue = new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel("WARN", 4);
            errorValue = new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel("ERROR", 5);
            fatalValue = new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel("FATAL", 6);
            // Array position equals ordinal: allValues[4] is WARN, whose ordinal is 4.
            allValues =
                new global::de.cyteren.com.rpc.annotation.RpcLoggingLevel[]
                {
                    noneValue, 
                    traceValue, 
                    debugValue, 
                    infoValue, 
                    warnValue, 
                    errorValue, 
                    fatalValue
                };
        }
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Returns a new copy of allValues on each call, so a caller that changes the returned
        /// array affects neither the shared array nor other callers.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(14)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel[]
        values()
        {
            return (global::de.cyteren.com.rpc.annotation.RpcLoggingLevel[])allValues.Clone();
        }
        
        /// <summary>
        /// Finds the instance whose name matches exactly, through java.lang.Enum.valueOf on this
        /// type's class. valueOf("WARN") returns the WARN instance, while "warn" matches nothing
        /// and raises IllegalArgumentException. A null name raises NullPointerException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(14)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel
        valueOf(string name)
        {
            return ((global::de.cyteren.com.rpc.annotation.RpcLoggingLevel)global::java.lang.Enum.valueOf(ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::de.cyteren.com.rpc.annotation.RpcLoggingLevel).TypeHandle), name));
        }
        #endregion
        
        #region Properties
        
        /// <summary>
        /// The properties give .NET callers the shared instances and are hidden from the Java-side
        /// view of the type; each getter returns the field set by the static constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel NONE
        {
            get { return noneValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel TRACE
        {
            get { return traceValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel DEBUG
        {
            get { return debugValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel INFO
        {
            get { return infoValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel WARN
        {
            get { return warnValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel ERROR
        {
            get { return errorValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcLoggingLevel FATAL
        {
            get { return fatalValue; }
        }
        #endregion
        
        #region Types
        /// <summary>
        /// Plain .NET enum with the same names; each number equals the ordinal of the matching
        /// instance (ERROR = 5, like ERROR's ordinal), so it must be changed together with the
        /// static constructor.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            NONE = 0,
            TRACE = 1,
            DEBUG = 2,
            INFO = 3,
            WARN = 4,
            ERROR = 5,
            FATAL = 6
        }
        #endregion
    }
}
