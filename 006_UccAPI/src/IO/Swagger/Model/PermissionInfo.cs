using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// PermissionInfo
    /// </summary>
    [DataContract]
    public class PermissionInfo
    {
    }
}
