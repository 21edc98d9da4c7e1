using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// Group
    /// </summary>
    [DataContract]
    public class Group
    {
    }
}
