/*
 * Tests the Outlook add-in in three areas: a dial from the contact panel, the settings form, and
 * the e-mail number parser. The dial must travel over WCF to a service hosted inside the test.
 * That service's address is published in the current user's registry as the client's own host
 * publishes it. The constructor points the static SettingsStore at a fresh file for every test
 * instance, so stored settings never carry over between tests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using OutlookConnector;
using OutlookConnector.ViewModels;
using UccAPI;
using UccWrapper.UccServiceReference;
using Xunit;
using Settings = OutlookConnector.Settings;
using UccServerConnection = UccWrapper.UccServiceReference.UccServerConnection;
using UccContactResolver = UccWrapper.UccServiceReference.UccContactResolver;

namespace Tests.OutlookConnector
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. The add-in keeps static members such as
    /// m_callController, which concurrent tests would share.
    /// </summary>
    [Collection("OutlookConnector add-in")]
    public class OutlookConnectorTests
    {
        public OutlookConnectorTests()
        {
            // SettingsFile is static; a new GUID-named folder per test instance keeps one test's
            // saved settings from appearing in another.
            SettingsStore.SettingsFile = Path.Combine(Path.GetTempPath(), "OutlookConnectorTests-" + Guid.NewGuid().ToString("N"), "Settings.xml");
        }

        /// <summary>The running client's service side of the contracts the add-in calls; it records dial requests.</summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
        private class ClientService : UccSoftPhone, UccServerConnection, UccContactResolver, UccCallListRequests
        {
            /// <summary>
            /// PlaceCallEx adds each dialed number here on a WCF thread; the test waits on the
            /// collection with a timeout.
            /// </summary>
            public readonly BlockingCollection<string> Dialed = new BlockingCollection<string>();

            /// <summary>
            /// Returns a fixed call id. The other members return fixed values such as the logged-in
            /// state and the codes 49 and 721, or throw for fax calls.
            /// </summary>
            public string PlaceCallEx(string phoneNumber, UccPhoneNumberSource phoneNumberSource, bool async)
            {
                Dialed.Add(phoneNumber);
                return "call-1";
            }

            public void SendFaxesShowDialog(string calledAddress, string[] pdfFiles, bool deletePdfAfterSent) => throw new NotSupportedException();
            public void SendSerialFaxes(string serialFaxInputFile, string serialFaxOutputFile, bool deletePdfAfterSent, int countOfConcurrentSerialFaxes) => throw new NotSupportedException();
            public int GetLogLevel() => 2;
            public int GetMaxCountArchiveFiles() => 5;
            public string GetCountryCode() => "49";
            public string GetAreaCode() => "721";
            public int GetInternalNumberLength() => 3;
            public string GetUiCulture() => string.Empty;
            public void RegisterCallback(int filter) { }
            public bool IsCallbackRegistered() => true;
            public UccServerConnectionState ConnectionState() => UccServerConnectionState.ConnectionStateLoggedIn;
            public void RegisterResolverCallback(string resolverName) { }
            public void ResolverReady(bool isReady) { }
            public void OfficeCalendarStateChanged(UccOfficeCalendarState oldFfficeCalendarState, UccOfficeCalendarState newOfficeCalendarState, string calendarSourceName) { }
            public bool IsClientInterestedInCalendarState() => false;
            public bool IsResolverCallbackRegistered() => true;
            public void RequestCallProtocolAsync(int maxCount, bool showGroupCalls, bool suppressDuplicates, string requestId, bool isManualRequest) { }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void DialFromContactNumberInPanelReachesClientService()
        {
            // The client's service host listens on 127.0.0.1 and publishes its endpoint as 006's UccServiceHost does.
            var client = new ClientService();
            var uri = new Uri("net.tcp://127.0.0.1:" + FreePort() + "/cyteren/ucclient");
            var binding = new NetTcpBinding(SecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
            // Passing an instance to ServiceHost requires InstanceContextMode.Single, which
            // ClientService's attribute sets; ConcurrencyMode.Multiple lets calls overlap.
            var host = new ServiceHost(client, uri);
            // All four contracts share one address and binding, so the single URI published below
            // reaches each of them.
            foreach (var contract in new[] { typeof(UccServerConnection), typeof(UccSoftPhone), typeof(UccContactResolver), typeof(UccCallListRequests) })
                host.AddServiceEndpoint(contract, binding, uri);
            host.Open();
            // The tcp address, an empty named-pipe address and UpAndRunning set to 1 are written;
            // the finally block sets UpAndRunning back to 0.
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\CYTEREN\APP"))
            {
                key.SetValue("TcpBinding", uri.AbsoluteUri);
                key.SetValue("NamedPipeBinding", string.Empty);
                key.SetValue("UpAndRunning", 1, RegistryValueKind.DWord);
            }
            try
            {
                // The Outlook session gets a store whose contacts folder holds one contact with a
                // business number, and the explorer shows that folder.
                var outlook = new _Application();
                var contacts = outlook.Session.Folders.Add("Personal Folders").Folders.Add("Contacts", OlItemType.olContactItem);
                var contact = (ContactItem)contacts.Items.Add(new ContactItem { FullName = "Erika Mustermann", BusinessTelephoneNumber = "+49 721 123456" });
                outlook.Explorer = new Explorer { CurrentFolder = contacts };
                // The add-in is connected before the panel is built, because the panel's
                // constructor takes the add-in's static phone-number cache and call controller.
                new AddinModule().OnConnection(outlook);

                var panel = new MainControlViewModel(AddinModule.m_phoneNumberCache, AddinModule.m_callController, new ContactController(), new EmailController(), Dispatcher.CurrentDispatcher);
                // Callbacks are initialised before the contact is selected; the next assertion
                // expects the selection to appear as SelectedContact.
                panel.InitCallbacks();
                outlook.Explorer.AddToSelection(contact);
                Assert.Equal("Erika Mustermann", panel.SelectedContact.FullName);
                // Single requires the contact to yield exactly one number; executing its call
                // command must send that number over WCF to PlaceCallEx.
                panel.SelectedContact.Numbers.Single().CallCommand.Execute(null);

                // The number must arrive within 20 seconds and exactly as stored in the contact,
                // plus sign and spaces included.
                Assert.True(client.Dialed.TryTake(out var dialed, TimeSpan.FromSeconds(20)), "no dial request reached the client");
                Assert.Equal("+49 721 123456", dialed);
            }
            finally
            {
                // The controller is null if the test stopped before the add-in created it;
                // resetting the flag marks the client as no longer running.
                AddinModule.m_callController?.Dispose();
                using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\CYTEREN\APP"))
                    key.SetValue("UpAndRunning", 0, RegistryValueKind.DWord);
                host.Close();
            }
        }

        [Fact]
        public void SettingsFormStoresChangedValues()
        {
            // The form edits the module's Settings object. The list-length box changes from 20 to
            // 30 and the group-calls box is cleared before OK is clicked in code.
            var module = new AddinModule { Settings = new Settings { MaxCallLogEntries = 20, ShowGroupCallsInProtocol = true } };
            using (var form = new FormSettings(module.Settings, new PhoneNumberCache(null)))
            {
                form.Show();
                form.Controls.Find("textBoxCountOfCallerListEntries", true).Single().Text = "30";
                ((CheckBox)form.Controls.Find("checkBoxShowGroupCalls", true).Single()).Checked = false;
                ((Button)form.Controls.Find("buttonOk", true).Single()).PerformClick();
            }

            // Reading through a new SettingsStore checks that clicking OK wrote the values to
            // storage, not only to the in-memory object.
            var stored = new SettingsStore().Load("none.xml");
            Assert.Equal(30, stored.MaxCallLogEntries);
            Assert.False(stored.ShowGroupCallsInProtocol);
        }
    }

    public class EmailParserTests
    {
        /// <summary>
        /// The count is passed by reference and must end equal to the number of results. A fresh
        /// HashSet per call means no number counts as already seen.
        /// </summary>
        private static List<string> Parse(string subject, string body, int maxCount = 10)
        {
            var found = new List<string>();
            var count = 0;
            EmailParser.GetPhoneNumbers(subject, body, maxCount, ref count, new HashSet<string>(), found);
            Assert.Equal(found.Count, count);
            return found;
        }

        [Fact]
        public void FindsInternationalAndLocalNumbersSubjectFirstAndEachOnce()
        {
            // Subject numbers come before body numbers. Parentheses, slashes, hyphenated
            // extensions and foreign country codes are kept as written, and the repeated +49
            // number is returned once.
            var numbers = Parse("Rückruf 0721 555555",
                "Tel.: +49 721 123456-0\r\nFax +41 44 123 45 67\nRufen Sie an: (0721) 12 34 56 oder mobil 0170/1234567\r\nnochmals +49 721 123456-0");
            Assert.Equal(new[] { "0721 555555", "+49 721 123456-0", "+41 44 123 45 67", "(0721) 12 34 56", "0170/1234567" }, numbers);
        }

        [Theory]
        [InlineData("Bestellnummer ABC1234567890 vom 12.03.2024")]
        [InlineData("a1234567")]
        [InlineData("kurz 12")]
        [InlineData(null)]
        public void FindsNothingInTextWithoutPhoneNumbers(string body)
        {
            // Each row lacks a usable number: digits glued to letters, a date, a two-digit number,
            // or no body at all. The subject is null too, so null text must be handled.
            Assert.Empty(Parse(null, body));
        }

        [Fact]
        public void StopsAtMaxCount()
        {
            // With a limit of 2, the third number is never returned, even though it matches like
            // the others.
            Assert.Equal(new[] { "0721 111111", "0721 222222" }, Parse("", "0721 111111\n0721 222222\n0721 333333", 2));
        }
    }
}
