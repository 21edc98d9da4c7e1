/*
 * Checks that a login to a loopback port where nothing listens is reported through the
 * connection's event queue. The handler copies each connection-state event into a blocking
 * collection. The test takes the first two states in order and expects connecting, then connection
 * failed.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using UcClient;
using UccAPI;
using Xunit;

namespace Tests.UccAPI
{
    public class ServerConnectionTests
    {
        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port; stopping the probe frees it again, so
            // nothing accepts the login's connection there.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Created headless, as a program without the client's WCF host and TAPI link creates it;
        // the server address comes from the connection settings and nothing listens there.
        [Fact]
        public void LoginWithoutServerReportsTheFailedConnection()
        {
            var settings = new UccConnectionSettings
            {
                NetworkHost = "127.0.0.1",
                UciPort = FreePort(),
                LoginId = "1000",
                SecurePassword = PasswordEncryption.StringToSecureString("secret"),
                UseSoftPhone = false,
                UseChatClient = false
            };
            var states = new BlockingCollection<UccServerConnectionState>();
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiTest", false, false, false, false, "");
            try
            {
                // The handler is registered before Login, so the very first state the connection
                // raises is already recorded.
                connection.EventQueue.AddEventHandler(e =>
                {
                    if (e is UccServerConnectionStateEvent stateEvent)
                        states.Add(stateEvent.ConnectionState);
                });
                connection.Login(settings, UccXmppPresenceState.Available, 0, string.Empty);

                // TryTake returns false after 30 (then 60) seconds without a state, which fails
                // the assertion instead of hanging the test.
                Assert.True(states.TryTake(out var first, TimeSpan.FromSeconds(30)));
                Assert.Equal(UccServerConnectionState.ConnectionStateConnectingUci, first);
                Assert.True(states.TryTake(out var second, TimeSpan.FromSeconds(60)));
                Assert.Equal(UccServerConnectionState.ConnectionStateUciConnectionFailed, second);
            }
            finally
            {
                connection.Dispose();
            }
        }
    }
}
