/*
 * Shows one phone call in a window: caller contact, number, state and a running duration, plus a
 * notes box. The constructor fills the labels from the given Call, starts a one-second timer, and
 * registers UpdateCallData with the StartSplash sender. Each matching update replaces ThisCall and
 * refreshes the labels on the GUI thread through Program.InvokeIfRequired. Contact resolution runs
 * once the window is shown and again after every update. The button either saves the note and
 * sends the call via TorderelController, or only closes the window. OnClosing unregisters the
 * subscriber and disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using CylaRio.Service;
using CylaRio.Domain;
using CylaRio.GUI.Properties;
using System.Threading;
using CylaRio.ITorderel;

namespace CylaRio.GUI
{
    public partial class CallWindow : Form
    {
        #region Private Properties
        /// <summary>
        /// Stores the time point when a call was connected.
        /// </summary>
        DateTime LocalConnectedTime = DateTime.MinValue;

        /// <summary>
        /// Source of the call events.
        /// </summary>
        private StartSplash EventSender;

        /// <summary>
        /// Current ongoing call, reference to DataType only!
        /// </summary>
        private Call ThisCall;

        /// <summary>
        /// Timer to count the duration for a label.
        /// </summary>
        private System.Timers.Timer DurationTimer;

        /// <summary>
        /// Gibt an, ob die Gesprächsdetails in TORDEREL gespeichert werden sollen.
        /// </summary>
        private bool AllowSendingToTorderel;

        /// <summary>
        /// Window to select a contact if more than 1 contact was found.
        /// </summary>
        private ContactSelector ContactSelector;
        #endregion
        #region Constructor & Eventhandler
        public CallWindow(StartSplash eventSender, Call thisCall, bool allowSendingToTorderel)
        {
            this.InitializeComponent();

            this.EventSender = eventSender;
            this.ThisCall = thisCall;
            this.AllowSendingToTorderel = allowSendingToTorderel;
            this.ContactSelector = null;

            // Directions other than In and Out leave the prefix empty, so the title is just
            // "Anruf".
            String prefix = string.Empty;
            switch (thisCall.Direction)
            {
                case CallDirection.In:
                    prefix = "Eingehender ";
                    break;
                case CallDirection.Out:
                    prefix = "Ausgehender ";
                    break;
            }

            this.Text = String.Format("{0}Anruf", prefix);
            this.L_CallState.Text = GetHRState();
            this.L_Duration.Text = GetHRDuration();
            this.L_CalledNumber.Text = this.ThisCall.Number.Number;
            // The number's note is appended in parentheses only when it is neither null nor empty,
            // overwriting the plain number set just above.
            if (this.ThisCall.Number.Note != null &&
                !this.ThisCall.Number.Note.Equals(String.Empty))
            {
                this.L_CalledNumber.Text = String.Format("{0} ({1})", 
                    this.ThisCall.Number, this.ThisCall.Number.Note);
            }
            this.TextBox_Notes.Text = thisCall.Note;

            

            // Listen to the CallEvents.
            this.DurationTimer = new System.Timers.Timer();
            this.DurationTimer.Elapsed += this.UpdateCallDuration;
            // 1000 ms, so the duration label advances once per second while the call is connected.
            this.DurationTimer.Interval = 1000;
            this.DurationTimer.Start();
            // This subscription must be removed again; OnClosing does that before the window goes
            // away.
            eventSender.AddCallSubscriber(this.UpdateCallData);

            if (!this.AllowSendingToTorderel)
            {
                DATEVklick.Text = "Fenster schließen";
                TextBox_Notes.Enabled = false;
            }

            // Deferring contact resolution to Shown lets a modal selector dialog open on top of a
            // visible window rather than during construction.
            this.Shown += this.AddContactDetails;
            this.Activate();
        }

        private void AddContactDetails(object sender, EventArgs e)
        {
            this.AddContactDetailsImpl();
        }

        private void AddContactDetailsImpl()
        {
            if (this.ThisCall.Contact == null && this.ContactSelector == null)
            {
                // Only contacts with a non-blank Name count; for example two named matches open
                // the selector, one is taken directly, and none leaves Contact null so the address
                // labels stay empty.
                List<Contact> validContacts = this.ThisCall.PossibleContacts.FindAll(o => 
                    !String.IsNullOrWhiteSpace(o.Name));

                if (validContacts.Count > 1)
                {
                    this.ContactSelector = new ContactSelector(this.ThisCall.PossibleContacts);
                    this.ContactSelector.ShowDialog();
                    this.ThisCall.Contact = this.ContactSelector.SelectedContact;
                    this.ContactSelector.Dispose();
                    this.ContactSelector = null;
                }
                else if (validContacts.Count == 1)
                {
                    this.ThisCall.Contact = validContacts[0];
                }
            }

            // Also runs when a contact was already assigned earlier, so updates re-render the same
            // contact's details.
            if (this.ThisCall.Contact != null)
            {
                this.L_Caller.Text = this.ThisCall.Contact.Name;
                this.L_City.Text = this.ThisCall.Contact.ZipCode + " " + this.ThisCall.Contact.City;
                this.L_Street.Text = this.ThisCall.Contact.Street;

                this.L_DataSource.Text = GetHRDataSource();
            }
        }

        private void DATEVklick_Click(object sender, EventArgs e)
        {
            if (this.AllowSendingToTorderel)
            {
                // Built with the two application settings on every click; the note is stored
                // before sending, so it survives a failed transfer.
                CallService callService =
                        new CallService(Properties.Settings.Default.ResetCallTimeOnTransfer, Properties.Settings.Default.UseCyterenConnection);
                // Save Note anyway, even if connection to TORDEREL fails.
                callService.AddNoteToCall(this.ThisCall.Id, this.TextBox_Notes.Text);
                try
                {
                    TorderelController.SendCallInfo(this.ThisCall);
                    // IsTransmitted is set only after SendCallInfo returns without throwing.
                    this.ThisCall.IsTransmitted = true;
                }
                catch (TorderelConnectionException)
                {
                    MessageBox.Show("Es konnten keine Daten an TORDEREL übermittelt werden. Vergewissern Sie sich," +
                        " dass Ihr TORDEREL Arbeitsplatz Pro inkl. der TORDEREL Telefonie gestartet ist.", "Übermittlung an " +
                        "TORDEREL fehlgeschlagen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here keeps the window open so the user can retry after starting
                    // the other program; the note is already saved.
                    return;
                }
            }

            // Reached when sending is disabled or the transfer succeeded.
            this.Close();
        }

        #endregion
        #region Callbacks / Events
        /// <summary>
        /// Invoked by the event sender for calls in general and possibly off the GUI thread, so
        /// label writes go through InvokeIfRequired while field updates and the timer stop happen
        /// on the caller's thread.
        /// </summary>
        void UpdateCallData(Call call)
        {
            // Updates for other calls are ignored by comparing Ids.
            if (!call.Id.Equals(this.ThisCall.Id))
                return;

            this.ThisCall = call;

            switch (this.ThisCall.State)
            {
                case CallState.Connected:
                    // The start of the running duration comes from the call's CounterStartTime,
                    // not from the moment this window received the event.
                    this.LocalConnectedTime = call.CounterStartTime;
                    break;
                case CallState.Ended:
                    // The timer is stopped first, then one final refresh shows the fixed End minus
                    // Start duration.
                    this.DurationTimer.Stop();
                    this.UpdateCallDuration(this, new System.EventArgs());
                    break;
            }

            Program.InvokeIfRequired(this, delegate()
                {
                    this.L_CallState.Text = this.GetHRState();
                }
            );
            Program.InvokeIfRequired(this, delegate()
                {
                    this.L_CalledNumber.Text = this.ThisCall.Number.Number;
                }
                );
            if (this.ThisCall.Number.Note != null &&
                !this.ThisCall.Number.Note.Equals(String.Empty))
            {
                Program.InvokeIfRequired(this, delegate()
                    {
                        this.L_CalledNumber.Text = String.Format("{0} ({1})",
                            this.ThisCall.Number, this.ThisCall.Number.Note);
                    }
                );
            }
            // Call on Gui-Thread
            Program.InvokeIfRequired(this, this.AddContactDetailsImpl);
        }

        /// <summary>
        /// InvalidOperationException from the marshalled write is swallowed, as can happen when a
        /// timer tick arrives while the window is closing.
        /// </summary>
        void UpdateCallDuration(object sender, EventArgs e)
        {
            try
            {
                Program.InvokeIfRequired(this, delegate()
                {
                    this.L_Duration.Text = GetHRDuration();
                });
            }
            catch (InvalidOperationException)
            { }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// A connected call counts from LocalConnectedTime, an ended call uses End minus Start, and
        /// any other state keeps zero. An unsuccessful call reports "Nicht begonnen" unless the
        /// connected-without-start case returned first. Example: 1 h 2 min 5 s gives "1 Stunde, 2
        /// Minuten, 5 Sekunden", 45 s gives "45 Sekunden", zero gives "0 Sekunden". Hours is the
        /// TimeSpan component, so whole days are not shown.
        /// </summary>
        string GetHRDuration()
        {
            TimeSpan callDuration = TimeSpan.Zero;
            switch (this.ThisCall.State)
            {
                case CallState.Connected:
                    if (this.LocalConnectedTime.Equals(DateTime.MinValue))
                        return "Wird berechnet...";

                    callDuration = DateTime.Now.Subtract(this.LocalConnectedTime);
                    break;
                case CallState.Ended:
                    callDuration = this.ThisCall.End.Subtract(this.ThisCall.Start);
                    break;
            }

            if (!this.ThisCall.Success)
                return "Nicht begonnen";
            else
            {

                string duration = string.Empty;
                // Hours and minutes are omitted when zero, while seconds are always written, so
                // the text never ends in a trailing comma.
                if (callDuration.Hours == 1)
                    duration = "1 Stunde, ";
                else if (callDuration.Hours > 1)
                    duration = String.Format("{0} Stunden, ", callDuration.Hours);

                if (callDuration.Minutes == 1)
                    duration = String.Format("{0}1 Minute, ", duration);
                else if (callDuration.Minutes > 1)
                    duration = String.Format("{0}{1} Minuten, ", duration, callDuration.Minutes);

                if (callDuration.Seconds == 1)
                    duration = String.Format("{0}1 Sekunde", duration);
                else
                    duration = String.Format("{0}{1} Sekunden", duration, callDuration.Seconds);

                return duration;
            }
        }

        /// <summary>
        /// Ended splits on Success into finished or missed; states without a case yield an empty
        /// label.
        /// </summary>
        private string GetHRState()
        {
            switch (this.ThisCall.State)
            {
                case CallState.Ended:
                    if (this.ThisCall.Success)
                        return "Beendet";
                    else
                        return "Anruf in Abwesenheit";
                case CallState.Connected:
                    return "Verbunden";
                case CallState.Ringing:
                    return "Rufend";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps the contact's source to display text, falling back to "Unbekannt" for no contact or
        /// an unlisted source.
        /// </summary>
        private string GetHRDataSource()
        {
            if (this.ThisCall.Contact == null)
                return "Unbekannt";

            switch (this.ThisCall.Contact.Source)
            {
                case CallDataSource.Torderel:
                    return "TORDEREL_Adressaten";
                case CallDataSource.Cyteren:
                    return "CYTEREN";
                case CallDataSource.TAPI:
                    return "TAPI";
                default:
                    return "Unbekannt";
            }
        }
        #endregion

        #region Event Overrides
        /// <summary>
        /// Unsubscribing first stops further updates from reaching a closing form before the timer
        /// is stopped and disposed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            this.EventSender.RemoveCallSubscriber(this.UpdateCallData);
            this.DurationTimer.Stop();
            this.DurationTimer.Dispose();

            base.OnClosing(e);
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose and only when one was
        /// created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Klassenentwurfsansicht
        /// <summary>
        /// The designer code here never assigns this container, so it stays null and Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox Box_Caller;
        private System.Windows.Forms.GroupBox Box_Call;
        private System.Windows.Forms.GroupBox Box_Torderel;
        private System.Windows.Forms.TextBox TextBox_Notes;
        private System.Windows.Forms.Button DATEVklick;
        private System.Windows.Forms.Label L_CalledNumber;
        private System.Windows.Forms.Label L_City;
        private System.Windows.Forms.Label L_Street;
        private System.Windows.Forms.Label L_Caller;
        private System.Windows.Forms.Label L_DataSource;
        private System.Windows.Forms.Label L_T_Datasource;
        private System.Windows.Forms.Label L_CallState;
        private System.Windows.Forms.Label L_T_CallState;
        private System.Windows.Forms.Label L_Duration;
        private System.Windows.Forms.Label L_T_Duration;
        private System.Windows.Forms.LinkLabel LL_Copyright;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Panel panel2;

        #region Windows Form Designer generated code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallWindow));
            this.Box_Caller = new System.Windows.Forms.GroupBox();
            this.L_CalledNumber = new System.Windows.Forms.Label();
            this.L_City = new System.Windows.Forms.Label();
            this.L_Street = new System.Windows.Forms.Label();
            this.L_Caller = new System.Windows.Forms.Label();
            this.Box_Call = new System.Windows.Forms.GroupBox();
            this.L_DataSource = new System.Windows.Forms.Label();
            this.L_T_Datasource = new System.Windows.Forms.Label();
            this.L_CallState = new System.Windows.Forms.Label();
            this.L_T_CallState = new System.Windows.Forms.Label();
            this.L_Duration = new System.Windows.Forms.Label();
            this.L_T_Duration = new System.Windows.Forms.Label();
            this.Box_Torderel = new System.Windows.Forms.GroupBox();
            this.DATEVklick = new System.Windows.Forms.Button();
            this.TextBox_Notes = new System.Windows.Forms.TextBox();
            this.LL_Copyright = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Box_Caller.SuspendLayout();
            this.Box_Call.SuspendLayout();
            this.Box_Torderel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Box_Caller
            // 
            this.Box_Caller.Controls.Add(this.L_CalledNumber);
            this.Box_Caller.Controls.Add(this.L_City);
            this.Box_Caller.Controls.Add(this.L_Street);
            this.Box_Caller.Controls.Add(this.L_Caller);
            this.Box_Caller.Location = new System.Drawing.Point(3, 6);
            this.Box_Caller.Name = "Box_Caller";
            this.Box_Caller.Size = new System.Drawing.Size(255, 141);
            this.Box_Caller.TabIndex = 0;
            this.Box_Caller.TabStop = false;
            this.Box_Caller.Text = "Gesprächsteilnehmer";
            // 
            // L_CalledNumber
            // 
            this.L_CalledNumber.AutoSize = true;
            this.L_CalledNumber.Location = new System.Drawing.Point(6, 85);
            this.L_CalledNumber.Name = "L_CalledNumber";
            this.L_CalledNumber.Size = new System.Drawing.Size(0, 13);
            this.L_CalledNumber.TabIndex = 5;
            // 
            // L_City
            // 
            this.L_City.AutoSize = true;
            this.L_City.ForeColor = System.Drawing.SystemColors.ControlText;
            this.L_City.Location = new System.Drawing.Point(6, 59);
            this.L_City.Name = "L_City";
            this.L_City.Size = new System.Drawing.Size(0, 13);
            this.L_City.TabIndex = 4;
            // 
            // L_Street
            // 
            this.L_Street.AutoSize = true;
            this.L_Street.ForeColor = System.Drawing.SystemColors.ControlText;
            this.L_Street.Location = new System.Drawing.Point(6, 46);
            this.L_Street.Name = "L_Street";
            this.L_Street.Size = new System.Drawing.Size(0, 13);
            this.L_Street.TabIndex = 3;
            // 
            // L_Caller
            // 
            this.L_Caller.AutoSize = true;
            this.L_Caller.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_Caller.Location = new System.Drawing.Point(6, 19);
            this.L_Caller.Name = "L_Caller";
            this.L_Caller.Size = new System.Drawing.Size(0, 13);
            this.L_Caller.TabIndex = 2;
            // 
            // Box_Call
            // 
            this.Box_Call.Controls.Add(this.L_DataSource);
            this.Box_Call.Controls.Add(this.L_T_Datasource);
            this.Box_Call.Controls.Add(this.L_CallState);
            this.Box_Call.Controls.Add(this.L_T_CallState);
            this.Box_Call.Controls.Add(this.L_Duration);
            this.Box_Call.Controls.Add(this.L_T_Duration);
            this.Box_Call.Location = new System.Drawing.Point(264, 6);
            this.Box_Call.Name = "Box_Call";
            this.Box_Call.Size = new System.Drawing.Size(255, 141);
            this.Box_Call.TabIndex = 1;
            this.Box_Call.TabStop = false;
            this.Box_Call.Text = "Anrufdetails";
            // 
            // L_DataSource
            // 
            this.L_DataSource.AutoSize = true;
            this.L_DataSource.Location = new System.Drawing.Point(7, 108);
            this.L_DataSource.Name = "L_DataSource";
            this.L_DataSource.Size = new System.Drawing.Size(60, 13);
            this.L_DataSource.TabIndex = 5;
            this.L_DataSource.Text = "Unbekannt";
            // 
            // L_T_Datasource
            // 
            this.L_T_Datasource.AutoSize = true;
            this.L_T_Datasource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_T_Datasource.Location = new System.Drawing.Point(7, 95);
            this.L_T_Datasource.Name = "L_T_Datasource";
            this.L_T_Datasource.Size = new System.Drawing.Size(79, 13);
            this.L_T_Datasource.TabIndex = 4;
            this.L_T_Datasource.Text = "Datenquelle:";
            // 
            // L_CallState
            // 
            this.L_CallState.AutoSize = true;
            this.L_CallState.Location = new System.Drawing.Point(7, 72);
            this.L_CallState.Name = "L_CallState";
            this.L_CallState.Size = new System.Drawing.Size(22, 13);
            this.L_CallState.TabIndex = 3;
            this.L_CallState.Text = "xxx";
            // 
            // L_T_CallState
            // 
            this.L_T_CallState.AutoSize = true;
            this.L_T_CallState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_T_CallState.Location = new System.Drawing.Point(7, 59);
            this.L_T_CallState.Name = "L_T_CallState";
            this.L_T_CallState.Size = new System.Drawing.Size(105, 13);
            this.L_T_CallState.TabIndex = 2;
            this.L_T_CallState.Text = "Gesprächsstatus:";
            // 
            // L_Duration
            // 
            this.L_Duration.AutoSize = true;
            this.L_Duration.Location = new System.Drawing.Point(7, 32);
            this.L_Duration.Name = "L_Duration";
            this.L_Duration.Size = new System.Drawing.Size(89, 13);
            this.L_Duration.TabIndex = 1;
            this.L_Duration.Text = "Wird berechnet...";
            // 
            // L_T_Duration
            // 
            this.L_T_Duration.AutoSize = true;
            this.L_T_Duration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_T_Duration.Location = new System.Drawing.Point(7, 19);
            this.L_T_Duration.Name = "L_T_Duration";
            this.L_T_Duration.Size = new System.Drawing.Size(103, 13);
            this.L_T_Duration.TabIndex = 0;
            this.L_T_Duration.Text = "Gesprächsdauer:";
            // 
            // Box_Torderel
            // 
            this.Box_Torderel.Controls.Add(this.DATEVklick);
            this.Box_Torderel.Controls.Add(this.TextBox_Notes);
            this.Box_Torderel.Location = new System.Drawing.Point(3, 153);
            this.Box_Torderel.Name = "Box_Torderel";
            this.Box_Torderel.Size = new System.Drawing.Size(516, 135);
            this.Box_Torderel.TabIndex = 2;
            this.Box_Torderel.TabStop = false;
            this.Box_Torderel.Text = "Gesprächsnotizen";
            // 
            // DATEVklick
            // 
            this.DATEVklick.Image = global::CylaRio.GUI.Properties.Resources.PI_TORDEREL_Arbeitsplatz_16x16;
            this.DATEVklick.Location = new System.Drawing.Point(6, 90);
            this.DATEVklick.Name = "DATEVklick";
            this.DATEVklick.Size = new System.Drawing.Size(157, 37);
            this.DATEVklick.TabIndex = 4;
            this.DATEVklick.Text = "Daten weitergeben";
            this.DATEVklick.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.DATEVklick.UseVisualStyleBackColor = true;
            this.DATEVklick.Click += new System.EventHandler(this.DATEVklick_Click);
            // 
            // TextBox_Notes
            // 
            this.TextBox_Notes.Location = new System.Drawing.Point(6, 19);
            this.TextBox_Notes.Multiline = true;
            this.TextBox_Notes.Name = "TextBox_Notes";
            this.TextBox_Notes.Size = new System.Drawing.Size(504, 65);
            this.TextBox_Notes.TabIndex = 0;
            // 
            // LL_Copyright
            // 
            this.LL_Copyright.ActiveLinkColor = System.Drawing.Color.Red;
            this.LL_Copyright.AutoSize = true;
            this.LL_Copyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LL_Copyright.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LL_Copyright.LinkColor = System.Drawing.Color.Black;
            this.LL_Copyright.Location = new System.Drawing.Point(333, 297);
            this.LL_Copyright.Name = "LL_Copyright";
            this.LL_Copyright.Size = new System.Drawing.Size(195, 13);
            this.LL_Copyright.TabIndex = 3;
            this.LL_Copyright.TabStop = true;
            this.LL_Copyright.Text = "powered by connector.example";
            this.LL_Copyright.VisitedLinkColor = System.Drawing.Color.Black;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(522, 37);
            this.panel1.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(282, 20);
            this.label6.TabIndex = 1;
            this.label6.Text = "CylaRio for CYTEREN";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBox3.Image = global::CylaRio.GUI.Properties.Resources.Logo_32_32;
            this.pictureBox3.Location = new System.Drawing.Point(488, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(31, 30);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Box_Torderel);
            this.panel2.Controls.Add(this.Box_Caller);
            this.panel2.Controls.Add(this.Box_Call);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 37);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(522, 293);
            this.panel2.TabIndex = 10;
            // 
            // CallWindow
            // 
            this.AcceptButton = this.DATEVklick;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 330);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LL_Copyright);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CallWindow";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Anruf";
            this.Box_Caller.ResumeLayout(false);
            this.Box_Caller.PerformLayout();
            this.Box_Call.ResumeLayout(false);
            this.Box_Call.PerformLayout();
            this.Box_Torderel.ResumeLayout(false);
            this.Box_Torderel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
