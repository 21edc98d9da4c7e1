/*
 * Drives the cleanup from a confirmation form: the constructor opens the log, the checkbox enables
 * the button, and the click runs the registry removal and then the file removal before closing the
 * form. Closing the form by any route closes the log and then opens it for viewing.
 */
using System;
using System.Windows.Forms;
using CleanupInstallation.Properties;
using Buildcnt;

namespace CleanupInstallation
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();

            CleanupProtocol.Initialize();
            CleanupProtocol.WriteProtocolEntry(
                $"UCC Cleanup {SBuildCnt.CYTEREN_ASSEMBLYVERSION} {DateTime.Now}" );
        }

        private void buttonCleanUp_Click( object sender, EventArgs e )
        {
            CleanupProtocol.WriteProtocolEntry( "Start Cleanup" );

            // The results are not checked; the log is the only record of what was removed.
            BruteForceMsiUninstall.RemoveMsiRemainsFromRegistry();
            BruteForceMsiUninstall.RemoveDiverseRegistryKeys();
            BruteForceMsiUninstall.RemoveDiverseRegistryKeysForUsers();
            BruteForceUninstallFiles.RemoveApplicationFiles();
            MessageBox.Show( this, "Cleaned up registry and program files." );
            Close();
        }

        private void Form1_FormClosing( object sender, FormClosingEventArgs e )
        {
            CleanupProtocol.Close();
            CleanupProtocol.ShowLog();
        }

        private void checkBox1_CheckedChanged( object sender, EventArgs e )
        {
            buttonCleanUp.Enabled = checkBox1.Checked;
        }
    }
}
