namespace de.cyteren.integration.uci.java.v30.values {
    [global::System.Serializable()]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/QueueAgentStateProperties;" +
        ">;")]
    public sealed class QueueAgentStateProperties : global::java.lang.Enum
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties accountIdInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties nameInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties qAccountIdInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties loggedInInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties doNotDisturbSettingInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties redirectAlwaysActiveInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties chatPresenceInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties chatPresenceMessageInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties avatarHashInstance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties telephonyStateInstance;
        
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties[] enumValues;
        
        [global::System.Serializable()]
        [global::IKVM.Attributes.HideFromJava]
        new public enum __Enum {
            
            accountId,
            
            name,
            
            qAccountId,
            
            loggedIn,
            
            doNotDisturbSetting,
            
            redirectAlwaysActive,
            
            chatPresence,
            
            chatPresenceMessage,
            
            avatarHash,
            
            telephonyState,
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties accountId {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.accountIdInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties name {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.nameInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties qAccountId {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.qAccountIdInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties loggedIn {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.loggedInInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties doNotDisturbSetting {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.doNotDisturbSettingInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties redirectAlwaysActive {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.redirectAlwaysActiveInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties chatPresence {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.chatPresenceInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties chatPresenceMessage {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.chatPresenceMessageInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties avatarHash {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.avatarHashInstance;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties telephonyState {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return QueueAgentStateProperties.telephonyStateInstance;
            }
        }
        
        #pragma warning disable 0436
        #pragma warning disable 0109
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)11)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties[] values() {
            return ((de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties[])(de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties.enumValues.Clone()));
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)11)]
        public static de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties valueOf(string name) {
            return ((de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties)(global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties>.Value, name)));
        }
        #pragma warning restore 0436
        #pragma warning restore 0109
        
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 0, 106, 103 })]
        private QueueAgentStateProperties(string name, int ordinal, global::java.lang.Class type) : 
                base(name, ordinal) {
            this.type = type;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 154, 149, 149, 181, 181, 181, 245, 70, 181, 245, 70, 245, 70, 246, 29 })]
        static QueueAgentStateProperties() {
            QueueAgentStateProperties.accountIdInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("accountId", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            QueueAgentStateProperties.nameInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("name", 1, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            QueueAgentStateProperties.qAccountIdInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("qAccountId", 2, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            QueueAgentStateProperties.loggedInInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("loggedIn", 3, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            QueueAgentStateProperties.doNotDisturbSettingInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("doNotDisturbSetting", 4, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            QueueAgentStateProperties.redirectAlwaysActiveInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("redirectAlwaysActive", 5, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            QueueAgentStateProperties.chatPresenceInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("chatPresence", 6, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            QueueAgentStateProperties.chatPresenceMessageInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("chatPresenceMessage", 7, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            QueueAgentStateProperties.avatarHashInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("avatarHash", 8, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            QueueAgentStateProperties.telephonyStateInstance = new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties("telephonyState", 9, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            QueueAgentStateProperties.enumValues = (de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties[])new de.cyteren.integration.uci.java.v30.values.QueueAgentStateProperties[] {
                    QueueAgentStateProperties.accountIdInstance,
                    QueueAgentStateProperties.nameInstance,
                    QueueAgentStateProperties.qAccountIdInstance,
                    QueueAgentStateProperties.loggedInInstance,
                    QueueAgentStateProperties.doNotDisturbSettingInstance,
                    QueueAgentStateProperties.redirectAlwaysActiveInstance,
                    QueueAgentStateProperties.chatPresenceInstance,
                    QueueAgentStateProperties.chatPresenceMessageInstance,
                    QueueAgentStateProperties.avatarHashInstance,
                    QueueAgentStateProperties.telephonyStateInstance};
        }
    }
}
