/*
 * Keeps the contacts added to one subscription and the last subscribe parameters for COM callers.
 * Adding a UcOfficeContact calls its AddSubscription, and removing one that is still subscribed
 * calls RemoveSubscription; the contact manager's cleanup later drops contacts whose IsSubscribed
 * is false. Subscribe and Unsubscribe only store parameters.
 */
using Microsoft.Office.Uc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace UcClient
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    class UcOfficeContactSubscription : ContactSubscription
    {
        /// <summary>
        /// Duplicates are allowed: adding the same contact twice calls AddSubscription twice, while
        /// RemoveContact takes out one entry per call.
        /// </summary>
        List<Contact> m_contacts = new List<Contact>();

        ContactInformationType[] m_subsriptionTypes;
        ContactSubscriptionRefreshRate m_subscriptionFreshness;

        /// <summary>
        /// A contact of another type is kept in the list but gets no subscription call.
        /// </summary>
        public void AddContact(Contact _contact)
        {
            m_contacts.Add(_contact);

            var ucOfficeContact = _contact as UcOfficeContact;
            if (null == ucOfficeContact)
                return;

            ucOfficeContact.AddSubscription();
        }

        public void AddContactByUri(string _contactUri)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each contact here is added and its subscription counted once; a contact
        /// that is not a UcOfficeContact ends the loop early.
        /// </summary>
        public void AddContacts(Contact[] _contacts)
        {
            foreach(var contact in _contacts)
            {
                // The contact is listed before the type check, so the contact that stops the loop
                // is itself in the list. Example: for A, X, B with X not a UcOfficeContact, the
                // list gets A and X, and B is neither listed nor subscribed.
                m_contacts.Add(contact);

                var ucOfficeContact = contact as UcOfficeContact;
                if (null == ucOfficeContact)
                    return;

                ucOfficeContact.AddSubscription();
            }
        }

        public Contact[] Contacts
        {
            get
            {
                return m_contacts.ToArray();
            }
        }

        public ContactInformationType[] LastSubscribedContactInformation
        {
            get
            {
                return m_subsriptionTypes;
            }
        }

        public ContactSubscriptionRefreshRate LastSubscribedRefreshRate
        {
            get
            {
                return m_subscriptionFreshness;
            }
        }

        /// <summary>
        /// Does nothing for a contact not in the list, and calls RemoveSubscription only while the
        /// contact still reports IsSubscribed.
        /// </summary>
        public void RemoveContact(Contact _contact)
        {
            if (! m_contacts.Remove(_contact))
                return;

            var ucOfficeContact = _contact as UcOfficeContact;
            if (null == ucOfficeContact)
                return;

            if (! ucOfficeContact.IsSubscribed)
                return;

            ucOfficeContact.RemoveSubscription();
        }

        /// <summary>
        /// Stores the parameters only; no request goes to the contacts or the server.
        /// </summary>
        public void Subscribe(ContactSubscriptionRefreshRate _subscriptionFreshness, ContactInformationType[] _contactInformationTypes)
        {
            m_subscriptionFreshness = _subscriptionFreshness;
            m_subsriptionTypes = _contactInformationTypes;
        }

        public void Unsubscribe()
        {
            // Only the refresh rate changes, to Suspended; the contacts and the stored information
            // types stay as they were.
            m_subscriptionFreshness = ContactSubscriptionRefreshRate.ContactSubscriptionRefreshRateSuspended;
        }
    }
}
