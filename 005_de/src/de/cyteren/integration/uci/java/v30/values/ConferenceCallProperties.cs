/*
 * Defines fourteen fixed conference-call property constants as a java.lang.Enum subclass. Each
 * constant pairs a name and ordinal with the java.lang.Class of the value that property carries.
 * The static constructor builds every constant once, in ordinal order, then gathers them into a
 * private array that values() copies. valueOf resolves names through java.lang.Enum.valueOf, and
 * .NET callers reach each constant through a read-only static property of the same name. getType
 * reports the value class, such as Boolean for muted or Long for duration.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v30.values
{
    [Serializable]
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/ConferenceCallProperties;>;")]
    [ModifiersAttribute(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
    public sealed class ConferenceCallProperties : global::java.lang.Enum
    {
        /// <summary>
        /// A plain .NET enum whose members follow the same order as the constants, so
        /// (int)__Enum.wantToSpeak is 6, the same ordinal passed when _wantToSpeak is built.
        /// Reordering this list or the constructor calls alone breaks that match. It is marked to
        /// be hidden from Java callers.
        /// </summary>
        [Serializable]
        [HideFromJava]
        public enum __Enum
        {
            id,
            number,
            name,
            listening,
            muted,
            talking,
            wantToSpeak,
            admin,
            state,
            roomId,
            enteredTimestamp,
            duration,
            jabberId,
            avatarHash
        }

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _id;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _number;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _name;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _listening;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _muted;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _talking;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _wantToSpeak;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _admin;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _state;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _roomId;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _enteredTimestamp;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _duration;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _jabberId;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ConferenceCallProperties _avatarHash;

        /// <summary>
        /// The class describing values of this property, set once in the constructor and returned
        /// unchanged by getType. Text properties get string's class; the rest get Boolean, Integer,
        /// Long or java.util.Date.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;

        /// <summary>
        /// Holds every constant with index equal to ordinal. It is private, and values() hands out
        /// copies, so no caller can reorder or overwrite the shared entries.
        /// </summary>
        [ModifiersAttribute(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static ConferenceCallProperties[] _allValues;

        /// <summary>
        /// Passes name and ordinal to java.lang.Enum, which keeps them for name(), ordinal() and
        /// comparison, then stores the value class. Being private, it is called only from the
        /// static constructor below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<*>;)V")]
        private ConferenceCallProperties(string name, int ordinal, global::java.lang.Class type)
            : base(name, ordinal)
        {
            this.type = type;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Clones _allValues on every call, so writing into the returned array leaves the shared
        /// array and later results untouched. The clone holds the same constant instances, id first
        /// and avatarHash last, 14 in all.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConferenceCallProperties[] values()
        {
            return (ConferenceCallProperties[]) _allValues.Clone();
        }

        /// <summary>
        /// Matches the exact declared name, so "wantToSpeak" resolves but "WantToSpeak" does not,
        /// and java.lang.Enum.valueOf throws rather than returning null for an unknown name. The
        /// cast through object is needed because the base method returns java.lang.Enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConferenceCallProperties valueOf(string name)
        {
            return (ConferenceCallProperties)(object)
                global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ConferenceCallProperties>.Value, name);
        }

        /// <summary>
        /// Returns the class fixed at construction; for example, muted yields Boolean's class and
        /// enteredTimestamp yields java.util.Date's class.
        /// </summary>
        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return type;
        }

        /// <summary>
        /// Runs once before the class is first used and creates the constants with ordinals 0
        /// through 13 in declaration order. _allValues is filled last, after every field is
        /// assigned, so the array never holds a null entry.
        /// </summary>
        static ConferenceCallProperties()
        {
            _id = new ConferenceCallProperties("id", 0,
                ikvm.@internal.ClassLiteral<string>.Value);
            _number = new ConferenceCallProperties("number", 1,
                ikvm.@internal.ClassLiteral<string>.Value);
            _name = new ConferenceCallProperties("name", 2,
                ikvm.@internal.ClassLiteral<string>.Value);
            _listening = new ConferenceCallProperties("listening", 3,
                ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            _muted = new ConferenceCallProperties("muted", 4,
                ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            _talking = new ConferenceCallProperties("talking", 5,
                ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            // Unlike listening, muted, talking and admin, which carry Boolean, wantToSpeak is
            // given Integer as its value class.
            _wantToSpeak = new ConferenceCallProperties("wantToSpeak", 6,
                ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            _admin = new ConferenceCallProperties("admin", 7,
                ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            _state = new ConferenceCallProperties("state", 8,
                ikvm.@internal.ClassLiteral<string>.Value);
            _roomId = new ConferenceCallProperties("roomId", 9,
                ikvm.@internal.ClassLiteral<string>.Value);
            // enteredTimestamp carries a java.util.Date and duration a Long, the only two
            // constants typed neither as text nor as a number flag.
            _enteredTimestamp = new ConferenceCallProperties("enteredTimestamp", 10,
                ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            _duration = new ConferenceCallProperties("duration", 11,
                ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
            _jabberId = new ConferenceCallProperties("jabberId", 12,
                ikvm.@internal.ClassLiteral<string>.Value);
            _avatarHash = new ConferenceCallProperties("avatarHash", 13,
                ikvm.@internal.ClassLiteral<string>.Value);
            // The element order must equal the ordinal order, because values() returns the copy as
            // is and index i is expected to hold the constant whose ordinal is i.
            _allValues = new[]
            {
                _id, _number, _name, _listening, _muted, _talking, _wantToSpeak, _admin, _state, _roomId,
                _enteredTimestamp, _duration, _jabberId, _avatarHash
            };
        }

        /// <summary>
        /// Each static property returns the field set in the static constructor. Its getter is
        /// marked to be hidden from Java callers, so these properties serve .NET code.
        /// </summary>
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties id
        {
            [HideFromJava]
            get { return _id; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties number
        {
            [HideFromJava]
            get { return _number; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties name
        {
            [HideFromJava]
            get { return _name; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties listening
        {
            [HideFromJava]
            get { return _listening; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties muted
        {
            [HideFromJava]
            get { return _muted; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties talking
        {
            [HideFromJava]
            get { return _talking; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties wantToSpeak
        {
            [HideFromJava]
            get { return _wantToSpeak; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties admin
        {
            [HideFromJava]
            get { return _admin; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties state
        {
            [HideFromJava]
            get { return _state; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties roomId
        {
            [HideFromJava]
            get { return _roomId; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties enteredTimestamp
        {
            [HideFromJava]
            get { return _enteredTimestamp; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties duration
        {
            [HideFromJava]
            get { return _duration; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties jabberId
        {
            [HideFromJava]
            get { return _jabberId; }
        }

        /// <summary>
        /// avatarHash is the last constant, ordinal 13, and its value class is string.
        /// </summary>
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ConferenceCallProperties avatarHash
        {
            [HideFromJava]
            get { return _avatarHash; }
        }
    }
}
