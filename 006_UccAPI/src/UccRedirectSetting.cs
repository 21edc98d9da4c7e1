using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using java.util;


namespace UccAPI
{
    /// <summary>
    /// Vergleicht Umleitungen: Rufgruppen-Umleitungen werden nach den
    /// eigenen Umleitungen einsortiert, sonst nach der Rufnummer.
    /// </summary>
    public class UccRedirectSettingComparer : IComparer<UccRedirectSetting>
    {
        #region IComparer<UccRedirectSetting> Members

        /// <summary>
        /// Any personal forwarding sorts before any group forwarding. Within the same kind, the
        /// order is ordinal by CalledNumber. Both arguments and x.CalledNumber must be non-null
        /// when the kinds match.
        /// </summary>
        public int Compare(UccRedirectSetting x, UccRedirectSetting y)
        {
            if (x.IsGroupRedirect == y.IsGroupRedirect)
                return x.CalledNumber.CompareTo(y.CalledNumber);

            // Returning 1 for a group entry places it after the personal entry it is compared
            // with.
            return x.IsGroupRedirect ? 1 : -1;
        }
        #endregion
    }
    /// <summary>
    /// Umleitung.
    /// </summary>
    [DataContract(Name = "UccRedirectSetting")]
    public class UccRedirectSetting
    {
        /// <summary>
        /// Der Konstruktor aus einem Serverobjekt.
        /// </summary>
        /// <param name="redirSet">
        /// Rufumleitungskonfiguration des Servers.
        /// </param>
        internal UccRedirectSetting(
            de.cyteren.integration.uci.java.v30.types.RedirectSetting redirSet)
        {
            CalledNumber = redirSet.getCalledNumber();
            CalledNumberId = redirSet.getCalledNumberId();
            Destination = redirSet.getDestination();
            // The server enum is mapped by its ordinal position. The constants of
            // UccRedirectSettingDestinationType must therefore stay in the same order as the
            // server's destination-type enum.
            DestinationType = (UccRedirectSettingDestinationType)
                      ((java.lang.Enum)redirSet.getDestinationType()).ordinal();
	        // The group id is copied as delivered. It is only meaningful when IsGroupRedirect is
	        // true.
	        String idmerke = redirSet.getGroupId();
            GroupId = idmerke;
            LastDestinationMailbox = redirSet.getLastDestinationMailbox();
            LastDestinationNumber = redirSet.getLastDestinationNumber();

            // The list is created before the loop, so it exists even when the server sends no
            // mailboxes.
            m_mailboxes = new List<UccMailbox>();

            // The server returns a java.util.List. It is read by index, and a null list is treated
            // as empty.
            List resultReturns = redirSet.getMailboxes();
            if (resultReturns != null)
            {
                for (int i = 0; i < resultReturns.size(); i++)
                {
                    var v30 =
                        (de.cyteren.integration.uci.java.v30.types.Mailbox)
                        resultReturns.get(i);

                    // Null entries in the server list are skipped rather than copied.
                    if (v30 != null)
                        m_mailboxes.Add(new UccMailbox(v30.getId(),
                          v30.getName()));
                }
            }
            // Sorting here keeps the mailbox list in a stable order, independent of the order the
            // server used. UccMailbox must be comparable for this call.
            m_mailboxes.Sort();
            Timeout = redirSet.getTimeout();
            // This mapping also relies on ordinal positions, so UccRedirectSettingType must follow
            // the order of the server's type enum.
            RedirectType = (UccRedirectSettingType)
                      ((java.lang.Enum)redirSet.getType()).ordinal();
            IsEnabled = redirSet.isEnabled();
            IsGroupRedirect = redirSet.isGroupRedirect();
        } // von ctor 

        #region Eigene Konstruktoren

