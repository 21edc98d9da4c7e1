using System;
using System.Linq;
using System.Windows.Forms;
using CylaRio.Domain;
using CylaRio.Service;
using CylaRio.TAPI;

namespace CylaRio.GUI
{
    public partial class Settings : Form
    {
        #region ctor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings" /> class.
        /// </summary>
        public Settings()
        {
            InitializeComponent();
            InitSettingsWindow();

            rs = new RegistryService(Application.ProductName, Application.ExecutablePath);
            CB_Autostart.Checked = rs.Autostart;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Inits the settings window and the controls
        /// </summary>
        private void InitSettingsWindow()
        {
            // initialize sub-settings
            CB_AutoKlick_CheckedChanged(null, null);
            CB_OpenCallWindow_CheckedChanged(null, null);
            // The Cyteren handler runs first. If both stored flags are true, it clears the TAPI
            // box, so Cyteren wins. If both are false, it checks the TAPI box.
            cb_useCyteren_CheckedChanged(null, null);
            cb_useTapi_CheckedChanged(null, null);

            TapiClient tapiClient = new TapiClient();
            lb_tapi.Items.AddRange(tapiClient.GetLines().ToArray());
            tapiClient.Close();

            // restore last selected tapi line
            int indexItem = 0;                
            // If the stored line is no longer offered, nothing is selected and the stored name
            // stays untouched.
            foreach (string item in lb_tapi.Items)
            {
                if (item.Equals(Properties.Settings.Default.SelectedTapiLine))
                {
                    lb_tapi.SelectedIndex = indexItem;
                    break;
                }

                indexItem++;
            }

            // Index 1 is the TAPI tab.
            if (Properties.Settings.Default.UseTapiLine)
            {
                settingsTabControl.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Handles the <see cref="T:CylaRio.GUI.Settings.CB_AutoKlick" /> CheckedChanged event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The e.</param>
        private void CB_AutoKlick_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = CB_AutoKlick.Checked;

            // Dependent options are only disabled; their stored values are kept.
            CB_OnlyFinishedCalls.Enabled = CB_OnlyExternalCalls.Enabled = CB_OnlyOnSdd.Enabled = enabled;
        }

        /// <summary>
        /// Handles the <see cref="T:CylaRio.GUI.Settings.CB_OpenCallWindow" /> CheckedChanged event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The e.</param>
        private void CB_OpenCallWindow_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = CB_OpenCallWindow.Checked;

            CB_PrioritizeSdd.Enabled = CB_OpenCallWindowOnAnswer.Enabled =
            CB_IgnoreInternalCalls.Enabled = CB_AllowSending.Enabled = enabled;
        }

        private void cb_useCyteren_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = cb_useCyteren.Checked;
            TB_CountryPrefix.Enabled = TB_DialPrefix.Enabled = CB_Tls.Enabled = TB_Password.Enabled = TB_PortHttps.Enabled =
                TB_Login.Enabled = TB_Port.Enabled = TB_Host.Enabled = enabled;

            // Setting the opposite box raises its CheckedChanged, which assigns this box the value
            // it already has. CheckedChanged fires only on a real change, so the mutual toggling
            // stops after one round trip.
            cb_useTapi.Checked = !cb_useCyteren.Checked;
        }

        private void cb_useTapi_CheckedChanged(object sender, EventArgs e)
        {
            lb_tapi.Enabled = cb_useTapi.Checked;
            // This keeps exactly one of the two connection types checked.
            cb_useCyteren.Checked = !cb_useTapi.Checked;
        }

        /// <summary>
        /// Closes the Dialog without saving the settings.
        /// </summary>
        private void B_Abort_Click(object sender, EventArgs e)
        {
            // The bindings write every edit straight into Settings.Default, so only Reload undoes
            // the changes made in this dialog.
            Properties.Settings.Default.Reload();
            Close();
        }

        /// <summary>
        /// Saves the settings fo the application.
        /// </summary>
        private void B_Save_Click(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings.Default.Save();
            }
            catch (UnauthorizedAccessException)
            {
                // On failure, the return skips updating the country code and autostart.
                MessageBox.Show("Die Einstellungen konnten nicht gespeichert werden."
                    + " Bitte prüfen Sie, ob ausreichende Rechte vergeben sind.",
                    String.Format("{0} - Fehler", Application.ProductName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An empty prefix leaves the current PhoneNumber.countryCode unchanged.
            if (!Properties.Settings.Default.CountryPrefix.Equals(String.Empty))
            {
                PhoneNumber.countryCode = Properties.Settings.Default.CountryPrefix;
            }

            // Autostart lives outside Settings.Default, so it is written only here, after a
            // successful save.
            rs.Autostart = CB_Autostart.Checked;
            
            Close();
        }

        private void lb_tapi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also fires when the restore loop sets the selection, which writes back the same
            // line name.
            Properties.Settings.Default.SelectedTapiLine = lb_tapi.Text;
        }

        #endregion

        #region Fields

        private readonly RegistryService rs;

        #endregion
    }
}
