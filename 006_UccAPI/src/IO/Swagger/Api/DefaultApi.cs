using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class DefaultApi : IDefaultApi, IApiAccessor
    {
        /// <summary>
        /// Sends DELETE /users/{userId} and returns the status and headers with no data. A null
        /// userId throws ApiException with code 400 before anything is built or sent, so no request
        /// reaches the server.
        /// </summary>
        public ApiResponse<object> DeleteUserWithHttpInfo (int? userId)
        {
            
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->DeleteUser");
            
            // The placeholder name here and the "userId" key added to pathParams below are the
            // same literal and must be renamed together.
            var path = "/users/{userId}";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // This is a new dictionary seeded from the shared defaults, so adding Accept below
            // changes only this request and not Configuration.DefaultHeader. Dictionary.Add throws
            // ArgumentException on an existing key, so DefaultHeader must not already hold an
            // "Accept" entry whenever the selected accept value is non-null.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // These operations send no body, so postBody stays null and formParams and fileParams
            // stay empty.
            Object postBody = null;

            // A content type is still chosen and passed to CallApi, even though the request
            // carries no body.
            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            // The null test always passes at this point, since a null userId has already thrown
            // above. ParameterToString supplies the text for the {userId} segment.
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.DELETE, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // The status code is recorded here but never tested. Whether a non-success reply
            // throws is left entirely to ExceptionFactory. With ExceptionFactory null, a failed
            // delete returns normally, and the caller must read StatusCode on the ApiResponse to
            // notice it.
            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                // The operation name is the same string in the blocking and awaitable forms, so
                // one factory treats both alike. The factory may return null to let the response
                // through, or an exception to be thrown here.
                Exception exception = ExceptionFactory("DeleteUser", response);
                if (exception != null) throw exception;
            }
            
            // Enumerable.ToDictionary throws ArgumentException if two response headers share a
            // name, so a reply with a repeated header fails here even after the delete itself went
            // through. Data is passed as null because this operation reads no body.
            return new ApiResponse<object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
            
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task DeleteUserAsync (int? userId)
        {
            
            // The ApiResponse is discarded here. An ApiException or an exception from
            // ExceptionFactory still reaches the caller through the await.
            await DeleteUserAsyncWithHttpInfo(userId);
                
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<object>> DeleteUserAsyncWithHttpInfo (int? userId)
        {
            
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->DeleteUser");
            
            // This body repeats DeleteUserWithHttpInfo step for step, using CallApiAsync instead
            // of CallApi. A change to either one must be made to the other.
            var path = "/users/{userId}";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.DELETE, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("DeleteUser", response);
                if (exception != null) throw exception;
            }
            
            return new ApiResponse<object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
            
        }

        /// <summary>
        /// Deletes a voicemailbox
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="voicemailboxid">The ID of the voicemailbox.</param>
        public void DeleteVoicemailbox (int? voicemailboxid)
        {
             // The ApiResponse is discarded, so a failure reaches the caller only as an exception.
             // With no ExceptionFactory, a failed delete passes silently.
             DeleteVoicemailboxWithHttpInfo(voicemailboxid);
        }

        /// <summary>
        /// Deletes a voicemailbox
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="voicemailboxid">The ID of the voicemailbox.</param>
        public ApiResponse<object> DeleteVoicemailboxWithHttpInfo (int? voicemailboxid)
        {
            
            // verify the required parameter 'voicemailboxid' is set
            if (voicemailboxid == null)
                throw new ApiException(400, "Missing required parameter 'voicemailboxid' when calling DefaultApi->DeleteVoicemailbox");
            
            // The placeholder and the "voicemailboxid" pathParams key below must stay the same
            // literal.
            var path = "/voicemailboxes/{voicemailboxid}";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            if (voicemailboxid != null) pathParams.Add("voicemailboxid", Configuration.ApiClient.ParameterToString(voicemailboxid)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.DELETE, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // As in DeleteUser, a non-success status throws only when ExceptionFactory returns an
            // exception. Otherwise it is handed back in the ApiResponse.
            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("DeleteVoicemailbox", response);
                if (exception != null) throw exception;
            }
            
            // A repeated response header name makes ToDictionary throw here. Data is null because
            // no body is read.
            return new ApiResponse<object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
            
        }

        /// <summary>
        /// Deletes a voicemailbox
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="voicemailboxid">The ID of the voicemailbox.</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task DeleteVoicemailboxAsync (int? voicemailboxid)
        {
             await DeleteVoicemailboxAsyncWithHttpInfo(voicemailboxid);
                
        }

        /// <summary>
        /// Deletes a voicemailbox
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="voicemailboxid">The ID of the voicemailbox.</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<object>> DeleteVoicemailboxAsyncWithHttpInfo (int? voicemailboxid)
        {
            
            // verify the required parameter 'voicemailboxid' is set
            if (voicemailboxid == null)
                throw new ApiException(400, "Missing required parameter 'voicemailboxid' when calling DefaultApi->DeleteVoicemailbox");
            
            // This mirrors DeleteVoicemailboxWithHttpInfo with CallApiAsync; keep the two in step.
            var path = "/voicemailboxes/{voicemailboxid}";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            if (voicemailboxid != null) pathParams.Add("voicemailboxid", Configuration.ApiClient.ParameterToString(voicemailboxid)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.DELETE, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                // This uses the same operation name as the blocking form, so the factory's
                // decision is the same for both.
                Exception exception = ExceptionFactory("DeleteVoicemailbox", response);
                if (exception != null) throw exception;
            }
            
            return new ApiResponse<object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
            
        }

        /// <summary>
        /// Accounts List
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;Account&gt;</returns>
        public List<Account> GetAccountsList ()
        {
             ApiResponse<List<Account>> localVarResponse = GetAccountsListWithHttpInfo();
             // Only Data is returned. The status code and headers are dropped, so a caller that
             // needs them should use the WithHttpInfo form.
             return localVarResponse.Data;
        }

        /// <summary>
        /// Accounts List
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;Account&gt;</returns>
        public ApiResponse< List<Account> > GetAccountsListWithHttpInfo ()
        {
            
            // This operation takes no parameters, so pathParams and queryParams are sent empty.
            var path = "/accounts";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetAccountsList", response);
                if (exception != null) throw exception;
            }
            
            // Deserialization runs only after the factory check, so a reply the factory rejects is
            // never parsed. A reply it lets through is parsed as a list whatever its status.
            return new ApiResponse<List<Account>>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<Account>) Configuration.ApiClient.Deserialize(response, typeof(List<Account>)));
            
            
        }

        /// <summary>
        /// Accounts List
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;Account&gt;</returns>
        public async System.Threading.Tasks.Task<List<Account>> GetAccountsListAsync ()
        {
             ApiResponse<List<Account>> localVarResponse = await GetAccountsListAsyncWithHttpInfo();
             return localVarResponse.Data;

        }

        /// <summary>
        /// Accounts List
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;Account&gt;)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<List<Account>>> GetAccountsListAsyncWithHttpInfo ()
        {
            
            // This mirrors GetAccountsListWithHttpInfo with CallApiAsync; keep the two in step.
            var path = "/accounts";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetAccountsList", response);
                if (exception != null) throw exception;
            }
            
            return new ApiResponse<List<Account>>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<Account>) Configuration.ApiClient.Deserialize(response, typeof(List<Account>)));
            
            
        }

        /// <summary>
        /// Retrieves an avatar
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">The ID of the user. Use &#39;system&#39; for the system install avatar.</param>
        /// <returns>byte[]</returns>
        public byte[] GetAvatar (int? userId)
        {
             // Only the image bytes are returned. The headers, including the content type the
             // server chose, are dropped here.
             ApiResponse<byte[]> localVarResponse = GetAvatarWithHttpInfo(userId);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Retrieves an avatar
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">The ID of the user. Use &#39;system&#39; for the system install avatar.</param>
        /// <returns>ApiResponse of byte[]</returns>
        public ApiResponse< byte[] > GetAvatarWithHttpInfo (int? userId)
        {
            
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetAvatar");
            
            // A null userId throws ApiException with code 400 before this path is used.
            var path = "/users/{userId}/avatar";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "image/png", "image/jpeg", "image/gif" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            // The null test always passes here, since a null userId has already thrown.
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetAvatar", response);
                if (exception != null) throw exception;
            }
            
            // Deserialize is asked for byte[], so the image body is returned as bytes and not
            // parsed as JSON.
            return new ApiResponse<byte[]>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (byte[]) Configuration.ApiClient.Deserialize(response, typeof(byte[])));
            
            
        }

        /// <summary>
        /// Retrieves an avatar
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">The ID of the user. Use &#39;system&#39; for the system install avatar.</param>
        /// <returns>Task of byte[]</returns>
        public async System.Threading.Tasks.Task<byte[]> GetAvatarAsync (int? userId)
        {
             ApiResponse<byte[]> localVarResponse = await GetAvatarAsyncWithHttpInfo(userId);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Retrieves an avatar
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">The ID of the user. Use &#39;system&#39; for the system install avatar.</param>
        /// <returns>Task of ApiResponse (byte[])</returns>
        public async System.Threading.Tasks.Task<ApiResponse<byte[]>> GetAvatarAsyncWithHttpInfo (int? userId)
        {
            
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetAvatar");
            
            // This mirrors GetAvatarWithHttpInfo with CallApiAsync, including the image Accept
            // list; keep the two in step.
            var path = "/users/{userId}/avatar";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "image/png", "image/jpeg", "image/gif" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetAvatar", response);
                if (exception != null) throw exception;
            }
            
            return new ApiResponse<byte[]>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (byte[]) Configuration.ApiClient.Deserialize(response, typeof(byte[])));
            
            
        }

        /// <summary>
        /// Get a call service or service package&#39;s details
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="serviceId">The ID of the service.</param>
        /// <returns>CallService</returns>
        public CallService GetCallService (int? serviceId)
        {
             // The same endpoint serves both call services and service packages, so the returned
             // CallService may describe either.
             ApiResponse<CallService> localVarResponse = GetCallServiceWithHttpInfo(serviceId);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Get a call service or service package&#39;s details
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="serviceId">The ID of the service.</param>
        /// <returns>ApiResponse of CallService</returns>
        public ApiResponse< CallService > GetCallServiceWithHttpInfo (int? serviceId)
        {
            
            // verify the required parameter 'serviceId' is set
            if (serviceId == null)
                throw new ApiException(400, "Missing required parameter 'serviceId' when calling DefaultApi->GetCallService");
            
            // A null serviceId throws ApiException with code 400 before this path is used. The
            // placeholder must match the "serviceId" pathParams key below.
            var path = "/callservices/{serviceId}";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            if (serviceId != null) pathParams.Add("serviceId", Configuration.ApiClient.ParameterToString(serviceId)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetCallService", response);
                if (exception != null) throw exception;
            }
            
            // Parsing happens only when ExceptionFactory is null or returns null for this
            // response.
            return new ApiResponse<CallService>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (CallService) Configuration.ApiClient.Deserialize(response, typeof(CallService)));
            
            
        }

        /// <summary>
        /// Get a call service or service package&#39;s details
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="serviceId">The ID of the service.</param>
        /// <returns>Task of CallService</returns>
        public async System.Threading.Tasks.Task<CallService> GetCallServiceAsync (int? serviceId)
        {
             ApiResponse<CallService> localVarResponse = await GetCallServiceAsyncWithHttpInfo(serviceId);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Get a call service or service package&#39;s details
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="serviceId">The ID of the service.</param>
        /// <returns>Task of ApiResponse (CallService)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<CallService>> GetCallServiceAsyncWithHttpInfo (int? serviceId)
        {
            
            // verify the required parameter 'serviceId' is set
            if (serviceId == null)
                throw new ApiException(400, "Missing required parameter 'serviceId' when calling DefaultApi->GetCallService");
            
            // This mirrors GetCallServiceWithHttpInfo with CallApiAsync; keep the two in step.
            var path = "/callservices/{serviceId}";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            if (serviceId != null) pathParams.Add("serviceId", Configuration.ApiClient.ParameterToString(serviceId)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetCallService", response);
                if (exception != null) throw exception;
            }
            
            return new ApiResponse<CallService>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (CallService) Configuration.ApiClient.Deserialize(response, typeof(CallService)));
            
            
        }

        /// <summary>
        /// Returns call services or service packages
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="type">Filter by the type of services to return.  One of: userbytype|callservice|servicepackage (optional)</param>
        /// <returns>List&lt;CallService&gt;</returns>
        public List<CallService> GetCallServices (string type = null)
        {
             // A null type sends no filter at all.
             ApiResponse<List<CallService>> localVarResponse = GetCallServicesWithHttpInfo(type);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Returns call services or service packages
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="type">Filter by the type of services to return.  One of: userbytype|callservice|servicepackage (optional)</param>
        /// <returns>ApiResponse of List&lt;CallService&gt;</returns>
        public ApiResponse< List<CallService> > GetCallServicesWithHttpInfo (string type = null)
        {
            
            // Unlike the single-item read, this path has no placeholder, so pathParams stays empty
            // and the only input travels in the query string.
            var path = "/callservices";
              
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            string[] contentTypes = new string[] {"application/json"};
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // HTTP header `Accept`
            String[] accepts = new String[] { "application/json" };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);

            // Only a null type omits the query parameter. An empty string is not null and is still
            // passed on. The value is not checked against the listed type names, so any string is
            // forwarded as given.
            if (type != null) queryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "type", type)); // query parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
                
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetCallServices", response);
                if (exception != null) throw exception;
            }
            
            // The list is parsed only after the factory check, as in the other reads. A repeated
            // response header name makes ToDictionary throw before parsing.
            return new ApiResponse<List<CallService>>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<CallService>) Configuration.ApiClient.Deserialize(response, typeof(List<CallService>)));
            
            
        }

        /// <summary>
        /// Returns call services or service packages
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="type">Filter by the type of services to return.  One of: userbytype|callservice|servicepackage (optional)</param>
        /// <returns>Task of List&lt;CallService&gt;</returns>
        public async System.Threading.Tasks.Task<List<CallService>> GetCallServicesAsync (string type = null)
        {
             // Only Data is returned; the status and headers are dropped.
             ApiResponse<List<CallService>> localVarResponse = await GetCallServicesAsyncWithHttpInfo(type);
             return localVarResponse.Data;

        }
    }
}
