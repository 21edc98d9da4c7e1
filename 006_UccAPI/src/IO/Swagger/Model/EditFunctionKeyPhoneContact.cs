using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyPhoneContact
    /// </summary>
    [DataContract]
    public class EditFunctionKeyPhoneContact
    {
        /// <summary>
        /// Defines AddressbookRequest
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AddressbookRequestEnum
        {
            [EnumMember(Value = "Contactlist")]
            Contactlist = 1,
            [EnumMember(Value = "Contactsearch")]
            Contactsearch = 2
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyPhoneContact" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyPhoneContact() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyPhoneContact" /> class.
        /// </summary>
        public EditFunctionKeyPhoneContact(AddressbookRequestEnum addressbookRequest = default(AddressbookRequestEnum), List<string> addressbookRequests = default(List<string>), List<string> folders = default(List<string>), string name = default(string), string selectedFolder = default(string))
        {
            this.AddressbookRequest = addressbookRequest;
            this.AddressbookRequests = addressbookRequests;
            this.Folders = folders;
            this.Name = name;
            this.SelectedFolder = selectedFolder;
        }

        /// <summary>
        /// Gets or Sets AddressbookRequest
        /// </summary>
        [DataMember(Name="addressbookRequest", EmitDefaultValue=false)]
        public AddressbookRequestEnum AddressbookRequest { get; set; }

        /// <summary>
        /// Gets or Sets AddressbookRequests
        /// </summary>
        [DataMember(Name="addressbookRequests", EmitDefaultValue=false)]
        public List<string> AddressbookRequests { get; set; }

        /// <summary>
        /// Gets or Sets Folders
        /// </summary>
        [DataMember(Name="folders", EmitDefaultValue=false)]
        public List<string> Folders { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets SelectedFolder
        /// </summary>
        [DataMember(Name="selectedFolder", EmitDefaultValue=false)]
        public string SelectedFolder { get; set; }
    }
}
