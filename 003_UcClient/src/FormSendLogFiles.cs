/*
 * Builds a support package through the server connection from the case ID and comment entered in
 * the dialog, and does the work on a background task. Each copied file name is reported back
 * through OnCopyFile. Pressing Cancel during the build only raises a flag, which OnCopyFile
 * returns as the cancel request. When the build finishes, the package folder opens in Explorer and
 * the dialog closes with OK.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
    public partial class FormSendLogFiles : DevExpress.XtraEditors.XtraForm
    {
        #region private variables

        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Set only by Cancel while the task is running, and read on the background thread in
        /// OnCopyFile.
        /// </summary>
        private bool m_canceled;
        /// <summary>
        /// True from Submit until CreateSupportPackage ends. It decides whether Cancel asks the
        /// build to stop or closes the dialog.
        /// </summary>
        private bool m_taskRunning;

        #endregion

        #region constructors

        public FormSendLogFiles(UccServerConnection serverConnection)
        {
            m_serverConnection = serverConnection;
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
            labelControlProgress.Visible = false;
        }

        #endregion

        private void simpleButtonSubmit_Click(object sender, EventArgs e)
        {
            labelControlProgress.Visible = true;
            // Submit stays disabled so that only one package is built per dialog.
            simpleButtonSubmit.Enabled = false;

            m_taskRunning = true;

            // The package is built off the UI thread so the dialog stays responsive. Progress and
            // the final close come back through BeginInvoke; an error is shown before the close.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    CreateSupportPackage(textEditSupportCase.Text, textEditComment.Text);
                }
                catch (Exception)
                {
                }
            });
        }

        private void CreateSupportPackage(string caseId, string comment)
        {
            string path = String.Empty;
            string error = null;
            try
            {
                // If this call throws, path stays String.Empty, Directory.Exists returns false for
                // it, and Explorer is not opened.
                m_serverConnection.CreateSupportPackage(caseId, comment, out path, OnCopyFile);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            if (Directory.Exists(path))
            {
                try
                {
                    Process.Start("explorer.exe", path);
                }
                catch (Exception)
                {
                }

            }
            m_taskRunning = false;

            try {
                BeginInvoke((Action)(() =>
                {
                    if (error != null)
                        MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The dialog closes with OK after any error message, and also after a
                    // cancelled build.
                    DialogResult = DialogResult.OK;
                }));
            }
            catch (Exception)
            {
                // UI thread was already closed
            }
        }

        /// <summary>
        /// This runs on the background thread. It sets cancel to true once Cancel has been pressed
        /// and never resets it to false.
        /// </summary>
        public void OnCopyFile(string source, ref bool cancel)
        {
            if (m_canceled)
                cancel = true;

            BeginInvoke((Action)(() => { HandleOnCopyFile(source); }));
        }

        public void HandleOnCopyFile(string source)
        {
            labelControlProgress.Text = source;
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            if (m_taskRunning)
            {
                m_canceled = true;
            }
            else
            {
                // When no build is running, Cancel closes the dialog directly.
                DialogResult = DialogResult.Cancel;
            }
        }
    }
}
