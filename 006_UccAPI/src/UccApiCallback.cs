/*
 * Delegate signatures for callbacks: chat history import counts and database load state, remote
 * commands by Jabber id, and contact name search results returned with their search string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;
using UccAPI;
namespace UccAPI
{
    public delegate void ChatHistoryImportedHandler(string path, long importedFileCount, long failedFileCount, long importedMessagesCount);
    public delegate void ChatHistoryLoadedHandler(bool isDatabaseOpen);
    public delegate void CommandEventFromRemoteHandler(string fromJabberId, string commandName);
    public delegate void FindContactsByNameCallback(string searchString, List < UccResolvedContact> resolvedContacts);
}
