using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ConferenceConfiguration
    /// </summary>
    [DataContract]
    public class ConferenceConfiguration
    {
    }
}
