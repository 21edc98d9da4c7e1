// Stand-in for the javax.net.ssl types named by 005_de (HostnameVerifier, SSLContext; .NET's TLS does the work).
using System;

namespace javax.net.ssl
{
    public interface HostnameVerifier
    {
        bool verify(string hostname, SSLSession session);
    }

    public interface SSLSession
    {
        string getPeerHost();
    }

    // TLS settings handed to an HTTP client; .NET's SslStream does the protocol work.
    public class SSLContext : java.lang.Object
    {
        private readonly string protocol;

        protected SSLContext(string protocol) { this.protocol = protocol; }

        public static SSLContext getInstance(string protocol) => new SSLContext(protocol);

        public static SSLContext getDefault() => new SSLContext("Default");

        public string getProtocol() => protocol;
    }
}