        /// <summary>
        /// Initialisiert ein neues Objekt vom  <see cref="UccRedirectSetting"/> 
        /// </summary>
        /// <remarks>
        /// Kopierkonstruktor.
        /// </remarks>
        /// <param name="redirSet">
        /// Rufumleitungskonfiguration.
        /// </param>
        public UccRedirectSetting(UccRedirectSetting redirSet)
        {
            RedirectType = redirSet.RedirectType;
            CalledNumber = redirSet.CalledNumber;
            CalledNumberId = redirSet.CalledNumberId;
            IsGroupRedirect = redirSet.IsGroupRedirect;
            GroupId = redirSet.GroupId;
            IsEnabled = redirSet.IsEnabled;
            Timeout = redirSet.Timeout;
            Destination = redirSet.Destination;
            DestinationType = redirSet.DestinationType;
            LastDestinationMailbox = redirSet.LastDestinationMailbox;
            LastDestinationNumber = redirSet.LastDestinationNumber;

            // Each mailbox is copied into a new UccMailbox, so changes to the copy's mailboxes do
            // not reach the source object. The source's order is kept.
            m_mailboxes = new List<UccMailbox>();
            foreach (UccMailbox mbox in redirSet.Mailboxes)
                m_mailboxes.Add(new UccMailbox(mbox));
        }
        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Prüft ob die angegebene Umleitungskonfiguration identisch mit der
        /// Instanz ist.
        /// </summary>
        /// <param name="redirectSetting">
        /// Die zu prüfende Umleitungskonfiguration.
        /// </param>
        /// <returns>
        /// Gibt true zurück wenn die Umleitungskonfigurationen identische
        /// Daten haben, ansonsten false.
        /// </returns>
        public bool IsEqual(UccRedirectSetting redirectSetting)
        {
            // Strings are compared by value and are case-sensitive. Two null values count as
            // equal.
            if (CalledNumber != redirectSetting.CalledNumber)
                return false;

            if (CalledNumberId != redirectSetting.CalledNumberId)
                return false;

            if (Destination != redirectSetting.Destination)
                return false;

            if (DestinationType != redirectSetting.DestinationType)
                return false;

            if (IsGroupRedirect != redirectSetting.IsGroupRedirect)
                return false;

            if (GroupId != redirectSetting.GroupId)
                return false;

            if (Timeout != redirectSetting.Timeout)
                return false;

            if (RedirectType != redirectSetting.RedirectType)
                return false;

            if (IsEnabled != redirectSetting.IsEnabled)
                return false;

            if (LastDestinationMailbox != redirectSetting.LastDestinationMailbox)
                return false;

            if (LastDestinationNumber != redirectSetting.LastDestinationNumber)
                return false;

            // Both lists are copied before sorting, so neither instance's stored list is
            // reordered.
            List<UccMailbox> redirMailboxes = new List<UccMailbox>(m_mailboxes);
            List<UccMailbox> redirSetMailboxes =
                new List<UccMailbox>(redirectSetting.Mailboxes);

            // A difference in count ends the check early, before any sorting.
            if (redirMailboxes.Count != redirSetMailboxes.Count)
                return false;

            // Sorting makes the comparison independent of list order. For example, mailboxes [B,
            // A] and [A, B] compare as equal.
            redirMailboxes.Sort();
            redirSetMailboxes.Sort();

            for (int i = 0; i < redirMailboxes.Count; i++)
            {
                // After sorting, the lists are compared position by position on both id and name.
                if (redirMailboxes[i].MailboxId != redirSetMailboxes[i].MailboxId)
                    return false;

                if (redirMailboxes[i].MailboxName != redirSetMailboxes[i].MailboxName)
                    return false;

            }

            return true;
        }
        #endregion


        #region public properties

        /// <summary>
        /// Die Rufnummer, für die die Umleitung eingetragen wurde.
        /// </summary>
        [DataMember]
        public String CalledNumber { get; set; }

        /// <summary>
        /// Die Id der Rufnummer.
        /// </summary>
        [DataMember]
        public String CalledNumberId { get; set; }

        /// <summary>
        /// Das Ziel, bei dem der Anruf landen soll.
        /// </summary>
        /// <remarks>
        /// Die Destination kann verschiedene Werte haben:
        /// -Rufnummer
        /// -Rufgruppen-Id
        /// -Mailbox-Id
        /// -SpeedDial-Id
        /// </remarks>
        [DataMember]
        public String Destination { get; set; }

        /// <summary>
        /// Der Typ der Umleitung.
        /// </summary>
        [DataMember]
        public UccRedirectSettingDestinationType DestinationType { get; set; }

        /// <summary>
        /// Die Id der Rufgruppe wenn die Umleitung von einer Rufgruppe kommt
        /// (dann ist IsGroupRedirect=true)
        /// </summary>
        [DataMember]
        public String GroupId { get; set; }

        /// <summary>
        /// Letztes Mailbox-Ziel für die manuelle Rufumleitung.
        /// </summary>
        [DataMember]
        public String LastDestinationMailbox { get; set; }

        /// <summary>
        /// Letzte Zielnummer für die manuelle Rufumleitung.
        /// </summary>
        [DataMember]
        public String LastDestinationNumber { get; set; }

        /// <summary>
        /// Liste der Mailboxen.
        /// </summary>
        [DataMember]
        public List<UccMailbox> Mailboxes
        {
            // The getter returns a new list on each call. Adding to or removing from the result
            // does not change this object. The setter stores a copy of the value it is given.
            get { return new List<UccMailbox>(m_mailboxes); }
            set { m_mailboxes = value != null ? new List<UccMailbox>(value) : new List<UccMailbox>(); }
        }

        /// <summary>
        /// Die Verzögerung bis die Umleitung aktiv wird.
        /// </summary>
        [DataMember]
        public int Timeout { get; set; }

        /// <summary>
        /// Art der Umleitung.
        /// </summary>
        [DataMember]
        public UccRedirectSettingType RedirectType { get; set; }

        /// <summary>
        /// Ruft einen Wert ab der gibt, ob die Umleitung aktiv ist oder nicht.
        /// </summary>
        [DataMember]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Ruft einen Wert ab der gibt, ob es sich um eine Rufumgruppierung
        /// handelt oder nicht.
        /// </summary>
        [DataMember]
        public bool IsGroupRedirect { get; set; }
        #endregion

        #region Private Felder

        /// <summary>
        /// This list is assigned in the constructors and in the Mailboxes setter.
        /// </summary>
        private List<UccMailbox> m_mailboxes;
        #endregion
    }
}
