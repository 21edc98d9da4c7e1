using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Uc;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// Entry point Office uses to start conversations. An audio or video request becomes a phone
    /// call through the server connection, and an IM request becomes a one-to-one or group chat.
    /// The returned window object is a placeholder whose members all throw NotImplementedException.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class UcOfficeAutomation : IAutomation
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        private UcOfficeContactManager m_contactManager = null;
        private UccServerConnection m_serverConnection = null;
        /// <summary>
        /// A single window instance is created up front and returned from every StartConversation
        /// call.
        /// </summary>
        private UcOfficeConversationWindow m_window = new UcOfficeConversationWindow();

        internal UcOfficeAutomation(UcOfficeContactManager contactManager, UccServerConnection serverConnection)
        {
            m_contactManager = contactManager;
            m_serverConnection = serverConnection;
        }

        /// <summary>
        /// Gets the conversation window.
        /// </summary>
        /// <param name="_conversation">The conversation.</param>
        /// <returns></returns>
        public ConversationWindow GetConversationWindow(Conversation _conversation)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Joins an existing conference.
        /// </summary>
        /// <param name="_conferenceUrl">The conference URL.</param>
        /// <returns></returns>
        public ConversationWindow JoinConference(string _conferenceUrl)
        {
            throw new NotImplementedException();
        }

        #region Not Implemented

        /// <summary>
        /// Joins an existing conference.
        /// </summary>
        /// <param name="_conferenceUrl">The ConferenceUrl to retreive the conversation to</param>
        /// <param name="_parentHWND">The parent handle of the conversation window</param>
        /// <param name="_callback">The callback for the operation (whose UIHandle method needs to be sent via idispatch).</param>
        /// <param name="_state">Internal state information to be passed to the caller when the asynchronous operation is completed</param>
        /// <returns>An asynchronous operation object.</returns>
        public AsynchronousOperation JoinConferenceEx(string _conferenceUrl, long _parentHWND = 0,
            [MarshalAs(UnmanagedType.IUnknown), IUnknownConstantAttribute] object _callback = null, object _state = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shows a wizard to search contact.
        /// </summary>
        /// <param name="_contactEmail">The pre-filled contact email to search inside the wizard.</param>
        public void LaunchAddContactWizard(string _contactEmail = "0")
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Starts a Microsoft Lync Windows conversation.
        /// </summary>
        /// <param name="_conversationModes">One or a set of the <see cref="Microsoft.Office.Uc.AutomationModalities" /> Enumeration values that indicates the modes in which the conversation is started.</param>
        /// <param name="_participantUris">The URIs of the participants to the conversation.</param>
        /// <param name="_contextTypes">TBD</param>
        /// <param name="_contextDatas">TBD</param>
        /// <returns>A conversation window.</returns>
        public ConversationWindow StartConversation(Microsoft.Office.Uc.AutomationModalities _conversationModes, string[] _participantUris, Microsoft.Office.Uc.AutomationModalitySettings[] _contextTypes, object[] _contextDatas)
        {
            // An empty participant list returns null before anything is dialled or opened. A null
            // array would throw here instead.
            if (_participantUris.Length == 0)
                return null;


            var phoneNumbersToCall = new List<string>();
            var jidToChat = new List<string>();

            // check if a phone number has been passed along in the context data array
            bool phoneNumberPassed = false;
            // Context arrays that are null, or whose lengths differ, are skipped. The exception
            // handler also covers nulls, so a malformed context never stops the conversation from
            // starting.
            try
            {
                if (_contextTypes.Length == _contextDatas.Length)
                {
                    int currentIndex = 0;
                    foreach (AutomationModalitySettings asType in _contextTypes)
                    {
                        if (asType == AutomationModalitySettings.AMS_PHONE_NUMBER)
                        {
                            // Non-string or empty data for a phone-number slot is ignored, so it
                            // does not count as a passed number.
                            var contextData = _contextDatas[currentIndex] as string;
                            if (!String.IsNullOrEmpty(contextData))
                            {
                                phoneNumbersToCall.Add(contextData);
                                phoneNumberPassed = true;
                            }
                        }
                        ++currentIndex;
                    }
                }
            }
            catch (Exception)
            {
            }

            // get all primary phone numbers from the contacts
            foreach (String participantUri in _participantUris)
            {
                var contact = m_contactManager.GetContactByUri(participantUri) as UcOfficeContact;
                if (contact != null)
                {
                    // Explicit numbers from the context take priority. Once any number was passed,
                    // the participants' primary numbers are not added.
                    if (!phoneNumberPassed)
                    {
                        var phoneNumber = contact.PrimaryPhoneNumber;
                        if (!String.IsNullOrEmpty(phoneNumber))
                        {
                            phoneNumbersToCall.Add(phoneNumber);
                        }
                    }

                    // Jabber IDs are collected for every resolved contact regardless of the
                    // requested mode. Unresolved URIs are skipped silently.
                    var jid = contact.JabberId;
                    if (!String.IsNullOrEmpty(jid))
                    {
                        jidToChat.Add(jid);
                    }
                }
            }


            // Only an exact single mode is matched. A combined flag value such as audio together
            // with IM falls to default and does nothing.
            switch (_conversationModes)
            {
                case AutomationModalities.AM_VIDEO:
                case AutomationModalities.AM_AUDIO:
                    // standard call
                    if (phoneNumbersToCall.Count == 1)
                    {
                        m_logger.Info("Place call to: {0}", phoneNumbersToCall[0]);
                        m_serverConnection.PlaceCallEx(phoneNumbersToCall[0], UccPhoneNumberSource.IsFromUnknownSource, true);
                    }
                    else if (phoneNumbersToCall.Count > 1)
                    {
                        // With several numbers, only the first is called. The remaining numbers
                        // are not dialled.
                        m_logger.Info("Place call to: {0}", phoneNumbersToCall[0]);
                        m_serverConnection.PlaceCallEx(phoneNumbersToCall[0], UccPhoneNumberSource.IsFromUnknownSource, true);
                    }
                    break;

                case AutomationModalities.AM_IM:
                    if (jidToChat.Count == 1)
                    {
                        // A single participant opens a one-to-one chat. More than one participant
                        // opens a group chat and invites each participant.
                        m_serverConnection.CreateChatSession(jidToChat[0], true);
                    }
                    else if (jidToChat.Count > 1)
                    {
                        // muc chat
                        var mucSessionId = m_serverConnection.CreateMultiUserChatSession("Test");
                        foreach (string jid in jidToChat)
                        {
                            m_serverConnection.InviteToMultiUserChat(mucSessionId, jid, false);                            
                        }

                    }
                    break;

                default: break;
            }


            // The placeholder window is returned even when nothing was started, for example when
            // no numbers or IDs resolved.
            return m_window;
        }

        /// <summary>
        /// Starts a Microsoft Lync Windows conversation.
        /// </summary>
        /// <param name="_callback">The callback for the operation (whose UIHandle method needs to be sent via idispatch).</param>
        /// <param name="_conversationMode">One or a set of the AutomationModalities Enumeration values that indicates the modes in which the conversation is started.</param>
        /// <param name="_participantUris">The URIs of the participants to the conversation.</param>
        /// <param name="_contextTypes">TBD</param>
        /// <param name="_contextDatas">TBD</param>
        /// <param name="_state">Internal state information to be passed to the caller when the asynchronous operation is completed</param>
        /// <returns>An asynchronous operation object.</returns>
        public AsynchronousOperation StartConversationEx(Microsoft.Office.Uc.AutomationModalities _conversationModes, string[] _participantUris, Microsoft.Office.Uc.AutomationModalitySettings[] _contextTypes, object[] _contextDatas, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstantAttribute] object _callback, object _state)
        {
            throw new NotImplementedException();
        }
    }
}
