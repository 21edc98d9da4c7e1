namespace de.cyteren.integration.uci.java.v30.values {
    [global::System.Serializable()]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/SoftPhoneRegistrati" +
        "onInfoProperties;>;")]
    public sealed class SoftPhoneRegistrationInfoProperties : global::java.lang.Enum
    {
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties sipUserIdInstance;
        
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties[] enumValues;
        
        [global::System.Serializable()]
        [global::IKVM.Attributes.HideFromJava]
        new public enum __Enum {
            
            sipUserId,
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties sipUserId {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneRegistrationInfoProperties.sipUserIdInstance;
            }
        }
        
        #pragma warning disable 0436
        #pragma warning disable 0109
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties[] values() {
            return ((de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties[])(de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties.enumValues.Clone()));
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties valueOf(string name) {
            return ((de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties)(global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties>.Value, name)));
        }
        #pragma warning restore 0436
        #pragma warning restore 0109
        
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 167, 106, 103 })]
        private SoftPhoneRegistrationInfoProperties(string name, int ordinal, global::java.lang.Class type) : 
                base(name, ordinal) {
            this.type = type;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 163, 245, 60 })]
        static SoftPhoneRegistrationInfoProperties() {
            SoftPhoneRegistrationInfoProperties.sipUserIdInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties("sipUserId", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            SoftPhoneRegistrationInfoProperties.enumValues = (de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties[])new de.cyteren.integration.uci.java.v30.values.SoftPhoneRegistrationInfoProperties[] {
                    SoftPhoneRegistrationInfoProperties.sipUserIdInstance};
        }
    }
}
