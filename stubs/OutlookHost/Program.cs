// Stand-in for Outlook as the host of the 009 add-in, doing the host's part and no more: it
// registers the add-in (as the installer's COM registration would), builds an Outlook session
// with a contact, a mail and a calendar, loads the registered add-in and connects it, clicks the
// add-in's ribbon button, selects the contact, searches the add-in's panel for the contact's
// name, and clicks the contact's first number in the panel. The dial goes over WCF to the
// running client (003), found through the registry.
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;
using System.Xml.Linq;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace OutlookHost
{
    internal static class Program
    {
        private class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
            public object Context { get; set; }
        }

        [STAThread]
        private static int Main(string[] args)
        {
            var addinFile = args.Length > 0 ? args[0] : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutlookConnector.dll");

            // Installation: the add-in's COM register function writes the Outlook add-in key.
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(addinFile).GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // The add-in's WPF views do not load under Mono.
                types = ex.Types.Where(t => t != null).ToArray();
            }
            var addinType = types.Single(t => t.IsDefined(typeof(ProgIdAttribute)) && typeof(ADXAddinModule).IsAssignableFrom(t));
            addinType.GetMethods(BindingFlags.Public | BindingFlags.Static).Single(m => m.IsDefined(typeof(ComRegisterFunctionAttribute))).Invoke(null, new object[] { addinType });

            // The user's mailbox.
            var outlook = new _Application();
            var store = outlook.Session.Folders.Add("Personal Folders");
            var contacts = store.Folders.Add("Contacts", OlItemType.olContactItem);
            var inbox = store.Folders.Add("Inbox", OlItemType.olMailItem);
            var calendar = store.Folders.Add("Calendar", OlItemType.olAppointmentItem);
            var contact = (ContactItem)contacts.Items.Add(new ContactItem
            {
                FirstName = "Erika", LastName = "Mustermann", FullName = "Erika Mustermann", CompanyName = "Beispiel GmbH",
                BusinessTelephoneNumber = "+49 721 123456", MobileTelephoneNumber = "0170 1234567"
            });
            inbox.Items.Add(new MailItem
            {
                Subject = "Rückruf", SenderName = "Max Beispiel", SenderEmailAddress = "max.beispiel@example.org",
                Body = "Hallo,\r\nbitte rufen Sie mich zurück: +49 (0)721 987654-0\r\nGruß Max"
            });
            calendar.Items.Add(new AppointmentItem { Subject = "Besprechung", Start = DateTime.Now.AddMinutes(-10), End = DateTime.Now.AddMinutes(20) });
            outlook.Explorer = new Explorer { CurrentFolder = contacts };

            // Start-up: every registered add-in with LoadBehavior 3 is created and connected.
            ADXAddinModule module = null;
            using (var addins = Registry.CurrentUser.OpenSubKey(ADXAddinModule.OutlookAddinsKey))
            {
                foreach (var progId in addins.GetSubKeyNames())
                {
                    using (var key = addins.OpenSubKey(progId))
                    {
                        if (!(key.GetValue("LoadBehavior") is int loadBehavior) || loadBehavior != 3)
                            continue;
                        Console.WriteLine("Loading add-in " + progId);
                        module = (ADXAddinModule)Activator.CreateInstance(Assembly.LoadFrom((string)key.GetValue("CodeBase")).GetType((string)key.GetValue("Class"), true));
                        module.OnConnection(outlook);
                    }
                }
            }
            if (module == null)
            {
                Console.WriteLine("No add-in registered");
                return 1;
            }

            // The user clicks the add-in's button on the explorer ribbon: its panel opens.
            var ribbon = XElement.Parse(module.GetCustomUI("Microsoft.Outlook.Explorer"));
            var button = ribbon.Descendants("splitButton").First();
            Console.WriteLine("Clicking ribbon button " + (string)button.Attribute("label"));
            module.OnRibbonAction(new RibbonControl { Id = (string)button.Attribute("id") }, false);

            // The user selects the contact; the panel shows its numbers.
            outlook.Explorer.AddToSelection(contact);
            var panel = ((OutlookConnector.AddinModule)module).MainControlViewModel;
            var number = panel.SelectedContact.Numbers.First();
            Console.WriteLine("Panel shows {0}: {1} {2}", panel.SelectedContact.FullName, number.NumberNameTranslated, number.Number);

            // The user types a name into the panel's search box (its search runs on the contacts the add-in has read).
            var found = panel.Search("Muster").ToList().Wait();
            for (var i = 0; i < 20 && found.Count == 0; i++)
            {
                Thread.Sleep(500);
                found = panel.Search("Muster").ToList().Wait();
            }
            Console.WriteLine("Search for Muster finds " + (found.Count == 0 ? "nothing" : string.Join(", ", found.Select(f => f.FullName + " " + f.Number))));

            // The add-in connects to the client when it runs; then the user clicks the number.
            for (var i = 0; i < 60 && !panel.IsCyterenClientConnected; i++)
            {
                DoEvents();
                Thread.Sleep(500);
            }
            if (!panel.IsCyterenClientConnected)
            {
                Console.WriteLine("The client (UcClient) is not running or not logged in");
                return 2;
            }
            Console.WriteLine("Dialing " + number.Number);
            number.CallCommand.Execute(null);
            for (var i = 0; i < 20 && panel.Calls.Count == 0; i++)
            {
                DoEvents();
                Thread.Sleep(500);
            }
            Console.WriteLine(panel.Calls.Count == 0 ? "Dial request sent to the client" : "The client reports the call to " + panel.Calls[0].Number);
            return 0;
        }

        /// <summary>Runs what the add-in queued on this thread's dispatcher.</summary>
        private static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
