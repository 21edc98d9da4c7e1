/*
 * Lets the settings form pick, preview and clear the user's avatar image, and keeps the
 * missed-call-counter check boxes consistent with one another. Choosing a file checks its
 * extension and size, loads it, shows a masked preview, and records the path in
 * m_newAvatarFilepath while clearing m_avatarDeleted. Deleting does the reverse, leaving these two
 * fields as the pending avatar change. The counter check boxes suppress DevExpress's own toggling
 * and set their values by hand, so the main box and its two sub-options always agree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using NLog;
using UccAPI;
using UccWrapper;

namespace UcClient
{
    /// <summary>
    /// Settings Window.
    /// </summary>
    internal partial class FormSettings : XtraForm
    {
        #region Avatar

        private void EditAvatarButtonClick()
        {
            OpenFileDialog fileDialog = null;

            try
            {
                // Each filter entry is a display text and pattern pair. The dialog opens in the
                // user's Pictures folder and allows a single file.
                fileDialog = new OpenFileDialog
                {AutoUpgradeEnabled = true, Multiselect = false, InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), Filter = "*.jpeg|*.jpeg|*.jpg|*.jpg|*.png|*.png|*.gif|*.gif"};
  
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged. Execution then continues with whatever FileName
                // the dialog holds.
                m_logger.ErrorException("Error selecting file.", ex);
            }

            if (fileDialog == null) return;
            var filePath = fileDialog.FileName;

            // Lower-casing lets ".JPG" or ".Png" match the set. A path with no extension gives an
            // empty string, which the set rejects.
            var extension = Path.GetExtension(filePath)?.ToLower();
            var supportedSet = new HashSet<string> {".jpg", ".jpeg", ".png", ".gif"};

            //Check if the chosen filetype is supported, if not exit this method and let the user choose another file
            if (!supportedSet.Contains(extension))
            {
                XtraMessageBox.Show(this, UccUtils.GetString("ErrorAvatarImageNotSupported"), UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Check if the file is too large for the application, if so exit this method and let the user choose another file
            var fileInfo = new FileInfo(filePath);
            // 3145728 bytes is 3 × 1024 × 1024, so a file of exactly 3 MiB or more is rejected.
            if (fileInfo.Length >= 3145728)
            {
                XtraMessageBox.Show(this, UccUtils.GetString("ErrorAvatarImageTooLarge"), UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Decoding the file is the real format check: a renamed or corrupt file with an
                // allowed extension throws here and gets the "invalid" message.
                var avatarImage = Image.FromFile(filePath);

                ShowAvatarImage(avatarImage);
                // These fields are set only after the image loads. A decode failure therefore
                // leaves the previous pending avatar state untouched.
                m_avatarDeleted = false;
                m_newAvatarFilepath = filePath;

            }
            catch (Exception)
            {
                XtraMessageBox.Show(this, UccUtils.GetString("ErrorAvatarImageInvalid"), UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DeleteAvatarButtonClick()
        {
            // The default portrait is shown whether or not there is anything to delete.
            pictBoxButtonAvatar.Image = UccSkinManager.RenderSvg("OwnPresence", "portrait_default.svg", UccSkinManager.UpScaleSize(42, 42, true), false);

            // When there is no pending new file and no avatar hash on the server connection, there
            // is nothing to remove. The flags stay unchanged, so no deletion is recorded.
            if (string.IsNullOrEmpty(m_newAvatarFilepath) && string.IsNullOrEmpty(m_serverConnection.OwnAvatarhash)) return;
            m_newAvatarFilepath = string.Empty;
            m_avatarDeleted = true;
        }

        /// <summary>
        /// Method that shows the given avatar image in the avatar picturebox
        /// </summary>
        /// <param name="avatarImage">Image to show</param>
        private void ShowAvatarImage(Image avatarImage)
        {
            try
            {
                // A null image does nothing and keeps the current picture.
                if (avatarImage != null)
                {
                    Bitmap imageToView = null;
                    // Generate temporary svg-image to determine pictBox size
                    var pictBoxSize = UccSkinManager.RenderSvg("OwnPresence", "portrait_default.svg", UccSkinManager.UpScaleSize(42, 42, true), false);

                    // By default the current picturebox size is taken
                    var newWidth = pictBoxButtonAvatar.Width;
                    var newHeight = pictBoxButtonAvatar.Height;

                    // If svg-Image could be generated, the picturebox size will change to the size of the generated svg-image
                    if (pictBoxSize != null)
                    {
                        newWidth = pictBoxSize.Width;
                        newHeight = pictBoxSize.Height;
                    }

                    // The avatar is resized and centred into the portrait's dimensions, falling
                    // back to the picture box size when the SVG render returned null.
                    var adjustedImageSize = ImageUtils.AdjustSizeAndCenter(avatarImage, newWidth, newHeight);

                    // If resizing yields nothing, the picture box keeps its previous image.
                    if (adjustedImageSize == null) return;
                    // If the svg-Image could not be generated, the adjusted avatar-image is shown without alpha channel
                    imageToView = pictBoxSize == null
                        ? adjustedImageSize
                        : ImageUtils. AddAlphaChannelFromBitmap(adjustedImageSize, pictBoxSize);

                    // Any exception in this method is swallowed, so a failed preview leaves the
                    // old image in place.
                    pictBoxButtonAvatar.Image = imageToView;
                }
            }
            catch (Exception)
            {
            }
            
        }
        #endregion

        #region Preferences
        private void checkEditShowMissedCallCounter_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button toggles the main box. Setting Handled stops the editor's
            // built-in toggle, so the value is set solely by the Enable or Disable call.
            if (e.Button != MouseButtons.Left) return;
            if(checkEditShowMissedCallCounter.Checked)
            {
                DisableShowMissedCallCounter();
            }
            else
            {
                EnableShowMissedCallCounter();
            }
            ((DXMouseEventArgs) e).Handled = true;
        }

        private void checkEditShowCallCounterGroups_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Unchecking one sub-option while the other is still checked only clears this box. For
            // example, with both checked, clearing Groups leaves the counter on. Clearing Own
            // Phone Number afterwards disables the whole counter.
            if (!checkEditShowCallCounterGroups.Checked)
            {
                checkEditShowCallCounterGroups.EditValue = true;
            }
            else
            {
                checkEditShowCallCounterGroups.EditValue = false;
                if(!checkEditShowCallCounterOwnPhoneNumber.Checked)
                {
                    DisableShowMissedCallCounter();
                }
            }
            ((DXMouseEventArgs)e).Handled = true;
        }

        private void checkEditShowCallCounterOwnPhoneNumber_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!checkEditShowCallCounterOwnPhoneNumber.Checked)
            {
                checkEditShowCallCounterOwnPhoneNumber.EditValue = true;
            }
            else
            {
                checkEditShowCallCounterOwnPhoneNumber.EditValue = false;
                // Mirrors the Groups handler: the counter is switched off only when neither
                // sub-option remains checked.
                if(!checkEditShowCallCounterGroups.Checked)
                {
                    DisableShowMissedCallCounter();
                }
            }

            ((DXMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Method that enables and checks the CheckEdit checkboxes for showing the missed call counter
        /// </summary>
        private void EnableShowMissedCallCounter()
        {
            // Turning the counter on re-enables both sub-options and checks all three boxes, so it
            // never starts with no source selected.
            checkEditShowCallCounterOwnPhoneNumber.Enabled = true;
            checkEditShowCallCounterGroups.Enabled = true;
            checkEditShowMissedCallCounter.EditValue = true;
            checkEditShowCallCounterOwnPhoneNumber.EditValue = true;
            checkEditShowCallCounterGroups.EditValue = true;
        }

        /// <summary>
        /// Method that disables and unchecks the CheckEdit checkboxes for showing the missed call counter
        /// </summary>
        private void DisableShowMissedCallCounter()
        {
            // The sub-options are greyed out and cleared together with the main box, so none of
            // them stays checked while the counter is off.
            checkEditShowCallCounterOwnPhoneNumber.Enabled = false;
            checkEditShowCallCounterGroups.Enabled = false;
            checkEditShowMissedCallCounter.EditValue = false;
            checkEditShowCallCounterOwnPhoneNumber.EditValue = false;
            checkEditShowCallCounterGroups.EditValue = false;
        }

        #endregion

        #region Others

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call. A finalizer
            // pass, where disposing is false, skips it and goes straight to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
