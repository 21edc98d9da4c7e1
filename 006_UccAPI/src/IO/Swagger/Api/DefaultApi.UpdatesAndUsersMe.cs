using System;
using System.Linq;
using System.Collections.Generic;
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
        /// Update permission to users
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="usersList">List of users</param>
        /// <param name="permissionId">ID of the permission</param>
        /// <param name="granted">Granted</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> UpdatePermissionForUsersAsyncWithHttpInfo(List<int?> usersList, int? permissionId, bool? granted)
        {
            // verify the required parameter 'usersList' is set
            if (usersList == null)
                throw new ApiException(400, "Missing required parameter 'usersList' when calling DefaultApi->UpdatePermissionForUsers");
            // verify the required parameter 'permissionId' is set
            if (permissionId == null)
                throw new ApiException(400, "Missing required parameter 'permissionId' when calling DefaultApi->UpdatePermissionForUsers");
            // verify the required parameter 'granted' is set
            if (granted == null)
                throw new ApiException(400, "Missing required parameter 'granted' when calling DefaultApi->UpdatePermissionForUsers");

            // The permission id is filled into the path template, while the user ids travel as the
            // JSON body and the granted flag as a query parameter.
            var localVarPath = "/permissions/{permissionId}/users";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // The header dictionary is copied from Configuration.DefaultHeader so that adding
            // Accept here never changes the shared defaults for later calls.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            // SelectHeaderContentType chooses from the listed types; with only JSON listed, the
            // body is always sent as JSON.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // A null result means no Accept header is added, so the request falls back to whatever
            // the client sends by default.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The null check is already guaranteed by the earlier guard; the value is converted to
            // text before it is substituted into the path.
            if (permissionId != null) localVarPathParams.Add("permissionId", Configuration.ApiClient.ParameterToString(permissionId)); // path parameter
            // ParameterToKeyValuePairs is given an empty collection format, so the single bool
            // becomes one "granted" query pair.
            if (granted != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "granted", granted)); // query parameter
            // A List<int?> is never a byte[], so this branch always serializes the list to JSON;
            // the else branch is only reached for raw byte bodies.
            if (usersList != null && usersList.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(usersList); // http body (model) parameter
            }
            else
            {
                localVarPostBody = usersList; // byte array
            }


            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The status code is captured before the exception check so it can be returned to the
            // caller when no exception is raised.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // Errors surface only through ExceptionFactory; if it is null or returns null, a
            // failed call returns normally with its status code.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("UpdatePermissionForUsers", localVarResponse);
                if (exception != null) throw exception;
            }

            // No body is deserialized for this call; the response carries only the status code and
            // the headers, with Data left null.
            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <summary>
        /// Assign phone numbers to user
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">ID of user</param>
        /// <param name="phoneNumberAssignments">Phone number assignments</param>
        /// <returns>List&lt;PhoneNumberAssignment&gt;</returns>
        public List<PhoneNumberAssignment> UpdatePhoneNumberAssignments (int? userId, List<PhoneNumberAssignment> phoneNumberAssignments)
        {
             // This returns only the deserialized list; use the WithHttpInfo variant when the
             // status code or headers are needed.
             ApiResponse<List<PhoneNumberAssignment>> localVarResponse = UpdatePhoneNumberAssignmentsWithHttpInfo(userId, phoneNumberAssignments);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Assign phone numbers to user
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">ID of user</param>
        /// <param name="phoneNumberAssignments">Phone number assignments</param>
        /// <returns>ApiResponse of List&lt;PhoneNumberAssignment&gt;</returns>
        public ApiResponse< List<PhoneNumberAssignment> > UpdatePhoneNumberAssignmentsWithHttpInfo (int? userId, List<PhoneNumberAssignment> phoneNumberAssignments)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->UpdatePhoneNumberAssignments");
            // verify the required parameter 'phoneNumberAssignments' is set
            if (phoneNumberAssignments == null)
                throw new ApiException(400, "Missing required parameter 'phoneNumberAssignments' when calling DefaultApi->UpdatePhoneNumberAssignments");

            // Both userId and the assignment list are required; a null for either throws
            // ApiException(400) before any request is sent.
            var localVarPath = "/users/{userId}/phonenumberconfig/phonenumbers";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The user id becomes text and replaces {userId} in the path, while the assignment
            // list is sent as the PUT body.
            if (userId != null) localVarPathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter
            if (phoneNumberAssignments != null && phoneNumberAssignments.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(phoneNumberAssignments); // http body (model) parameter
            }
            else
            {
                localVarPostBody = phoneNumberAssignments; // byte array
            }


            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // This synchronous variant blocks on CallApi, while the Async variant below builds the
            // same request but awaits CallApiAsync.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The operation name passed here lets ExceptionFactory word its error; it is
                // shared by the sync and async variants.
                Exception exception = ExceptionFactory("UpdatePhoneNumberAssignments", localVarResponse);
                if (exception != null) throw exception;
            }

            // The response body is deserialized into a List<PhoneNumberAssignment>, which becomes
            // Data in the returned ApiResponse.
            return new ApiResponse<List<PhoneNumberAssignment>>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<PhoneNumberAssignment>) Configuration.ApiClient.Deserialize(localVarResponse, typeof(List<PhoneNumberAssignment>)));
            
        }

        /// <summary>
        /// Assign phone numbers to user
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">ID of user</param>
        /// <param name="phoneNumberAssignments">Phone number assignments</param>
        /// <returns>Task of List&lt;PhoneNumberAssignment&gt;</returns>
        public async System.Threading.Tasks.Task<List<PhoneNumberAssignment>> UpdatePhoneNumberAssignmentsAsync (int? userId, List<PhoneNumberAssignment> phoneNumberAssignments)
        {
             // This awaits the WithHttpInfo variant and hands back only its Data, dropping the
             // status code and the headers.
             ApiResponse<List<PhoneNumberAssignment>> localVarResponse = await UpdatePhoneNumberAssignmentsAsyncWithHttpInfo(userId, phoneNumberAssignments);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Assign phone numbers to user
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userId">ID of user</param>
        /// <param name="phoneNumberAssignments">Phone number assignments</param>
        /// <returns>Task of ApiResponse (List&lt;PhoneNumberAssignment&gt;)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<List<PhoneNumberAssignment>>> UpdatePhoneNumberAssignmentsAsyncWithHttpInfo (int? userId, List<PhoneNumberAssignment> phoneNumberAssignments)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->UpdatePhoneNumberAssignments");
            // verify the required parameter 'phoneNumberAssignments' is set
            if (phoneNumberAssignments == null)
                throw new ApiException(400, "Missing required parameter 'phoneNumberAssignments' when calling DefaultApi->UpdatePhoneNumberAssignments");

            // This mirrors the synchronous request exactly; keep the path and the parameters in
            // step with UpdatePhoneNumberAssignmentsWithHttpInfo.
            var localVarPath = "/users/{userId}/phonenumberconfig/phonenumbers";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (userId != null) localVarPathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter
            if (phoneNumberAssignments != null && phoneNumberAssignments.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(phoneNumberAssignments); // http body (model) parameter
            }
            else
            {
                localVarPostBody = phoneNumberAssignments; // byte array
            }


            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The same operation name as the sync variant, so ExceptionFactory treats both
                // variants alike.
                Exception exception = ExceptionFactory("UpdatePhoneNumberAssignments", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<List<PhoneNumberAssignment>>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<PhoneNumberAssignment>) Configuration.ApiClient.Deserialize(localVarResponse, typeof(List<PhoneNumberAssignment>)));
            
        }

        /// <summary>
        /// Logged-in user&#39;s information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>User</returns>
        public User UsersMeGet ()
        {
             // This returns only the User; any status or header information is dropped.
             ApiResponse<User> localVarResponse = UsersMeGetWithHttpInfo();
             return localVarResponse.Data;
        }

        /// <summary>
        /// Logged-in user&#39;s information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of User</returns>
        public ApiResponse< User > UsersMeGetWithHttpInfo ()
        {

            // No parameters and no body are sent; the server works out the user from the
            // credentials in the default headers.
            var localVarPath = "/users/me";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);


            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("UsersMeGet", localVarResponse);
                if (exception != null) throw exception;
            }

            // The body is deserialized as a User; with no ExceptionFactory, an error response
            // still reaches this point.
            return new ApiResponse<User>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (User) Configuration.ApiClient.Deserialize(localVarResponse, typeof(User)));
            
        }

        /// <summary>
        /// Logged-in user&#39;s information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of User</returns>
        public async System.Threading.Tasks.Task<User> UsersMeGetAsync ()
        {
             ApiResponse<User> localVarResponse = await UsersMeGetAsyncWithHttpInfo();
             return localVarResponse.Data;

        }

        /// <summary>
        /// Logged-in user&#39;s information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (User)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<User>> UsersMeGetAsyncWithHttpInfo ()
        {

            // This is the async twin of UsersMeGetWithHttpInfo and must stay identical to it apart
            // from the awaited call.
            var localVarPath = "/users/me";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);


            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("UsersMeGet", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<User>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (User) Configuration.ApiClient.Deserialize(localVarResponse, typeof(User)));
            
        }

    }
}
