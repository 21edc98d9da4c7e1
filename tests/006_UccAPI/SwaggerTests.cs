/*
 * Tests the generated REST client against an HttpListener on a free loopback port. Each test first
 * starts Answer, which awaits exactly one request, then calls the client synchronously. Afterwards
 * it awaits Answer's one-line summary of what was sent and compares it. NewApi builds a client for
 * the listener's prefix with the token header set. One test parses a successful contact reply; the
 * other checks that an error status becomes an ApiException.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Xunit;
using Attribute = IO.Swagger.Model.Attribute;

namespace Tests.UccAPI
{
    // The REST client against a one-shot HTTP listener on 127.0.0.1 that answers one request.
    public class SwaggerTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string basePath;

        public SwaggerTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end with a slash; the same string serves as the client's
            // base path, so every request lands under /rest/.
            basePath = "http://127.0.0.1:" + port + "/rest/";
            listener.Prefixes.Add(basePath);
            listener.Start();
        }

        public void Dispose()
        {
            // xUnit builds a new instance per test, so each test gets its own listener and port,
            // and closing it here frees that port.
            listener.Close();
        }

        // Answers the next request with the status and JSON body; returns what was asked.
        private async Task<string> Answer(int status, string json)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            // Method, absolute path, authToken header and body are joined with single spaces. A
            // request without a body therefore ends in a trailing space, as the first test's
            // expected string shows.
            string asked = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers["authToken"] + " " + body;
            byte[] answer = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            // Closing the response sends it; the blocked client call returns only after this.
            context.Response.Close();
            return asked;
        }

        private DefaultApi NewApi()
        {
            var api = new DefaultApi(basePath);
            // Every request of this client carries the token t-1, which Answer copies into its
            // summary.
            api.Configuration.AddDefaultHeader("authToken", "t-1");
            return api;
        }

        [Fact]
        public async Task GetContactSendsTheRequestAndParsesTheContact()
        {
            // Answer is started first and left pending; its task completes only once the client's
            // request has been answered, so it is awaited after the call.
            Task<string> asked = Answer(200, "{\"id\":\"c7\",\"jabberId\":\"ada@uc\",\"editable\":true,\"tags\":[{\"id\":\"4\",\"alias\":\"All\"}]," +
                "\"blocks\":[{\"name\":\"person\",\"attributes\":[{\"name\":\"surname\",\"displayKey\":\"SURNAME\",\"value\":\"Lovelace\",\"additionalValues\":{\"SHORTDIAL\":\"12\"}}]}]}");

            Contact contact = NewApi().GetContact("c7");

            // The contact id becomes the last path segment, and a GET carries an empty body.
            Assert.Equal("GET /rest/contacts/c7 t-1 ", await asked);
            Assert.Equal("ada@uc", contact.JabberId);
            Assert.True(contact.Editable);
            Assert.Equal("All", contact.Tags[0].Alias);
            var surname = contact.Blocks[0].Attributes[0];
            // The JSON string SURNAME maps to the generated enum member, and additionalValues
            // becomes a dictionary keyed by the JSON property names.
            Assert.Equal(Attribute.DisplayKeyEnum.SURNAME, surname.DisplayKey);
            Assert.Equal("Lovelace", surname.Value);
            Assert.Equal("12", surname.AdditionalValues["SHORTDIAL"]);
        }

        [Fact]
        public async Task AServerErrorBecomesAnApiExceptionWithStatusAndBody()
        {
            Task<string> asked = Answer(401, "{\"message\":\"session expired\"}");

            // The user id 3 and the conference id 9 fill the path in that order. The body holds
            // only the one property that was set, as the next assertion expects.
            var exception = Assert.Throws<ApiException>(() => NewApi().PutManagedConference(3, 9, new ManagedConference { Name = "Weekly" }));

            Assert.Equal("PUT /rest/users/3/managedConferences/9 t-1 {\"name\":\"Weekly\"}", await asked);
            // ErrorCode carries the HTTP status, and ErrorContent the response body exactly as
            // received.
            Assert.Equal(401, exception.ErrorCode);
            Assert.Equal("{\"message\":\"session expired\"}", exception.ErrorContent);
        }
    }
}
