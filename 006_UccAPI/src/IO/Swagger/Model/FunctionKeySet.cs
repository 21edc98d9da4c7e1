using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// FunctionKeySet
    /// </summary>
    [DataContract]
    public class FunctionKeySet
    {
    }
}
