using java.util;
using System;
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccMailbox")]
    public class UccMailbox : IComparable
    {
        /// <summary>
        /// Mailbox user id
        /// </summary>
        [DataMember]
        public string MailboxId;

        /// <summary>
        /// Name of the voice mailbox. This is found in the phonebook database
        /// </summary>
        [DataMember]
        public string MailboxName;

        #region Ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mailboxId">id of user owning the voice mailbox; receiving user in the context of this library</param>
        /// <param name="mailboxName">name of the voice mailbox</param>
        internal UccMailbox(string mailboxId, string mailboxName)
        {
            MailboxId = mailboxId;
            MailboxName = mailboxName;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="uccMailbox">uccMailbox</param>
        public UccMailbox(UccMailbox uccMailbox)
        {
            MailboxId = uccMailbox.MailboxId;
            MailboxName = uccMailbox.MailboxName;
        }

        #endregion

        /// <summary>
        /// Falls back to the id when the mailbox has no name.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.MailboxName))
            {
                return this.MailboxId;
            }

            return this.MailboxName;
        }

        /// <summary>
        /// Orders by id, then by name. Any object that is not a mailbox compares as equal. A null
        /// id or name on this instance throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as UccMailbox;
            if (other == null)
            {
                return 0;
            }

            int r = MailboxId.CompareTo(other.MailboxId);
            if (r != 0)
            {
                return r;
            }

            return MailboxName.CompareTo(other.MailboxName);
        }
    }
}
