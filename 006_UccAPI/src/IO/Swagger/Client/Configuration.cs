using System;
using System.Collections.Generic;

namespace IO.Swagger.Client
{
    /// <summary>
    /// Represents a set of configuration settings
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Default creation of exceptions for a given method name and response object:
        /// an HTTP status of 400 or above, or 0 (no answer at all), becomes an ApiException
        /// carrying the status and the body text.
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            var status = (int)response.StatusCode;
            if (status >= 400)
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.Content), response.Content);
            if (status == 0)
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.ErrorMessage), response.ErrorMessage);
            return null;
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration" /> class with an ApiClient for the base path.
        /// </summary>
        /// <param name="basePath">The base path of the REST interface.</param>
        public Configuration(string basePath)
        {
            ApiClient = new ApiClient(basePath);
        }

        /// <summary>
        /// Gets the API client that sends the requests.
        /// </summary>
        public virtual ApiClient ApiClient { get; private set; }

        /// <summary>
        /// Gets the default header, sent with every request.
        /// </summary>
        public virtual IDictionary<string, string> DefaultHeader { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Add default header.
        /// </summary>
        /// <param name="key">Header field name.</param>
        /// <param name="value">Header field value.</param>
        public void AddDefaultHeader(string key, string value)
        {
            DefaultHeader[key] = value;
        }
    }
}
