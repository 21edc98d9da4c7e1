using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// FmcPhone
    /// </summary>
    [DataContract]
    public class FmcPhone
    {
    }
}
