using System;
using System.Collections.Generic;

namespace CylaRio.Domain
{
    public enum CallDirection { In, Out }

    public enum CallState { Connected, Ended, Ringing }

    /// <summary>Where a contact's details come from.</summary>
    public enum CallDataSource { Torderel, Cyteren, TAPI }

    /// <summary>One call as the program shows it and hands it on to TORDEREL.</summary>
    public class Call
    {
        public string Id { get; set; }
        public CallDirection Direction { get; set; }
        /// <summary>The other party's number.</summary>
        public PhoneNumber Number { get; set; }
        public string Note { get; set; }
        public Contact Contact { get; set; }
        public List<Contact> PossibleContacts { get; set; } = new List<Contact>();
        public CallState State { get; set; }
        /// <summary>The point the duration counts from.</summary>
        public DateTime CounterStartTime { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        /// <summary>The call was answered.</summary>
        public bool Success { get; set; }
        public bool IsTransmitted { get; set; }
    }

    public class Contact
    {
        public string Name { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public CallDataSource Source { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class PhoneNumber
    {
        /// <summary>The own country code (for example "49"): numbers in it are shown in national form.</summary>
        public static string countryCode = "49";

        public PhoneNumber(string number, string note = null)
        {
            Number = number ?? string.Empty;
            foreach (string prefix in new[] { "+" + countryCode, "00" + countryCode })
            {
                if (Number.StartsWith(prefix))
                {
                    Number = "0" + Number.Substring(prefix.Length);
                }
            }
            Note = note;
        }

        public string Number { get; set; }
        public string Note { get; set; }

        public override string ToString()
        {
            return Number;
        }
    }
}
