/*
 * Builds a small status window. Its constructor registers its handlers with the controller
 * factory, and loading and closing the window open and close the telephony connection. Call events
 * arrive on the telephony thread and update the shared call store there. ShowCall then runs on the
 * UI thread: it opens at most one window per call, notifies subscribers and may send an ended call
 * to TORDEREL. After the settings dialog closes, the window reconnects so that changed settings
 * take effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CylaRio.Domain;
using CylaRio.ITorderel;
using CylaRio.Service;

namespace CylaRio.GUI
{
    /// <summary>
    /// The program's main window: it connects to the telephone system chosen in the settings,
    /// receives its call events, hands the calls to the subscribed call windows, opens a call
    /// window for a new call and sends ended calls to TORDEREL, each as the settings say.
    /// </summary>
    public class StartSplash : Form
    {
        /// <summary>
        /// This list is locked on every access because Add and Remove may be called from any
        /// thread.
        /// </summary>
        private readonly List<Action<Call>> callSubscribers = new List<Action<Call>>();
        /// <summary>
        /// Holds Call objects by reference. This works because CallService keeps one object per
        /// call, even across an id change, so each call gets a single window.
        /// </summary>
        private readonly HashSet<Call> callsWithWindow = new HashSet<Call>();
        private readonly Label L_Status = new Label { Location = new Point(12, 52), Size = new Size(296, 30), Name = "L_Status", Text = "Verbindung wird hergestellt..." };

        public StartSplash()
        {
            Text = "CylaRio for CYTEREN";
            ClientSize = new Size(320, 122);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            var logo = new PictureBox { Image = Properties.Resources.Logo_32_32, Location = new Point(276, 9), Size = new Size(32, 32) };
            var title = new Label { Text = "CylaRio for CYTEREN", Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold), Location = new Point(9, 12), AutoSize = true };
            var settingsButton = new Button { Text = "Einstellungen", Location = new Point(12, 88), Size = new Size(140, 26) };
            var exitButton = new Button { Text = "Beenden", Location = new Point(168, 88), Size = new Size(140, 26) };
            settingsButton.Click += (sender, e) => OpenSettings();
            exitButton.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { logo, title, L_Status, settingsButton, exitButton });

            // The handlers are registered here so they are in place before OnLoad connects.
            PbxControllerFactory.AddCallEventHandler(OnCallEvent);
            PbxControllerFactory.AddCallIdChangedEventHandler(OnCallIdChanged);
            PbxControllerFactory.AddConnectionStateHandler(OnConnectionState);
        }

        public void AddCallSubscriber(Action<Call> subscriber)
        {
            lock (callSubscribers)
            {
                callSubscribers.Add(subscriber);
            }
        }

        public void RemoveCallSubscriber(Action<Call> subscriber)
        {
            lock (callSubscribers)
            {
                callSubscribers.Remove(subscriber);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Connect();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Disconnect();
            base.OnFormClosed(e);
        }

        private void Connect()
        {
            try
            {
                PbxControllerFactory.PrepareConnection();
                PbxControllerFactory.GetController().OpenConnection();
            }
            catch (Exception ex)
            {
                // Errors such as an unknown TAPI line end up as the status text instead of
                // stopping the program.
                L_Status.Text = "Keine Verbindung: " + ex.Message;
            }
        }

        private void Disconnect()
        {
            try
            {
                PbxControllerFactory.GetController().CloseConnection();
            }
            catch (Exception)
            {
                // No controller was prepared or it is already closed.
            }
        }

        private void OpenSettings()
        {
            using (var settings = new Settings())
            {
                settings.ShowDialog(this);
            }
            // Reconnects whatever the dialog's result, so saved changes to the address, line or
            // mode apply.
            Disconnect();
            Connect();
        }

        private static CallService CreateCallService()
        {
            // A new service per event is enough because the calls live in a static dictionary.
            // Creating it here reads the two settings afresh each time.
            return new CallService(Properties.Settings.Default.ResetCallTimeOnTransfer, Properties.Settings.Default.UseCyterenConnection);
        }

        private void OnConnectionState(object sender, ConnectionEventArgs e)
        {
            Program.InvokeIfRequired(this, delegate
            {
                L_Status.Text = e.Connected ? "Verbunden" : "Nicht verbunden";
            });
        }

        private void OnCallEvent(object sender, CallEvent e)
        {
            // The call store is updated on the event's own thread; only the display work is
            // marshalled.
            Call call = CreateCallService().HandleCallEvent(e);
            Program.InvokeIfRequired(this, delegate { ShowCall(call); });
        }

        private void OnCallIdChanged(object sender, string oldCallId, string newCallId)
        {
            Call call = CreateCallService().ChangeCallId(oldCallId, newCallId);
            if (call != null)
            {
                Program.InvokeIfRequired(this, delegate { ShowCall(call); });
            }
        }

        private void ShowCall(Call call)
        {
            Properties.Settings settings = Properties.Settings.Default;
            // Numbers without a trunk or country prefix are extensions of the own telephone system.
            bool isInternal = !(call.Number.Number.StartsWith("0") || call.Number.Number.StartsWith("+"));

            // Example: with OpenCallWindow on, number "0301234" and state Ringing, a window opens
            // now if OpenCallWindowOnAnswer is off. If it is on, the window waits for Connected.
            // An ended call never opens one.
            if (settings.OpenCallWindow && !callsWithWindow.Contains(call) && !(settings.IgnoreInternalCalls && isInternal) &&
                (call.State == CallState.Connected || (call.State == CallState.Ringing && !settings.OpenCallWindowOnAnswer)))
            {
                callsWithWindow.Add(call);
                new CallWindow(this, call, settings.AllowSendingFromCallWindow).Show();
            }

            Action<Call>[] subscribers;
            lock (callSubscribers)
            {
                // Copying under the lock and calling outside it lets a subscriber add or remove
                // itself while being called.
                subscribers = callSubscribers.ToArray();
            }
            foreach (Action<Call> subscriber in subscribers)
            {
                subscriber(call);
            }

            // IsTransmitted is set only after a successful send, so a failed send can be retried
            // on a later event for the same ended call. A call without a contact never matches the
            // TORDEREL source.
            if (call.State == CallState.Ended && settings.AutoSendCallToTorderel && !call.IsTransmitted &&
                (call.Success || !settings.AutoSendCallOnlyOnAnswered) &&
                (!isInternal || !settings.AutoSendCallOnlyOnExternal) &&
                (call.Contact?.Source == CallDataSource.Torderel || !settings.AutoSendCallOnlyOnSddMatch))
            {
                try
                {
                    TorderelController.SendCallInfo(call);
                    call.IsTransmitted = true;
                }
                catch (TorderelConnectionException ex)
                {
                    // The failure shows in the status line, and the call stays marked as not
                    // transmitted.
                    L_Status.Text = ex.Message;
                }
            }
        }
    }
}
