using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// VoicemailboxListItem
    /// </summary>
    [DataContract]
    public class VoicemailboxListItem
    {
    }
}
