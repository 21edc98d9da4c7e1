using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// Voicemailbox
    /// </summary>
    [DataContract]
    public class Voicemailbox
    {
    }
}
