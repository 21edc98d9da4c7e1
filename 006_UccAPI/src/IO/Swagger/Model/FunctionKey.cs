/*
 * Describes one function key as a data contract that Newtonsoft.Json reads and writes: the
 * protected parameterless constructor is the one marked for deserialization, and the public
 * constructor copies each argument to the property of the same name. Each nested enum is read and
 * written as the text of its EnumMember value through StringEnumConverter. Properties tagged
 * EmitDefaultValue=false are left out of the JSON while they hold their type's default, so unset
 * references and nullables are omitted rather than written as null. FunctionKeyTypeEnum gives most
 * key types several names that share one number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// FunctionKey
    /// </summary>
    [DataContract]
    public class FunctionKey
    {
        /// <summary>
        /// Defines AddressbookRequest
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AddressbookRequestEnum
        {
            /// <summary>
            /// Numbering starts at 1, so this enum's default, 0, has no name; the property built on
            /// it is nullable and uses null for "not set" instead.
            /// </summary>
            [EnumMember(Value = "Number1")]
            Number1 = 1,
            [EnumMember(Value = "Number2")]
            Number2 = 2
        }

        /// <summary>
        /// Defines CallListRequest
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CallListRequestEnum
        {
            [EnumMember(Value = "INCOMING")]
            INCOMING = 1,
            [EnumMember(Value = "OUTGOING")]
            OUTGOING = 2,
            [EnumMember(Value = "MISSED")]
            MISSED = 3
        }

        /// <summary>
        /// Defines ForwardTargetType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ForwardTargetTypeEnum
        {
            /// <summary>
            /// This Number (2) belongs to ForwardTargetTypeEnum and is a separate type from
            /// FunctionKeyTypeEnum.Number, which has the value 10, so the same JSON text maps to
            /// different values depending on which property it appears in.
            /// </summary>
            [EnumMember(Value = "Mailid")]
            Mailid = 1,
            [EnumMember(Value = "Number")]
            Number = 2
        }

        /// <summary>
        /// Defines ForwardType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ForwardTypeEnum
        {
            /// <summary>
            /// The JSON text repeats the enum's own prefix, so a payload must carry
            /// "ForwardTypeEnumAll", not "All".
            /// </summary>
            [EnumMember(Value = "ForwardTypeEnumAll")]
            ForwardTypeEnumAll = 1,
            [EnumMember(Value = "ForwardTypeEnumAsap")]
            ForwardTypeEnumAsap = 2,
            [EnumMember(Value = "ForwardTypeEnumNumber")]
            ForwardTypeEnumNumber = 3
        }

        /// <summary>
        /// Defines FunctionKeyType. The client names one key type in several ways (the editor's list, the
        /// properties form's tabs and its save): those names share the type's value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum FunctionKeyTypeEnum
        {
            /// <summary>
            /// Members 1 to 16 are the base values. Every later member either reuses one of them by
            /// naming it or takes a number of its own that is above 16.
            /// </summary>
            [EnumMember(Value = "BusyLampField")]
            BusyLampField = 1,
            [EnumMember(Value = "QuickDial")]
            QuickDial = 2,
            [EnumMember(Value = "ForwardSingleNumber")]
            ForwardSingleNumber = 3,
            [EnumMember(Value = "ForwardAllNumbers")]
            ForwardAllNumbers = 4,
            [EnumMember(Value = "ForwardToTarget")]
            ForwardToTarget = 5,
            [EnumMember(Value = "GroupLogin")]
            GroupLogin = 6,
            [EnumMember(Value = "DoNotDisturb")]
            DoNotDisturb = 7,
            [EnumMember(Value = "CompletionOfCallsToBusySubscriber")]
            CompletionOfCallsToBusySubscriber = 8,
            [EnumMember(Value = "ParkAndOrbit")]
            ParkAndOrbit = 9,
            [EnumMember(Value = "SignalNumber")]
            SignalNumber = 10,
            [EnumMember(Value = "ModuleActivation")]
            ModuleActivation = 11,
            [EnumMember(Value = "PhoneAddressBook")]
            PhoneAddressBook = 12,
            [EnumMember(Value = "PhoneCallList")]
            PhoneCallList = 13,
            [EnumMember(Value = "PhoneDTMF")]
            PhoneDTMF = 14,
            [EnumMember(Value = "PhoneGenericURL")]
            PhoneGenericURL = 15,
            [EnumMember(Value = "Seperator")]
            Seperator = 16,
            /// <summary>
            /// This is the first block of aliases, in short upper-case form. BLF has the value of
            /// BusyLampField, so reading "BLF" or "BusyLampField" gives the same key type, 1, and
            /// code that compares FunctionKeyType cannot tell which text was received.
            /// </summary>
            [EnumMember(Value = "BLF")]
            BLF = BusyLampField,
            [EnumMember(Value = "DI")]
            DI = QuickDial,
            [EnumMember(Value = "FORWARDNUMBER")]
            FORWARDNUMBER = ForwardSingleNumber,
            [EnumMember(Value = "FORWARD")]
            FORWARD = ForwardAllNumbers,
            [EnumMember(Value = "FORWARDTOTARGET")]
            FORWARDTOTARGET = ForwardToTarget,
            [EnumMember(Value = "GROUP")]
            GROUP = GroupLogin,
            [EnumMember(Value = "DND")]
            DND = DoNotDisturb,
            [EnumMember(Value = "CCBS")]
            CCBS = CompletionOfCallsToBusySubscriber,
            [EnumMember(Value = "PO")]
            PO = ParkAndOrbit,
            [EnumMember(Value = "USEREVENT")]
            USEREVENT = SignalNumber,
            [EnumMember(Value = "MODECTRL")]
            MODECTRL = ModuleActivation,
            [EnumMember(Value = "PHONEBOOK")]
            PHONEBOOK = PhoneAddressBook,
            [EnumMember(Value = "PHONELIST")]
            PHONELIST = PhoneCallList,
            [EnumMember(Value = "PHONEDTMF")]
            PHONEDTMF = PhoneDTMF,
            [EnumMember(Value = "PHONEURL")]
            PHONEURL = PhoneGenericURL,
            /// <summary>
            /// SEPARATOR, spelled with an "a", is an alias of Seperator (16). So is Separator
            /// further down, which gives one value three texts.
            /// </summary>
            [EnumMember(Value = "SEPARATOR")]
            SEPARATOR = Seperator,
            /// <summary>
            /// This is the second alias block, in mixed case. Blf and BLF differ only in case, yet
            /// they are separate members, and both equal 1.
            /// </summary>
            [EnumMember(Value = "Blf")]
            Blf = BusyLampField,
            [EnumMember(Value = "Quickdial")]
            Quickdial = QuickDial,
            /// <summary>
            /// These long names map onto the base forwarding types: this one equals
            /// ForwardSingleNumber (3), and ControlFwdVoipOld equals ForwardAllNumbers (4).
            /// </summary>
            [EnumMember(Value = "ConditionBusyNoanswerOrAllOldvPbx")]
            ConditionBusyNoanswerOrAllOldvPbx = ForwardSingleNumber,
            [EnumMember(Value = "ControlFwdVoipOld")]
            ControlFwdVoipOld = ForwardAllNumbers,
            [EnumMember(Value = "Ccbs")]
            Ccbs = CompletionOfCallsToBusySubscriber,
            [EnumMember(Value = "Dnd")]
            Dnd = DoNotDisturb,
            [EnumMember(Value = "Pos")]
            Pos = ParkAndOrbit,
            /// <summary>
            /// Reading "Number" here yields SignalNumber, 10, the same value as USEREVENT.
            /// </summary>
            [EnumMember(Value = "Number")]
            Number = SignalNumber,
            [EnumMember(Value = "Separator")]
            Separator = Seperator,
            /// <summary>
            /// From here on, some members take numbers of their own that match no base value, so
            /// they have no alias. BlfCompletePresence (42) is a different key type from
            /// BusyLampField (1) in any comparison.
            /// </summary>
            [EnumMember(Value = "BlfCompletePresence")]
            BlfCompletePresence = 42,
            [EnumMember(Value = "BlfGroup")]
            BlfGroup = 43,
            /// <summary>
            /// CallList is an alias, not a new value: it equals PhoneCallList, 13, as PHONELIST
            /// does.
            /// </summary>
            [EnumMember(Value = "CallList")]
            CallList = PhoneCallList,
            [EnumMember(Value = "CallPark")]
            CallPark = 45,
            [EnumMember(Value = "Callback")]
            Callback = 46,
            [EnumMember(Value = "ExternalCallForwardingUnconditional")]
            ExternalCallForwardingUnconditional = 47,
            [EnumMember(Value = "GroupCallForwardingUnconditional")]
            GroupCallForwardingUnconditional = 48,
            [EnumMember(Value = "InternalCallForwardingUnconditional")]
            InternalCallForwardingUnconditional = 49,
            [EnumMember(Value = "GroupLogon")]
            GroupLogon = GroupLogin,
            [EnumMember(Value = "HuntGroupLogin")]
            HuntGroupLogin = 51,
            [EnumMember(Value = "ManualDnd")]
            ManualDnd = DoNotDisturb,
            /// <summary>
            /// PhoneContact and PhoneContacts both equal PhoneAddressBook. Together with PHONEBOOK,
            /// that makes four texts that read as 12.
            /// </summary>
            [EnumMember(Value = "PhoneContact")]
            PhoneContact = PhoneAddressBook,
            [EnumMember(Value = "PhoneContacts")]
            PhoneContacts = PhoneAddressBook,
            [EnumMember(Value = "PhoneSendDtmf")]
            PhoneSendDtmf = PhoneDTMF,
            [EnumMember(Value = "PhoneStartUrl")]
            PhoneStartUrl = PhoneGenericURL,
            [EnumMember(Value = "RingOut")]
            RingOut = 57,
            /// <summary>
            /// Because aliases share values, a stored key keeps only the number and not the alias
            /// it was read from. Writing it back out can therefore produce a different
            /// functionKeyType text than the one received.
            /// </summary>
            [EnumMember(Value = "WebModule")]
            WebModule = 58
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionKey" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected FunctionKey() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionKey" /> class.
        /// </summary>
        public FunctionKey(string accountId = default(string), List<string> activateModuleIds = default(List<string>), string addressBookFolderName = default(string), AddressbookRequestEnum? addressbookRequest = default(AddressbookRequestEnum?), int? blfAccountId = default(int?), CallListRequestEnum? callListRequest = default(CallListRequestEnum?), string directCallTargetnumber = default(string), int? displayNumberId = default(int?), string dtmf = default(string), string forwardTarget = default(string), ForwardTargetTypeEnum? forwardTargetType = default(ForwardTargetTypeEnum?), ForwardTypeEnum? forwardType = default(ForwardTypeEnum?), FunctionKeyTypeEnum functionKeyType = default(FunctionKeyTypeEnum), string genericURL = default(string), List<int?> groupIds = default(List<int?>), string id = default(string), string name = default(string), string poNumber = default(string), int? position = default(int?), List<int?> redirectNumberIds = default(List<int?>))
        {
            // Each argument is assigned without any check, and an omitted argument leaves its
            // property at the type's default.
            this.AccountId = accountId;
            // List arguments are stored as the same reference, not copied. Later changes the
            // caller makes to the list show up in this key and in what it serializes.
            this.ActivateModuleIds = activateModuleIds;
            this.AddressBookFolderName = addressBookFolderName;
            // A null enum, like any null property here, is left out of the JSON because of
            // EmitDefaultValue=false.
            this.AddressbookRequest = addressbookRequest;
            this.BlfAccountId = blfAccountId;
            this.CallListRequest = callListRequest;
            this.DirectCallTargetnumber = directCallTargetnumber;
            this.DisplayNumberId = displayNumberId;
            this.Dtmf = dtmf;
            this.ForwardTarget = forwardTarget;
            this.ForwardTargetType = forwardTargetType;
            this.ForwardType = forwardType;
            // FunctionKeyType is not nullable, and its default is 0, which no member names. A key
            // built without this argument holds 0, and because 0 is the default, functionKeyType
            // is left out of the JSON entirely.
            this.FunctionKeyType = functionKeyType;
            this.GenericURL = genericURL;
            this.GroupIds = groupIds;
            this.Id = id;
            this.Name = name;
            this.PoNumber = poNumber;
            // Position is an int?, whose default is null, so only null is omitted. A position of 0
            // is not the default and is written as 0.
            this.Position = position;
            this.RedirectNumberIds = redirectNumberIds;
        }

        /// <summary>
        /// Gets or Sets AccountId
        /// </summary>
        [DataMember(Name="accountId", EmitDefaultValue=false)]
        public string AccountId { get; set; }

        /// <summary>
        /// Gets or Sets ActivateModuleIds
        /// </summary>
        [DataMember(Name="activateModuleIds", EmitDefaultValue=false)]
        public List<string> ActivateModuleIds { get; set; }

        /// <summary>
        /// Gets or Sets AddressBookFolderName
        /// </summary>
        [DataMember(Name="addressBookFolderName", EmitDefaultValue=false)]
        public string AddressBookFolderName { get; set; }

        /// <summary>
        /// Gets or Sets AddressbookRequest
        /// </summary>
        [DataMember(Name="addressbookRequest", EmitDefaultValue=false)]
        public AddressbookRequestEnum? AddressbookRequest { get; set; }

        /// <summary>
        /// Gets or Sets BlfAccountId
        /// </summary>
        [DataMember(Name="blfAccountId", EmitDefaultValue=false)]
        public int? BlfAccountId { get; set; }

        /// <summary>
        /// Gets or Sets CallListRequest
        /// </summary>
        [DataMember(Name="callListRequest", EmitDefaultValue=false)]
        public CallListRequestEnum? CallListRequest { get; set; }

        /// <summary>
        /// Gets or Sets DirectCallTargetnumber
        /// </summary>
        [DataMember(Name="directCallTargetnumber", EmitDefaultValue=false)]
        public string DirectCallTargetnumber { get; set; }

        /// <summary>
        /// Gets or Sets DisplayNumberId
        /// </summary>
        [DataMember(Name="displayNumberId", EmitDefaultValue=false)]
        public int? DisplayNumberId { get; set; }

        /// <summary>
        /// Gets or Sets Dtmf
        /// </summary>
        [DataMember(Name="dtmf", EmitDefaultValue=false)]
        public string Dtmf { get; set; }

        /// <summary>
        /// Gets or Sets ForwardTarget
        /// </summary>
        [DataMember(Name="forwardTarget", EmitDefaultValue=false)]
        public string ForwardTarget { get; set; }

        /// <summary>
        /// Gets or Sets ForwardTargetType
        /// </summary>
        [DataMember(Name="forwardTargetType", EmitDefaultValue=false)]
        public ForwardTargetTypeEnum? ForwardTargetType { get; set; }

        /// <summary>
        /// Gets or Sets ForwardType
        /// </summary>
        [DataMember(Name="forwardType", EmitDefaultValue=false)]
        public ForwardTypeEnum? ForwardType { get; set; }

        /// <summary>
        /// Gets or Sets FunctionKeyType
        /// </summary>
        [DataMember(Name="functionKeyType", EmitDefaultValue=false)]
        public FunctionKeyTypeEnum FunctionKeyType { get; set; }

        /// <summary>
        /// Gets or Sets GenericURL
        /// </summary>
        [DataMember(Name="genericURL", EmitDefaultValue=false)]
        public string GenericURL { get; set; }

        /// <summary>
        /// Gets or Sets GroupIds
        /// </summary>
        [DataMember(Name="groupIds", EmitDefaultValue=false)]
        public List<int?> GroupIds { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets PoNumber
        /// </summary>
        [DataMember(Name="poNumber", EmitDefaultValue=false)]
        public string PoNumber { get; set; }

        /// <summary>
        /// Gets or Sets Position
        /// </summary>
        [DataMember(Name="position", EmitDefaultValue=false)]
        public int? Position { get; set; }

        /// <summary>
        /// Gets or Sets RedirectNumberIds
        /// </summary>
        [DataMember(Name="redirectNumberIds", EmitDefaultValue=false)]
        public List<int?> RedirectNumberIds { get; set; }
    }
}
