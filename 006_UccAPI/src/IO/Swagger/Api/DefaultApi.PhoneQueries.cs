/*
 * Wraps GET requests for phone configurations, phone numbers and phone or number assignments as
 * members of the partial DefaultApi class. Most operations come as four members: a sync and an
 * async method that return only the payload, each delegating to a WithHttpInfo method that does
 * the real work. That method rejects null required ids, fills path or query parameters, copies the
 * default headers, sends through Configuration.ApiClient, lets ExceptionFactory turn the response
 * into an exception, and wraps the status, headers and deserialized body in an ApiResponse. Calls
 * share only Configuration and ExceptionFactory; every request builds its own parameter
 * collections.
 */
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
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<ApiResponse<object>>GetPhoneAssignmentAsyncWithHttpInfo (int? userId, int? phoneId)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetPhoneAssignment");
            // verify the required parameter 'phoneId' is set
            if (phoneId == null)
                throw new ApiException(400, "Missing required parameter 'phoneId' when calling DefaultApi->GetPhoneAssignment");

            // The braces mark the placeholders that the pathParams keys added below must match
            // exactly, so renaming "userId" or "phoneId" in either place means renaming it in
            // both.
            var path_ = "/users/{userId}/phoneconfig/phones/{phoneId}";
            // Maps placeholder names to string values. For example, userId 42 and phoneId 7 give
            // entries "userId" and "phoneId" holding ApiClient.ParameterToString of 42 and 7.
            var pathParams = new Dictionary<String, String>(); ;
            // This operation has no query, form or file parts, but CallApiAsync takes every
            // collection positionally, so each one is passed empty rather than omitted.
            var queryParams_ = new List<KeyValuePair<String, String>>();
            // The Dictionary copy constructor gives this request its own header set, so adding
            // Accept below leaves Configuration.DefaultHeader unchanged for later calls.
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // Stays null because a GET request here carries no body.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            // The content type is picked from the single JSON entry and forwarded to CallApiAsync
            // even though no body is sent.
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            // Chooses an Accept value from the JSON-only list. The result may be null, which the
            // next line checks for.
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // The header is added only when a value was selected. Dictionary.Add throws if
            // DefaultHeader already holds an identical "Accept" key.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter
            // Both ids have already passed the null checks at the top, so each placeholder gets a
            // value here.
            if (phoneId != null) pathParams.Add("phoneId", Configuration.ApiClient.ParameterToString(phoneId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // Casting the HttpStatusCode enum gives its numeric code; for example, NotFound
            // becomes 404. It is read once and reused in the result.
            int statusCode_ = (int) response_.StatusCode;

            // With no ExceptionFactory set, no status is treated as an error here, so a failing
            // response still returns normally with its status code.
            if (ExceptionFactory != null)
            {
                // The operation name lets one shared factory tell endpoints apart when it decides
                // from the response whether to fail.
                Exception exception_ = ExceptionFactory("GetPhoneAssignment", response_);
                // A null return means the factory accepts the response, and execution goes on to
                // build the result.
                if (exception_ != null) throw exception_;
            }

            // No body is deserialized: the ApiResponse carries only the status code and headers,
            // with Data null, so callers learn the outcome from the status alone.
            return new ApiResponse<object>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null
                );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>PhoneConfig</returns>
        public PhoneConfig GetPhoneConfig (int? userId)
        {
            // Keeps only Data and drops the status and headers. Exceptions from the WithHttpInfo
            // call, including the 400 ApiException for a null userId, propagate unchanged.
            return GetPhoneConfigWithHttpInfo(userId).Data;
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of PhoneConfig</returns>
        public ApiResponse< PhoneConfig > GetPhoneConfigWithHttpInfo (int? userId)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetPhoneConfig");

            // This path has one placeholder, filled from userId, and addresses a user's whole
            // phone configuration rather than a single phone.
            var path_ = "/users/{userId}/phoneconfig";
            // Gets only a "userId" entry; a userId of 42 maps "userId" to ParameterToString of 42.
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            // A fresh copy of the defaults, so the Accept header added below stays local to this
            // request.
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // A GET carries no body, so this stays null.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            // Chosen from the single JSON entry and passed to CallApi even though no body is sent.
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // Accept is set only when SelectHeaderAccept returned a value.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // The numeric status, for example 200 for OK, goes into the ApiResponse unchanged.
            int statusCode_ = (int) response_.StatusCode;

            // If ExceptionFactory is unset, even an error status reaches deserialization below.
            if (ExceptionFactory != null)
            {
                // The operation name "GetPhoneConfig" is shared with the async variant, so one
                // factory rule covers both.
                Exception exception_ = ExceptionFactory("GetPhoneConfig", response_);
                // Throwing here skips deserialization, so the caller never sees a partly built
                // result.
                if (exception_ != null) throw exception_;
            }

            // Headers become a name-to-string map through ToDictionary, which throws if two
            // headers share a name. A null from Deserialize casts to null Data, while any other
            // type makes the cast throw InvalidCastException.
            return new ApiResponse<PhoneConfig>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneConfig) Configuration.ApiClient.Deserialize(response_, typeof(PhoneConfig)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of PhoneConfig</returns>
        public async System.Threading.Tasks.Task<PhoneConfig> GetPhoneConfigAsync (int? userId)
        {
             // Awaiting the WithHttpInfo task means a validation or factory exception is raised
             // here, at the await.
             ApiResponse<PhoneConfig> localVarResponse = await GetPhoneConfigAsyncWithHttpInfo(userId);
             // Only the deserialized PhoneConfig is passed back; the status code and headers are
             // dropped.
             return localVarResponse.Data;

        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (PhoneConfig)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<PhoneConfig>>GetPhoneConfigAsyncWithHttpInfo (int? userId)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetPhoneConfig");

            // Same template as the synchronous GetPhoneConfigWithHttpInfo; both serve one
            // operation and must change together.
            var path_ = "/users/{userId}/phoneconfig";
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            // Copied per call, so concurrent async requests never share one header dictionary.
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            // The content type is chosen the same way as in the synchronous variant.
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // Skips the header when no Accept value was selected.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // Read after the await completes, so it reflects the finished response.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // The same name the sync variant passes, so the factory cannot tell the two apart.
                Exception exception_ = ExceptionFactory("GetPhoneConfig", response_);
                if (exception_ != null) throw exception_;
            }

            // Deserializes into PhoneConfig exactly as the synchronous variant does, so both
            // return equal data for equal responses.
            return new ApiResponse<PhoneConfig>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneConfig) Configuration.ApiClient.Deserialize(response_, typeof(PhoneConfig)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>PhoneNumber</returns>
        public PhoneNumber GetPhoneNumber (int? phoneNumberId)
        {
            // Returns only the deserialized PhoneNumber. A null phoneNumberId fails with a 400
            // ApiException before any request is sent.
            return GetPhoneNumberWithHttpInfo(phoneNumberId).Data;
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of PhoneNumber</returns>
        public ApiResponse< PhoneNumber > GetPhoneNumberWithHttpInfo (int? phoneNumberId)
        {
            // verify the required parameter 'phoneNumberId' is set
            if (phoneNumberId == null)
                throw new ApiException(400, "Missing required parameter 'phoneNumberId' when calling DefaultApi->GetPhoneNumber");

            // This path is not scoped to a user: a number is addressed by its own id, and
            // "phoneNumberId" must match the key added below.
            var path_ = "/phonenumbers/{phoneNumberId}";
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // No body is sent for this GET.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            // The content type is selected from the single JSON entry, as in the other operations.
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // The Accept header is added only for a non-null selection.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (phoneNumberId != null) pathParams.Add("phoneNumberId", Configuration.ApiClient.ParameterToString(phoneNumberId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // The numeric code, for example 200, is kept for the result.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // "GetPhoneNumber" identifies this endpoint to the factory for both the sync and
                // async forms.
                Exception exception_ = ExceptionFactory("GetPhoneNumber", response_);
                if (exception_ != null) throw exception_;
            }

            // The body is deserialized as a single PhoneNumber. If no factory rejected an error
            // response, whatever Deserialize makes of that body ends up in Data.
            return new ApiResponse<PhoneNumber>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneNumber) Configuration.ApiClient.Deserialize(response_, typeof(PhoneNumber)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of PhoneNumber</returns>
        public async System.Threading.Tasks.Task<PhoneNumber> GetPhoneNumberAsync (int? phoneNumberId)
        {
             // Any ApiException from validation or the factory surfaces when this await completes.
             ApiResponse<PhoneNumber> localVarResponse = await GetPhoneNumberAsyncWithHttpInfo(phoneNumberId);
             // Only the payload is passed back; status and headers are dropped.
             return localVarResponse.Data;

        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (PhoneNumber)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<PhoneNumber>>GetPhoneNumberAsyncWithHttpInfo (int? phoneNumberId)
        {
            // verify the required parameter 'phoneNumberId' is set
            if (phoneNumberId == null)
                throw new ApiException(400, "Missing required parameter 'phoneNumberId' when calling DefaultApi->GetPhoneNumber");

            // Must stay identical to the synchronous GetPhoneNumberWithHttpInfo template.
            var path_ = "/phonenumbers/{phoneNumberId}";
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // A GET with no body, so this stays null.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // Adds Accept only when a value was chosen.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (phoneNumberId != null) pathParams.Add("phoneNumberId", Configuration.ApiClient.ParameterToString(phoneNumberId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // Captured after the awaited call completes.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // Shares the operation name with the sync form, so one factory rule covers both.
                Exception exception_ = ExceptionFactory("GetPhoneNumber", response_);
                if (exception_ != null) throw exception_;
            }

            // Deserializes into PhoneNumber just as the synchronous method does.
            return new ApiResponse<PhoneNumber>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneNumber) Configuration.ApiClient.Deserialize(response_, typeof(PhoneNumber)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>PhoneNumberAssignment</returns>
        public PhoneNumberAssignment GetPhoneNumberAssignment (int? userId, int? phoneNumberId)
        {
            // Both ids are required. Either one null raises a 400 ApiException naming that
            // parameter, with userId checked first.
            return GetPhoneNumberAssignmentWithHttpInfo(userId, phoneNumberId).Data;
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of PhoneNumberAssignment</returns>
        public ApiResponse< PhoneNumberAssignment > GetPhoneNumberAssignmentWithHttpInfo (int? userId, int? phoneNumberId)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetPhoneNumberAssignment");
            // verify the required parameter 'phoneNumberId' is set
            if (phoneNumberId == null)
                throw new ApiException(400, "Missing required parameter 'phoneNumberId' when calling DefaultApi->GetPhoneNumberAssignment");

            // This template has two placeholders, nesting a number under a user's number
            // configuration. For example, userId 5 and phoneNumberId 9 fill both from pathParams.
            var path_ = "/users/{userId}/phonenumberconfig/phonenumbers/{phoneNumberId}";
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // There is no body; the two ids travel only in the path.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            // The same JSON content-type selection as the other operations.
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // Accept is added only when SelectHeaderAccept returned a value.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter
            // Both ids passed the checks above, so both placeholders get values.
            if (phoneNumberId != null) pathParams.Add("phoneNumberId", Configuration.ApiClient.ParameterToString(phoneNumberId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // The status code, for example 404, is recorded before the factory runs.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // Lets the factory treat an error status for this pair of ids as an exception.
                Exception exception_ = ExceptionFactory("GetPhoneNumberAssignment", response_);
                if (exception_ != null) throw exception_;
            }

            // The body becomes a PhoneNumberAssignment, unlike
            // GetPhoneAssignmentAsyncWithHttpInfo, which sends its Data back as null.
            return new ApiResponse<PhoneNumberAssignment>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneNumberAssignment) Configuration.ApiClient.Deserialize(response_, typeof(PhoneNumberAssignment)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of PhoneNumberAssignment</returns>
        public async System.Threading.Tasks.Task<PhoneNumberAssignment> GetPhoneNumberAssignmentAsync (int? userId, int? phoneNumberId)
        {
             // Awaits the two-id lookup; its validation order matches the sync form, userId first.
             ApiResponse<PhoneNumberAssignment> localVarResponse = await GetPhoneNumberAssignmentAsyncWithHttpInfo(userId, phoneNumberId);
             // Only the deserialized assignment is passed back.
             return localVarResponse.Data;

        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (PhoneNumberAssignment)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<PhoneNumberAssignment>>GetPhoneNumberAssignmentAsyncWithHttpInfo (int? userId, int? phoneNumberId)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetPhoneNumberAssignment");
            // verify the required parameter 'phoneNumberId' is set
            if (phoneNumberId == null)
                throw new ApiException(400, "Missing required parameter 'phoneNumberId' when calling DefaultApi->GetPhoneNumberAssignment");

            // Must stay in step with the synchronous template, including the placeholder names.
            var path_ = "/users/{userId}/phonenumberconfig/phonenumbers/{phoneNumberId}";
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // No body for this GET.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // The header is skipped if no Accept value was selected.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter
            // Both ids have been checked above, so both entries are added.
            if (phoneNumberId != null) pathParams.Add("phoneNumberId", Configuration.ApiClient.ParameterToString(phoneNumberId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // Read once the awaited call completes.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // Uses the same name as the synchronous variant.
                Exception exception_ = ExceptionFactory("GetPhoneNumberAssignment", response_);
                if (exception_ != null) throw exception_;
            }

            // Deserializes exactly as the sync variant does.
            return new ApiResponse<PhoneNumberAssignment>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneNumberAssignment) Configuration.ApiClient.Deserialize(response_, typeof(PhoneNumberAssignment)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>PhoneNumberConfig</returns>
        public PhoneNumberConfig GetPhoneNumberConfig (int? userId)
        {
            // Returns only the PhoneNumberConfig for the user; a null userId fails before any
            // request is sent.
            return GetPhoneNumberConfigWithHttpInfo(userId).Data;
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of PhoneNumberConfig</returns>
        public ApiResponse< PhoneNumberConfig > GetPhoneNumberConfigWithHttpInfo (int? userId)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetPhoneNumberConfig");

            // The number-side counterpart of "/users/{userId}/phoneconfig"; only the
            // "phonenumberconfig" segment tells them apart.
            var path_ = "/users/{userId}/phonenumberconfig";
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // No request body.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // Adds Accept only when a value was selected.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // The numeric status is kept for the ApiResponse.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // "GetPhoneNumberConfig" lets the factory apply rules specific to this endpoint.
                Exception exception_ = ExceptionFactory("GetPhoneNumberConfig", response_);
                if (exception_ != null) throw exception_;
            }

            // A null from Deserialize becomes null Data; any other type makes the cast throw.
            return new ApiResponse<PhoneNumberConfig>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneNumberConfig) Configuration.ApiClient.Deserialize(response_, typeof(PhoneNumberConfig)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of PhoneNumberConfig</returns>
        public async System.Threading.Tasks.Task<PhoneNumberConfig> GetPhoneNumberConfigAsync (int? userId)
        {
             // Any validation or factory exception surfaces at this await.
             ApiResponse<PhoneNumberConfig> localVarResponse = await GetPhoneNumberConfigAsyncWithHttpInfo(userId);
             // Only the payload is passed back.
             return localVarResponse.Data;

        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (PhoneNumberConfig)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<PhoneNumberConfig>>GetPhoneNumberConfigAsyncWithHttpInfo (int? userId)
        {
            // verify the required parameter 'userId' is set
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetPhoneNumberConfig");

            // Identical to the synchronous template, so both methods reach the same resource.
            var path_ = "/users/{userId}/phonenumberconfig";
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // No body is sent.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // Accept is set only for a non-null selection.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // path parameters
            if (userId != null) pathParams.Add("userId", Configuration.ApiClient.ParameterToString(userId)); // path parameter



            // make the HTTP request
            IRestResponse response_ = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // Captured after the awaited response arrives.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // Same operation name as the sync form.
                Exception exception_ = ExceptionFactory("GetPhoneNumberConfig", response_);
                if (exception_ != null) throw exception_;
            }

            // Deserializes into PhoneNumberConfig just as the sync form does.
            return new ApiResponse<PhoneNumberConfig>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (PhoneNumberConfig) Configuration.ApiClient.Deserialize(response_, typeof(PhoneNumberConfig)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="type"> (optional)</param>
        /// <param name="assigned">Return only assigned or unassigned phone numbers (optional)</param>
        /// <returns>List&lt;PhoneNumber&gt;</returns>
        public List<PhoneNumber> GetPhoneNumbers (string type = null, bool? assigned = null)
        {
            // Both filters are optional, so calling with no arguments is valid and sends no
            // filters.
            return GetPhoneNumbersWithHttpInfo(type, assigned).Data;
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="type"> (optional)</param>
        /// <param name="assigned">Return only assigned or unassigned phone numbers (optional)</param>
        /// <returns>ApiResponse of List&lt;PhoneNumber&gt;</returns>
        public ApiResponse< List<PhoneNumber> > GetPhoneNumbersWithHttpInfo (string type = null, bool? assigned = null)
        {

            // No required-parameter checks come before this line, because both inputs are optional
            // filters carried in the query rather than the path.
            var path_ = "/phonenumbers";
            // Stays empty; this path has no placeholders.
            var pathParams = new Dictionary<String, String>(); ;
            var queryParams_ = new List<KeyValuePair<String, String>>();
            var headerParams_ = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams_ = new Dictionary<String, String>();
            var fileParams_ = new Dictionary<String, FileParameter>();
            // No body; the filters travel only as query pairs.
            Object postBody_ = null;

            // to determine the Content-Type header
            String[] httpContentTypes_ = new String[] {
                 "application/json"                    };
            // The content type is selected as in the other operations.
            String httpContentType_ = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes_);

            // to determine the Accept header
            String[] httpHeaderAccepts_ = new String[] {
                 "application/json"                    };
            var httpHeaderAccept_ = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts_);
            // Adds Accept only when SelectHeaderAccept returned a value.
            if (httpHeaderAccept_ != null)
                headerParams_.Add("Accept", httpHeaderAccept_);

            // query parameter
            if (type != null) queryParams_.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "type", type)); // query parameter
            // Each filter is added only when set. For example, type null and assigned true add
            // pairs only for "assigned", while both null leave queryParams_ empty. AddRange is
            // used because ParameterToKeyValuePairs returns a sequence of pairs.
            if (assigned != null) queryParams_.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "assigned", assigned)); // query parameter


            // make the HTTP request
            IRestResponse response_ = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams_, postBody_, headerParams_, formParams_, fileParams_,
                pathParams, httpContentType_);

            // The numeric status, for example 200, is kept for the result.
            int statusCode_ = (int) response_.StatusCode;

            if (ExceptionFactory != null)
            {
                // "GetPhoneNumbers" lets the factory turn a failed list request into an exception.
                Exception exception_ = ExceptionFactory("GetPhoneNumbers", response_);
                // When the factory returns null, execution goes on to deserialize the list.
                if (exception_ != null) throw exception_;
            }

            // The body is deserialized as a List of PhoneNumber. Deserialize returning another
            // type makes the cast throw InvalidCastException, while null passes through as null
            // Data.
            return new ApiResponse<List<PhoneNumber>>(statusCode_,
                response_.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
            (List<PhoneNumber>) Configuration.ApiClient.Deserialize(response_, typeof(List<PhoneNumber>)) );
            
        }
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="type"> (optional)</param>
        /// <param name="assigned">Return only assigned or unassigned phone numbers (optional)</param>
        /// <returns>Task of List&lt;PhoneNumber&gt;</returns>
        public async System.Threading.Tasks.Task<List<PhoneNumber>> GetPhoneNumbersAsync (string type = null, bool? assigned = null)
        {
             // Awaits the list request with the same optional filters; nulls mean the filter is
             // not sent.
             ApiResponse<List<PhoneNumber>> localVarResponse = await GetPhoneNumbersAsyncWithHttpInfo(type, assigned);
             // Only the deserialized list is passed back, without its status or headers.
             return localVarResponse.Data;

        }

    }
}
