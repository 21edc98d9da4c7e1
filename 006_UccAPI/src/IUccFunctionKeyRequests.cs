/*
 * WCF contract for function keys: listing them, searching, pressing them, and reading their
 * redirection settings, call info and images. Each search, and each redirection or call-info
 * lookup, has a blocking form that returns its result and an Async form that returns void, so an
 * Async result has to reach the caller some other way. Searches take a caller-chosen searchId, and
 * TerminateSearchRequest takes the same kind of ID. includeAvatar decides whether search results
 * carry avatar data.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Drawing;
using System.IO;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccFunctionKeyRequests", SessionMode = SessionMode.Required)]
    public interface IUccFunctionKeyRequests
    {
        [OperationContract]
        List<UccFunctionKey> GetFunctionKeys();

        [OperationContract]
        UccFunctionKeySearchResult SearchFunctionKeys(String searchTerm, String searchId, bool includeAvatar);

        [OperationContract]
        UccFunctionKeySearchResult SearchFunctionKeysByJabberId(String searchTerm, String searchId, bool includeAvatar);

        [OperationContract]
        UccFunctionKeySearchResult SearchFunctionKeysByEmail(String searchTerm, String searchId, bool includeAvatar);
        [OperationContract]
        void SearchFunctionKeysAsync(String searchTerm, String searchId, bool includeAvatar);

        [OperationContract]
        void SearchFunctionKeysByJabberIdAsync(String searchTerm, String searchId, bool includeAvatar);

        [OperationContract]
        void SearchFunctionKeysByEmailAsync(String searchTerm, String searchId, bool includeAvatar);

        [OperationContract]
        void TerminateSearchRequest(string searchId);

        /// <summary>
        /// param is passed along with the key press as a plain string.
        /// </summary>
        [OperationContract]
        void PressKey(String functionKeyId, String param);

        [OperationContract]
        void GetRedirectionSettingsForKeyAsync(String functionKeyId);

        [OperationContract]
        List<UccRedirectSetting> GetRedirectionSettingsForKey(String functionKeyId);

        [OperationContract]
        void GetCallInfoForKeyAsync(String functionKeyId);

        [OperationContract]
        List<UccCallInfo> GetCallInfoForKey(String functionKeyId);

        [OperationContract]
        Stream GetImageStreamForKey(String functionKeyId);

        /// <summary>
        /// This method has no OperationContract attribute, so it is not exposed as a WCF operation;
        /// GetImageStreamForKey is the operation that returns a key's image remotely.
        /// </summary>
        Image GetImageForKey(String functionKeyId);
    }
}
