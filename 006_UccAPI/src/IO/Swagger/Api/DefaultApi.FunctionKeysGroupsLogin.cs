using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;
using RestSharp;

namespace IO.Swagger.Api {
  /// <summary>
  /// Represents a collection of functions to interact with the API endpoints
  /// </summary>
  public partial class DefaultApi : IDefaultApi, IApiAccessor {
    /// <summary>
    /// Returns configurable function key sets
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="actOnBehalfOf">Act on behalf of another user (optional)</param>
    /// <returns></returns>
    public async System.Threading.Tasks.Task<ApiResponse<List<FunctionKeySet>>> GetFunctionKeySetsAsyncWithHttpInfo(string actOnBehalfOf = null) {
      var path = "/functionkeysets";

      var pathParams = new Dictionary<String, String> {
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      // This is a fresh copy of DefaultHeader, so adding Accept below never changes the shared
      // configuration between calls. If DefaultHeader already holds an "Accept" key,
      // Dictionary.Add below throws ArgumentException.
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
            "application/json"
        };
      // A Content-Type is still chosen even though GET sends no body (postBody stays null). It is
      // passed to the client with every request here.
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
            "application/json"
        };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      // Accept is added only when SelectHeaderAccept returns something. With a null result the
      // request goes out with whatever Accept the defaults or the client supply.
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);

