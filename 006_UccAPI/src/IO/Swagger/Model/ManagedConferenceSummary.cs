using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ManagedConferenceSummary
    /// </summary>
    [DataContract]
    public class ManagedConferenceSummary
    {
        /// <summary>
        /// Gets or Sets ConferenceId
        /// </summary>
        [DataMember(Name="conferenceId", EmitDefaultValue=false)]
        public int? ConferenceId { get; set; }

        /// <summary>
        /// Gets or Sets IsActive
        /// </summary>
        [DataMember(Name="isActive", EmitDefaultValue=false)]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Gets or Sets IsReadonly
        /// </summary>
        [DataMember(Name="isReadonly", EmitDefaultValue=false)]
        public bool? IsReadonly { get; set; }

        /// <summary>
        /// Gets or Sets IsTerminated
        /// </summary>
        [DataMember(Name="isTerminated", EmitDefaultValue=false)]
        public bool? IsTerminated { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets StartTime
        /// </summary>
        [DataMember(Name="startTime", EmitDefaultValue=false)]
        public long? StartTime { get; set; }
    }
}
