using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CylaRio.Domain;
using CylaRio.FritzBox;
using Xunit;

namespace Tests.CylaRioFritzBox
{
    public class FritzBoxControllerTests
    {
        [Fact]
        public void CallMonitorRingForOwnNumberBecomesAlertingEventAfterShortAndForeignLines()
        {
            var monitor = new TcpListener(IPAddress.Loopback, 0);
            monitor.Start();
            // The controller connects to this static port, so it must point at this test's
            // listener before OpenConnection.
            FritzBoxController.TcpClientAsync.port = ((IPEndPoint)monitor.LocalEndpoint).Port;
            var events = new List<CallEvent>();
            var connected = new List<bool>();
            var controller = new FritzBoxController();
            controller.PrepareConnection("+49 30 222", "DE", "127.0.0.1", "");
            IPbxController pbx = controller;
            pbx.AddCallEventHandler((sender, e) => { lock (events) events.Add(e); });
            pbx.AddConnectionStateHandler((sender, e) => connected.Add(e.Connected));

            // The warm-up connection is accepted and closed here, so the AcceptTcpClient below
            // gets the controller's own connection.
            WarmUpConnect(monitor);
            pbx.OpenConnection();
            using (TcpClient box = monitor.AcceptTcpClient())
            {
                // Only the last line should raise an event: the first is too short, the second
                // rings 030333, and the third rings 030222, the own number +49 30 222 written in
                // national form.
                foreach (string line in new[] { "13.12.26 20:00:00\n", "13.12.26 20:00:01;RING;0;030111;030333;SIP0;\n",
                    "13.12.26 20:00:02;RING;1;030111;030222;SIP1;\n" })
                {
                    byte[] data = Encoding.ASCII.GetBytes(line);
                    box.GetStream().Write(data, 0, data.Length);
                    // The pause gives the controller time to read and handle each line before the
                    // next write or the close.
                    Thread.Sleep(300);
                }
                pbx.CloseConnection();
            }
            monitor.Stop();

            CallEvent ring = Assert.Single(events);
            Assert.Equal("Alerting", ring.State);
            Assert.Equal("030111", ring.CallingNumber);
            Assert.Equal("030222", ring.CalledNumber);
            // One true when OpenConnection connects, and one false after CloseConnection.
            Assert.Equal(new[] { true, false }, connected);
        }

        [Fact]
        public void CallMonitorWhoseConnectionBreaksIsReportedDisconnected()
        {
            var monitor = new TcpListener(IPAddress.Loopback, 0);
            monitor.Start();
            FritzBoxController.TcpClientAsync.port = ((IPEndPoint)monitor.LocalEndpoint).Port;
            var connected = new List<bool>();
            var controller = new FritzBoxController();
            controller.PrepareConnection("+49 30 222", "DE", "127.0.0.1", "");
            IPbxController pbx = controller;
            // The handler runs on the controller's thread while the test reads the list, so both
            // sides take the lock.
            pbx.AddConnectionStateHandler((sender, e) => { lock (connected) connected.Add(e.Connected); });

            WarmUpConnect(monitor);
            pbx.OpenConnection();
            using (TcpClient box = monitor.AcceptTcpClient())
            {
                box.LingerState = new LingerOption(true, 0); // the box resets the connection: the monitor's read fails
            }
            monitor.Stop();
            // This waits up to 50 × 100 ms = 5 s for the false event, because the reset is only
            // noticed asynchronously.
            for (int i = 0; i < 50 && connected.Count < 2; i++)
            {
                Thread.Sleep(100);
            }

            lock (connected) Assert.Equal(new[] { true, false }, connected);
        }

        // The controller gives its connect (BeginConnect to the host name) one second; a first such connect in the
        // process warms up that code.
        private static void WarmUpConnect(TcpListener monitor)
        {
            using (var warm = new TcpClient())
            {
                // The host is passed as a string to BeginConnect, the same connect the controller
                // makes.
                warm.EndConnect(warm.BeginConnect("127.0.0.1", FritzBoxController.TcpClientAsync.port, null, null));
                monitor.AcceptTcpClient().Close();
            }
        }

        [Fact]
        public void CallMonitorThatRefusesTheConnectionIsNotReportedConnected()
        {
            var monitor = new TcpListener(IPAddress.Loopback, 0);
            monitor.Start();
            FritzBoxController.TcpClientAsync.port = ((IPEndPoint)monitor.LocalEndpoint).Port;
            // Once the listener is stopped, the port refuses connections, so OpenConnection should
            // throw without ever reporting a state.
            monitor.Stop();
            var connected = new List<bool>();
            var controller = new FritzBoxController();
            controller.PrepareConnection("+49 30 222", "DE", "127.0.0.1", "");
            IPbxController pbx = controller;
            pbx.AddConnectionStateHandler((sender, e) => connected.Add(e.Connected));

            Assert.Throws<FritzBoxException>(() => pbx.OpenConnection());
            Assert.Empty(connected);
        }
    }
}