      // A null actOnBehalfOf omits the parameter entirely, so the call runs as the authenticated
      // user. Any non-null value, including an empty string, is handed on to be sent.
      if (actOnBehalfOf != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "actOnBehalfOf", actOnBehalfOf)); // query parameter


      // make the HTTP request
      IRestResponse response = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      // RestSharp reports a status of 0 when no HTTP response arrived at all (for example on a
      // connection failure). That 0 flows into ApiResponse and the factory unchanged.
      int StatusCode = (int)response.StatusCode;

      // When no ExceptionFactory is set, nothing here checks the status code, so an error response
      // is still deserialized and returned with whatever Data the body yields. Callers relying on
      // exceptions for failures must set the factory.
      if (ExceptionFactory != null) {
        // The operation name passed here is the only thing that tells the factory which call
        // failed. The sync and async variants pass the same name, so one factory rule covers both.
        Exception exception = ExceptionFactory("GetFunctionKeySets", response);
        // A factory that returns null for a response lets it through as success. Only a non-null
        // exception stops the method before headers and body are read.
        if (exception != null) throw exception;
      }

      // ToDictionary throws ArgumentException if the response repeats a header name, so two
      // headers with the same name fail the whole call here. The cast also throws if Deserialize
      // hands back an object of another type. A null result simply becomes null Data.
      return new ApiResponse<List<FunctionKeySet>>(StatusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (List<FunctionKeySet>)Configuration.ApiClient.Deserialize(response, typeof(List<FunctionKeySet>)));

    }

    /// <summary>
    /// Blocking shortcut that keeps only the body. Status code and headers from
    /// GetFunctionKeysWithHttpInfo are discarded, and any exception from that call propagates
    /// unchanged.
    /// </summary>
    public List<FunctionKey> GetFunctionKeys(string fkSetId, string actOnBehalfOf = null) {
      var result = GetFunctionKeysWithHttpInfo(fkSetId, actOnBehalfOf);
      return result.Data;

    }

    /// <summary>
    /// Returns configurable function key sets
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="fkSetId">The ID of the function key set</param>
    /// <param name="actOnBehalfOf">Act on behalf of another user (optional)</param>
    /// <returns></returns>
    public ApiResponse<List<FunctionKey>> GetFunctionKeysWithHttpInfo(string fkSetId, string actOnBehalfOf = null) {
      // verify the required parameter 'fkSetId' is set
      if (fkSetId == null)
        throw new ApiException(400, "Missing required parameter 'fkSetId' when calling DefaultApi->GetFunctionKeys");

      // The "{fkSetId}" placeholder must match the key in pathParams exactly, or the value is not
      // substituted into the path.
      var path = "/functionkeysets/{fkSetId}/";

      // The required-parameter check above guarantees fkSetId is non-null here. An empty string is
      // not rejected and is passed through as is.
      var pathParams = new Dictionary<String, String> {
        { "fkSetId", Configuration.ApiClient.ParameterToString(fkSetId) }
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);

      // Same rule as the other calls: null omits actOnBehalfOf, and any other value is forwarded.
      if (actOnBehalfOf != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "actOnBehalfOf", actOnBehalfOf)); // query parameter


      // make the HTTP request
      IRestResponse response = (IRestResponse)this.Configuration.ApiClient.CallApi(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      // Blocking CallApi holds the calling thread until the response arrives. Use the Async
      // variant from UI or request threads.
      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        // This reports the same operation name as the async variant, so a factory keyed on names
        // handles both the same way.
        Exception exception = ExceptionFactory("GetFunctionKeys", response);

        if (exception != null) throw exception;
      }

      // The header and cast rules apply here too: repeated header names throw, and a null body
      // gives null Data rather than an empty list.
      return new ApiResponse<List<FunctionKey>>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (List<FunctionKey>)Configuration.ApiClient.Deserialize(response,
              typeof(List<FunctionKey>)));

    }
    /// <summary>
    /// Returns configurable function key sets
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="fkSetId">The ID of the function key set</param>
    /// <param name="actOnBehalfOf">Act on behalf of another user (optional)</param>
    /// <returns></returns>
    public async System.Threading.Tasks.Task<List<FunctionKey>> GetFunctionKeysAsync(string fkSetId, string actOnBehalfOf = null) {
      // Awaits the full HTTP-info call and drops status and headers. Exceptions from the null
      // check or the factory surface when the task is awaited.
      ApiResponse<List<FunctionKey>> response = await GetFunctionKeysAsyncWithHttpInfo(fkSetId, actOnBehalfOf);
      return response.Data;

    }

    /// <summary>
    /// Returns configurable function key sets
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="fkSetId">The ID of the function key set</param>
    /// <param name="actOnBehalfOf">Act on behalf of another user (optional)</param>
    /// <returns></returns>
    public async System.Threading.Tasks.Task<ApiResponse<List<FunctionKey>>> GetFunctionKeysAsyncWithHttpInfo(string fkSetId, string actOnBehalfOf = null) {
      // verify the required parameter 'fkSetId' is set
      if (fkSetId == null)
        throw new ApiException(400, "Missing required parameter 'fkSetId' when calling DefaultApi->GetFunctionKeys");

      // The path and placeholder match the blocking variant, so both reach the same endpoint for a
      // given fkSetId.
      var path = "/functionkeysets/{fkSetId}/";

      var pathParams = new Dictionary<String, String> {
        { "fkSetId", Configuration.ApiClient.ParameterToString(fkSetId) }
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);

      // A null actOnBehalfOf is left out of the query string.
      if (actOnBehalfOf != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "actOnBehalfOf", actOnBehalfOf)); // query parameter


      // make the HTTP request
      IRestResponse response = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        // Uses the same operation name as the blocking variant.
        Exception exception = ExceptionFactory("GetFunctionKeys", response);
        if (exception != null) throw exception;
      }

      return new ApiResponse<List<FunctionKey>>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (List<FunctionKey>)Configuration.ApiClient.Deserialize(response, typeof(List<FunctionKey>)));

    }

    /// <summary>
    /// Information about a group
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="groupid">The Group ID</param>
    /// <returns>Group</returns>
    public Group GetGroup(int? groupid) {
      // Keeps only the Group body. A missing groupid throws ApiException 400 before any request is
      // made.
      ApiResponse<Group> response = GetGroupWithHttpInfo(groupid);
      return response.Data;
    }

    /// <summary>
    /// Information about a group
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="groupid">The Group ID</param>
    /// <returns>ApiResponse of Group</returns>
    public ApiResponse<Group> GetGroupWithHttpInfo(int? groupid) {
      // verify the required parameter 'groupid' is set
      if (groupid == null)
        throw new ApiException(400, "Missing required parameter 'groupid' when calling DefaultApi->GetGroup");

      // groupid is an int?, so it is checked for null above and then formatted by
      // ParameterToString into the path segment. For example, 42 yields "/groups/42".
      var path = "/groups/{groupid}";

      // Key must match the "{groupid}" placeholder in path.
      var pathParams = new Dictionary<String, String> {
        { "groupid", Configuration.ApiClient.ParameterToString(groupid) }
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);


      // make the HTTP request
      IRestResponse response = (IRestResponse)this.Configuration.ApiClient.CallApi(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      // Blocking call. Without a factory, a 404 or other error returns here with Data built from
      // the error body, possibly null.
      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        Exception exception = ExceptionFactory("GetGroup", response);
        if (exception != null) throw exception;
      }

      return new ApiResponse<Group>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (Group)Configuration.ApiClient.Deserialize(response, typeof(Group)));

    }

    /// <summary>
    /// Information about a group
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="groupid">The Group ID</param>
    /// <returns>Task of Group</returns>
    public async System.Threading.Tasks.Task<Group> GetGroupAsync(int? groupid) {
      // Async counterpart returning only Data. Failures surface when the task is awaited.
      ApiResponse<Group> response = await GetGroupAsyncWithHttpInfo(groupid);
      return response.Data;

    }

    /// <summary>
    /// Information about a group
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="groupid">The Group ID</param>
    /// <returns>Task of ApiResponse (Group)</returns>
    public async System.Threading.Tasks.Task<ApiResponse<Group>> GetGroupAsyncWithHttpInfo(int? groupid) {
      // verify the required parameter 'groupid' is set
      if (groupid == null)
        throw new ApiException(400, "Missing required parameter 'groupid' when calling DefaultApi->GetGroup");

      // Same endpoint and formatting as the blocking variant.
      var path = "/groups/{groupid}";

      var pathParams = new Dictionary<String, String> {
        { "groupid", Configuration.ApiClient.ParameterToString(groupid) }
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);


      // make the HTTP request
      IRestResponse response = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        // Uses the same operation name as the blocking GetGroup.
        Exception exception = ExceptionFactory("GetGroup", response);
        if (exception != null) throw exception;
      }

      return new ApiResponse<Group>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (Group)Configuration.ApiClient.Deserialize(response, typeof(Group)));

    }

    /// <summary>
    /// List groups
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="searchTerm">A search term will perform a &#39;contains&#39; filter over group name, returning any results (optional)</param>
    /// <returns>List&lt;GroupListItem&gt;</returns>
    public List<GroupListItem> GetGroups(string searchTerm = null) {
      // Returns only the list. A null searchTerm lists groups without a filter.
      ApiResponse<List<GroupListItem>> response = GetGroupsWithHttpInfo(searchTerm);
      return response.Data;

    }

    /// <summary>
    /// List groups
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="searchTerm">A search term will perform a &#39;contains&#39; filter over group name, returning any results (optional)</param>
    /// <returns>ApiResponse of List&lt;GroupListItem&gt;</returns>
    public ApiResponse<List<GroupListItem>> GetGroupsWithHttpInfo(string searchTerm = null) {

      // There are no path placeholders, so pathParams stays empty.
      var path = "/groups";

      var pathParams = new Dictionary<String, String> {
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);

      // searchTerm is sent only when non-null. An empty string is still forwarded, and how the
      // server treats it is up to the server.
      if (searchTerm != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "searchTerm", searchTerm)); // query parameter


      // make the HTTP request
      IRestResponse response = (IRestResponse)this.Configuration.ApiClient.CallApi(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        // Operation name shared with GetGroupsAsyncWithHttpInfo.
        Exception exception = ExceptionFactory("GetGroups", response);
        if (exception != null) throw exception;
      }

      // A null or empty JSON body gives null or empty Data. Callers should handle both.
      return new ApiResponse<List<GroupListItem>>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (List<GroupListItem>)Configuration.ApiClient.Deserialize(response, typeof(List<GroupListItem>)));

    }

    /// <summary>
    /// List groups
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="searchTerm">A search term will perform a &#39;contains&#39; filter over group name, returning any results (optional)</param>
    /// <returns>Task of List&lt;GroupListItem&gt;</returns>
    public async System.Threading.Tasks.Task<List<GroupListItem>> GetGroupsAsync(string searchTerm = null) {
      // Awaits the full call and drops status and headers.
      ApiResponse<List<GroupListItem>> response = await GetGroupsAsyncWithHttpInfo(searchTerm);
      return response.Data;

    }

    /// <summary>
    /// List groups
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="searchTerm">A search term will perform a &#39;contains&#39; filter over group name, returning any results (optional)</param>
    /// <returns>Task of ApiResponse (List&lt;GroupListItem&gt;)</returns>
    public async System.Threading.Tasks.Task<ApiResponse<List<GroupListItem>>> GetGroupsAsyncWithHttpInfo(string searchTerm = null) {

      var path = "/groups";

      var pathParams = new Dictionary<String, String> {
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);

      // Same null-omits rule for searchTerm as the blocking variant.
      if (searchTerm != null) queryParams.AddRange(this.Configuration.ApiClient.ParameterToKeyValuePairs("", "searchTerm", searchTerm)); // query parameter


      // make the HTTP request
      IRestResponse response = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        Exception exception = ExceptionFactory("GetGroups", response);
        if (exception != null) throw exception;
      }

      return new ApiResponse<List<GroupListItem>>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (List<GroupListItem>)Configuration.ApiClient.Deserialize(response, typeof(List<GroupListItem>)));

    }

    /// <summary>
    /// Blocking shortcut for the login result, returning only the body. It takes no parameters, so
    /// this call never throws ApiException 400.
    /// </summary>
    public Login GetLogin() {
      ApiResponse<Login> response = GetLoginWithHttpInfo();
      return response.Data;
    }

    /// <summary>
    /// Login result
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <returns>ApiResponse of Login</returns>
    public ApiResponse<Login> GetLoginWithHttpInfo() {

      // There are no path or query parameters. Any credentials or session data come only from
      // DefaultHeader and the client configuration.
      var path = "/login";

      var pathParams = new Dictionary<String, String> {
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);


      // make the HTTP request
      IRestResponse response = (IRestResponse)this.Configuration.ApiClient.CallApi(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        // Operation name shared with the async login call.
        Exception exception = ExceptionFactory("GetLogin", response);

        if (exception != null) throw exception;
      }

      // The Login body is deserialized as-is. Without a factory, a failed login response still
      // produces an ApiResponse rather than an exception.
      return new ApiResponse<Login>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (Login)Configuration.ApiClient.Deserialize(response, typeof(Login)));

    }

    /// <summary>
    /// Login result
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <returns>Task of Login</returns>
    public async System.Threading.Tasks.Task<Login> GetLoginAsync() {
      // Awaits the login call and returns only Data.
      ApiResponse<Login> response = await GetLoginAsyncWithHttpInfo();
      return response.Data;

    }

    /// <summary>
    /// Login result
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <returns>Task of ApiResponse (Login)</returns>
    public async System.Threading.Tasks.Task<ApiResponse<Login>> GetLoginAsyncWithHttpInfo() {

      var path = "/login";

      var pathParams = new Dictionary<String, String> {
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);


      // make the HTTP request
      IRestResponse response = (IRestResponse)await this.Configuration.ApiClient.CallApiAsync(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        // Same operation name as the blocking GetLogin.
        Exception exception = ExceptionFactory("GetLogin", response);
        if (exception != null) throw exception;
      }

      return new ApiResponse<Login>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (Login)Configuration.ApiClient.Deserialize(response, typeof(Login)));

    }

    /// <summary>
    /// Retrieves information about a single managed conference.
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="userId">The ID of the TP user. (This should match the &#39;userId&#39; of the authenticated session.).</param>
    /// <param name="conferenceId">The ID of the managed conference</param>
    /// <returns>ManagedConference</returns>
    public ManagedConference GetManagedConference(int? userId, int? conferenceId) {
      // Returns only the conference body. Either id being null throws ApiException 400 before any
      // request is sent.
      ApiResponse<ManagedConference> response = GetManagedConferenceWithHttpInfo(userId, conferenceId);
      return response.Data;
    }

    /// <summary>
    /// Retrieves information about a single managed conference.
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="userId">The ID of the TP user. (This should match the &#39;userId&#39; of the authenticated session.).</param>
    /// <param name="conferenceId">The ID of the managed conference</param>
    /// <returns>ApiResponse of ManagedConference</returns>
    public ApiResponse<ManagedConference> GetManagedConferenceWithHttpInfo(int? userId, int? conferenceId) {
      // verify the required parameter 'userId' is set
      if (userId == null)
        throw new ApiException(400, "Missing required parameter 'userId' when calling DefaultApi->GetManagedConference");
      // verify the required parameter 'conferenceId' is set
      if (conferenceId == null)
        throw new ApiException(400, "Missing required parameter 'conferenceId' when calling DefaultApi->GetManagedConference");

      // Both placeholders must match the pathParams keys exactly. For example, userId 7 and
      // conferenceId 3 give "/users/7/managedConferences/3".
      var path = "/users/{userId}/managedConferences/{conferenceId}";

      // Both ids are checked for null above, so ParameterToString always receives a value. The
      // user id is checked first, so with both null the error names 'userId'.
      var pathParams = new Dictionary<String, String> {
        { "userId", Configuration.ApiClient.ParameterToString(userId) },
        { "conferenceId", Configuration.ApiClient.ParameterToString(conferenceId) }
      };

      var queryParams = new List<KeyValuePair<String, String>>();
      var headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
      var formParams = new Dictionary<String, String>();
      var fileParams = new Dictionary<String, FileParameter>();
      Object postBody = null;



      // to determine the Content-Type header
      String[] httpContentTypes = new String[] {
        "application/json"
      };
      String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

      // to determine the Accept header
      String[] httpHeaderAccepts = new String[] {
        "application/json"
      };
      String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
      if (httpHeaderAccept != null)
        headerParams.Add("Accept", httpHeaderAccept);


      // make the HTTP request
      IRestResponse response = (IRestResponse)this.Configuration.ApiClient.CallApi(path,
          Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
          pathParams, (String)httpContentType);

      // Blocking call for a managed conference. The status is read before the factory so it can be
      // returned with the result.
      int statusCode = (int)response.StatusCode;

      if (ExceptionFactory != null) {
        // Operation name for the managed conference lookup. A factory rule for this name decides
        // which statuses become exceptions.
        Exception exception = ExceptionFactory("GetManagedConference", response);
        if (exception != null) throw exception;
      }

      // Same header and cast rules as the other calls: repeated header names throw, and a null
      // body gives null Data.
      return new ApiResponse<ManagedConference>(statusCode,
          response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
          (ManagedConference)Configuration.ApiClient.Deserialize(response, typeof(ManagedConference)));

    }

    /// <summary>
    /// Retrieves information about a single managed conference.
    /// </summary>
    /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="userId">The ID of the TP user. (This should match the &#39;userId&#39; of the authenticated session.).</param>
    /// <param name="conferenceId">The ID of the managed conference</param>
    /// <returns>Task of ManagedConference</returns>
    public async System.Threading.Tasks.Task<ManagedConference> GetManagedConferenceAsync(int? userId, int? conferenceId) {
      // Awaits the async HTTP-info variant and discards status and headers. Missing ids or factory
      // exceptions surface when awaited.
      ApiResponse<ManagedConference> response = await GetManagedConferenceAsyncWithHttpInfo(userId, conferenceId);
      return response.Data;

    }


  }
}
