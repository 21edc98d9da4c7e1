using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UccAPI;
using UccSettingsUtils;
using UcClient;
using UpdateServer;
using Xunit;
using Settings = UcClient.Properties.Settings;

namespace Tests.UcClientTests
{
    public class SettingsAndUpdateTests
    {
        /// <summary>
        /// As the settings dialog does: values edited in ExpertModeConfigItems reach the settings
        /// only on WriteSettingsToProperties; saved to the settings file (as FormMain.SaveSettings)
        /// they are read back into new settings, and a dialog model over those shows them again; a
        /// save that cannot write the file reports so.
        /// </summary>
        [Fact]
        public void SettingsEditedInTheDialogModelAreSavedAndReadBack()
        {
            const string project = "AppSettingsTest";
            // The dialog model reads FormSettings' lists, whose type also renders the skin's player
            // icons once: the program has loaded its strings and skins before, as here.
            UccUtils.LoadResources();
            typeof(UcClient.Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // Read first, as the program has read its settings before the dialog opens.
            var settings = new Settings();
            bool showCallManager = !settings.ShowCallManagerPanelOnNewCall;
            var items = new ExpertModeConfigItems();
            items.AddProperties(settings, new HashSet<string>());
            items.NetworkHost = "pbx.example.test";
            items.SoundFileRingingExternal = "Chime";
            items.ShowCallManagerPanelOnNewCall = showCallManager;
            Assert.NotEqual("pbx.example.test", settings.NetworkHost);

            items.WriteSettingsToProperties();
            try
            {
                Assert.True(UccSettingsLoader.SaveSettings(settings, project, "user.config"));
                var readBack = new Settings();
                Assert.True(UccSettingsLoader.LoadSettings(readBack, project, "user.config"));
                Assert.Equal("pbx.example.test", readBack.NetworkHost);
                Assert.Equal("Chime", readBack.SoundFileRingingExternal);
                Assert.Equal("Ringing", readBack.SoundFileRingingInternal);
                Assert.Equal(showCallManager, readBack.ShowCallManagerPanelOnNewCall);

                var reopened = new ExpertModeConfigItems();
                reopened.AddProperties(readBack, new HashSet<string>());
                Assert.Equal("pbx.example.test", reopened.NetworkHost);
                Assert.Equal(showCallManager, reopened.ShowCallManagerPanelOnNewCall);

                // A settings file that cannot be written (a folder in its place) is not saved.
                string file = Path.Combine(UccSettingsLoader.GetSettingsDirectory(project), "user.config");
                File.Delete(file);
                Directory.CreateDirectory(file);
                Assert.False(UccSettingsLoader.SaveSettings(settings, project, "user.config"));
            }
            finally
            {
                Directory.Delete(UccSettingsLoader.GetSettingsDirectory(project), true);
            }
        }

        /// <summary>
        /// The update check and the what's-new lookup read the update server stand-in's files over
        /// HTTPS (its certificate trusted as in .ci/run): a newer version with its download and
        /// release notes; nothing when that version is ignored; what's new only for its version.
        /// </summary>
        [Fact]
        public void UpdateCheckReadsTheUpdateServersInformation()
        {
            using (var server = new UpdateFileServer(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www")))
            {
                server.Start();
                string clients = "https://127.0.0.1:" + server.Port + "/clients/";
                var checker = new UpdateChecker(clients + "UccClientWindowsUpdateInfo.xml", clients + "UccClientWindowsWhatsNewInfo.xml", "7.3.1.181", null);
                UccUpdateInfo found = null;
                var done = new AutoResetEvent(false);
                checker.UpdateAvailable += (info, manual) => { found = info; done.Set(); };

                checker.CheckForUpdateAsync(new Version(7, 0), true, null);
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(20)));
                Assert.NotNull(found);
                Assert.Equal(new Version(7, 3, 2, 12), found.NewVersion);
                Assert.Equal(new Version(7, 3, 1, 181), found.CurrentVersion);
                Assert.Equal(new[] { "https://downloads.example/clients/UccClientSetup-7.3.2.12.exe" }, found.DownloadUrls);
                Assert.Equal("UccClientSetup-7.3.2.12.exe", found.Launch);
                Assert.Equal(new[] { "en", "de" }, found.ReleaseNoteLinks.ConvertAll(l => l.Language));

                checker.CheckForUpdateAsync(new Version(7, 0), false, new Version(7, 3, 2, 12));
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(20)));
                Assert.Null(found);

                var whatsNew = checker.CheckForWhatsNew("7.3.1.181").Result;
                Assert.Equal(new[] { "en", "de" }, whatsNew.ConvertAll(l => l.Language));
                Assert.Contains("<href=https://downloads.example/clients/whatsnew-7.3.1.181-en.html>", whatsNew[0].Link);
                Assert.Empty(checker.CheckForWhatsNew("7.3.2.12").Result);
            }
        }
    }
}
