using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// PhoneConfig
    /// </summary>
    [DataContract]
    public class PhoneConfig
    {
    }
}
