using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace IO.Swagger.Client
{
    /// <summary>
    /// API client is mainly responsible for making the HTTP call to the API backend.
    /// </summary>
    public class ApiClient
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient" /> class for the base path.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        public ApiClient(String basePath)
        {
            RestClient = new RestClient(basePath);
        }

        /// <summary>
        /// Gets or sets the RestClient.
        /// </summary>
        /// <value>An instance of the RestClient</value>
        public RestClient RestClient { get; set; }

        /// <summary>
        /// When set, every request and answer is written to the log with its content.
        /// </summary>
        public bool LogRestContent { get; set; }

        // Creates and sets up a RestRequest prior to a call.
        private RestRequest PrepareRequest(
            String path, RestSharp.Method method, List<KeyValuePair<String, String>> queryParams, Object postBody,
            Dictionary<String, String> headerParams, Dictionary<String, String> formParams,
            Dictionary<String, FileParameter> fileParams, Dictionary<String, String> pathParams,
            String contentType)
        {
            var request = new RestRequest(path, method);
            foreach (var param in pathParams)
                request.AddParameter(param.Key, param.Value, ParameterType.UrlSegment);
            foreach (var param in headerParams)
                request.AddHeader(param.Key, param.Value);
            foreach (var param in queryParams)
                request.AddQueryParameter(param.Key, param.Value);
            foreach (var param in formParams)
                request.AddParameter(param.Key, param.Value);
            foreach (var param in fileParams)
                request.AddFile(param.Value.Name, param.Value.Writer, param.Value.FileName, param.Value.ContentLength, param.Value.ContentType);
            if (postBody != null) // http body (model or byte[]) parameter
                request.AddParameter(contentType, postBody, ParameterType.RequestBody);
            if (LogRestContent)
                m_logger.Trace($"{method} {RestClient.BuildUri(request)}: {postBody as string}");
            return request;
        }

        private IRestResponse LogResponse(IRestResponse response)
        {
            if (LogRestContent)
                m_logger.Trace($"{(int)response.StatusCode} {response.ResponseUri}: {response.Content}");
            return response;
        }

        /// <summary>
        /// Makes the HTTP request (Sync).
        /// </summary>
        /// <returns>Object</returns>
        public Object CallApi(
            String path, RestSharp.Method method, List<KeyValuePair<String, String>> queryParams, Object postBody,
            Dictionary<String, String> headerParams, Dictionary<String, String> formParams,
            Dictionary<String, FileParameter> fileParams, Dictionary<String, String> pathParams,
            String contentType)
        {
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return (Object) LogResponse(RestClient.Execute(request));
        }

        /// <summary>
        /// Makes the asynchronous HTTP request.
        /// </summary>
        /// <returns>The Task instance.</returns>
        public async Task<Object> CallApiAsync(
            String path, RestSharp.Method method, List<KeyValuePair<String, String>> queryParams, Object postBody,
            Dictionary<String, String> headerParams, Dictionary<String, String> formParams,
            Dictionary<String, FileParameter> fileParams, Dictionary<String, String> pathParams,
            String contentType)
        {
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return (Object) LogResponse(await RestClient.ExecuteAsync(request, method));
        }

        /// <summary>
        /// If parameter is a list, join the list with ",".
        /// Otherwise just return the string (booleans as "true"/"false", numbers invariant).
        /// </summary>
        /// <param name="obj">The parameter (header, path, query, form).</param>
        /// <returns>Formatted string.</returns>
        public string ParameterToString(object obj)
        {
            if (obj is bool boolean)
                return boolean ? "true" : "false";
            if (obj is IList list && !(obj is string))
                return String.Join(",", list.Cast<object>().Select(ParameterToString));
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Convert params to key/value pairs; with the collection format "multi" a list gives one
        /// pair per item, otherwise one pair with the items joined by ",".
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ParameterToKeyValuePairs(string collectionFormat, string name, object value)
        {
            if (collectionFormat == "multi" && value is IEnumerable items && !(value is string))
                return items.Cast<object>().Select(item => new KeyValuePair<string, string>(name, ParameterToString(item))).ToList();
            return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(name, ParameterToString(value)) };
        }

        /// <summary>
        /// Deserialize the JSON string into a proper object.
        /// </summary>
        /// <param name="response">The HTTP response.</param>
        /// <param name="type">Object type.</param>
        /// <returns>Object representation of the JSON string.</returns>
        public object Deserialize(IRestResponse response, Type type)
        {
            if (type == typeof(byte[])) // return byte array
                return response.RawBytes;
            if (type == typeof(String))
                return response.Content;
            try
            {
                return JsonConvert.DeserializeObject(response.Content, type, serializerSettings);
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Serialize an input (model) into JSON string
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>JSON string.</returns>
        public String Serialize(object obj)
        {
            try
            {
                return obj != null ? JsonConvert.SerializeObject(obj) : null;
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Select the Content-Type header's value from the given content-type array:
        /// JSON if it is listed (or nothing is), else the first one.
        /// </summary>
        public String SelectHeaderContentType(String[] contentTypes)
        {
            if (contentTypes.Length == 0 || contentTypes.Contains("application/json", StringComparer.OrdinalIgnoreCase))
                return "application/json";
            return contentTypes[0];
        }

        /// <summary>
        /// Select the Accept header's value from the given accepts array:
        /// JSON if it is listed, else all of them joined by "," (null for none).
        /// </summary>
        public String SelectHeaderAccept(String[] accepts)
        {
            if (accepts.Length == 0)
                return null;
            if (accepts.Contains("application/json", StringComparer.OrdinalIgnoreCase))
                return "application/json";
            return String.Join(",", accepts);
        }
    }
}
