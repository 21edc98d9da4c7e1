using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// User
    /// </summary>
    [DataContract]
    public class User
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="User" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected User() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="User" /> class.
        /// </summary>
        public User(string email = default(string), string familyName = default(string), string faxCallerId = default(string), bool? faxCoverPage = default(bool?), bool? faxEmailJournal = default(bool?), string faxHeader = default(string), string firstName = default(string), int? id = default(int?), string language = default(string), string login = default(string), int? missedCallReport = default(int?), string _namespace = default(string), string password = default(string), int? personId = default(int?))
        {
            this.Email = email;
            this.FamilyName = familyName;
            this.FaxCallerId = faxCallerId;
            this.FaxCoverPage = faxCoverPage;
            this.FaxEmailJournal = faxEmailJournal;
            this.FaxHeader = faxHeader;
            this.FirstName = firstName;
            this.Id = id;
            this.Language = language;
            this.Login = login;
            this.MissedCallReport = missedCallReport;
            this._Namespace = _namespace;
            this.Password = password;
            this.PersonId = personId;
        }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [DataMember(Name="email", EmitDefaultValue=false)]
        public string Email { get; set; }

        /// <summary>
        /// Gets or Sets FamilyName
        /// </summary>
        [DataMember(Name="familyName", EmitDefaultValue=false)]
        public string FamilyName { get; set; }

        /// <summary>
        /// Gets or Sets FaxCallerId
        /// </summary>
        [DataMember(Name="faxCallerId", EmitDefaultValue=false)]
        public string FaxCallerId { get; set; }

        /// <summary>
        /// Gets or Sets FaxCoverPage
        /// </summary>
        [DataMember(Name="faxCoverPage", EmitDefaultValue=false)]
        public bool? FaxCoverPage { get; set; }

        /// <summary>
        /// Gets or Sets FaxEmailJournal
        /// </summary>
        [DataMember(Name="faxEmailJournal", EmitDefaultValue=false)]
        public bool? FaxEmailJournal { get; set; }

        /// <summary>
        /// Gets or Sets FaxHeader
        /// </summary>
        [DataMember(Name="faxHeader", EmitDefaultValue=false)]
        public string FaxHeader { get; set; }

        /// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        [DataMember(Name="firstName", EmitDefaultValue=false)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name="language", EmitDefaultValue=false)]
        public string Language { get; set; }

        /// <summary>
        /// Gets or Sets Login
        /// </summary>
        [DataMember(Name="login", EmitDefaultValue=false)]
        public string Login { get; set; }

        /// <summary>
        /// Gets or Sets MissedCallReport
        /// </summary>
        [DataMember(Name="missedCallReport", EmitDefaultValue=false)]
        public int? MissedCallReport { get; set; }

        /// <summary>
        /// Gets or Sets Namespace
        /// </summary>
        [DataMember(Name="namespace", EmitDefaultValue=false)]
        public string _Namespace { get; set; }

        /// <summary>
        /// Gets or Sets Password
        /// </summary>
        [DataMember(Name="password", EmitDefaultValue=false)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or Sets PersonId
        /// </summary>
        [DataMember(Name="personId", EmitDefaultValue=false)]
        public int? PersonId { get; set; }
    }
}
