/*
 * Drives the UcClient Office integration end to end against the shared UC server fixture, and
 * checks contact subscriptions on their own. The first test must load resources and initialize the
 * UI skins before FormMain is built, and must set the login ID. It keeps a second account, test2,
 * connected with call events subscribed, so the started call can be seen ringing. The Office
 * interfaces are then taken from the form's private singleton, and the client is logged in while
 * WaitFor pumps the message loop.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using ikvm.@internal;
using Microsoft.Office.Uc;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcClientTests
{
    // Office's part: the main window's integration object is created through the client's class
    // factory as COM does (CoRegisterClassObject has no COM under Mono), then called through the
    // Office interfaces while the client is logged in at the UC server stand-in as test (201).
    [Collection("UCI server account")]
    public class OfficeIntegrationTests : IClassFixture<Tests.UcServer.UcServerTests.Server>
    {
        /// <summary>
        /// The fixture argument is unused; taking it makes xUnit start the server fixture once for
        /// the class.
        /// </summary>
        public OfficeIntegrationTests(Tests.UcServer.UcServerTests.Server server) { }

        [Fact]
        public void OfficeReadsPresenceAndStartsACall()
        {
            UccUtils.LoadResources();
            // Called through reflection because the method is private; it has to run before
            // FormMain is constructed.
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            UcClient.Properties.Settings.Default.LoginID = "test";
            UciProxy callee = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", "127.0.0.1", 5222, true)).createUciProxy("test2", "test");
            callee.connect();
            var events = new Tests.UcServer.UcServerTests.CallListener();
            Assert.True(callee.subscribeEvents(events, ClassLiteral<UciCallEvents>.Value));
            using (var form = new FormMain())
            {
                var singleton = (MyUCOfficeIntegration)typeof(FormMain).GetField("m_officeIntegrationSingleton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Guid iidUnknown = new Guid("00000000-0000-0000-C000-000000000046");
                // Uses the IUnknown IID with no outer object; 0 is S_OK. The returned pointer is
                // wrapped back into a managed object that implements the Office interfaces.
                Assert.Equal(0, new SimpleObjectClassFactory(singleton).CreateInstance(IntPtr.Zero, ref iidUnknown, out IntPtr unknown));
                var office = (IUCOfficeIntegration)Marshal.GetObjectForIUnknown(unknown);
                Assert.Equal("", office.GetAuthenticationInfo("14.0.0.0"));
                Assert.Equal("<authenticationinfo>", office.GetAuthenticationInfo("15.0.0.0"));
                var client = (ILyncClient)office.GetInterface("15.0.0.0", (OIInterface)1);
                var automation = (IAutomation)office.GetInterface("15.0.0.0", (OIInterface)2);
                // Signed in is already reported before Login below is called.
                Assert.Equal(ClientState.GENERAL_STATE_SIGNED_IN, client.State);

                form.ServerConnection.Login(new UccConnectionSettings
                {
                    NetworkHost = "127.0.0.1", UciPort = 5222, LoginId = "test",
                    SecurePassword = PasswordEncryption.StringToSecureString("test"), UseSoftPhone = false, UseChatClient = true
                }, UccXmppPresenceState.Available, 0, string.Empty);
                Assert.True(WaitFor(() => client.Self != null), "no self after login");
                Assert.Equal("Test User", client.Self.Contact.GetContactInformation(ContactInformationType.ContactInformationTypeDisplayName));

                Contact second = null;
                // The assignment inside the lambda keeps the contact found on the successful poll
                // for the checks that follow.
                Assert.True(WaitFor(() => (second = client.ContactManager.GetContactByUri("sip:test2@127.0.0.1")) != null), "test2 not found");
                Assert.Equal("Second Tester", second.GetContactInformation(ContactInformationType.ContactInformationTypeDisplayName));
                Assert.Equal((ContactAvailability)18500, second.GetContactInformation(ContactInformationType.ContactInformationTypeAvailability)); // idle at the stand-in

                automation.StartConversation(AutomationModalities.AM_AUDIO, new[] { "sip:test2@127.0.0.1" }, new AutomationModalitySettings[0], new object[0]);
                // The callee account sees the ring, not the client: events is the listener test2
                // subscribed above, and the caller number 201 is the test account's.
                Assert.True(WaitFor(() => events.Ringing.IsSet), "202 did not ring");
                Assert.Equal("201", events.Call.getCallerNumber());
                // The server connection is disposed inside the using block, before the form is,
                // and the callee disconnects last.
                form.ServerConnection.Dispose();
            }
            callee.disconnect();
        }

        // A contact that Office adds to a subscription and removes again is no longer subscribed,
        // so the contact manager's clean-up can release it.
        [Fact]
        public void ContactAddedToASubscriptionAndRemovedIsReleased()
        {
            var contact = new UcOfficeContact(new UccFunctionKey { Name = "Second Tester" }, "search-1");
            var subscription = new UcOfficeContactSubscription();
            subscription.AddContacts(new Contact[] { contact });
            Assert.True(contact.IsSubscribed);
            subscription.RemoveContact(contact);
            Assert.False(contact.IsSubscribed);
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 300 times with 50 ms sleeps, so about 15 seconds. DoEvents runs queued
            // Windows Forms messages, so work posted to the UI thread can complete while the test
            // thread waits.
            for (int i = 0; i < 300; i++)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(50);
            }
            return false;
        }
    }
}
