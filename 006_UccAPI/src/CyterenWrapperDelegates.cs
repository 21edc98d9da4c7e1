/*
 * Callback signatures for chat history, roster loading, login and presence, file transfer
 * progress, fax dialogs, serial faxing, app launch and remote-control requests. Each is an
 * ordinary delegate type, so an event declared with one can hold several handlers, which run in
 * the order they were added.
 */
using System;
using System.Collections.Generic;

namespace UccAPI
{
    public delegate void NewChatHistoryBuddyHandler
        (UccChatHistoryBuddy newBuddy);

    /// <summary>
    /// Receives only a 64-bit key, not a session object, unlike NewChatHistoryBuddyHandler above,
    /// which receives the new buddy itself.
    /// </summary>
    public delegate void NewChatHistorySessionHandler 
        (Int64 buddyKey);

    public delegate void NewChatHistoryMessageHandler 
        (Int64 sessionKey);

    public delegate void OnRosterLoadedEventHandler(
        String ownJabberId, String ownXmppDoamain
    );

    public delegate void OnChatClientLoginEventHandler(
        Boolean loggedIn, string ownJabberId, string ownXmppDoamain,
        UccXmppPresenceState presenceState, string presenceMessage
    );

    public delegate void OnChatClientPresenceUpdatedEventHandler(
        UccXmppPresenceState presenceState, string presenceMessage
    );

    /// <summary>
    /// isFinished is passed separately from the progress value, so a handler learns of completion
    /// from the flag rather than from the number.
    /// </summary>
    public delegate void OnFileTransferProgressChangedHandler(
        string streamId, int fileTransferProgress, bool isFinished
    );

    public delegate void PrintToFaxDialogEventHandler(
        String calledAddress, String faxId, String textFile, System.Collections.Generic.List<String> pdfFiles,
        Boolean deletePdfAfterSent
    );

    public delegate void SendSerialFaxEventHandler(
        String serialFaxInputFile, String serialFaxOutputFile, Boolean deletePdfAfterSent,
        int countOfConcurrentSerialFaxes
    );

    public delegate void LaunchNeonAppEventHandler(
        String neonMeetingId);

    public delegate void RemoteControlRequestFromPeer(
        String fullJabberIdOfPeer,
        Boolean enable
    );
}
