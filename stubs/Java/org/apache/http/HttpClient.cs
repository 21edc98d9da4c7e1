// Stand-in for Apache httpclient 4.x (org.apache.http.*): a GET client over System.Net.HttpWebRequest with
// the connect/socket timeouts, retry count and TLS host check that its builders set.
using System;
using System.IO;
using System.Net;

namespace org.apache.http
{
    public interface HttpEntity
    {
        java.io.InputStream getContent();
    }

    public interface HttpResponse
    {
        HttpEntity getEntity();
    }
}

namespace org.apache.http.protocol
{
    public interface HttpContext
    {
    }
}

namespace org.apache.http.conn
{
    public interface ConnectionKeepAliveStrategy
    {
        long getKeepAliveDuration(HttpResponse response, protocol.HttpContext context);
    }
}

namespace org.apache.http.ssl
{
    public static class SSLContexts
    {
        public static Builder custom() => new Builder();

        public sealed class Builder
        {
            public javax.net.ssl.SSLContext build() => javax.net.ssl.SSLContext.getInstance("TLS");
        }
    }
}

namespace org.apache.http.conn.ssl
{
    public class SSLConnectionSocketFactory : java.lang.Object
    {
        internal readonly javax.net.ssl.HostnameVerifier hostnameVerifier;

        /// <summary>
        /// Unlike httpclient, the SSLContext argument is ignored; only the verifier is kept, and
        /// execute uses it later.
        /// </summary>
        public SSLConnectionSocketFactory(javax.net.ssl.SSLContext sslContext, javax.net.ssl.HostnameVerifier hostnameVerifier)
        {
            this.hostnameVerifier = hostnameVerifier;
        }

        public static javax.net.ssl.HostnameVerifier getDefaultHostnameVerifier() => new DefaultHostnameVerifier();

        // The certificate's host check is done by .NET's TLS; this verifier accepts what it accepted.
        private sealed class DefaultHostnameVerifier : java.lang.Object, javax.net.ssl.HostnameVerifier
        {
            public bool verify(string hostname, javax.net.ssl.SSLSession session) =>
                session == null || string.Equals(hostname, session.getPeerHost(), StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace org.apache.http.client.config
{
    public sealed class RequestConfig : java.lang.Object
    {
        internal int connectTimeout = -1, socketTimeout = -1;

        public static Builder custom() => new Builder();

        public sealed class Builder
        {
            private readonly RequestConfig config = new RequestConfig();

            public Builder setConnectTimeout(int millis) { config.connectTimeout = millis; return this; }

            public Builder setSocketTimeout(int millis) { config.socketTimeout = millis; return this; }

            public RequestConfig build() => config;
        }
    }
}

namespace org.apache.http.client.methods
{
    public class HttpGet : java.lang.Object
    {
        internal readonly string uri;

        public HttpGet(string uri) { this.uri = uri; }
    }

    public interface CloseableHttpResponse : HttpResponse, java.io.Closeable
    {
    }
}

namespace org.apache.http.util
{
    public static class EntityUtils
    {
        // Reads what is left of the content so the connection is free again.
        public static void consume(HttpEntity entity)
        {
            java.io.InputStream content = entity?.getContent();
            if (content == null)
                return;
            var buffer = new byte[4096];
            while (content.read(buffer) > 0) { }
            content.close();
        }
    }
}

namespace org.apache.http.impl.client
{
    public class DefaultHttpRequestRetryHandler : java.lang.Object
    {
        internal readonly int retryCount;

        public DefaultHttpRequestRetryHandler(int retryCount, bool requestSentRetryEnabled) { this.retryCount = retryCount; }
    }

    public static class HttpClients
    {
        public static HttpClientBuilder custom() => new HttpClientBuilder();
    }

    public sealed class HttpClientBuilder
    {
        private conn.ssl.SSLConnectionSocketFactory socketFactory;
        private DefaultHttpRequestRetryHandler retryHandler;
        private global::org.apache.http.client.config.RequestConfig requestConfig;

        public HttpClientBuilder setSSLSocketFactory(conn.ssl.SSLConnectionSocketFactory factory) { socketFactory = factory; return this; }

        // Connections are not kept open between requests here, so the strategy is not consulted.
        public HttpClientBuilder setKeepAliveStrategy(conn.ConnectionKeepAliveStrategy strategy) => this;

        public HttpClientBuilder setRetryHandler(DefaultHttpRequestRetryHandler handler) { retryHandler = handler; return this; }

        public HttpClientBuilder setDefaultRequestConfig(global::org.apache.http.client.config.RequestConfig config) { requestConfig = config; return this; }

        public CloseableHttpClient build() => new CloseableHttpClient(socketFactory, retryHandler, requestConfig);
    }

    public class CloseableHttpClient : java.lang.Object, java.io.Closeable
    {
        private readonly conn.ssl.SSLConnectionSocketFactory socketFactory;
        private readonly DefaultHttpRequestRetryHandler retryHandler;
        private readonly global::org.apache.http.client.config.RequestConfig requestConfig;

        internal CloseableHttpClient(conn.ssl.SSLConnectionSocketFactory socketFactory, DefaultHttpRequestRetryHandler retryHandler, global::org.apache.http.client.config.RequestConfig requestConfig)
        {
            this.socketFactory = socketFactory;
            this.retryHandler = retryHandler;
            this.requestConfig = requestConfig;
        }

        // Retries on I/O failures (no answer at all), as the retry handler allows; HTTP error answers are returned.
        public global::org.apache.http.client.methods.CloseableHttpResponse execute(global::org.apache.http.client.methods.HttpGet get)
        {
            int retries = retryHandler == null ? 0 : retryHandler.retryCount;
            for (int attempt = 0; ; attempt++)
            {
                var request = (HttpWebRequest)WebRequest.Create(get.uri);
                request.Method = "GET";
                if (requestConfig != null && requestConfig.connectTimeout > 0)
                    request.Timeout = requestConfig.connectTimeout;
                if (requestConfig != null && requestConfig.socketTimeout > 0)
                    request.ReadWriteTimeout = requestConfig.socketTimeout;
                if (socketFactory?.hostnameVerifier != null)
                {
                    string host = request.RequestUri.Host;
                    // The verifier is always called with a null session, which the default
                    // verifier accepts outright, so the host match rests on .NET's SslPolicyErrors
                    // check rather than on httpclient's check of the certificate names.
                    request.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
                        errors == System.Net.Security.SslPolicyErrors.None && socketFactory.hostnameVerifier.verify(host, null);
                }
                try
                {
                    return new Response((HttpWebResponse)request.GetResponse());
                }
                catch (WebException e) when (e.Response is HttpWebResponse answer)
                {
                    return new Response(answer);
                }
                catch (WebException e) when (attempt >= retries)
                {
                    throw new java.io.IOException(e.Message, e);
                }
                catch (WebException)
                {
                }
            }
        }

        /// <summary>
        /// Does nothing, unlike httpclient, whose close shuts down its connection manager.
        /// </summary>
        public void close() { }

        private sealed class Response : java.lang.Object, global::org.apache.http.client.methods.CloseableHttpResponse, HttpEntity
        {
            private readonly HttpWebResponse response;
            private java.io.InputStream content;

            internal Response(HttpWebResponse response) { this.response = response; }

            public HttpEntity getEntity() => this;

            public java.io.InputStream getContent() => content ?? (content = new java.io.InputStream.Wrapper(response.GetResponseStream()));

            public void close() => response.Close();
        }
    }
}
