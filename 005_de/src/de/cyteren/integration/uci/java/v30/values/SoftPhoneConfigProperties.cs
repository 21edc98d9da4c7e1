namespace de.cyteren.integration.uci.java.v30.values {
    [global::System.Serializable()]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/SoftPhoneConfigProperti" +
        "es;>;")]
    public sealed class SoftPhoneConfigProperties : global::java.lang.Enum
    {
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipUserIdInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipPasswordInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipIPInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipPortInstance;
        
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties[] enumValues;
        
        [global::System.Serializable()]
        [global::IKVM.Attributes.HideFromJava]
        new public enum __Enum {
            
            sipUserId,
            
            sipPassword,
            
            sipIP,
            
            sipPort,
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipUserId {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneConfigProperties.sipUserIdInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipPassword {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneConfigProperties.sipPasswordInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipIP {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneConfigProperties.sipIPInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties sipPort {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneConfigProperties.sipPortInstance;
            }
        }
        
        #pragma warning disable 0436
        #pragma warning disable 0109
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties[] values() {
            return ((de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties[])(de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties.enumValues.Clone()));
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties valueOf(string name) {
            return ((de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties)(global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties>.Value, name)));
        }
        #pragma warning restore 0436
        #pragma warning restore 0109
        
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 179, 106, 103 })]
        private SoftPhoneConfigProperties(string name, int ordinal, global::java.lang.Class type) : 
                base(name, ordinal) {
            this.type = type;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 163, 213, 213, 213, 245, 48 })]
        static SoftPhoneConfigProperties() {
            SoftPhoneConfigProperties.sipUserIdInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties("sipUserId", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            SoftPhoneConfigProperties.sipPasswordInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties("sipPassword", 1, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            SoftPhoneConfigProperties.sipIPInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties("sipIP", 2, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            SoftPhoneConfigProperties.sipPortInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties("sipPort", 3, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            SoftPhoneConfigProperties.enumValues = (de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties[])new de.cyteren.integration.uci.java.v30.values.SoftPhoneConfigProperties[] {
                    SoftPhoneConfigProperties.sipUserIdInstance,
                    SoftPhoneConfigProperties.sipPasswordInstance,
                    SoftPhoneConfigProperties.sipIPInstance,
                    SoftPhoneConfigProperties.sipPortInstance};
        }
    }
}
