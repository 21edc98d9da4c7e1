using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// PhoneAssignment
    /// </summary>
    [DataContract]
    public class PhoneAssignment
    {
    }
}
