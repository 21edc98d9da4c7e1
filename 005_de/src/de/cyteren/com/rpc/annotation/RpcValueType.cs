/*
 * Defines nine value-type constants as a Java-style enum: Automatic, Integer, Boolean, String,
 * Double, DateTime, Base64, Struct and Array, with ordinals 0 to 8 in that order. The static
 * constructor creates every instance once and records them in a private array in declaration
 * order. values copies that array, and valueOf finds an instance by its exact mixed-case name. The
 * properties expose the same instances to .NET code, and the nested __Enum mirrors names and
 * ordinals as plain numbers.
 */
namespace de.cyteren.com.rpc.annotation
{
    [global::System.Serializable]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/com/rpc/annotation/RpcValueType;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    public sealed class RpcValueType : global::java.lang.Enum
    {
        
        #region Fields
        
        /// <summary>
        /// Automatic instance, ordinal 0, the first entry of values(); written once by the static
        /// constructor and returned by the Automatic property.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType automaticValue;
        
        /// <summary>
        /// Integer instance, ordinal 1. This and the following fields each hold one shared instance
        /// and are never reassigned after the static constructor in the code shown.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType integerValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType booleanValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType stringValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType doubleValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType dateTimeValue;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType base64Value;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType structValue;
        
        /// <summary>
        /// Array instance, the last one, with ordinal 8, which is values().length - 1.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::de.cyteren.com.rpc.annotation.RpcValueType arrayValue;
        
        /// <summary>
        /// All nine instances in ordinal order; private so that the only way out is the copy made
        /// by values.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.com.rpc.annotation.RpcValueType[] allValues;
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Private, so no code outside the static constructor can add a value type; each constant
        /// is one object, and reference comparison between two RpcValueType values is reliable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()V")]
        [global::IKVM.Attributes.LineNumberTable(14)]
        private RpcValueType(string name, int ordinal) : base(name, ordinal)
        {
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Names are passed in mixed case ("DateTime", "Base64") and become the strings that name()
        /// returns and valueOf matches, so they must agree with the property names and __Enum
        /// members. The second argument is the ordinal: Struct gets 7 and compares after Base64 (6)
        /// but before Array (8).
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 158, 144, 112, 112, 112, 112, 112, 112, 112, 240, 53 })]
        static RpcValueType()
        {
            automaticValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("Automatic", 0);
            integerValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("Integer", 1);
            booleanValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("Boolean", 2);
            stringValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("String", 3);
            doubleValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("Double", 4);
            dateTimeValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("DateTime", 5);
            base64Value = new global::de.cyteren.com.rpc.annotation.RpcValueType("Base64", 6);
            structValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("Struct", 7);
            arrayValue = new global::de.cyteren.com.rpc.annotation.RpcValueType("Array", 8);
            // Position in this array equals ordinal, for example allValues[5] is DateTime;
            // changing the order here without changing the ordinals above would break that match.
            allValues =
                new global::de.cyteren.com.rpc.annotation.RpcValueType[]
                {
                    automaticValue, 
                    integerValue, 
                    booleanValue, 
                    stringValue, 
                    doubleValue, 
                    dateTimeValue, 
                    base64Value, 
                    structValue, 
                    arrayValue
                };
        }
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Hands back a fresh copy on each call. Callers may sort or overwrite the returned array
        /// without affecting the shared array or later calls, at the cost of one allocation per
        /// call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(14)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType[]
        values()
        {
            return (global::de.cyteren.com.rpc.annotation.RpcValueType[])allValues.Clone();
        }
        
        /// <summary>
        /// Exact-name lookup through java.lang.Enum.valueOf on this type's class.
        /// valueOf("DateTime") returns the DateTime instance. "DATETIME" or "datetime" matches
        /// nothing and raises IllegalArgumentException, and a null name raises
        /// NullPointerException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(14)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType
        valueOf(string name)
        {
            return ((global::de.cyteren.com.rpc.annotation.RpcValueType)global::java.lang.Enum.valueOf(ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::de.cyteren.com.rpc.annotation.RpcValueType).TypeHandle), name));
        }
        #endregion
        
        #region Properties
        
        /// <summary>
        /// The properties are hidden from the Java-side view and give .NET callers the same
        /// instances the fields hold; Automatic returns the ordinal-0 instance.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType Automatic
        {
            get { return automaticValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType Integer
        {
            get { return integerValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType Boolean
        {
            get { return booleanValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType String
        {
            get { return stringValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType Double
        {
            get { return doubleValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType DateTime
        {
            get { return dateTimeValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType Base64
        {
            get { return base64Value; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType Struct
        {
            get { return structValue; }
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.com.rpc.annotation.RpcValueType Array
        {
            get { return arrayValue; }
        }
        #endregion
        
        #region Types
        /// <summary>
        /// Plain .NET enum with the same names; each number equals the ordinal of the matching
        /// instance (Base64 = 6), so any change to the constants must be repeated here.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            Automatic = 0,
            Integer = 1,
            Boolean = 2,
            String = 3,
            Double = 4,
            DateTime = 5,
            Base64 = 6,
            Struct = 7,
            Array = 8
        }
        #endregion
    }
}
