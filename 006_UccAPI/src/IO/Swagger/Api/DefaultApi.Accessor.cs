using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class DefaultApi : IDefaultApi, IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultApi"/> class for the REST base path;
        /// answers with an error status raise ApiException through the default ExceptionFactory.
        /// </summary>
        public DefaultApi(String basePath)
        {
            this.Configuration = new Configuration(basePath);
            ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public ExceptionFactory ExceptionFactory { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Sends one request the way the generated operations do and reads the answer into T
        /// (Data stays null for object): a parameter whose {name} stands in the path fills it and
        /// is required, the others go into the query when not null; a named body is required and
        /// sent as JSON (a byte[] as it is).
        /// </summary>
        private ApiResponse<T> Send<T>(string operation, Method method, string path, (string Name, object Value) body, params (string Name, object Value)[] parameters)
        {
            var request = Prepare(operation, path, body, parameters);
            return Answer<T>(operation, (IRestResponse) Configuration.ApiClient.CallApi(path, method, request.QueryParams, request.PostBody,
                request.HeaderParams, new Dictionary<String, String>(), new Dictionary<String, FileParameter>(), request.PathParams, request.ContentType));
        }

        /// <summary>
        /// The awaitable form of Send.
        /// </summary>
        private async Task<ApiResponse<T>> SendAsync<T>(string operation, Method method, string path, (string Name, object Value) body, params (string Name, object Value)[] parameters)
        {
            var request = Prepare(operation, path, body, parameters);
            return Answer<T>(operation, (IRestResponse) await Configuration.ApiClient.CallApiAsync(path, method, request.QueryParams, request.PostBody,
                request.HeaderParams, new Dictionary<String, String>(), new Dictionary<String, FileParameter>(), request.PathParams, request.ContentType));
        }

        private (Dictionary<String, String> PathParams, List<KeyValuePair<String, String>> QueryParams, Dictionary<String, String> HeaderParams, Object PostBody, String ContentType)
            Prepare(string operation, string path, (string Name, object Value) body, (string Name, object Value)[] parameters)
        {
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            String accept = Configuration.ApiClient.SelectHeaderAccept(new String[] { "application/json" });
            if (accept != null)
                headerParams.Add("Accept", accept);
            if (body.Name != null && body.Value == null)
                throw new ApiException(400, "Missing required parameter '" + body.Name + "' when calling DefaultApi->" + operation);
            foreach (var parameter in parameters)
            {
                if (path.Contains("{" + parameter.Name + "}"))
                {
                    if (parameter.Value == null)
                        throw new ApiException(400, "Missing required parameter '" + parameter.Name + "' when calling DefaultApi->" + operation);
                    pathParams.Add(parameter.Name, Configuration.ApiClient.ParameterToString(parameter.Value)); // path parameter
                }
                else if (parameter.Value != null)
                    queryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("multi", parameter.Name, parameter.Value)); // query parameter
            }
            Object postBody = body.Value is byte[] ? body.Value : Configuration.ApiClient.Serialize(body.Value); // http body (model) parameter
            return (pathParams, queryParams, headerParams, postBody, body.Value is byte[] ? "application/octet-stream" : "application/json");
        }

        private ApiResponse<T> Answer<T>(string operation, IRestResponse response)
        {
            int statusCode = (int) response.StatusCode;
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory(operation, response);
                if (exception != null) throw exception;
            }
            return new ApiResponse<T>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                typeof(T) == typeof(object) ? default(T) : (T) Configuration.ApiClient.Deserialize(response, typeof(T)));
        }
    }
}
