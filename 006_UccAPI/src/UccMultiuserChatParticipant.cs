using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Represents a multiuser chat participant.
    /// </summary>
    [DataContract(Name = "UccMultiuserChatParticipant")]
    public class UccMultiuserChatParticipant
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public UccMultiuserChatParticipant(string jabberId, string name)
        {
            // Both values are stored as given, with no check for the node@domain form.
            this.JabberId = jabberId;
            this.Name = name;
        }

        /// <summary>
        /// The Jabber ID in form node@domain.
        /// </summary>
        [DataMember]
        public string JabberId { get; set; }

        /// <summary>
        /// Display name of the participant, kept apart from the Jabber ID.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

    }
}
