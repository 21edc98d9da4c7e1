using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// Redirection
    /// </summary>
    [DataContract]
    public class Redirection
    {
    }
}
