/*
 * Copies a server group setting into a serializable object holding its id, logon id, name, logon
 * state and phone numbers. Only non-empty phone numbers are kept. Any exception during the copy is
 * swallowed, leaving the remaining properties at their defaults; PhoneNumbers stays null if the
 * failure comes before the list is assigned.
 */
using de.cyteren.integration.uci.java.v30.types;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace UccAPI
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    [DataContract(Name = "UccGroupSetting")]
    public class UccGroupSetting
    {
        internal UccGroupSetting(GroupSetting groupSetting)
        {
            try
            {
                this.GroupId = groupSetting.getId();
                this.LogonId = groupSetting.getLogonId();
                this.Name = groupSetting.getName();
                this.IsLoggedOn = groupSetting.isLoggedOn();

                List<string> numbers = new List<string>();
                var phoneNumbers = groupSetting.getPhoneNumbers();
                if (phoneNumbers != null)
                {
                    for (int i = 0; i < phoneNumbers.size(); i++)
                    {
                        // The as cast makes non-string elements null, so they are skipped like
                        // empty numbers.
                        string number = phoneNumbers.get(i) as string;
                        if (!string.IsNullOrEmpty(number))
                        {
                            numbers.Add(number);
                        }
                    }
                }
                this.PhoneNumbers = numbers;
            }
            catch (Exception)
            {
            }
        }

        [DataMember] public string GroupId { get; set; }
        [DataMember] public string LogonId { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public bool IsLoggedOn { get; set; }
        [DataMember] public List<string> PhoneNumbers { get; set; }
    }
}
