/*
 * Defines two redirect destination types as java.lang.Enum singletons: VOICEMAIL (ordinal 0) and
 * PHONENUMBER (ordinal 1). The static constructor creates both, then stores them in a private
 * array. values() copies that array and valueOf() resolves a name. A nested .NET enum mirrors the
 * two names with the same numbers.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.runtime;

namespace de.cyteren.integration.uci.java.v30.values
{
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/RedirectSettingDestinationType;>;")]
    [Serializable()]
    public sealed class RedirectSettingDestinationType : global::java.lang.Enum
    {
        /// <summary>
        /// Backing field for VOICEMAIL. The field name is camel case but the constant's name is the
        /// upper-case string given in the static constructor.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType voicemailValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType phoneNumberValue;
        /// <summary>
        /// Both constants in ordinal order; values() returns copies of it.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType[] allValues;
        
        [LineNumberTable(new byte[] {
            159, 159, 176, 240, 59
        })]
        static RedirectSettingDestinationType() {
            // The name passed to the base is "VOICEMAIL", not the field name, and that string is
            // what name() returns and valueOf() matches.
            voicemailValue = new global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType("VOICEMAIL", 0);
            phoneNumberValue = new global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType("PHONENUMBER", 1);
            // Built only after both fields are assigned, so neither slot is null.
            allValues = (new global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType[] {
                    voicemailValue, 
                    phoneNumberValue});
        }
        
        /// <summary>
        /// A .NET mirror hidden from Java; its numbers equal the ordinals, 0 and 1.
        /// </summary>
        [Serializable()]
        [HideFromJava()]
        public enum __Enum
        {
            
            VOICEMAIL = 0, 
            
            PHONENUMBER = 1, 
        }
        
        /// <summary>
        /// Returns the shared instance, one per constant, so reference equality identifies it.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType VOICEMAIL {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType.voicemailValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType PHONENUMBER {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType.phoneNumberValue;
            }
        }
        
        /// <summary>
        /// Returns a new two-element array on each call, holding the shared instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType[] values() {
            return (global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType[])global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType.allValues.Clone();
        }
        
        /// <summary>
        /// Needs the upper-case spelling: "PHONENUMBER" gives phoneNumberValue, but "phoneNumber"
        /// is rejected by Java's Enum.valueOf with IllegalArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType valueOf(string name) {
            return ((global::de.cyteren.integration.uci.java.v30.values.RedirectSettingDestinationType)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<RedirectSettingDestinationType>.Value, name));
        }
        
        /// <summary>
        /// Private, so the two instances from the static constructor are the only ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(15)]
        private RedirectSettingDestinationType(string name, int ordinal) : 
                base(name, ordinal) {
            global::System.GC.KeepAlive(this);
        }
    }
}
