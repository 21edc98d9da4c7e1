/*
 * Defines a Java-style enumeration of six named keys, each stored with the java.lang.Class of its
 * value. Two keys map to java.lang.Boolean and four to java.lang.String. The static constructor
 * builds each constant with its name, ordinal and class, then stores them in ordinal order in a
 * private array. values() clones that array, valueOf turns an exact name into one of the shared
 * constants, and getType returns the stored class. The public properties give C# code the same
 * instances, and __Enum lists the names in the same order.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.values
{
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/UserStateProperties;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
    [Serializable]
    public sealed partial class UserStateProperties : global::java.lang.Enum
    {
        /// <summary>
        /// cvv is doNotDisturbSetting, ordinal 0, typed as Boolean. Each internal field here is
        /// assigned once by the static constructor and returned by the property of the same name.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties cvv;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties cvw;
        /// <summary>
        /// cvx is chatPresence, ordinal 2, the first of four String-typed keys.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties cvx;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties cvy;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties cvz;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties cwa;
        /// <summary>
        /// Holds the value class for each constant, fixed at construction and exposed only through
        /// getType. Java sees it as Class&lt;?&gt;.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        /// <summary>
        /// Holds the six constants in ordinal order. Callers only ever get clones of it.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties[] cwb;
        
        /// <summary>
        /// The private constructor means only the six constants built below exist. a is the name
        /// and b the ordinal, both passed to java.lang.Enum, and c is kept as the value class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 183, 106, 103
	})]
        private UserStateProperties(string a, int b, global::java.lang.Class c)
            : base((string)a, (int)b)
        {
            this.type = c;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a fresh shallow copy. For example, values().Length is 6 and values()[5] is
        /// telephonyState. Changing the copy leaves the stored array as it was.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(11)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties[] values()
        {
            return (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties[])cwb.Clone();
        }

        /// <summary>
        /// The lookup is exact and case-sensitive. valueOf("avatarHash") returns avatarHash, while
        /// "AvatarHash" matches no name and makes java.lang.Enum.valueOf throw.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(11)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties valueOf(string name)
        {
            return (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties)(object)global::java.lang.Enum.valueOf((global::java.lang.Class)ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v22.values.UserStateProperties>.Value, (string)name);
        }

        /// <summary>
        /// For example, redirectAlwaysActive.getType() returns the java.lang.Boolean class and
        /// chatPresenceMessage.getType() the java.lang.String class.
        /// </summary>
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return this.type;
        }
        /// <summary>
        /// Runs once before any static member is first used, so fields, properties and values() are
        /// consistent from the first access.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 155, 181, 245, 70, 181, 245, 70, 245, 70, 
		245, 38
	})]
        static UserStateProperties()
        {
            // The two Boolean-typed keys come first, with ordinals 0 and 1. Each ordinal must
            // equal the constant's array index and its position in __Enum.
            cvv = new global::de.cyteren.integration.uci.java.v22.values.UserStateProperties("doNotDisturbSetting", 0, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            cvw = new global::de.cyteren.integration.uci.java.v22.values.UserStateProperties("redirectAlwaysActive", 1, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            // Ordinals 2 to 5 are all String-typed.
            cvx = new global::de.cyteren.integration.uci.java.v22.values.UserStateProperties("chatPresence", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            cvy = new global::de.cyteren.integration.uci.java.v22.values.UserStateProperties("chatPresenceMessage", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            cvz = new global::de.cyteren.integration.uci.java.v22.values.UserStateProperties("avatarHash", 4, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            cwa = new global::de.cyteren.integration.uci.java.v22.values.UserStateProperties("telephonyState", 5, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // Built last, once every field is set; moving it above the assignments would store
            // nulls.
            cwb = new de.cyteren.integration.uci.java.v22.values.UserStateProperties[] { (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties)cvv, (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties)cvw, (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties)cvx, (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties)cvy, (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties)cvz, (global::de.cyteren.integration.uci.java.v22.values.UserStateProperties)cwa };
        }

        /// <summary>
        /// Returns the shared field. HideFromJava on the getter keeps it out of the Java view of
        /// the class.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties doNotDisturbSetting {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.UserStateProperties.cvv;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties redirectAlwaysActive {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.UserStateProperties.cvw;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties chatPresence {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.UserStateProperties.cvx;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties chatPresenceMessage {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.UserStateProperties.cvy;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties avatarHash {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.UserStateProperties.cvz;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.UserStateProperties telephonyState {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.UserStateProperties.cwa;
            }
        }
        /// <summary>
        /// The members take the values 0 to 5 from declaration order, the same as the ordinals
        /// above. For example, telephonyState is 5 in both.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            doNotDisturbSetting,
            redirectAlwaysActive,
            chatPresence,
            chatPresenceMessage,
            avatarHash,
            telephonyState
        }

    }
}
