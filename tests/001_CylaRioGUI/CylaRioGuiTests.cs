/*
 * Tests of the CylaRio GUI that drive its forms and PbxControllerFactory against the TAPI lines
 * and the shared AppSettings.Default, which every test here changes and reads back. Each test
 * first sets the connection flags it relies on, so no test depends on what an earlier one left
 * behind. The call window test places and answers a call through separate TapiManager instances
 * and reads the labels of the window that opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CylaRio.GUI;
using CylaRio.ICyteren;
using CylaRio.TAPI;
using Tapi;
using Xunit;
using AppSettings = CylaRio.GUI.Properties.Settings;

namespace Tests.CylaRioGUI
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which these tests need because all
    /// of them change the same static settings.
    /// </summary>
    [Collection("CylaRio settings")]
    public class CylaRioGuiTests
    {
        public CylaRioGuiTests()
        {
            // TorderelSettingsProvider keeps its file under the user's application data folder.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        }

        /// <summary>
        /// The search includes nested controls, and Single throws when the name is missing or
        /// appears twice, so a renamed label fails the test instead of passing silently.
        /// </summary>
        private static string Shown(Form form, string controlName) => form.Controls.Find(controlName, true).Single().Text;

        [Fact]
        public void IncomingTapiCallOpensCallWindowShowingNumberDirectionAndState()
        {
            AppSettings settings = AppSettings.Default;
            settings.UseCyterenConnection = false;
            settings.UseTapiLine = true;
            settings.SelectedTapiLine = "Line 202";
            settings.OpenCallWindow = true;
            settings.OpenCallWindowOnAnswer = false;
            settings.IgnoreInternalCalls = false;
            settings.AutoSendCallToTorderel = false;
            var splash = new StartSplash();
            splash.Show();
            try
            {
                TapiCall outgoing = new TapiManager("Tests").Lines.Single(line => line.Name == "Line 201").MakeCall("202");
                CallWindow window = Application.OpenForms.OfType<CallWindow>().Last();
                Assert.Equal("Eingehender Anruf", window.Text);
                Assert.Equal("201", Shown(window, "L_CalledNumber"));
                Assert.Equal("Rufend", Shown(window, "L_CallState"));

                new TapiManager("Tests").Lines.Single(line => line.Name == "Line 202").Calls.Single().Answer();
                Assert.Equal("Verbunden", Shown(window, "L_CallState"));
                outgoing.Drop();
                Assert.Equal("Beendet", Shown(window, "L_CallState"));
                window.Close();
            }
            finally
            {
                splash.Close();
            }
        }

        [Fact]
        public void SettingsFormSavesValueThatReloads()
        {
            string before = AppSettings.Default.CyterenAddress;
            // A fresh GUID means the value read back can only come from this save.
            string host = "pbx-" + Guid.NewGuid().ToString("N");
            using (var form = new CylaRio.GUI.Settings())
            {
                form.Show();
                form.Controls.Find("TB_Host", true).Single().Text = host;
                ((Button)form.Controls.Find("B_Save", true).Single()).PerformClick();
            }

            // A new AppSettings instance reads the stored values rather than the Default instance
            // in memory, so this proves that B_Save wrote them out.
            Assert.Equal(host, new AppSettings().CyterenAddress);
            AppSettings.Default.CyterenAddress = before;
            AppSettings.Default.Save();
        }

        /// <summary>
        /// Port text that is not a positive number gives port 1, for example "0", "-5" or text with
        /// no digits.
        /// </summary>
        [Theory]
        [InlineData("5222", 5222)]
        [InlineData("0", 1)]
        [InlineData("-5", 1)]
        [InlineData("kein Port", 1)]
        public void FactoryPassesCyterenPortRaisedToAtLeastOne(string port, int expected)
        {
            AppSettings.Default.UseCyterenConnection = true;
            AppSettings.Default.UseTapiLine = false;
            AppSettings.Default.CyterenPort = port;

            PbxControllerFactory.PrepareConnection();

            Assert.Equal(expected, Assert.IsType<CyterenController>(PbxControllerFactory.GetController()).Port);
        }

        [Fact]
        public void FactoryPrefersTapiAndFailsWhenNeitherConnectionIsChosen()
        {
            // When both connections are chosen, TAPI is used.
            AppSettings.Default.UseCyterenConnection = true;
            AppSettings.Default.UseTapiLine = true;
            PbxControllerFactory.PrepareConnection();
            Assert.IsType<TapiController>(PbxControllerFactory.GetController());

            // Clears the factory's private static controller so the TapiController from above
            // cannot answer GetController.
            typeof(PbxControllerFactory).GetField("PbxController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            AppSettings.Default.UseCyterenConnection = false;
            AppSettings.Default.UseTapiLine = false;
            // Assert.Throws checks the exact type: with neither connection chosen,
            // PrepareConnection fails with a NullReferenceException, and GetController then throws
            // a plain Exception.
            Assert.Throws<NullReferenceException>(() => PbxControllerFactory.PrepareConnection());
            Assert.Throws<Exception>(() => PbxControllerFactory.GetController());
        }
    }
}
