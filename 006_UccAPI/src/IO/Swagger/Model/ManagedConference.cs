using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ManagedConference
    /// </summary>
    [DataContract]
    public class ManagedConference
    {
        /// <summary>
        /// Gets or Sets ConferenceId
        /// </summary>
        [DataMember(Name="conferenceId", EmitDefaultValue=false)]
        public int? ConferenceId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Participants
        /// </summary>
        [DataMember(Name="participants", EmitDefaultValue=false)]
        public List<ManagedConferenceParticipant> Participants { get; set; }

        /// <summary>
        /// Gets or Sets StartTime
        /// </summary>
        [DataMember(Name="startTime", EmitDefaultValue=false)]
        public long? StartTime { get; set; }
    }
}
