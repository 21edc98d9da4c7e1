using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ConferenceConfigurationTexts
    /// </summary>
    [DataContract]
    public class ConferenceConfigurationTexts
    {
    }
}
