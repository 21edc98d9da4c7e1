using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Wahlwiederholungsinformationen.
    /// </summary>
    [DataContract(Name = "UccRedialInfo")]
    public class UccRedialInfo
    {
        /// <summary>
        /// Zielrufnummer.
        /// </summary>
        [DataMember]
        public string PhoneNumber;
        /// <summary>
        /// Name des Angerufenen.
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        /// Instanziiert ein neues Objekt vom Typ UccRedialInfo.
        /// </summary>
        /// <param name="phoneNumber">
        /// Zielrufnummer.
        /// </param>
        /// <param name="name">
        /// Name des Angerufenen
        /// </param>
        internal UccRedialInfo(string phoneNumber, string name)
        {
            // Both values are stored as given, with no check, so either may be null or empty.
            // Instances come only from inside the assembly, because the constructor is internal.
            PhoneNumber = phoneNumber;
            Name = name;
        }
    }
}
