using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// NumberForPhoneAssignment
    /// </summary>
    [DataContract]
    public class NumberForPhoneAssignment
    {
    }
}
