/*
 * Minimal COM conversation manager: AddConversation, JoinConference and the Conversations,
 * PreviousConversationsManagers and VoiceMailsManager properties throw NotImplementedException,
 * and the three events are declared but not raised in this class. SummarizerStates is the only
 * member that returns a value.
 */
using Microsoft.Office.Uc;
using System;
using System.Runtime.InteropServices;

namespace UcClient
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_IConversationManagerEvents))]
    [ComVisible(true)]
    public class UcOfficeConversationManager : ConversationManager, IConversationManager, _IConversationManagerEvents_Event
    {
        public Conversation AddConversation()
        {
            throw new NotImplementedException();
        }

        public ConversationCollection Conversations
        {
            get { throw new NotImplementedException(); }
        }

        public Conversation JoinConference(string _conferenceUrl)
        {
            throw new NotImplementedException();
        }

        public event _IConversationManagerEvents_OnConversationAddedEventHandler OnConversationAdded;

        public event _IConversationManagerEvents_OnConversationRemovedEventHandler OnConversationRemoved;

        public event _IConversationManagerEvents_OnSummarizerStatesChangedEventHandler OnSummarizerStatesChanged;

        public PreviousConversationsManagerDictionary PreviousConversationsManagers
        {
            get { throw new NotImplementedException(); }
        }

        public ConversationSummarizerStates SummarizerStates
        {
            // All 32 bits are set, so a flag test against this value succeeds for any flag the
            // enum defines; unchecked lets the constant 0xffffffff be cast even when the enum's
            // underlying type is signed.
            get { return unchecked((ConversationSummarizerStates)0xffffffff); }
        }

        public VoiceMailsManager VoiceMailsManager
        {
            get { throw new NotImplementedException(); }
        }
    }
}
