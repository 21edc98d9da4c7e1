namespace de.cyteren.integration.uci.java.v30.values {
    [global::System.Serializable()]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/QueueSettingProperties;>" +
        ";")]
    public sealed class QueueSettingProperties : global::java.lang.Enum
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties idInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties accountIdInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties sizeInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties maxWaitingTimeInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties nameInstance;
        
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties[] enumValues;
        
        [global::System.Serializable()]
        [global::IKVM.Attributes.HideFromJava]
        new public enum __Enum {
            
            id,
            
            accountId,
            
            size,
            
            maxWaitingTime,
            
            name,
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties id {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueSettingProperties.idInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties accountId {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueSettingProperties.accountIdInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties size {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueSettingProperties.sizeInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties maxWaitingTime {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueSettingProperties.maxWaitingTimeInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties name {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueSettingProperties.nameInstance;
            }
        }
        
        #pragma warning disable 0436
        #pragma warning disable 0109
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)15)]
        public static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties[] values() {
            return ((de.cyteren.integration.uci.java.v30.values.QueueSettingProperties[])(de.cyteren.integration.uci.java.v30.values.QueueSettingProperties.enumValues.Clone()));
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)15)]
        public static de.cyteren.integration.uci.java.v30.values.QueueSettingProperties valueOf(string name) {
            return ((de.cyteren.integration.uci.java.v30.values.QueueSettingProperties)(global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v30.values.QueueSettingProperties>.Value, name)));
        }
        #pragma warning restore 0436
        #pragma warning restore 0109
        
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 181, 106, 103 })]
        private QueueSettingProperties(string name, int ordinal, global::java.lang.Class type) : 
                base(name, ordinal) {
            this.type = type;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 161, 213, 213, 213, 213, 245, 44 })]
        static QueueSettingProperties() {
            QueueSettingProperties.idInstance = new de.cyteren.integration.uci.java.v30.values.QueueSettingProperties("id", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            QueueSettingProperties.accountIdInstance = new de.cyteren.integration.uci.java.v30.values.QueueSettingProperties("accountId", 1, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            QueueSettingProperties.sizeInstance = new de.cyteren.integration.uci.java.v30.values.QueueSettingProperties("size", 2, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            QueueSettingProperties.maxWaitingTimeInstance = new de.cyteren.integration.uci.java.v30.values.QueueSettingProperties("maxWaitingTime", 3, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            QueueSettingProperties.nameInstance = new de.cyteren.integration.uci.java.v30.values.QueueSettingProperties("name", 4, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            QueueSettingProperties.enumValues = (de.cyteren.integration.uci.java.v30.values.QueueSettingProperties[])new de.cyteren.integration.uci.java.v30.values.QueueSettingProperties[] {
                    QueueSettingProperties.idInstance,
                    QueueSettingProperties.accountIdInstance,
                    QueueSettingProperties.sizeInstance,
                    QueueSettingProperties.maxWaitingTimeInstance,
                    QueueSettingProperties.nameInstance};
        }
    }
}
