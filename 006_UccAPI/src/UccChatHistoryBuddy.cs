/*
 * Describes one participant of a chat history as a data-contract record, sorted with dummy
 * contacts first and otherwise by display text.
 */
using System;
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccChatHistoryBuddy")]
    public class UccChatHistoryBuddy : IComparable
    {
        public UccChatHistoryBuddy(long buddyKey, string jabberId, string name, bool isSelf, bool isDummyContact)
        {
            BuddyKey = buddyKey;
            JabberId = jabberId;
            Name = name;
            IsSelf = isSelf;
            IsDummyContact = isDummyContact;
        }
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Name))
                return JabberId;
            return Name;
        }
        [DataMember]
        public long BuddyKey { get; set; }

        [DataMember]
        public string JabberId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsSelf { get; set; }

        /// <summary>
        /// Excluded from serialization, so it reads as false after deserialization.
        /// </summary>
        [IgnoreDataMember]
        public bool IsDummyContact { get; private set; }

        /// <summary>
        /// Returns -1 whenever this instance is a dummy, even against another dummy. Otherwise it
        /// compares display texts, where an empty Name falls back to JabberId.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (IsDummyContact)
                return -1;

            if (obj is UccChatHistoryBuddy that && that.IsDummyContact)
                return 1;
            return ToString().CompareTo(obj.ToString());
        }
    }
}
