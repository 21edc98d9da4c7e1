using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// CallService
    /// </summary>
    [DataContract]
    public class CallService
    {
    }
}
