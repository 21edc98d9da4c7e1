// Stand-in for java.net (URL, URI, URLEncoder, URLConnection's content-type guess, its exceptions) over System.Uri.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace java.net
{
    [Serializable] public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException() { }
        public UnknownHostException(string message) : base(message) { }
    }

    [Serializable] public class MalformedURLException : java.io.IOException
    {
        public MalformedURLException() { }
        public MalformedURLException(string message) : base(message) { }
    }

    [Serializable] public class URISyntaxException : java.lang.Exception
    {
        public URISyntaxException(string input, string reason) : base(reason + ": " + input) { }
    }

    [Serializable] public class SocketException : java.io.IOException
    {
        public SocketException() { }
        public SocketException(string message) : base(message) { }
    }

    [Serializable] public class SocketTimeoutException : java.io.IOException
    {
        public SocketTimeoutException() { }
        public SocketTimeoutException(string message) : base(message) { }
    }

    [Serializable]
    public sealed class URI : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private readonly Uri uri;
        private readonly string text;

        public URI(string str)
        {
            // Whether a string is valid follows System.Uri's parsing, not Java's RFC 2396 grammar.
            // A null string ends here as URISyntaxException, where Java's URI throws
            // NullPointerException.
            if (!Uri.TryCreate(str, UriKind.RelativeOrAbsolute, out uri))
                throw new URISyntaxException(str, "Illegal character or malformed URI");
            text = str;
        }

        public static URI create(string str)
        {
            try
            {
                return new URI(str);
            }
            catch (URISyntaxException e)
            {
                throw new java.lang.IllegalArgumentException(e.getMessage(), e);
            }
        }

        public string getScheme() => uri.IsAbsoluteUri ? uri.Scheme : null;
        public string getHost() => uri.IsAbsoluteUri && uri.Host.Length > 0 ? uri.Host : null;
        public int getPort() => uri.IsAbsoluteUri && !uri.IsDefaultPort ? uri.Port : -1;
        public string getPath() => uri.IsAbsoluteUri ? Uri.UnescapeDataString(uri.AbsolutePath) : text.Split('?', '#')[0];
        public string getRawPath() => uri.IsAbsoluteUri ? uri.AbsolutePath : text.Split('?', '#')[0];
        public string getQuery() => uri.IsAbsoluteUri && uri.Query.Length > 0 ? Uri.UnescapeDataString(uri.Query.Substring(1)) : null;
        public string getRawQuery() => uri.IsAbsoluteUri && uri.Query.Length > 0 ? uri.Query.Substring(1) : null;
        public string getFragment() => uri.IsAbsoluteUri && uri.Fragment.Length > 0 ? Uri.UnescapeDataString(uri.Fragment.Substring(1)) : null;
        public string getUserInfo() => uri.IsAbsoluteUri && uri.UserInfo.Length > 0 ? uri.UserInfo : null;
        public bool isAbsolute() => uri.IsAbsoluteUri;
        public URL toURL() => new URL(text);
        public int compareTo(object o) => string.CompareOrdinal(text, o.ToString());
        public override bool equals(object obj) => obj is URI u && u.text == text;
        public override int hashCode() => text.GetHashCode();
        public override string toString() => text;
    }

    [Serializable]
    public sealed class URL : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly Uri uri;
        private readonly string text;

        public URL(string spec)
        {
            // Any scheme that System.Uri accepts as absolute passes. Java throws
            // MalformedURLException ("unknown protocol") for a protocol it has no handler for.
            if (spec == null || !Uri.TryCreate(spec, UriKind.Absolute, out uri))
                throw new MalformedURLException(spec == null ? "null" : "no protocol: " + spec);
            text = spec;
        }

        public URL(string protocol, string host, int port, string file) : this(protocol + "://" + host + (port >= 0 ? ":" + port : "") + file) { }

        public URL(string protocol, string host, string file) : this(protocol, host, -1, file) { }

        public string getProtocol() => uri.Scheme;
        public string getHost() => uri.Host;
        public int getPort() => uri.IsDefaultPort && !text.Contains(":" + uri.Port) ? -1 : uri.Port;
        public int getDefaultPort() => uri.Scheme == "https" ? 443 : uri.Scheme == "http" ? 80 : -1;
        public string getPath() => uri.AbsolutePath;
        public string getFile() => uri.PathAndQuery;
        public string getQuery() => uri.Query.Length > 0 ? uri.Query.Substring(1) : null;
        public string getRef() => uri.Fragment.Length > 0 ? uri.Fragment.Substring(1) : null;
        public string getUserInfo() => uri.UserInfo.Length > 0 ? uri.UserInfo : null;
        public string toExternalForm() => text;
        public URI toURI() => new URI(text);

        public java.io.InputStream openStream()
        {
            try
            {
                // Only WebException is rewrapped, and only as a plain java.io.IOException. Java
                // reports an HTTP 404 as FileNotFoundException, and here other .NET exceptions
                // pass through unwrapped.
                if (uri.IsFile)
                    return new java.io.FileInputStream(uri.LocalPath);
                using (var client = new System.Net.WebClient())
                    return new java.io.ByteArrayInputStream(client.DownloadData(uri));
            }
            catch (System.Net.WebException e)
            {
                throw new java.io.IOException(e.Message, e);
            }
        }

        public override bool equals(object obj) => obj is URL u && u.uri.Equals(uri);
        public override int hashCode() => uri.GetHashCode();
        public override string toString() => text;
    }

    public static class URLEncoder
    {
        // application/x-www-form-urlencoded: letters, digits and ".-*_" stay, space becomes '+', the rest %XX of the charset's bytes.
        public static string encode(string s, string enc)
        {
            Encoding encoding;
            try
            {
                encoding = Encoding.GetEncoding(enc);
            }
            catch (ArgumentException)
            {
                throw new java.io.UnsupportedEncodingException(enc);
            }
            var sb = new StringBuilder();
            foreach (byte b in encoding.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_')
                    sb.Append(c);
                else if (c == ' ')
                    sb.Append('+');
                else
                    sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses UTF-8, whereas Java's one-argument encode uses the platform default charset.
        /// </summary>
        public static string encode(string s) => encode(s, "UTF-8");
    }

    public abstract class URLConnection : java.lang.Object
    {
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".txt", "text/plain" }, { ".htm", "text/html" }, { ".html", "text/html" }, { ".xml", "application/xml" },
            { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".png", "image/png" }, { ".gif", "image/gif" },
            { ".bmp", "image/bmp" }, { ".tif", "image/tiff" }, { ".tiff", "image/tiff" }, { ".pdf", "application/pdf" },
            { ".wav", "audio/x-wav" }, { ".mp3", "audio/mpeg" }, { ".zip", "application/zip" }, { ".json", "application/json" },
        };

        // Content type from the file name's extension, null when unknown.
        public static string guessContentTypeFromName(string fname)
        {
            string extension = Path.GetExtension(fname ?? "");
            return ContentTypes.TryGetValue(extension, out string type) ? type : null;
        }
    }
}
