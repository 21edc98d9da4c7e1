/*
 * Defines the settings form's shared option lists and skin images, a locale wrapper for language
 * and format pickers, a dialog for editing a favourite web link, a borderless timed progress form,
 * and hotkey settings. The hotkey code converts between a 3-bit modifier mask (Alt=1, Control=2,
 * Shift=4) and Windows Forms Keys flags, builds display text and decides which key combinations
 * are allowed. UccHotkeySettings wraps the hotkey list for XML serialization. Each
 * UccHotkeySetting entry becomes an element whose three numbers are stored as attributes.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Data;
using System.Media;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;
using System.Threading;
using CefSharp.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using UccAPI;

namespace UcClient
{
    internal partial class FormSettings : DevExpress.XtraEditors.XtraForm
    {
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        //Icon for audio play button
        private static Size _imageSize = UccSkinManager.UpScaleSize(12, 12, true);
        /// <summary>
        /// Static initializers within one file run top to bottom, so _imageSize and _overlayColor
        /// must stay above the two bitmaps; moved below, RenderSvg would receive an empty Size and
        /// default Color.
        /// </summary>
        private static Color _overlayColor = UccSkinManager.GetColor(UccColors.UccTextColorHeadersDisabled);
        private static Bitmap _imageStopPlayer = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_stop.svg", _imageSize, _overlayColor, false);
        private static Bitmap _imageStartPlayer = UccSkinManager.RenderSvg("VoicemailPlayer", "but_vmp_play.svg", _imageSize, _overlayColor, false);

        /// <summary>
        /// Static, so the value is shared by every FormSettings instance for the life of the
        /// process rather than reset per dialog.
        /// </summary>
        private static bool ExpertModeEnabled = false;

        //------------------------------------------------------------------------
        // Localization
        //------------------------------------------------------------------------        
        private static string m_languageNameDefault = UccUtils.GetString("DefaultLanguageName"); //eg "English"
        /// <summary>
        /// Holds four codes in the same order as SupportedLocalizationLanguageNames, so index 0
        /// pairs "de" with "Deutsch", index 3 pairs "nl" with "Nederlands"; adding a language means
        /// adding to both lists at the same position.
        /// </summary>
        internal static List<String> SupportedLocalizationCountryCodes = new List<String> { "de", "en", "fr", "nl" };
        /// <summary>
        /// Native names written out by hand, matched by index to SupportedLocalizationCountryCodes
        /// above.
        /// </summary>
        internal static List<String> SupportedLocalizationLanguageNames = new List<String> { "Deutsch", "English", "Français", "Nederlands" };

        //------------------------------------------------------------------------
        // Time and date format
        //------------------------------------------------------------------------         
        internal static List<String> SupportedTimeAndDateFormatCountryCodes = new List<String>
        {
            "de", "de-AT", "de-CH",
            "en", "en-GB", "en-US",
            "fr", "fr-CA", "fr-LU", "fr-MC", "fr-CH",
            "nl", "nl-NL", "nl-BE"
        };

        //------------------------------------------------------------------------
        // NAT Options
        //------------------------------------------------------------------------        
        internal static List<String> SupportedNatOptions = new List<String>
        {
            "NatOptionDefault","NatOptionOn","NatOptionOff"
        };

        //------------------------------------------------------------------------
        // Tapi Option
        //------------------------------------------------------------------------        
        internal static List<String> SupportedTapiCallerIdOptions = new List<String>
        {
            "ExpertMode_TapiCallerIdCanonical",
            "ExpertMode_TapiCallerIdInternational",
            "ExpertMode_TapiCallerIdNational"
        };

        //------------------------------------------------------------------------
        // Log level Option
        //------------------------------------------------------------------------        
        internal static List<String> SupportedLogLevelOptions = new List<String>
        {
            "ExpertMode_LoglevelFatal",
            "ExpertMode_LoglevelError",
            "ExpertMode_LoglevelWarning",
            "ExpertMode_LoglevelInfo",
            "ExpertMode_LoglevelDebug",
            "ExpertMode_LoglevelTrace"
        };

        //------------------------------------------------------------------------
        // Chat priority Option
        //------------------------------------------------------------------------        
        internal static List<String> SupportedChatPrioOptions = new List<String>
        {
            "ExpertMode_ChatPresenceLevelPreferredChatClient",
            "ExpertMode_ChatPresenceLevelNormal",
            "ExpertMode_ChatPresenceLevelPreferOtherChatClient"
        };
    }

    /// <summary>
    /// Pairs a UI language code with a date/number format code and exposes a display name through
    /// ToString, so a list control that renders items with ToString shows the culture's native
    /// name.
    /// </summary>
    public class MyLocaleInfo
    {
        private String m_languageCode;
        private String m_dataformatCode;
        private String m_displayName;
        private System.Globalization.CultureInfo m_cultureInfoLocalization;
        private System.Globalization.CultureInfo m_cultureInfoDataformat;

        /// <summary>
        /// Uses the same code for both cultures and takes the display name from the localization
        /// culture.
        /// </summary>
        public MyLocaleInfo(String languageCode)
        {
            InitMyLocaleInfo(languageCode, languageCode, false);
        }

        /// <summary>
        /// Keeps both codes separate and takes the display name from the data-format culture, e.g.
        /// ("de", "de-CH") shows the native name of de-CH.
        /// </summary>
        public MyLocaleInfo(String languageCode, String dataFormatCode)
        {
            InitMyLocaleInfo(languageCode, dataFormatCode, true);
        }

        /// <summary>
        /// Capitalizes only the first character and leaves the rest untouched; null or empty input
        /// comes back unchanged.
        /// </summary>
        private String UppercaseFirst(string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            // Return char and concat substring.
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        private void InitMyLocaleInfo(String languageCode, String dataFormatCode, bool isDataformatSelection)
        {
            m_languageCode = languageCode;
            m_dataformatCode = dataFormatCode;
            // Creating a CultureInfo with an unknown code throws CultureNotFoundException, so an
            // invalid code fails here in the constructor rather than later.
            m_cultureInfoLocalization = new System.Globalization.CultureInfo(m_languageCode);
            m_cultureInfoDataformat = new System.Globalization.CultureInfo(m_dataformatCode);
            // Selects which culture supplies the display name; .NET native names can start
            // lowercase (for "fr" it is "français"), which UppercaseFirst turns into "Français".
            if (isDataformatSelection == true)
            {
                m_displayName = UppercaseFirst(m_cultureInfoDataformat.NativeName);
            }
            else
            {
                m_displayName = UppercaseFirst(m_cultureInfoLocalization.NativeName);
            }
        }

        public String LanguageCode
        {
            get { return m_languageCode; }
        }

        public String DataformatCode
        {
            get { return m_dataformatCode; }
        }

        public override String ToString()
        {
            return m_displayName;
        }

    }

    /// <summary>
    /// Modal editor for one favourite link. The caller may set WebLink before showing it to edit an
    /// existing link, and reads WebLink back after an OK result.
    /// </summary>
    public class FormUrlEdit : DevExpress.XtraEditors.XtraForm
    {
        internal UccWebLink WebLink { get; set; }

        /// <summary>
        /// ConfigureFormBorder is called after InitializeComponent so it acts on the fully built
        /// form.
        /// </summary>
        public FormUrlEdit()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }

        /// <summary>
        /// buttonOk has no DialogResult of its own, so the dialog stays open until this handler
        /// sets OK; on a validation failure it simply returns and the user can correct the fields.
        /// </summary>
        private void Ok_Click(object sender, System.EventArgs e)
        {
            Boolean allValuesValid = true;

            // Clears markers from any previous attempt so only the current empty fields are
            // flagged.
            dxErrorProvider.ClearErrors();

            // Both fields are checked before returning, so two empty fields show two error icons
            // at once; whitespace-only text counts as filled because only null/empty is tested.
            if (String.IsNullOrEmpty(textEditUrl.Text))
            {
                dxErrorProvider.SetError(textEditUrl, UccUtils.GetString("MessageFieldRequired"), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                allValuesValid = false;
            }

            if (String.IsNullOrEmpty(textEditFavoriteName.Text))
            {
                dxErrorProvider.SetError(textEditFavoriteName, UccUtils.GetString("MessageFieldRequired"), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                allValuesValid = false;
            }

            // Nothing is written to WebLink unless both required fields are present, so a
            // cancelled or invalid attempt leaves the caller's object unchanged.
            if (!allValuesValid)
            {
                return;
            }

            // A new link is created only when the caller passed none; otherwise the caller's
            // instance is edited in place.
            if (WebLink == null) WebLink = new UccWebLink();

            WebLink.IsFavorite = true;
            WebLink.IsCallResponseUrl = false;
            // Keeps an existing ContentGuid across edits and only generates one for a link that
            // has none, so a link keeps the same id every time it is edited.
            if (String.IsNullOrEmpty(WebLink.ContentGuid))
            {
                WebLink.ContentGuid = Guid.NewGuid().ToString();
            }
            WebLink.Url = textEditUrl.Text;
            WebLink.Name = textEditFavoriteName.Text;
            WebLink.IsDoorline = checkEditIsDoorlineUrl.Checked;
            WebLink.SuppressScriptErrors = checkEditSuppressScriptErrors.Checked;
            WebLink.AllowNavigation = checkEditAllowNavigation.Checked;
            WebLink.UseChromium = checkEditUseChromium.Checked;
            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer already sets Cancel on this button and registers it as the form's
        /// CancelButton, so Escape also ends here.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs before the form is shown; with no WebLink the controls keep their designer defaults
        /// for a new entry.
        /// </summary>
        private void FormUrlEdit_Load(object sender, EventArgs e)
        {
            if (WebLink == null) return;

            textEditUrl.Text = WebLink.Url;
            textEditFavoriteName.Text = WebLink.Name;
            checkEditIsDoorlineUrl.Checked = WebLink.IsDoorline;
            checkEditSuppressScriptErrors.Checked = WebLink.SuppressScriptErrors;
            checkEditAllowNavigation.Checked = WebLink.AllowNavigation;
            checkEditUseChromium.Checked = WebLink.UseChromium;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released on explicit disposal; the base class handles
            // the window handle in both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control positions, sizes and captions come from the form's resource file through
        /// ApplyResources, so layout changes belong there rather than in these lines.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUrlEdit));
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.textEditUrl = new DevExpress.XtraEditors.TextEdit();
            this.labelControlFavoriteUrl = new DevExpress.XtraEditors.LabelControl();
            this.labelControlName = new DevExpress.XtraEditors.LabelControl();
            this.textEditFavoriteName = new DevExpress.XtraEditors.TextEdit();
            this.checkEditIsDoorlineUrl = new DevExpress.XtraEditors.CheckEdit();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.checkEditSuppressScriptErrors = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditAllowNavigation = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditUseChromium = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditFavoriteName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditIsDoorlineUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSuppressScriptErrors.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowNavigation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseChromium.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.Ok_Click);
            // 
            // textEditUrl
            // 
            resources.ApplyResources(this.textEditUrl, "textEditUrl");
            this.textEditUrl.Name = "textEditUrl";
            // 
            // labelControlFavoriteUrl
            // 
            resources.ApplyResources(this.labelControlFavoriteUrl, "labelControlFavoriteUrl");
            this.labelControlFavoriteUrl.Name = "labelControlFavoriteUrl";
            // 
            // labelControlName
            // 
            resources.ApplyResources(this.labelControlName, "labelControlName");
            this.labelControlName.Name = "labelControlName";
            // 
            // textEditFavoriteName
            // 
            resources.ApplyResources(this.textEditFavoriteName, "textEditFavoriteName");
            this.textEditFavoriteName.Name = "textEditFavoriteName";
            // 
            // checkEditIsDoorlineUrl
            // 
            resources.ApplyResources(this.checkEditIsDoorlineUrl, "checkEditIsDoorlineUrl");
            this.checkEditIsDoorlineUrl.Name = "checkEditIsDoorlineUrl";
            this.checkEditIsDoorlineUrl.Properties.Caption = resources.GetString("checkEditIsDoorlineUrl.Properties.Caption");
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // checkEditSuppressScriptErrors
            // 
            resources.ApplyResources(this.checkEditSuppressScriptErrors, "checkEditSuppressScriptErrors");
            this.checkEditSuppressScriptErrors.Name = "checkEditSuppressScriptErrors";
            this.checkEditSuppressScriptErrors.Properties.Caption = resources.GetString("checkEditSuppressScriptErrors.Properties.Caption");
            // 
            // checkEditAllowNavigation
            // 
            resources.ApplyResources(this.checkEditAllowNavigation, "checkEditAllowNavigation");
            this.checkEditAllowNavigation.Name = "checkEditAllowNavigation";
            this.checkEditAllowNavigation.Properties.Caption = resources.GetString("checkEditAllowNavigation.Properties.Caption");
            // 
            // checkEditUseChromium
            // 
            resources.ApplyResources(this.checkEditUseChromium, "checkEditUseChromium");
            this.checkEditUseChromium.Name = "checkEditUseChromium";
            this.checkEditUseChromium.Properties.Caption = resources.GetString("checkEditUseChromium.Properties.Caption");
            // 
            // FormUrlEdit
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.checkEditUseChromium);
            this.Controls.Add(this.checkEditAllowNavigation);
            this.Controls.Add(this.checkEditSuppressScriptErrors);
            this.Controls.Add(this.checkEditIsDoorlineUrl);
            this.Controls.Add(this.textEditFavoriteName);
            this.Controls.Add(this.labelControlName);
            this.Controls.Add(this.labelControlFavoriteUrl);
            this.Controls.Add(this.textEditUrl);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.simpleButtonCancel);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FormUrlEdit.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUrlEdit";
            this.Load += new System.EventHandler(this.FormUrlEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textEditUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditFavoriteName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditIsDoorlineUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSuppressScriptErrors.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowNavigation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseChromium.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.TextEdit textEditUrl;
        private DevExpress.XtraEditors.LabelControl labelControlFavoriteUrl;
        private DevExpress.XtraEditors.LabelControl labelControlName;
        private DevExpress.XtraEditors.TextEdit textEditFavoriteName;
        private DevExpress.XtraEditors.CheckEdit checkEditIsDoorlineUrl;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private CheckEdit checkEditSuppressScriptErrors;
        private CheckEdit checkEditAllowNavigation;
        private CheckEdit checkEditUseChromium;
    }

    /// <summary>
    /// Borderless waiting form whose progress bar advances one step per timer tick from Load until
    /// the maximum of 110 or until StopProgress is called.
    /// </summary>
    public class FormWaitingAudioTest : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Tick counter; it starts at 0 and is never reset, so reusing one instance continues from
        /// where it stopped.
        /// </summary>
        private int m_progress;

        public FormWaitingAudioTest()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
            this.Appearance.ForeColor = UccSkinManager.GetColor(UccColors.UccTextColorLight);
            this.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccTextColor);
            UccSkinFormat descriptionSkin = UccSkinManager.GetFormat("Default", "Default");
            // The label font is replaced only when the skin gives a positive size; it is scaled by
            // 1.10, so a size of 10 becomes 11.
            if (descriptionSkin.FontSize > 0)
            {
                this.labelControl1.Font = new Font(descriptionSkin.Font, (float)descriptionSkin.FontSize * 1.10f, descriptionSkin.FontUnit);
            }
        }

        /// <summary>
        /// Write-only; null is ignored so the previous or designer text stays.
        /// </summary>
        internal String Caption
        {
            set { if (value != null) this.labelControl1.Text = value; }
        }

        /// <summary>
        /// Same null handling as Caption, applied to the second label.
        /// </summary>
        internal String Description
        {
            set { if (value != null) this.labelControl2.Text = value; }
        }

        /// <summary>
        /// The timer's Interval is never set, so the Windows Forms default of 100 ms applies: 110
        /// ticks take about 11 seconds to fill the bar.
        /// </summary>
        private void FormWaitingAudioTest_Load(object sender, EventArgs e)
        {
            timer1.Start();
        }

        /// <summary>
        /// Each tick adds one step; the timer stops itself once Position reaches Maximum so the
        /// counter does not keep growing.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            m_progress++;

            progressBarControl1.Position = m_progress;

            if (progressBarControl1.Position >= progressBarControl1.Properties.Maximum)
            {
                timer1.Stop();
            }
        }

        /// <summary>
        /// Stopping here prevents a queued tick from updating the progress bar after the form has
        /// begun closing.
        /// </summary>
        private void FormWaitingAudioTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Stop();
        }

        /// <summary>
        /// Stops the timer and jumps the bar straight to full, e.g. at tick 40 the position goes
        /// directly to 110.
        /// </summary>
        internal void StopProgress()
        {
            timer1.Stop();
            progressBarControl1.Position = progressBarControl1.Properties.Maximum;
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Location = new System.Drawing.Point(12, 80);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.Maximum = 110;
            this.progressBarControl1.Properties.Step = 1;
            this.progressBarControl1.ShowProgressInTaskBar = true;
            this.progressBarControl1.Size = new System.Drawing.Size(447, 18);
            this.progressBarControl1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(63, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "labelControl1";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 61);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(63, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "labelControl2";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormWaitingAudioTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(471, 113);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.progressBarControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormWaitingAudioTest";
            this.Text = "FormWaitingAudioTest";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWaitingAudioTest_FormClosing);
            this.Load += new System.EventHandler(this.FormWaitingAudioTest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private ProgressBarControl progressBarControl1;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        /// <summary>
        /// Internal rather than private, so other code in the assembly can reach the timer
        /// directly.
        /// </summary>
        internal System.Windows.Forms.Timer timer1;
        #endregion
    }

    
    /// <summary>
    /// One configured hotkey: a command id, a key code stored as the int value of Keys, and the
    /// 3-bit modifier mask, serialized as XML attributes.
    /// </summary>
    public class UccHotkeySetting
    {
        public UccHotkeySetting(int id, int chr, int mod)
        {
            HotkeyId = id;
            HotkeyChar = chr;
            HotkeyModifier = mod;
        }

        /// <summary>
        /// A public parameterless constructor lets XmlSerializer create instances; all three values
        /// start at zero, which means no command and no key.
        /// </summary>
        public UccHotkeySetting()
        {
            HotkeyId = 0;
            HotkeyChar = 0;
            HotkeyModifier = 0;
        }

        public override string ToString()
        {
            return GetHotkeyCommandString(HotkeyId, HotkeyChar, HotkeyModifier);
        }

        /// <summary>
        /// Builds "command (keys)" text. Ids 42 to 46 select a localized command name, and any
        /// other id leaves it empty. A zero hotkey produces just the command name. For example cmd
        /// 44 with hotkey Keys.F7 and modifiers 2 gives the accept-call text followed by
        /// "(&lt;Control text&gt; + F7)".
        /// </summary>
        internal static String GetHotkeyCommandString(int cmd, int hotkey, int modifiers)
        {
            string commandText = String.Empty;
            string hotkeyText = String.Empty;

            switch (cmd)
            {
                case 42: commandText = UccUtils.GetString("ListItemDialSelectedText"); break;
                case 43: commandText = UccUtils.GetString("ListItemDialTextFromClipboard"); break;
                case 44: commandText = UccUtils.GetString("ListItemAcceptCallHotkey"); break;
                case 45: commandText = UccUtils.GetString("ListItemDisconnectCallHotkey"); break;
                case 46: commandText = UccUtils.GetString("ListItemSearchBlfHotkey"); break;
            }
            // A zero key code means no key is assigned, so the parenthesized part is dropped
            // entirely.
            if (hotkey != 0)
            {
                hotkeyText = GetHotkeyText(UccHotkeySetting.KeysModifierFromGlobalHotkeyModifiersSetModifierCheckboxes(modifiers), (Keys)hotkey);
            }
            if (!String.IsNullOrEmpty(hotkeyText))
            {
                return String.Format("{0} ({1})", commandText, hotkeyText);
            }
            else
            {
                return commandText;
            }
        }

        /// <summary>
        /// Maps mask bits to Keys flags: 1 to Alt, 2 to Control, 4 to Shift; e.g. 6 gives
        /// Control|Shift, and higher bits are ignored.
        /// </summary>
        internal static Keys KeysModifierFromGlobalHotkeyModifiersSetModifierCheckboxes(int modifier)
        {
            Keys tempKeys = Keys.None;
            if ((modifier & 0x01) > 0)
            {
                tempKeys |= Keys.Alt;
            }
            if ((modifier & 0x02) > 0)
            {
                tempKeys |= Keys.Control;
            }
            if ((modifier & 0x04) > 0)
            {
                tempKeys |= Keys.Shift;
            }
            return tempKeys;
        }

        /// <summary>
        /// Inverse of the mapping above; any non-modifier bits in the argument are ignored, so
        /// Keys.Control|Keys.A yields 2.
        /// </summary>
        internal static Int32 GetGlobalHotkeyModifierFromKeysModifier (Keys key)
        {
            Int32 modifier = 0;
            if ((key & Keys.Alt) != 0)
            {
                modifier |= 0x01;
            }
            if ((key & Keys.Control) != 0)
            {
                modifier |= 0x02;
            }
            if ((key & Keys.Shift) != 0)
            {
                modifier |= 0x04;
            }
            return modifier;
        }

        /// <summary>
        /// Modifier names always appear in the fixed order Control, Alt, Shift regardless of how
        /// they were pressed. The key follows them, joined with " + ".
        /// </summary>
        internal static String GetHotkeyText(Keys modifiers, Keys key)
        {
            String text = String.Empty;
            if ((modifiers & Keys.Control) != 0)
            {
                AppendText(ref text, UccUtils.GetString("KeyControl"));
            }
            if ((modifiers & Keys.Alt) != 0)
            {
                AppendText(ref text, UccUtils.GetString("KeyAlt"));
            }
            if ((modifiers & Keys.Shift) != 0)
            {
                AppendText(ref text, UccUtils.GetString("KeyShift"));
            }
            // With Keys.None only the modifier names are returned, which allows showing a
            // combination while the user is still holding modifiers.
            if (key != Keys.None)
            {
                string keyText = key.ToString();

                // The top-row and numpad digit ranges are contiguous in Keys, so subtracting the
                // first member gives the digit: Keys.D7 - Keys.D0 is 7 and prints "7" instead of
                // "D7".
                if (key >= Keys.D0 && key <= Keys.D9)
                {
                    keyText = (key - Keys.D0).ToString();
                }
                else if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                {
                    keyText = (key - Keys.NumPad0).ToString();
                }
                else
                {
                    // Numpad operators get their symbol; every other key keeps its enum name, e.g.
                    // "F12" or "Q".
                    switch (key)
                    {
                        case Keys.Multiply:
                            keyText = "*";
                            break;
                        case Keys.Divide:
                            keyText = "/";
                            break;
                        case Keys.Add:
                            keyText = "+";
                            break;
                        case Keys.Subtract:
                            keyText = "-";
                            break;
                        case Keys.Decimal:
                            keyText = ".";
                            break;
                    }
                }
                AppendText(ref text, keyText);
            }
            return text;
        }

        /// <summary>
        /// Inserts " + " only between items, so the first item has no leading separator.
        /// </summary>
        private static void AppendText(ref String text, String addendum)
        {
            if (String.IsNullOrEmpty(text))
            {
                text = addendum;
            }
            else
            {
                text = text + " + " + addendum;
            }
        }

        /// <summary>
        /// Decides whether a combination may be used as a hotkey. Switch cases are matched before
        /// the default range checks, so a function key listed here never reaches the general F1-F24
        /// rule below.
        /// </summary>
        internal static Boolean IsValidHotkey(Keys modifiers, Keys key)
        {
            switch (key)
            {
                // Media keys are refused with any modifier combination.
                case Keys.MediaNextTrack:
                case Keys.MediaPreviousTrack:
                case Keys.MediaStop:
                case Keys.MediaPlayPause:
                case Keys.SelectMedia:
                    return false;

                // Browser and launch keys are accepted even with no modifier.
                case Keys.BrowserBack:
                case Keys.BrowserForward:
                case Keys.BrowserRefresh:
                case Keys.BrowserStop:
                case Keys.BrowserSearch:
                case Keys.BrowserFavorites:
                case Keys.BrowserHome:
                case Keys.LaunchMail:
                case Keys.LaunchApplication1:
                case Keys.LaunchApplication2:
                    return true;

                // F4 is refused with every modifier combination, including none.
                case Keys.F4:       //Close current window (Tab)
                    return false;

                // These four keys need at least one modifier of any kind; F5 alone is refused,
                // Shift+F5 is accepted.
                case Keys.F1: //Open Help File
                case Keys.F2: //Rename File
                case Keys.F5: //Refresh
                case Keys.F11: //Full screen
                    return modifiers != Keys.None;

                // F10 needs a modifier other than Shift alone: Ctrl+F10 is accepted, Shift+F10 and
                // plain F10 are refused.
                case Keys.F10:
                    if (modifiers == Keys.None)
                    {
                        return false;
                    }
                    else if (modifiers == Keys.Shift)
                    {
                        return false;   //Right click on focused object
                    }
                    else
                    {
                        return true;
                    }

                // Remaining function keys such as F3, F6 to F9 and F12 to F24 are accepted with or
                // without modifiers.
                default:

                    if (key >= Keys.F1 && key <= Keys.F24)
                    {
                        return true;
                    }
                    // Letters and digits need at least two modifiers. Ctrl+E and Alt+5 are
                    // refused, Ctrl+Shift+E is accepted. Ctrl+Alt+E, Ctrl+Alt+M and Ctrl+Alt+Q are
                    // refused as well.
                    if ((key >= Keys.A && key <= Keys.Z)
                        || (key >= Keys.D0 && key <= Keys.D9)
                        || (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                        )
                    {

                        // These four checks reject each single modifier and none; any two or three
                        // together fall through to the Control|Alt check.
                        if (modifiers == Keys.None)
                        {
                            return false;
                        }
                        if (modifiers == Keys.Shift)
                        {
                            return false;
                        }
                        if (modifiers == Keys.Alt)
                        {
                            return false;
                        }
                        if (modifiers == Keys.Control)
                        {
                            return false;
                        }
                        // Only the exact Control|Alt mask triggers the E/M/Q exclusions;
                        // Control|Alt|Shift+E passes.
                        if (modifiers == (Keys.Control|Keys.Alt))
                        {
                            switch (key)
                            {
                                case Keys.E:
                                case Keys.M:
                                case Keys.Q:
                                    return false;
                            }
                        }
                        return true;
                    }
                    return false;

            }
        }

        /// <summary>
        /// Stored as XML attributes, so a serialized entry looks like HotkeySetting with HotkeyId,
        /// HotkeyChar and HotkeyModifier as attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("HotkeyId")]
        public int HotkeyId { get; set; }

        [System.Xml.Serialization.XmlAttribute("HotkeyChar")]
        public int HotkeyChar { get; set; }

        [System.Xml.Serialization.XmlAttribute("HotkeyModifier")]
        public int HotkeyModifier { get; set; }
    }

    /// <summary>
    /// Root element UccHotkeySettings with one HotkeySetting child element per configured hotkey.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(ElementName = "UccHotkeySettings")]
    public class UccHotkeySettings
    {
        /// <summary>
        /// The list is created here, so a new instance starts with an empty list rather than null.
        /// </summary>
        public UccHotkeySettings()
        {
            ConfiguredHotkeys = new List<UccHotkeySetting>();
        }

        /// <summary>
        /// XmlElement without a wrapper makes each list item a direct HotkeySetting child of the
        /// root element instead of nesting them in an extra container element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("HotkeySetting")]
        public List<UccHotkeySetting> ConfiguredHotkeys { get; set; }
    }
}
