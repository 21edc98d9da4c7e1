using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// FunctionKeySetError
    /// </summary>
    [DataContract]
    public class FunctionKeySetError
    {
    }
}
