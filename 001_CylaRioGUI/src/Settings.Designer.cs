namespace CylaRio.GUI
{
    partial class Settings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.panel2 = new System.Windows.Forms.Panel();
            this.settingsTabControl = new System.Windows.Forms.TabControl();
            this.cyterenTab = new System.Windows.Forms.TabPage();
            this.cb_useCyteren = new System.Windows.Forms.CheckBox();
            this.TB_DialPrefix = new System.Windows.Forms.TextBox();
            this.L_DialPrefix = new System.Windows.Forms.Label();
            this.TB_Host = new System.Windows.Forms.TextBox();
            this.TB_PortHttps = new System.Windows.Forms.TextBox();
            this.L_Adresse = new System.Windows.Forms.Label();
            this.L_PortHttps = new System.Windows.Forms.Label();
            this.L_Port = new System.Windows.Forms.Label();
            this.TB_CountryPrefix = new System.Windows.Forms.TextBox();
            this.TB_Port = new System.Windows.Forms.TextBox();
            this.L_Login = new System.Windows.Forms.Label();
            this.L_CountryPrefix = new System.Windows.Forms.Label();
            this.TB_Login = new System.Windows.Forms.TextBox();
            this.TB_Password = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tapiTab = new System.Windows.Forms.TabPage();
            this.lb_tapi = new System.Windows.Forms.ListBox();
            this.cb_useTapi = new System.Windows.Forms.CheckBox();
            this.GB_GeneralSettings = new System.Windows.Forms.GroupBox();
            this.CB_Autostart = new System.Windows.Forms.CheckBox();
            this.GB_Torderel = new System.Windows.Forms.GroupBox();
            this.CB_OpenCallWindowOnAnswer = new System.Windows.Forms.CheckBox();
            this.CB_AllowSending = new System.Windows.Forms.CheckBox();
            this.CB_ResetCallTimeOnTransfer = new System.Windows.Forms.CheckBox();
            this.CB_OpenCallWindow = new System.Windows.Forms.CheckBox();
            this.CB_IgnoreInternalCalls = new System.Windows.Forms.CheckBox();
            this.CB_PrioritizeSdd = new System.Windows.Forms.CheckBox();
            this.CB_OnlyFinishedCalls = new System.Windows.Forms.CheckBox();
            this.CB_OnlyExternalCalls = new System.Windows.Forms.CheckBox();
            this.CB_OnlyOnSdd = new System.Windows.Forms.CheckBox();
            this.CB_AutoKlick = new System.Windows.Forms.CheckBox();
            this.CB_Tls = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.B_Abort = new System.Windows.Forms.Button();
            this.B_Save = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CB_AutoSelectFirstContact = new System.Windows.Forms.CheckBox();
            this.panel2.SuspendLayout();
            this.settingsTabControl.SuspendLayout();
            this.cyterenTab.SuspendLayout();
            this.tapiTab.SuspendLayout();
            this.GB_GeneralSettings.SuspendLayout();
            this.GB_Torderel.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.settingsTabControl);
            this.panel2.Controls.Add(this.GB_GeneralSettings);
            this.panel2.Controls.Add(this.GB_Torderel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 38);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(618, 395);
            this.panel2.TabIndex = 2;
            // 
            // settingsTabControl
            // 
            this.settingsTabControl.Controls.Add(this.cyterenTab);
            this.settingsTabControl.Controls.Add(this.tapiTab);
            this.settingsTabControl.Location = new System.Drawing.Point(7, 6);
            this.settingsTabControl.Name = "settingsTabControl";
            this.settingsTabControl.SelectedIndex = 0;
            this.settingsTabControl.Size = new System.Drawing.Size(300, 300);
            this.settingsTabControl.TabIndex = 3;
            // 
            // cyterenTab
            // 
            this.cyterenTab.BackColor = System.Drawing.SystemColors.Control;
            this.cyterenTab.Controls.Add(this.cb_useCyteren);
            this.cyterenTab.Controls.Add(this.TB_DialPrefix);
            this.cyterenTab.Controls.Add(this.L_DialPrefix);
            this.cyterenTab.Controls.Add(this.TB_Host);
            this.cyterenTab.Controls.Add(this.TB_PortHttps);
            this.cyterenTab.Controls.Add(this.L_Adresse);
            this.cyterenTab.Controls.Add(this.L_PortHttps);
            this.cyterenTab.Controls.Add(this.L_Port);
            this.cyterenTab.Controls.Add(this.TB_CountryPrefix);
            this.cyterenTab.Controls.Add(this.TB_Port);
            this.cyterenTab.Controls.Add(this.L_Login);
            this.cyterenTab.Controls.Add(this.L_CountryPrefix);
            this.cyterenTab.Controls.Add(this.TB_Login);
            this.cyterenTab.Controls.Add(this.TB_Password);
            this.cyterenTab.Controls.Add(this.label1);
            this.cyterenTab.Location = new System.Drawing.Point(4, 22);
            this.cyterenTab.Name = "cyterenTab";
            this.cyterenTab.Padding = new System.Windows.Forms.Padding(3);
            this.cyterenTab.Size = new System.Drawing.Size(292, 274);
            this.cyterenTab.TabIndex = 0;
            this.cyterenTab.Text = "CYTEREN";
            // 
            // cb_useCyteren
            // 
            this.cb_useCyteren.AutoSize = true;
            this.cb_useCyteren.Checked = global::CylaRio.GUI.Properties.Settings.Default.UseCyterenConnection;
            this.cb_useCyteren.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_useCyteren.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "UseCyterenConnection", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cb_useCyteren.Location = new System.Drawing.Point(9, 6);
            this.cb_useCyteren.Name = "cb_useCyteren";
            this.cb_useCyteren.Size = new System.Drawing.Size(195, 17);
            this.cb_useCyteren.TabIndex = 13;
            this.cb_useCyteren.Text = "CYTEREN-Verbindung verwenden";
            this.cb_useCyteren.UseVisualStyleBackColor = true;
            this.cb_useCyteren.CheckedChanged += new System.EventHandler(this.cb_useCyteren_CheckedChanged);
            // 
            // TB_DialPrefix
            // 
            this.TB_DialPrefix.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CylaRio.GUI.Properties.Settings.Default, "DialPrefix", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TB_DialPrefix.Location = new System.Drawing.Point(207, 237);
            this.TB_DialPrefix.MaxLength = 1;
            this.TB_DialPrefix.Name = "TB_DialPrefix";
            this.TB_DialPrefix.Size = new System.Drawing.Size(45, 20);
            this.TB_DialPrefix.TabIndex = 8;
            this.TB_DialPrefix.Text = global::CylaRio.GUI.Properties.Settings.Default.DialPrefix;
            this.TB_DialPrefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // L_DialPrefix
            // 
            this.L_DialPrefix.AutoSize = true;
            this.L_DialPrefix.Location = new System.Drawing.Point(204, 220);
            this.L_DialPrefix.Name = "L_DialPrefix";
            this.L_DialPrefix.Size = new System.Drawing.Size(65, 13);
            this.L_DialPrefix.TabIndex = 12;
            this.L_DialPrefix.Text = "Amtsholung:";
            // 
            // TB_Host
            // 
            this.TB_Host.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CylaRio.GUI.Properties.Settings.Default, "CyterenAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TB_Host.Location = new System.Drawing.Point(7, 44);
            this.TB_Host.Name = "TB_Host";
            this.TB_Host.Size = new System.Drawing.Size(186, 20);
            this.TB_Host.TabIndex = 1;
            this.TB_Host.Text = global::CylaRio.GUI.Properties.Settings.Default.CyterenAddress;
            // 
            // TB_PortHttps
            // 
            this.TB_PortHttps.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CylaRio.GUI.Properties.Settings.Default, "HttpsPort", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TB_PortHttps.Location = new System.Drawing.Point(205, 93);
            this.TB_PortHttps.Name = "TB_PortHttps";
            this.TB_PortHttps.Size = new System.Drawing.Size(58, 20);
            this.TB_PortHttps.TabIndex = 4;
            this.TB_PortHttps.Text = global::CylaRio.GUI.Properties.Settings.Default.HttpsPort;
            // 
            // L_Adresse
            // 
            this.L_Adresse.AutoSize = true;
            this.L_Adresse.Location = new System.Drawing.Point(5, 28);
            this.L_Adresse.Name = "L_Adresse";
            this.L_Adresse.Size = new System.Drawing.Size(48, 13);
            this.L_Adresse.TabIndex = 2;
            this.L_Adresse.Text = "Adresse:";
            // 
            // L_PortHttps
            // 
            this.L_PortHttps.AutoSize = true;
            this.L_PortHttps.Location = new System.Drawing.Point(202, 77);
            this.L_PortHttps.Name = "L_PortHttps";
            this.L_PortHttps.Size = new System.Drawing.Size(61, 13);
            this.L_PortHttps.TabIndex = 10;
            this.L_PortHttps.Text = "Port (https):";
            // 
            // L_Port
            // 
            this.L_Port.AutoSize = true;
            this.L_Port.Location = new System.Drawing.Point(202, 27);
            this.L_Port.Name = "L_Port";
            this.L_Port.Size = new System.Drawing.Size(63, 13);
            this.L_Port.TabIndex = 3;
            this.L_Port.Text = "Port (xmpp):";
            // 
            // TB_CountryPrefix
            // 
            this.TB_CountryPrefix.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CylaRio.GUI.Properties.Settings.Default, "CountryPrefix", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TB_CountryPrefix.Location = new System.Drawing.Point(8, 237);
            this.TB_CountryPrefix.Name = "TB_CountryPrefix";
            this.TB_CountryPrefix.Size = new System.Drawing.Size(45, 20);
            this.TB_CountryPrefix.TabIndex = 7;
            this.TB_CountryPrefix.Text = global::CylaRio.GUI.Properties.Settings.Default.CountryPrefix;
            this.TB_CountryPrefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TB_Port
            // 
            this.TB_Port.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CylaRio.GUI.Properties.Settings.Default, "CyterenPort", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TB_Port.Location = new System.Drawing.Point(205, 43);
            this.TB_Port.Name = "TB_Port";
            this.TB_Port.Size = new System.Drawing.Size(58, 20);
            this.TB_Port.TabIndex = 2;
            this.TB_Port.Text = global::CylaRio.GUI.Properties.Settings.Default.CyterenPort;
            // 
            // L_Login
            // 
            this.L_Login.AutoSize = true;
            this.L_Login.Location = new System.Drawing.Point(4, 77);
            this.L_Login.Name = "L_Login";
            this.L_Login.Size = new System.Drawing.Size(130, 13);
            this.L_Login.TabIndex = 5;
            this.L_Login.Text = "Ihre CYTEREN-Login-ID:";
            // 
            // L_CountryPrefix
            // 
            this.L_CountryPrefix.AutoSize = true;
            this.L_CountryPrefix.Location = new System.Drawing.Point(5, 220);
            this.L_CountryPrefix.Name = "L_CountryPrefix";
            this.L_CountryPrefix.Size = new System.Drawing.Size(82, 13);
            this.L_CountryPrefix.TabIndex = 0;
            this.L_CountryPrefix.Text = "Landesvorwahl:";
            // 
            // TB_Login
            // 
            this.TB_Login.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CylaRio.GUI.Properties.Settings.Default, "CyterenLogin", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TB_Login.Location = new System.Drawing.Point(7, 92);
            this.TB_Login.Name = "TB_Login";
            this.TB_Login.Size = new System.Drawing.Size(127, 20);
            this.TB_Login.TabIndex = 3;
            this.TB_Login.Text = global::CylaRio.GUI.Properties.Settings.Default.CyterenLogin;
            // 
            // TB_Password
            // 
            this.TB_Password.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CylaRio.GUI.Properties.Settings.Default, "CyterenPassword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TB_Password.Location = new System.Drawing.Point(7, 144);
            this.TB_Password.Name = "TB_Password";
            this.TB_Password.Size = new System.Drawing.Size(127, 20);
            this.TB_Password.TabIndex = 5;
            this.TB_Password.Text = global::CylaRio.GUI.Properties.Settings.Default.CyterenPassword;
            this.TB_Password.UseSystemPasswordChar = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 127);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Ihr Passwort:";
            // 
            // tapiTab
            // 
            this.tapiTab.BackColor = System.Drawing.SystemColors.Control;
            this.tapiTab.Controls.Add(this.lb_tapi);
            this.tapiTab.Controls.Add(this.cb_useTapi);
            this.tapiTab.Location = new System.Drawing.Point(4, 22);
            this.tapiTab.Name = "tapiTab";
            this.tapiTab.Padding = new System.Windows.Forms.Padding(3);
            this.tapiTab.Size = new System.Drawing.Size(292, 274);
            this.tapiTab.TabIndex = 1;
            this.tapiTab.Text = "TAPI";
            // 
            // lb_tapi
            // 
            this.lb_tapi.FormattingEnabled = true;
            this.lb_tapi.Location = new System.Drawing.Point(7, 30);
            this.lb_tapi.Name = "lb_tapi";
            this.lb_tapi.Size = new System.Drawing.Size(279, 238);
            this.lb_tapi.TabIndex = 15;
            this.lb_tapi.SelectedIndexChanged += new System.EventHandler(this.lb_tapi_SelectedIndexChanged);
            // 
            // cb_useTapi
            // 
            this.cb_useTapi.AutoSize = true;
            this.cb_useTapi.Checked = global::CylaRio.GUI.Properties.Settings.Default.UseTapiLine;
            this.cb_useTapi.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "UseTapiLine", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cb_useTapi.Location = new System.Drawing.Point(9, 6);
            this.cb_useTapi.Name = "cb_useTapi";
            this.cb_useTapi.Size = new System.Drawing.Size(144, 17);
            this.cb_useTapi.TabIndex = 14;
            this.cb_useTapi.Text = "TAPI-Leitung verwenden";
            this.cb_useTapi.UseVisualStyleBackColor = true;
            this.cb_useTapi.CheckedChanged += new System.EventHandler(this.cb_useTapi_CheckedChanged);
            // 
            // GB_GeneralSettings
            // 
            this.GB_GeneralSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GB_GeneralSettings.Controls.Add(this.CB_Autostart);
            this.GB_GeneralSettings.Location = new System.Drawing.Point(7, 312);
            this.GB_GeneralSettings.Name = "GB_GeneralSettings";
            this.GB_GeneralSettings.Size = new System.Drawing.Size(606, 48);
            this.GB_GeneralSettings.TabIndex = 2;
            this.GB_GeneralSettings.TabStop = false;
            this.GB_GeneralSettings.Text = "Allgemeine Einstellungen";
            // 
            // CB_Autostart
            // 
            this.CB_Autostart.AutoSize = true;
            this.CB_Autostart.Location = new System.Drawing.Point(13, 19);
            this.CB_Autostart.Name = "CB_Autostart";
            this.CB_Autostart.Size = new System.Drawing.Size(346, 17);
            this.CB_Autostart.TabIndex = 20;
            this.CB_Autostart.Text = "CylaRio for CYTEREN automatisch mit Windows starten";
            this.CB_Autostart.UseVisualStyleBackColor = true;
            // 
            // GB_Torderel
            // 
            this.GB_Torderel.Controls.Add(this.CB_AutoSelectFirstContact);
            this.GB_Torderel.Controls.Add(this.CB_OpenCallWindowOnAnswer);
            this.GB_Torderel.Controls.Add(this.CB_AllowSending);
            this.GB_Torderel.Controls.Add(this.CB_ResetCallTimeOnTransfer);
            this.GB_Torderel.Controls.Add(this.CB_OpenCallWindow);
            this.GB_Torderel.Controls.Add(this.CB_IgnoreInternalCalls);
            this.GB_Torderel.Controls.Add(this.CB_PrioritizeSdd);
            this.GB_Torderel.Controls.Add(this.CB_OnlyFinishedCalls);
            this.GB_Torderel.Controls.Add(this.CB_OnlyExternalCalls);
            this.GB_Torderel.Controls.Add(this.CB_OnlyOnSdd);
            this.GB_Torderel.Controls.Add(this.CB_AutoKlick);
            this.GB_Torderel.Location = new System.Drawing.Point(313, 6);
            this.GB_Torderel.Name = "GB_Torderel";
            this.GB_Torderel.Size = new System.Drawing.Size(300, 300);
            this.GB_Torderel.TabIndex = 1;
            this.GB_Torderel.TabStop = false;
            this.GB_Torderel.Text = "Einstellungen zu Anrufdaten";
            // 
            // CB_OpenCallWindowOnAnswer
            // 
            this.CB_OpenCallWindowOnAnswer.AutoSize = true;
            this.CB_OpenCallWindowOnAnswer.Checked = global::CylaRio.GUI.Properties.Settings.Default.OpenCallWindowOnAnswer;
            this.CB_OpenCallWindowOnAnswer.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "OpenCallWindowOnAnswer", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_OpenCallWindowOnAnswer.Location = new System.Drawing.Point(32, 164);
            this.CB_OpenCallWindowOnAnswer.Name = "CB_OpenCallWindowOnAnswer";
            this.CB_OpenCallWindowOnAnswer.Size = new System.Drawing.Size(218, 17);
            this.CB_OpenCallWindowOnAnswer.TabIndex = 15;
            this.CB_OpenCallWindowOnAnswer.Text = "Nicht vor der Gesprächsannahme öffnen";
            this.CB_OpenCallWindowOnAnswer.UseVisualStyleBackColor = true;
            // 
            // CB_AllowSending
            // 
            this.CB_AllowSending.AutoSize = true;
            this.CB_AllowSending.Checked = global::CylaRio.GUI.Properties.Settings.Default.AllowSendingFromCallWindow;
            this.CB_AllowSending.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CB_AllowSending.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "AllowSendingFromCallWindow", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_AllowSending.Location = new System.Drawing.Point(32, 187);
            this.CB_AllowSending.Name = "CB_AllowSending";
            this.CB_AllowSending.Size = new System.Drawing.Size(212, 17);
            this.CB_AllowSending.TabIndex = 16;
            this.CB_AllowSending.Text = "Manuelles Senden an TORDEREL erlauben";
            this.CB_AllowSending.UseVisualStyleBackColor = true;
            // 
            // CB_ResetCallTimeOnTransfer
            // 
            this.CB_ResetCallTimeOnTransfer.AutoSize = true;
            this.CB_ResetCallTimeOnTransfer.Checked = global::CylaRio.GUI.Properties.Settings.Default.ResetCallTimeOnTransfer;
            this.CB_ResetCallTimeOnTransfer.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "ResetCallTimeOnTransfer", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_ResetCallTimeOnTransfer.Location = new System.Drawing.Point(12, 275);
            this.CB_ResetCallTimeOnTransfer.Name = "CB_ResetCallTimeOnTransfer";
            this.CB_ResetCallTimeOnTransfer.Size = new System.Drawing.Size(205, 17);
            this.CB_ResetCallTimeOnTransfer.TabIndex = 19;
            this.CB_ResetCallTimeOnTransfer.Text = "Zeiterfassung bei Transfer neu starten";
            this.CB_ResetCallTimeOnTransfer.UseVisualStyleBackColor = true;
            // 
            // CB_OpenCallWindow
            // 
            this.CB_OpenCallWindow.AutoSize = true;
            this.CB_OpenCallWindow.Checked = global::CylaRio.GUI.Properties.Settings.Default.OpenCallWindow;
            this.CB_OpenCallWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CB_OpenCallWindow.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "OpenCallWindow", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_OpenCallWindow.Location = new System.Drawing.Point(12, 140);
            this.CB_OpenCallWindow.Name = "CB_OpenCallWindow";
            this.CB_OpenCallWindow.Size = new System.Drawing.Size(215, 17);
            this.CB_OpenCallWindow.TabIndex = 14;
            this.CB_OpenCallWindow.Text = "Anrufdialog für Gesprächsnotizen öffnen";
            this.CB_OpenCallWindow.UseVisualStyleBackColor = true;
            this.CB_OpenCallWindow.CheckedChanged += new System.EventHandler(this.CB_OpenCallWindow_CheckedChanged);
            // 
            // CB_IgnoreInternalCalls
            // 
            this.CB_IgnoreInternalCalls.AutoSize = true;
            this.CB_IgnoreInternalCalls.Checked = global::CylaRio.GUI.Properties.Settings.Default.IgnoreInternalCalls;
            this.CB_IgnoreInternalCalls.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "IgnoreInternalCalls", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_IgnoreInternalCalls.Location = new System.Drawing.Point(32, 231);
            this.CB_IgnoreInternalCalls.Name = "CB_IgnoreInternalCalls";
            this.CB_IgnoreInternalCalls.Size = new System.Drawing.Size(142, 17);
            this.CB_IgnoreInternalCalls.TabIndex = 18;
            this.CB_IgnoreInternalCalls.Text = "Interne Anrufe ignorieren";
            this.CB_IgnoreInternalCalls.UseVisualStyleBackColor = true;
            // 
            // CB_PrioritizeSdd
            // 
            this.CB_PrioritizeSdd.AutoSize = true;
            this.CB_PrioritizeSdd.Checked = global::CylaRio.GUI.Properties.Settings.Default.PrioritizeSdd;
            this.CB_PrioritizeSdd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CB_PrioritizeSdd.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "PrioritizeSdd", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_PrioritizeSdd.Location = new System.Drawing.Point(32, 210);
            this.CB_PrioritizeSdd.Name = "CB_PrioritizeSdd";
            this.CB_PrioritizeSdd.Size = new System.Drawing.Size(192, 17);
            this.CB_PrioritizeSdd.TabIndex = 17;
            this.CB_PrioritizeSdd.Text = "Treffer aus Stammdaten priorisieren";
            this.CB_PrioritizeSdd.UseVisualStyleBackColor = true;
            // 
            // CB_OnlyFinishedCalls
            // 
            this.CB_OnlyFinishedCalls.AutoSize = true;
            this.CB_OnlyFinishedCalls.Checked = global::CylaRio.GUI.Properties.Settings.Default.AutoSendCallOnlyOnAnswered;
            this.CB_OnlyFinishedCalls.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "AutoSendCallOnlyOnAnswered", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_OnlyFinishedCalls.Location = new System.Drawing.Point(32, 94);
            this.CB_OnlyFinishedCalls.Name = "CB_OnlyFinishedCalls";
            this.CB_OnlyFinishedCalls.Size = new System.Drawing.Size(164, 17);
            this.CB_OnlyFinishedCalls.TabIndex = 12;
            this.CB_OnlyFinishedCalls.Text = "Nur bei erfolgreichen Anrufen";
            this.CB_OnlyFinishedCalls.UseVisualStyleBackColor = true;
            // 
            // CB_OnlyExternalCalls
            // 
            this.CB_OnlyExternalCalls.AutoSize = true;
            this.CB_OnlyExternalCalls.Checked = global::CylaRio.GUI.Properties.Settings.Default.AutoSendCallOnlyOnExternal;
            this.CB_OnlyExternalCalls.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "AutoSendCallOnlyOnExternal", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_OnlyExternalCalls.Location = new System.Drawing.Point(32, 70);
            this.CB_OnlyExternalCalls.Name = "CB_OnlyExternalCalls";
            this.CB_OnlyExternalCalls.Size = new System.Drawing.Size(144, 17);
            this.CB_OnlyExternalCalls.TabIndex = 11;
            this.CB_OnlyExternalCalls.Text = "Nur bei externen Anrufen";
            this.CB_OnlyExternalCalls.UseVisualStyleBackColor = true;
            // 
            // CB_OnlyOnSdd
            // 
            this.CB_OnlyOnSdd.AutoSize = true;
            this.CB_OnlyOnSdd.Checked = global::CylaRio.GUI.Properties.Settings.Default.AutoSendCallOnlyOnSddMatch;
            this.CB_OnlyOnSdd.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "AutoSendCallOnlyOnSddMatch", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_OnlyOnSdd.Location = new System.Drawing.Point(32, 46);
            this.CB_OnlyOnSdd.Name = "CB_OnlyOnSdd";
            this.CB_OnlyOnSdd.Size = new System.Drawing.Size(206, 17);
            this.CB_OnlyOnSdd.TabIndex = 10;
            this.CB_OnlyOnSdd.Text = "Nur bei Treffer in TORDEREL Stammdaten";
            this.CB_OnlyOnSdd.UseVisualStyleBackColor = true;
            // 
            // CB_AutoKlick
            // 
            this.CB_AutoKlick.AutoSize = true;
            this.CB_AutoKlick.Checked = global::CylaRio.GUI.Properties.Settings.Default.AutoSendCallToTorderel;
            this.CB_AutoKlick.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CB_AutoKlick.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "AutoSendCallToTorderel", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_AutoKlick.Location = new System.Drawing.Point(12, 22);
            this.CB_AutoKlick.Name = "CB_AutoKlick";
            this.CB_AutoKlick.Size = new System.Drawing.Size(225, 17);
            this.CB_AutoKlick.TabIndex = 9;
            this.CB_AutoKlick.Text = "Anrufe automatisch an TORDEREL übertragen";
            this.CB_AutoKlick.UseVisualStyleBackColor = true;
            this.CB_AutoKlick.CheckedChanged += new System.EventHandler(this.CB_AutoKlick_CheckedChanged);
            // 
            // CB_Tls
            // 
            this.CB_Tls.Location = new System.Drawing.Point(0, 0);
            this.CB_Tls.Name = "CB_Tls";
            this.CB_Tls.Size = new System.Drawing.Size(104, 24);
            this.CB_Tls.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.B_Abort);
            this.panel3.Controls.Add(this.B_Save);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 404);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(618, 29);
            this.panel3.TabIndex = 3;
            // 
            // B_Abort
            // 
            this.B_Abort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Abort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Abort.Location = new System.Drawing.Point(538, 3);
            this.B_Abort.Name = "B_Abort";
            this.B_Abort.Size = new System.Drawing.Size(75, 23);
            this.B_Abort.TabIndex = 21;
            this.B_Abort.Text = "Abbrechen";
            this.B_Abort.UseVisualStyleBackColor = true;
            this.B_Abort.Click += new System.EventHandler(this.B_Abort_Click);
            // 
            // B_Save
            // 
            this.B_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Save.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.B_Save.Location = new System.Drawing.Point(457, 3);
            this.B_Save.Name = "B_Save";
            this.B_Save.Size = new System.Drawing.Size(75, 23);
            this.B_Save.TabIndex = 0;
            this.B_Save.Text = "Speichern";
            this.B_Save.UseVisualStyleBackColor = true;
            this.B_Save.Click += new System.EventHandler(this.B_Save_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::CylaRio.GUI.Properties.Resources.Logo_32_32;
            this.pictureBox1.Location = new System.Drawing.Point(583, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 34);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(282, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "CylaRio for CYTEREN";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(618, 38);
            this.panel1.TabIndex = 1;
            // 
            // CB_AutoSelectFirstContact
            // 
            this.CB_AutoSelectFirstContact.AutoSize = true;
            this.CB_AutoSelectFirstContact.Checked = global::CylaRio.GUI.Properties.Settings.Default.AutoSelectFirstContact;
            this.CB_AutoSelectFirstContact.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CylaRio.GUI.Properties.Settings.Default, "AutoSelectFirstContact", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CB_AutoSelectFirstContact.Location = new System.Drawing.Point(32, 252);
            this.CB_AutoSelectFirstContact.Name = "CB_AutoSelectFirstContact";
            this.CB_AutoSelectFirstContact.Size = new System.Drawing.Size(193, 17);
            this.CB_AutoSelectFirstContact.TabIndex = 20;
            this.CB_AutoSelectFirstContact.Text = "Automatisch ersten Kontakt wählen";
            this.CB_AutoSelectFirstContact.UseVisualStyleBackColor = true;
            // 
            // Settings
            // 
            this.AcceptButton = this.B_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Abort;
            this.ClientSize = new System.Drawing.Size(618, 433);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Settings";
            this.Text = "CylaRio for CYTEREN - Einstellungen";
            this.panel2.ResumeLayout(false);
            this.settingsTabControl.ResumeLayout(false);
            this.cyterenTab.ResumeLayout(false);
            this.cyterenTab.PerformLayout();
            this.tapiTab.ResumeLayout(false);
            this.tapiTab.PerformLayout();
            this.GB_GeneralSettings.ResumeLayout(false);
            this.GB_GeneralSettings.PerformLayout();
            this.GB_Torderel.ResumeLayout(false);
            this.GB_Torderel.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox GB_Torderel;
        private System.Windows.Forms.CheckBox CB_OnlyFinishedCalls;
        private System.Windows.Forms.CheckBox CB_OnlyExternalCalls;
        private System.Windows.Forms.CheckBox CB_OnlyOnSdd;
        private System.Windows.Forms.CheckBox CB_AutoKlick;
        private System.Windows.Forms.CheckBox CB_PrioritizeSdd;
        private System.Windows.Forms.TextBox TB_Password;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TB_Login;
        private System.Windows.Forms.Label L_Login;
        private System.Windows.Forms.TextBox TB_Port;
        private System.Windows.Forms.Label L_Port;
        private System.Windows.Forms.Label L_Adresse;
        private System.Windows.Forms.TextBox TB_Host;
        private System.Windows.Forms.CheckBox CB_Tls;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button B_Abort;
        private System.Windows.Forms.Button B_Save;
        private System.Windows.Forms.TextBox TB_CountryPrefix;
        private System.Windows.Forms.Label L_CountryPrefix;
        private System.Windows.Forms.CheckBox CB_IgnoreInternalCalls;
        private System.Windows.Forms.CheckBox CB_OpenCallWindow;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox GB_GeneralSettings;
        private System.Windows.Forms.CheckBox CB_Autostart;
        private System.Windows.Forms.TextBox TB_PortHttps;
        private System.Windows.Forms.Label L_PortHttps;
        private System.Windows.Forms.CheckBox CB_ResetCallTimeOnTransfer;
        private System.Windows.Forms.TextBox TB_DialPrefix;
        private System.Windows.Forms.Label L_DialPrefix;
        private System.Windows.Forms.CheckBox CB_AllowSending;
        private System.Windows.Forms.CheckBox CB_OpenCallWindowOnAnswer;
        private System.Windows.Forms.TabControl settingsTabControl;
        private System.Windows.Forms.TabPage cyterenTab;
        private System.Windows.Forms.TabPage tapiTab;
        private System.Windows.Forms.CheckBox cb_useCyteren;
        private System.Windows.Forms.CheckBox cb_useTapi;
        private System.Windows.Forms.ListBox lb_tapi;
        private System.Windows.Forms.CheckBox CB_AutoSelectFirstContact;
    }
}
