/*
 * Performs one XML-RPC call over HTTPS and returns the reply as nested dictionaries, lists and
 * primitive values. CallMethod gets the URL from CreateServerURL, which adds a hashed credential
 * when a user name is given, and the body from CreateQuery, which wraps the whole parameter
 * dictionary as one struct through the recursive CreateValue. The reply is loaded as XML and
 * unwound by CreateResponseMap and the recursive GetValue, the mirror of CreateValue. Each call
 * creates and disposes its own HttpClient, while the TLS settings it touches apply to the whole
 * process.
 */
using LicenseProxyClient.Api.Exception;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace LicenseProxyClient.Bean
{
    class CyterenModuleXmlRpcComponentBean
    {
        private const string BASE_URL = "https://{0}/xml-rpc";
        private const string AUTH_URL = "https://{0}/xml-rpc?de.vertico.cyteren.auth={1}";
        private const string USER_AGENT = "zalladex.com TorderelClient";
        private const int TIMEOUT = 30000; // in millis = 30 seconds

        /// <summary>
        /// Blocks on .Result for both the POST and the body read, so the caller waits up to the
        /// 30-second timeout; errors from the request come out wrapped in an AggregateException.
        /// </summary>
        public Dictionary<string, object> CallMethod(string host, string instance, string method, Dictionary<string, object> parameters, string userName, string passwd)
        {
            bool allowAllHosts = true;

            using (HttpClient httpClient = CreateAcceptSelfSignedCertificateClient(allowAllHosts))
            {

                // The client is new for each call, so these default headers are added once and
                // never pile up.
                httpClient.DefaultRequestHeaders.Add("User-Agent", USER_AGENT);
                httpClient.DefaultRequestHeaders.Add("Accept", "text/xml");
                httpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
                httpClient.DefaultRequestHeaders.Add("Pragma", "no-cache");
                httpClient.DefaultRequestHeaders.Add("Connection", "keep-alive");


                using (HttpResponseMessage response = httpClient.PostAsync(CreateServerURL(host, userName, passwd), new StringContent(CreateQueryString(instance, method, parameters), Encoding.UTF8, "text/xml")).Result)
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string result = response.Content.ReadAsStringAsync().Result;

                        XmlDocument resultDoc = new XmlDocument();
                        // With no resolver, LoadXml fetches nothing the server text refers to,
                        // such as an external DTD.
                        resultDoc.XmlResolver = null;
                        resultDoc.LoadXml(result);

                        return CreateResponseMap(resultDoc);
                    }
                }
            }

            // Reached only on a non-success status, after the response and client are disposed;
            // parse errors surface as their own exceptions instead.
            throw new LicenseException();
        }

        private Dictionary<string, object> CreateResponseMap(XmlDocument response)
        {
            // The second top-level node is taken as methodResponse, so the reply must start with
            // another node such as the XML declaration, or the index throws. Then params and param
            // follow, so the node held in structNode is the param element and its first child, the
            // value, goes to GetValue; the cast throws unless that value is a struct.
            XmlNode structNode = response.ChildNodes[1].FirstChild.FirstChild;
            return (Dictionary<string, object>)GetValue(structNode.FirstChild);
        }

        /// <summary>
        /// Converts one value element, recursing for arrays and structs; anything that is not an
        /// XmlNode comes back unchanged.
        /// </summary>
        private object GetValue(object obj)
        {
            if (obj is XmlNode)
            {
                XmlNode valueNode = (XmlNode)obj;
                if (!"value".Equals(valueNode.Name))
                {
                    throw new Exception(valueNode.Name);
                }

                // For an untyped value such as <value>abc</value> the first child is a text node
                // named #text, which falls to the default branch and returns abc; an empty
                // <value/> has no child and throws NullReferenceException.
                XmlNode valueTypeNode = valueNode.FirstChild;

                switch (valueTypeNode.Name)
                {
                    case "boolean":
                        // bool.Parse accepts only true or false text, in any case; a 1 or 0 throws
                        // FormatException.
                        return bool.Parse(valueTypeNode.InnerText);
                    case "int":
                        return int.Parse(valueTypeNode.InnerText);
                    case "double":
                        return double.Parse(valueTypeNode.InnerText, CultureInfo.InvariantCulture);
                    case "dateTime.iso8601":
                        // RoundtripKind gives Utc kind for a Z suffix and Unspecified when no zone
                        // is given.
                        return DateTime.Parse(valueTypeNode.InnerText, null, DateTimeStyles.RoundtripKind);
                    case "array":
                        XmlNode dataNode = valueTypeNode.FirstChild;

                        if (!"data".Equals(dataNode.Name))
                        {
                            throw new Exception();
                        }

                        List<object> resultList = new List<object>(dataNode.ChildNodes.Count);

                        foreach (XmlNode collectionNode in dataNode.ChildNodes)
                        {
                            resultList.Add(GetValue(collectionNode));
                        }
                        return resultList;
                    case "struct":
                        XmlNode structNode = valueTypeNode;

                        IDictionary<string, object> resultDic = new Dictionary<string, object>(structNode.ChildNodes.Count);

                        foreach (XmlNode memberNode in structNode.ChildNodes)
                        {
                            if (!"member".Equals(memberNode.Name))
                            {
                                throw new Exception();
                            }

                            // Each member is read by position, name first and value second; a
                            // repeated member name makes Add throw ArgumentException.
                            resultDic.Add(memberNode.ChildNodes[0].InnerText, GetValue(memberNode.ChildNodes[1]));
                        }
                        return resultDic;

                    // Also catches tags not listed, such as i4, which come back as their text
                    // string rather than a number.
                    default: //fallback: string or no type specified
                        return valueTypeNode.InnerText;
                }
            }
            else
            {
                return obj;
            }
        }

        private string CreateQueryString(string instance, string method, Dictionary<string, object> parameters)
        {
            return CreateQuery(instance, method, parameters).OuterXml;
        }

        /// <summary>
        /// For instance Lizenzierung, method startup and one entry encryptedRequest=X this builds
        /// methodCall with methodName Lizenzierung.startup and params/param/value/struct holding
        /// one member named encryptedRequest whose value is string X; OuterXml carries no XML
        /// declaration.
        /// </summary>
        private XmlDocument CreateQuery(string instance, string method, Dictionary<string, object> parameters)
        {
            XmlDocument doc = new XmlDocument();

            XmlNode methodCall = doc.AppendChild(doc.CreateElement("methodCall"));
            XmlNode methodName = methodCall.AppendChild(doc.CreateElement("methodName"));

            methodName.InnerText = CreateMethodName(instance, method);

            XmlNode param = methodCall.AppendChild(doc.CreateElement("params")).AppendChild(doc.CreateElement("param"));

            param.AppendChild(CreateValue(doc, parameters));

            return doc;
        }

        /// <summary>
        /// Wraps obj in a value element, choosing the XML-RPC type by runtime type; lists must also
        /// be IList&lt;object&gt; and dictionaries IDictionary&lt;string, object&gt;, or the cast
        /// throws InvalidCastException.
        /// </summary>
        private XmlNode CreateValue(XmlDocument doc, object obj)
        {
            XmlNode value = doc.CreateElement("value");

            if (obj is bool)
            {
                XmlNode boolNode = value.AppendChild(doc.CreateElement("boolean"));

                boolNode.InnerText = ((bool)obj).ToString().ToLower();
                return value;
            }
            else if (obj is int)
            {
                XmlNode intNode = value.AppendChild(doc.CreateElement("int"));
                intNode.InnerText = ((int)obj).ToString();
                return value;
            }
            else if (obj is double)
            {
                XmlNode doubleNode = value.AppendChild(doc.CreateElement("double"));
                doubleNode.InnerText = ((double)obj).ToString(CultureInfo.InvariantCulture);
                return value;
            }
            else if (obj is DateTime)
            {
                DateTime dateTime = (DateTime)obj;
                XmlNode dateTimeNode = value.AppendChild(doc.CreateElement("dateTime.iso8601"));
                // "s" yields the sortable date and time without fraction, and "zzz" appends the
                // local zone offset such as +01:00, whatever the value's Kind.
                dateTimeNode.InnerText = dateTime.ToString("s") + dateTime.ToString("zzz");
                return value;
            }
            else if (obj is IList)
            {
                IList<object> list = (IList<object>)obj;
                XmlNode arrayNode = value.AppendChild(doc.CreateElement("array"));
                XmlNode dataNode = arrayNode.AppendChild(doc.CreateElement("data"));

                foreach (object l in list)
                {
                    dataNode.AppendChild(CreateValue(doc, l));
                }
                return value;
            }
            else if (obj is IDictionary)
            {
                IDictionary<string, object> map = (IDictionary<string, object>)obj;
                XmlNode structNode = value.AppendChild(doc.CreateElement("struct"));
                foreach (string key in map.Keys)
                {
                    XmlNode memberNode = structNode.AppendChild(doc.CreateElement("member"));
                    memberNode.AppendChild(doc.CreateElement("name")).InnerText = key;
                    memberNode.AppendChild(CreateValue(doc, map[key]));
                }
                return value;
            }
            else
            {
                XmlNode stringNode = value.AppendChild(doc.CreateElement("string"));
                // Everything else is cast to string: null gives an empty string element, and any
                // other type, such as long, throws InvalidCastException.
                stringNode.InnerText = (string)obj;
                return value;
            }
        }

        private string CreateMethodName(string instance, string method)
        {
            return $"{instance}.{method}";
        }

        /// <summary>
        /// With no user name only the host is formatted into BASE_URL; otherwise AUTH_URL also
        /// carries the auth string as its query value.
        /// </summary>
        private string CreateServerURL(string host, string userName, string passwd)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Format(BASE_URL, host);
            }
            return string.Format(AUTH_URL, host, CreateAuthString(userName, passwd));
        }

        private string CreateAuthString(string userName, string passwd)
        {
            // The value is the user name, a colon, and the lower-case hex SHA-512 of user name,
            // asterisk and the lower-case hex SHA-512 of the password; a null password gets a null
            // hash and throws NullReferenceException on ToLower.
            return string.Format("{0}:{1}", userName, HashComponentBean.CreateSha512Hash(string.Format("{0}*{1}", userName, HashComponentBean.CreateSha512Hash(passwd).ToLower()).ToLower()));
        }

        private HttpClient CreateAcceptSelfSignedCertificateClient(bool allowAllHosts)
        {

            HttpClient client = new HttpClient();

            client.Timeout = TimeSpan.FromMilliseconds(TIMEOUT);

            // Sets the TLS versions on the static ServicePointManager, which affects every
            // connection in the process, not just this client.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
     System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) =>
            {
                switch (sslPolicyErrors)
                {
                    case SslPolicyErrors.None:
                        return true;
                    case SslPolicyErrors.RemoteCertificateChainErrors:
                        return true;
                    case SslPolicyErrors.RemoteCertificateNameMismatch:
                    case (SslPolicyErrors.RemoteCertificateChainErrors | SslPolicyErrors.RemoteCertificateNameMismatch):
                        return allowAllHosts;
                    case SslPolicyErrors.RemoteCertificateNotAvailable:
                        return false;
                    default:
                        return false;
                }
            };

            return client; ;
        }
    }
}
