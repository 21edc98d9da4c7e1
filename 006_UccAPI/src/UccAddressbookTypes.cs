using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using IO.Swagger.Model;
using Attribute = IO.Swagger.Model.Attribute;

namespace UccAPI
{
    /// <summary>One attribute (name, display key, value) of an address book contact, copied from the REST model.</summary>
    [DataContract(Name = "UccAddressbookAttribute")]
    public class UccAddressbookAttribute
    {
        public UccAddressbookAttribute(Attribute attribute)
        {
            Name = attribute.Name;
            DisplayKey = attribute.DisplayKey;
            DisplayKeyValue = ToEnumMemberValue(attribute.DisplayKey);
            I18nDisplayName = attribute.I18nDisplayName;
            Value = attribute.Value;
            if (attribute.AdditionalValues != null)
                AdditionalValues = new Dictionary<string, string>(attribute.AdditionalValues);
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public Attribute.DisplayKeyEnum DisplayKey { get; set; }
        /// <summary>The display key as the REST API writes it, e.g. "MOBILEPHONENUMBER".</summary>
        [DataMember]
        public string DisplayKeyValue { get; set; }
        [DataMember]
        public string I18nDisplayName { get; set; }
        [DataMember]
        public string Value { get; set; }

        private static string ToEnumMemberValue(Attribute.DisplayKeyEnum displayKey)
        {
            var member = typeof(Attribute.DisplayKeyEnum).GetField(displayKey.ToString());
            var enumMember = member == null ? null : (EnumMemberAttribute)System.Attribute.GetCustomAttribute(member, typeof(EnumMemberAttribute));
            return enumMember?.Value ?? displayKey.ToString();
        }
        [DataMember]
        public Dictionary<string, string> AdditionalValues { get; set; }
    }

    /// <summary>A named block of attributes of a contact.</summary>
    [DataContract(Name = "UccAddressbookEntryBlock")]
    public class UccAddressbookEntryBlock
    {
        public UccAddressbookEntryBlock(Block block)
        {
            BlockName = block.Name;
            BlockResourceKey = block.ResourceKey;
            BlockAttributes = new List<UccAddressbookAttribute>();
            if (block.Attributes != null)
                BlockAttributes.AddRange(block.Attributes.Select(a => new UccAddressbookAttribute(a)));
        }

        [DataMember]
        public string BlockName { get; set; }
        [DataMember]
        public string BlockResourceKey { get; set; }
        [DataMember]
        public List<UccAddressbookAttribute> BlockAttributes { get; set; }
    }

    /// <summary>An address book folder (tag).</summary>
    [DataContract(Name = "UccAddressbookTag")]
    public class UccAddressbookTag
    {
        public UccAddressbookTag(Tag tag)
        {
            ID = tag.Id;
            Name = tag.Name;
            Alias = tag.Alias;
            Owner = tag.Owner;
        }

        public UccAddressbookTag(UccAddressbookTag tag)
        {
            ID = tag.ID;
            Name = tag.Name;
            Alias = tag.Alias;
            Owner = tag.Owner;
        }

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        public string Owner { get; set; }
    }

    /// <summary>A contact of the address book with its folders and attribute blocks.</summary>
    [DataContract(Name = "UccAddressbookEntry")]
    public class UccAddressbookEntry : ICloneable
    {
        public UccAddressbookEntry(string id, string loginId)
        {
            ID = id;
            LoginId = loginId;
            Tags = new List<UccAddressbookTag>();
            Blocks = new List<UccAddressbookEntryBlock>();
        }

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string LoginId { get; private set; }
        [DataMember]
        public string JabberId { get; set; }
        [DataMember]
        public bool Editable { get; set; }
        [DataMember]
        public List<UccAddressbookTag> Tags { get; set; }
        [DataMember]
        public List<UccAddressbookEntryBlock> Blocks { get; set; }

        /// <summary>The login id is the local part of the contact's jabber id.</summary>
        public void SetLoginId(string jabberId)
        {
            LoginId = UccUtils.GetUserIdFromJabberId(jabberId);
        }

        object ICloneable.Clone() => Clone();

        public UccAddressbookEntry Clone()
        {
            var clone = (UccAddressbookEntry)MemberwiseClone();
            clone.Tags = Tags.Select(t => new UccAddressbookTag(t)).ToList();
            clone.Blocks = Blocks.Select(b => new UccAddressbookEntryBlock(new Block { Name = b.BlockName, Attributes = new List<Attribute>() })
            {
                BlockResourceKey = b.BlockResourceKey,
                BlockAttributes = b.BlockAttributes.Select(a => (UccAddressbookAttribute)a.MemberwiseCopy()).ToList()
            }).ToList();
            return clone;
        }
    }

    /// <summary>A row of the address book's summary table.</summary>
    [DataContract(Name = "UccAddressbookEntrySummary")]
    public class UccAddressbookEntrySummary
    {
        /// <summary>
        /// The summary's values come by attribute name; SummaryValues and PhoneNumbers hold them in the
        /// order of the summary and phone number attributes (an empty string where the contact has none).
        /// </summary>
        public UccAddressbookEntrySummary(ContactSummary summary, List<UccAddressbookAttribute> summaryAttributes, List<UccAddressbookAttribute> phoneNumberAttributes)
        {
            ID = summary.Id;
            Model = summary;
            var values = summary.AdditionalValues ?? new Dictionary<string, string>();
            string ValueOf(string name) => name != null && values.TryGetValue(name, out var value) && value != null ? value : string.Empty;
            SummaryValues = (summaryAttributes ?? new List<UccAddressbookAttribute>()).Select(a => ValueOf(a.Name)).ToList();
            PhoneNumbers = (phoneNumberAttributes ?? new List<UccAddressbookAttribute>()).Select(a => ValueOf(a.Name)).ToList();
            InternalNumber = ValueOf("internalNumber");
            ExternalNumber = ValueOf("externalNumber");
            CountConfiguredPhoneNumbers = PhoneNumbers.Count(number => number.Length > 0);
            PrimaryPhoneNumber = PhoneNumbers.FirstOrDefault(number => number.Length > 0) ?? string.Empty;
        }

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public List<string> SummaryValues { get; set; }
        [DataMember]
        public List<string> PhoneNumbers { get; set; }
        [DataMember]
        public string InternalNumber { get; set; }
        [DataMember]
        public string ExternalNumber { get; set; }
        [DataMember]
        public string PrimaryPhoneNumber { get; set; }
        [DataMember]
        public int CountConfiguredPhoneNumbers { get; set; }
        /// <summary>The REST API's summary this row was made from.</summary>
        public ContactSummary Model { get; set; }
    }

    internal static class UccAddressbookAttributeExtensions
    {
        internal static UccAddressbookAttribute MemberwiseCopy(this UccAddressbookAttribute attribute)
        {
            return new UccAddressbookAttribute(new Attribute
            {
                Name = attribute.Name,
                DisplayKey = attribute.DisplayKey,
                I18nDisplayName = attribute.I18nDisplayName,
                Value = attribute.Value,
                AdditionalValues = attribute.AdditionalValues
            });
        }
    }
}
