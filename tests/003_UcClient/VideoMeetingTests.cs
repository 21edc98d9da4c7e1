using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcClientTests
{
    // The Video meeting command (FormMain.OnShowVideoConferencePanelClicked) against the UC server stand-in:
    // NeonController asks the server for the user's token and starts neonapp/CYTEREN-NEON.exe beside the
    // program (here the stand-in stubs/NeonApp, which records its arguments and process id and reports meetingStarted).
    [Collection("UCI server account")]
    public class VideoMeetingTests : IClassFixture<Tests.UcServer.UcServerTests.Server>
    {
        private readonly Tests.UcServer.UcServerTests.Server server;

        public VideoMeetingTests(Tests.UcServer.UcServerTests.Server server) { this.server = server; }

        [Fact]
        public void VideoMeetingStartsTheMeetingProgramWithTheUsersToken()
        {
            string folder = Path.Combine(UccUtils.ApplicationPath(), "neonapp"), record = Path.Combine(folder, "CYTEREN-NEON.started.txt");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(UccUtils.ApplicationPath(), "CYTEREN-NEON.exe"), Path.Combine(folder, "CYTEREN-NEON.exe"), true);
            File.Delete(record);
            try
            {
                UccUtils.LoadResources();
                typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                using (var form = new FormMain())
                {
                    form.ServerConnection.RestApiWrapper.Connect(server.RestBase, "test", PasswordEncryption.StringToSecureString("test"));
                    // A controller as the main window makes it, without the window's automatic DND for the meeting.
                    var neon = new NeonController(form.ServerConnection, form);
                    _ = form.Handle;   // the REST answer reaches the launch through BeginInvoke

                    neon.LaunchNeonApp("");   // what the Video meeting command (OnShowVideoConferencePanelClicked) calls
                    Pump(() => neon.Status == NeonStatus.NeonMeetingRunning && File.Exists(record) && File.ReadAllText(record).Contains("pid: "));
                    string token = System.Threading.Tasks.Task.Run(() => form.ServerConnection.RestApiWrapper.GetNeonAuthenticationAsync()).Result.NeonToken;
                    string[] arguments = File.ReadAllLines(record);
                    Assert.Equal("--url=https://start.video-meetings.example/?token=" + token + "&pbxId=" + Environment.MachineName, arguments[0]);
                    Assert.StartsWith("--neonIpcPort=", arguments[1]);
                    Assert.Contains("\"responseCode\":\"200\"", arguments[3]);
                    Assert.Equal(NeonStatus.NeonMeetingRunning, neon.Status);

                    // The meeting program ends (its window is closed): the client takes the meeting as over.
                    System.Diagnostics.Process.GetProcessById(int.Parse(arguments[4].Substring("pid: ".Length))).Kill();
                    Pump(() => neon.Status == NeonStatus.NeonIdle);
                    Assert.Equal(NeonStatus.NeonIdle, neon.Status);
                    form.ServerConnection.RestApiWrapper.Disconnect();
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static void Pump(Func<bool> done)
        {
            for (var end = DateTime.Now.AddSeconds(30); DateTime.Now < end && !done();)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }
    }
}
