namespace de.cyteren.integration.uci.java.v30.values {
    [global::System.Serializable()]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/SoftPhoneSettingProper" +
        "ties;>;")]
    public sealed class SoftPhoneSettingProperties : global::java.lang.Enum
    {
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties natTypeInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties softPhoneIdInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties codecsInstance;
        
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class clazz;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties[] enumValues;
        
        [global::System.Serializable()]
        [global::IKVM.Attributes.HideFromJava]
        new public enum __Enum {
            
            natType,
            
            softPhoneId,
            
            codecs,
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties natType {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneSettingProperties.natTypeInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties softPhoneId {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneSettingProperties.softPhoneIdInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties codecs {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return SoftPhoneSettingProperties.codecsInstance;
            }
        }
        
        #pragma warning disable 0436
        #pragma warning disable 0109
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties[] values() {
            return ((de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties[])(de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties.enumValues.Clone()));
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
        public static de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties valueOf(string name) {
            return ((de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties)(global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties>.Value, name)));
        }
        #pragma warning restore 0436
        #pragma warning restore 0109
        
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.clazz;
        }
        
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 177, 106, 103 })]
        private SoftPhoneSettingProperties(string name, int ordinal, global::java.lang.Class clazz) : 
                base(name, ordinal) {
            this.clazz = clazz;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 163, 245, 69, 245, 69, 245, 50 })]
        static SoftPhoneSettingProperties() {
            SoftPhoneSettingProperties.natTypeInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties("natType", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            SoftPhoneSettingProperties.softPhoneIdInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties("softPhoneId", 1, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            SoftPhoneSettingProperties.codecsInstance = new de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties("codecs", 2, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            SoftPhoneSettingProperties.enumValues = (de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties[])new de.cyteren.integration.uci.java.v30.values.SoftPhoneSettingProperties[] {
                    SoftPhoneSettingProperties.natTypeInstance,
                    SoftPhoneSettingProperties.softPhoneIdInstance,
                    SoftPhoneSettingProperties.codecsInstance};
        }
    }
}
