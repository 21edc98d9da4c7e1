using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcServer
{
    // The client's login: 006's UccServerConnection, created headless as in ServerConnectionTests, logs in
    // at the UC server stand-in (users.txt) on the prosody of .ci/run; and 003's login dialog.
    // It logs in at the stand-in's server account too, so it joins UcServerTests' collection.
    [Collection("UCI server account")]
    public class ClientLoginTests : IClassFixture<UcServerTests.Server>
    {
        public ClientLoginTests(UcServerTests.Server server) { }

        private static UccServerConnectionState[] Login(string loginId, string password, out string ownName)
        {
            var states = new BlockingCollection<UccServerConnectionState>();
            UccServerConnectionState? last = null;
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiTest", false, false, false, false, "");
            try
            {
                // A REST or SIP state change comes with the connection state unchanged; only changes of it are kept.
                connection.EventQueue.AddEventHandler(e =>
                {
                    if (e is UccServerConnectionStateEvent stateEvent && stateEvent.ConnectionState != last)
                        states.Add((last = stateEvent.ConnectionState).Value);
                });
                connection.Login(new UccConnectionSettings
                {
                    NetworkHost = "127.0.0.1",
                    UciPort = 5222,
                    LoginId = loginId,
                    SecurePassword = PasswordEncryption.StringToSecureString(password),
                    UseSoftPhone = false,
                    UseChatClient = false
                }, UccXmppPresenceState.Available, 0, string.Empty);
                Assert.True(states.TryTake(out var first, TimeSpan.FromSeconds(30)));
                Assert.True(states.TryTake(out var second, TimeSpan.FromSeconds(30)));
                ownName = connection.OwnName;
                return new[] { first, second };
            }
            finally
            {
                connection.Dispose();
            }
        }

        [Fact]
        public void LoginReachesLoggedInAndReadsTheOwnUser()
        {
            var states = Login("test", "test", out var ownName);
            Assert.Equal(new[] { UccServerConnectionState.ConnectionStateConnectingUci, UccServerConnectionState.ConnectionStateLoggedIn }, states);
            Assert.Equal("Test User", ownName);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var states = Login("test", "wrong", out var ownName);
            Assert.Equal(new[] { UccServerConnectionState.ConnectionStateConnectingUci, UccServerConnectionState.ConnectionStateUciConnectionFailed }, states);
            Assert.Equal("", ownName);
        }

        // The Login button refuses an empty required field and keeps the dialog open; filled in, it closes with OK.
        [Fact]
        public void LoginDialogRefusesAnEmptyField()
        {
            using (var form = new FormEnterPassword { ServerAddress = "127.0.0.1", LoginId = "test", Password = "" })
            {
                form.Show();
                form.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);
                form.Password = "test";
                form.LoginId = "";
                form.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);
                form.LoginId = "test";
                form.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
