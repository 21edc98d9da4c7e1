using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;

namespace OutlookConnector
{
    /// <summary>
    /// The parts of a mail that phone numbers are taken from.
    /// </summary>
    public class Email
    {
        /// <summary>At most this many numbers are taken from one mail.</summary>
        public const int MaxPhoneNumbers = 20;

        public string Subject { get; set; }
        public string Body { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }

        public static Email FromMailItem(MailItem mailItem)
        {
            return new Email
            {
                Subject = mailItem.Subject,
                Body = mailItem.Body,
                SenderName = mailItem.SenderName,
                SenderEmailAddress = mailItem.SenderEmailAddress
            };
        }

        /// <summary>The distinct numbers in subject and body, subject first (see EmailParser).</summary>
        public List<string> GetPhoneNumbersFromBody()
        {
            var numbers = new List<string>();
            var foundCount = 0;
            EmailParser.GetPhoneNumbers(Subject, Body, MaxPhoneNumbers, ref foundCount, new HashSet<string>(), numbers);
            return numbers;
        }
    }
}
