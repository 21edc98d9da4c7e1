using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// GroupListItem
    /// </summary>
    [DataContract]
    public class GroupListItem
    {
    }
}
