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
            I18nDisplayName = attribute.I18nDisplayName;
            Value = attribute.Value;
            if (attribute.AdditionalValues != null)
                AdditionalValues = new Dictionary<string, string>(attribute.AdditionalValues);
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public Attribute.DisplayKeyEnum DisplayKey { get; set; }
        [DataMember]
        public string I18nDisplayName { get; set; }
        [DataMember]
        public string Value { get; set; }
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
            BlockAttributes = new List<UccAddressbookAttribute>();
            if (block.Attributes != null)
                BlockAttributes.AddRange(block.Attributes.Select(a => new UccAddressbookAttribute(a)));
        }

        [DataMember]
        public string BlockName { get; set; }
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

        public object Clone()
        {
            var clone = (UccAddressbookEntry)MemberwiseClone();
            clone.Tags = Tags.Select(t => new UccAddressbookTag(t)).ToList();
            clone.Blocks = Blocks.Select(b => new UccAddressbookEntryBlock(new Block { Name = b.BlockName, Attributes = new List<Attribute>() })
            {
                BlockAttributes = b.BlockAttributes.Select(a => (UccAddressbookAttribute)a.MemberwiseCopy()).ToList()
            }).ToList();
            return clone;
        }
    }

    /// <summary>A row of the address book's summary table.</summary>
    [DataContract(Name = "UccAddressbookEntrySummary")]
    public class UccAddressbookEntrySummary
    {
        public UccAddressbookEntrySummary(ContactSummary summary)
        {
            ID = summary.Id;
        }

        [DataMember]
        public string ID { get; set; }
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
