using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ManagedConferenceParticipant
    /// </summary>
    [DataContract]
    public class ManagedConferenceParticipant
    {
        /// <summary>
        /// Gets or Sets CallOnStart
        /// </summary>
        [DataMember(Name="callOnStart", EmitDefaultValue=false)]
        public bool? CallOnStart { get; set; }

        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        [DataMember(Name="displayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or Sets EMailAddress
        /// </summary>
        [DataMember(Name="eMailAddress", EmitDefaultValue=false)]
        public string EMailAddress { get; set; }

        /// <summary>
        /// Gets or Sets IsModerator
        /// </summary>
        [DataMember(Name="isModerator", EmitDefaultValue=false)]
        public bool? IsModerator { get; set; }

        /// <summary>
        /// Gets or Sets ParticipantId
        /// </summary>
        [DataMember(Name="participantId", EmitDefaultValue=false)]
        public int? ParticipantId { get; set; }

        /// <summary>
        /// Gets or Sets PhoneNumber
        /// </summary>
        [DataMember(Name="phoneNumber", EmitDefaultValue=false)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or Sets UserId
        /// </summary>
        [DataMember(Name="userId", EmitDefaultValue=false)]
        public int? UserId { get; set; }
    }
}
