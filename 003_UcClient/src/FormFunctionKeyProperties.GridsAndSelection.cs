/*
 * Fills the function-key editor's type-specific tab pages from the key being edited
 * (m_editFunctionKey), or leaves their defaults for a new key, and drives the grids that hold
 * several BLF users, park-and-orbit numbers or signal numbers for one key. Hover state for the
 * icon columns is kept in m_currColumn/m_currRowHandle and m_prevColumn/m_prevRowHandle. MouseMove
 * sets that state, CustomDrawCell paints from it, and MouseLeave or moving off a cell clears it
 * through ResetMouseOver. A click on a row's select column reopens the picker dialog for that
 * entry, and a click on its delete column removes the entry; in both cases the tab page is then
 * chosen again from the entry count. Checkbox changes in the forwarding, group login and module
 * activation grids rebuild a comma-joined list of the activated items and pass it, with the
 * current key name, to GetSuggestedParameterizedKeyName.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IO.Swagger.Client;
using IO.Swagger.Model;
using UccAPI;

/// <summary>
/// Contains source code files for C# implementation of CYTEREN UC Client
/// </summary>
namespace UcClient
{
    /// <summary>
    /// <see cref="XtraForm" />-derived class for editing and displaying details of a key.
    /// </summary>
    public partial class FormFunctionKeyProperties : XtraForm
    {        
        /// <summary>
        /// Shows settings for "Signal number" key, if a key of the correspondent type is set to be edited;
        /// or default settings, if a key of the correspondent type is set to be created.
        /// </summary>
        private void ShowConfiguredOrDefaultSignalNumberSettings()
        {
            // The empty signal-number page is selected first, so a new key stays on it. For an
            // existing key, the page is chosen again at the end from the number of entries found.
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageSignalNumberEmpty;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeySignalNumber?.Name;
            textEditSignalNumber.Text = m_editFunctionKey?.EditFunctionKeySignalNumber?.PhoneNumber;

            // The list is rebuilt on every call, so entries left over from a key shown earlier
            // never carry into this one.
            m_signalNumberMultiselectionDetails.Clear();
            if (m_editFunctionKey?.EditFunctionKeySignalNumber == null)
            {
                // If this function key is created new, there are no other fields to be filled in.
                // Empty text should be displayed, which is set by default.
                return;
            }

            // Looks for the available phone number whose Id equals the key's PhoneNumberId. The
            // break below adds at most one entry. If nothing matches, the list stays empty.
            foreach (PhoneNumber phoneNumber in m_availablePhoneNumbersIncludingThisOne)
            {
                int? editFunctionKeyPhoneNumberId = phoneNumber.Id;
                int? availablePhoneNumberId = m_editFunctionKey?.EditFunctionKeySignalNumber.PhoneNumberId;
                // Both sides are int?, so two nulls compare equal: a phone number with a null Id
                // matches a key whose PhoneNumberId is also null.
                if (editFunctionKeyPhoneNumberId != availablePhoneNumberId)
                {
                    continue;
                }

                m_signalNumberMultiselectionDetails.Add(
                    new SignalNumberMultiselectionDetails(
                        m_editFunctionKey?.EditFunctionKeySignalNumber.Name,
                        phoneNumber));
                break;
            }

            // Once the list holds zero or one entry, the selected page and fields are set from it
            // instead of staying on the empty page chosen above.
            ShowSignalNumberPropertiesTabAccordingToSelectedSignalNumberCount();
        }

        /// <summary>
        /// Shows settings for "Module activation" key, if a key of the correspondent type is set to be edited;
        /// or default settings, if a key of the correspondent type is set to be created.
        /// </summary>
        private void ShowConfiguredOrDefaultModuleActivationSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageModuleActivation;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyModuleActivation?.Name;

            // Cleared before the early return, so a new key shows an empty module grid instead of
            // the modules of a key shown earlier.
            m_moduleActivationModuleSettings.Clear();
            if (m_editFunctionKey?.EditFunctionKeyModuleActivation?.EditFunctionKeyMaModuleSettings == null)
            {
                // If this function key is created new, there are no other fields to be filled in.
                // Empty text should be displayed, which is set by default.
                return;
            }

            // Each setting is copied into a new object. Grid edits then change these copies in
            // m_moduleActivationModuleSettings and not the key's own list. A null Name becomes an
            // empty string.
            foreach (var setting in m_editFunctionKey?.EditFunctionKeyModuleActivation?.EditFunctionKeyMaModuleSettings)
            {
                m_moduleActivationModuleSettings.Add(new EditFunctionKeyModuleActivationModuleSettings
                {
                    Activated = setting.Activated,
                    ModuleId = setting.ModuleId,
                    Name = setting.Name??string.Empty
                });
            }
        }

        /// <summary>
        /// Shows settings for "Phone contact" key, if a key of the correspondent type is set to be edited;
        /// or default settings, if a key of the correspondent type is set to be created.
        /// </summary>
        private void ShowConfiguredOrDefaultPhoneContactSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePhoneContact;
            // Both combos are cleared and refilled on each call, so showing this page again does
            // not add duplicate entries. The view items are added as list then search, which the
            // switch below relies on for indexes 0 and 1.
            comboBoxEditPhoneContactView.Properties.Items.Clear();
            comboBoxEditPhoneContactFolder.Properties.Items.Clear();
            comboBoxEditPhoneContactView.Properties.Items.Add(UccUtils.GetString("CONTACTLIST"));
            comboBoxEditPhoneContactView.Properties.Items.Add(UccUtils.GetString("CONTACTSEARCH"));

               
            // Returns before any selection is made, so for a new key both combos keep their items
            // but have no selected entry.
            if (m_editFunctionKey?.EditFunctionKeyPhoneContact == null)
            {
                // If this function key is created new, there are no other fields to be filled in.
                // Empty text should be displayed, which is set by default.
                return;
            }
            textEditKeyName.Text = m_editFunctionKey.EditFunctionKeyPhoneContact.Name;
            var abRequest = m_editFunctionKey.EditFunctionKeyPhoneContact.AddressbookRequest;
            // Contactlist maps to index 0 and Contactsearch to index 1. Any other enum value falls
            // back to the list view at index 0.
            switch (abRequest)
            {
                case EditFunctionKeyPhoneContact.AddressbookRequestEnum.Contactlist:
                    comboBoxEditPhoneContactView.SelectedIndex = 0;
                    break;
                case EditFunctionKeyPhoneContact.AddressbookRequestEnum.Contactsearch:
                    comboBoxEditPhoneContactView.SelectedIndex = 1;
                    break;
                default:
                    comboBoxEditPhoneContactView.SelectedIndex = 0;
                    break;
            }
            // Each folder is added in order, and Add returns its index. If the same name appears
            // twice and equals SelectedFolder, the later index is the one left selected.
            foreach (var folderName in m_editFunctionKey.EditFunctionKeyPhoneContact.Folders)
            {
                var folderIndex = this.comboBoxEditPhoneContactFolder.Properties.Items.Add(folderName);
                if (folderName == m_editFunctionKey.EditFunctionKeyPhoneContact.SelectedFolder)
                {
                    this.comboBoxEditPhoneContactFolder.SelectedIndex = folderIndex;
                }
            }
            // Handles a SelectedFolder that is not among Folders. With Folders ["A","B"] and
            // SelectedFolder "C", "C" is appended at index 2 and selected. An empty SelectedFolder
            // selects index 0 instead.
            if (comboBoxEditPhoneContactFolder.SelectedIndex == -1)
            {
                comboBoxEditPhoneContactFolder.SelectedIndex = string.IsNullOrEmpty(m_editFunctionKey.EditFunctionKeyPhoneContact.SelectedFolder) ? 0 : comboBoxEditPhoneContactFolder.Properties.Items.Add(m_editFunctionKey.EditFunctionKeyPhoneContact.SelectedFolder);
            }
        }

        /// <summary>
        /// Shows settings for "Phone call list" key, if a key of the correspondent type is set to be edited;
        /// or default settings, if a key of the correspondent type is set to be created.
        /// </summary>
        private void ShowConfiguredOrDefaultPhoneCallListSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePhoneCallList;
            // The items are added only while the combo is empty, so this page can be shown
            // repeatedly without duplicates. Unlike the contact combos, these items are never
            // cleared.
            if (comboBoxEditPhoneCallLists.Properties.Items.Count == 0)
            {
                comboBoxEditPhoneCallLists.Properties.Items.Add(UccUtils.GetString("INCOMING"));
                comboBoxEditPhoneCallLists.Properties.Items.Add(UccUtils.GetString("MISSED"));
                comboBoxEditPhoneCallLists.Properties.Items.Add(UccUtils.GetString("OUTGOING"));
            }
                
            if (m_editFunctionKey?.EditFunctionKeyCallList == null)
            {
                // If this function key is created new, there are no other fields to be filled in.
                // Empty text should be displayed, which is set by default.
                return;
            }
            textEditKeyName.Text = m_editFunctionKey.EditFunctionKeyCallList.Name;
            switch (m_editFunctionKey.EditFunctionKeyCallList.CallListRequest)
            {
                case EditFunctionKeyCallList.CallListRequestEnum.OUTGOING:
                    // The list items are added in the order incoming, missed, outgoing, so index 2
                    // is the third entry; outgoing maps to 2 and missed to 1, and any other value,
                    // including incoming, falls back to index 0.
                    comboBoxEditPhoneCallLists.SelectedIndex = 2;
                    break;
                case EditFunctionKeyCallList.CallListRequestEnum.MISSED:
                    comboBoxEditPhoneCallLists.SelectedIndex = 1;
                    break;
                default:
                    comboBoxEditPhoneCallLists.SelectedIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Shows settings for "Phone DTMF" key, if a key of the correspondent type is set to be edited;
        /// or default settings, if a key of the correspondent type is set to be created.
        /// </summary>
        private void ShowConfiguredOrDefaultPhoneDtmfSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePhoneDTMF;
            // For a new key, the name and DTMF boxes keep whatever text they already hold.
            if (m_editFunctionKey?.EditFunctionKeyDtmf == null)
            {
                // If this function key is created new, there are no other fields to be filled in.
                // Empty text should be displayed, which is set by default.
                return;
            }
            textEditKeyName.Text = m_editFunctionKey.EditFunctionKeyDtmf.Name;
            textEditPhoneDtmf.Text = m_editFunctionKey.EditFunctionKeyDtmf.Dtmf;
        }

        /// <summary>
        /// Shows settings for "Phone URL" key, if a key of the correspondent type is set to be edited;
        /// or default settings, if a key of the correspondent type is set to be created.
        /// </summary>
        private void ShowConfiguredOrDefaultPhoneUrlSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePhoneUrl;

            // For a new key, the name and URL boxes keep whatever text they already hold.
            if (m_editFunctionKey?.EditFunctionKeyGenericUrl == null)
            {
                // If this function key is created new, there are no other fields to be filled in.
                // Empty text should be displayed, which is set by default.
                return;
            }
            textEditKeyName.Text = m_editFunctionKey.EditFunctionKeyGenericUrl.Name;
            textEditPhoneUrl.Text = m_editFunctionKey.EditFunctionKeyGenericUrl.GenericURL;
        }

        /// <summary>
        /// Shows settings for "Separator" key, if a key of the correspondent type is set to be edited;
        /// or default settings, if a key of the correspondent type is set to be created.
        /// </summary>
        private void ShowConfiguredOrDefaultSeparatorSettings()
        {
            // A separator has no settings of its own, so it reuses the DND page and fills only the
            // key name.
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageDND;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeySeperator.Name;
        }

        private void gridViewBlfPoSignalNumber_MouseMove(
            object sender,
            MouseEventArgs e)
        {
            // The handler is only useful for a GridView, because hit testing and cell invalidation
            // below need one.
            if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView view))
            {
                return;
            }

            // Hit testing turns the pointer position into a row handle and column. Only a hit on a
            // data cell counts as a hover.
            GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
            if (hitInfo.HitTest == GridHitTest.RowCell)
            {
                // Columns with absolute index 2 and above are hover targets; CustomDrawCell draws
                // the edit icon in column 2 and the delete icon in column 3. Over columns 0 and 1
                // the hover state is cleared.
                if (hitInfo.Column.AbsoluteIndex >= 2)
                {
                    m_currColumn = hitInfo.Column;
                    m_currRowHandle = hitInfo.RowHandle;
                    // Invalidating asks the grid to repaint this cell, so CustomDrawCell runs
                    // again and picks the mouse-over bitmap.
                    view.InvalidateRowCell(hitInfo.RowHandle, hitInfo.Column);
                }
                else
                {
                    m_currColumn = null;
                    m_currRowHandle = -1;
                }

                // The previously hovered cell is repainted so it returns to the regular bitmap. If
                // the pointer stays on the same cell, that cell is simply invalidated twice.
                if (m_prevRowHandle != -1 && m_prevColumn != null)
                {
                    view.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
                }

                // The current cell is remembered as previous, so the next move can repaint it once
                // the pointer has moved elsewhere.
                m_prevColumn = m_currColumn;
                m_prevRowHandle = m_currRowHandle;
                return;
            }

            // Off any data cell (header, empty area, indicator), the hover highlight is removed.
            ResetMouseOver(sender);
        }

        private void gridViewBlfPoSignalNumber_MouseLeave(
            object sender,
            EventArgs e)
        {
            // Leaving the grid goes through the same reset, so no icon stays in its mouse-over
            // state.
            ResetMouseOver(sender);
        }

        private void gridViewBlfPoSignalNumber_CustomDrawCell(
            object sender,
              RowCellCustomDrawEventArgs e)
        {
            try
            {
                bool isCellBeingHovered = false;
                // A cell counts as hovered only when both its column and its row handle match the
                // state saved by the MouseMove handler.
                if (e.Column == m_currColumn && e.RowHandle == m_currRowHandle)
                {
                    isCellBeingHovered = true;
                    e.Handled = true;
                }

                int absoluteIndex = e.Column.AbsoluteIndex;
                switch (absoluteIndex)
                {
                    case 2:
                        // The bitmap is centred in the cell. For a cell 40 wide and an icon 16
                        // wide, X is Bounds.X + (40 − 16) / 2 = Bounds.X + 12; the same applies
                        // vertically. Integer division drops any odd pixel.
                        Point pointEditImage = new Point(
                            e.Bounds.X + ((e.Bounds.Width - m_bmpEditRegular.Width) / 2),
                            e.Bounds.Y + ((e.Bounds.Height - m_bmpEditRegular.Height) / 2));
                        e.Graphics.DrawImage(isCellBeingHovered ? m_bmpEditMouseOver : m_bmpEditRegular, pointEditImage);
                        e.Handled = true;
                        break;
                    case 3:
                        Point pointDeleteImage = new Point(
                            e.Bounds.X + ((e.Bounds.Width - m_bmpDeleteRegular.Width) / 2),
                            e.Bounds.Y + ((e.Bounds.Height - m_bmpDeleteRegular.Height) / 2));
                        e.Graphics.DrawImage(isCellBeingHovered ? m_bmpDeleteMouseOver : m_bmpDeleteRegular, pointDeleteImage);
                        e.Handled = true;
                        break;
                }

                // Every cell that was not drawn by hand above gets the grid's normal drawing.
                if (e.Handled)
                {
                    return;
                }

                e.DefaultDraw();
            }
            catch (Exception)
            {
            }
        }

        private void gridViewBlf_RowCellClick(
            object sender,
            DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView _))
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // The row object is read from the grid's main view. A row that is not a
            // BlfMultiselectionDetails gives null, and the click is ignored.
            var blfMultiselectionDetails = gridControlBlf.MainView.GetRow(e.RowHandle) as BlfMultiselectionDetails;
            if (blfMultiselectionDetails == null)
            {
                return;
            }

            // Check if Select column is clicked to edit existing BLF
            if (e.Column == gridColumnSelectUser)
            {
                // Finds the clicked row's position in m_blfMultiselectionDetails, because
                // SelectUserForBlf works by index. If the row is not found (index −1), nothing
                // happens.
                int index = -1;
                for (int i = 0; i < m_blfMultiselectionDetails.Count; i++)
                {
                    if (blfMultiselectionDetails != m_blfMultiselectionDetails[i])
                    {
                        continue;
                    }

                    index = i;
                    break;
                }

                if (index == -1)
                {
                    return;
                }

                // Edit mode: the account at this index is offered again in the dialog, and the
                // first account chosen replaces it.
                SelectUserForBlf(true, index);
                return;
            }

            if (e.Column != gridColumnDelete)
            {
                return;
            }

            // Deleting removes the entry from the list. The page is then chosen again, so one
            // remaining entry switches to the single-user page and none switches to the empty
            // page.
            m_blfMultiselectionDetails.Remove(blfMultiselectionDetails);
            ShowBlfPropertiesTabAccordingToSelectedUsersCount();
        }

        private void gridViewPo_RowCellClick(
            object sender,
            DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView _))
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Works like the BLF click handler, but on the park-and-orbit grid and list.
            var poMultiselectionDetails = gridControlPo.MainView.GetRow(e.RowHandle) as PoMultiselectionDetails;
            if (poMultiselectionDetails == null)
            {
                return;
            }

            // Check if SelectNumber column is clicked to edit existing PO
            if (e.Column == gridColumnPoSelectNumber)
            {
                // Locates the clicked entry so SelectNumberForPo can edit it in place. A row
                // missing from the list (−1) leaves everything unchanged.
                int index = -1;
                for (int i = 0; i < m_poMultiselectionDetails.Count; i++)
                {
                    if (poMultiselectionDetails != m_poMultiselectionDetails[i])
                    {
                        continue;
                    }

                    index = i;
                    break;
                }

                if (index == -1)
                {
                    return;
                }

                SelectNumberForPo(true, index);
                return;
            }

            if (e.Column != gridColumnPoDelete)
            {
                return;
            }

            // After a removal, the page is chosen again from the new number of PO entries.
            m_poMultiselectionDetails.Remove(poMultiselectionDetails);
            ShowPoPropertiesTabAccordingToSelectedPosCount();
        }

        private void gridViewSignalNumber_RowCellClick(
            object sender,
            DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView _))
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Works like the BLF and PO click handlers, but on the signal-number grid and list.
            var signalNumberMultiselectionDetails = gridControlSignalNumber.MainView.GetRow(e.RowHandle) as SignalNumberMultiselectionDetails;
            if (signalNumberMultiselectionDetails == null)
            {
                return;
            }

            // Check if SelectNumber column is clicked to edit existing Signal Number
            if (e.Column == gridColumnSignalNumberSelectNumber)
            {
                // Locates the clicked entry so SelectNumberForSignalNumber can edit it in place. A
                // row missing from the list leaves everything unchanged.
                int index = -1;
                for (int i = 0; i < m_signalNumberMultiselectionDetails.Count; i++)
                {
                    if (signalNumberMultiselectionDetails != m_signalNumberMultiselectionDetails[i])
                    {
                        continue;
                    }

                    index = i;
                    break;
                }

                if (index == -1)
                {
                    return;
                }

                SelectNumberForSignalNumber(true, index);
                return;
            }

            if (e.Column != gridColumnSignalNumberDelete)
            {
                return;
            }

            // After a removal, the page is chosen again from the remaining signal-number count;
            // the same count-based choice is used by ShowConfiguredOrDefaultSignalNumberSettings.
            m_signalNumberMultiselectionDetails.Remove(signalNumberMultiselectionDetails);
            ShowSignalNumberPropertiesTabAccordingToSelectedSignalNumberCount();
        }

        private void ResetMouseOver(object sender)
        {
            // With no cell hovered there is nothing to repaint, so the method returns.
            if (m_currColumn == null)
            {
                return;
            }

            if (m_currRowHandle == -1)
            {
                return;
            }

            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // The hovered cell is moved into the previous slot and the current state is cleared
            // before invalidating. When the cell repaints, CustomDrawCell no longer finds a match
            // and draws the regular bitmap.
            m_prevColumn = m_currColumn;
            m_prevRowHandle = m_currRowHandle;
            m_currColumn = null;
            m_currRowHandle = -1;
            if (view != null)
            {
                view.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
            }

            // The previous slot is cleared as well, so the next MouseMove does not repaint this
            // cell again.
            m_prevColumn = null;
            m_prevRowHandle = -1;
        }

        private void gridViewForwardNumber_CustomDrawCell(
            object sender,
            RowCellCustomDrawEventArgs e)
        {
            try
            {
                // In the forwarding grid, column 1 is the group marker column; every other column
                // is drawn normally.
                int absoluteIndex = e.Column.AbsoluteIndex;
                switch (absoluteIndex)
                {
                    case 1:
                        EditFunctionKeyForwardNumberUnconditionalNumberSetting row = gridControlForwardNumber.MainView.GetRow(e.RowHandle) as EditFunctionKeyForwardNumberUnconditionalNumberSetting;
                        // The group bitmap is drawn, centred, only when Group is set and true. A
                        // null or false Group leaves the cell blank.
                        if (row != null &&
                            row.Group.HasValue)
                        {
                            if (row.Group.Value)
                            {
                                Point point = new Point(
                                    e.Bounds.X + ((e.Bounds.Width - m_bmpGroupNumber.Width) / 2),
                                    e.Bounds.Y + ((e.Bounds.Height - m_bmpGroupNumber.Height) / 2));
                                e.Graphics.DrawImage(m_bmpGroupNumber, point);
                            }
                        }
                        // Column 1 is always marked handled, even when no bitmap is drawn, so its
                        // underlying value is never drawn as text.
                        e.Handled = true;
                        break;
                }

                if (e.Handled)
                {
                    return;
                }
                e.DefaultDraw();
            }
            catch (Exception)
            {
            }
        }

        private void GridViewForwardNumber_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs eventArgs)
        {
            // Builds the comma-joined numbers of every activated entry, in list order, for use in
            // the suggested key name.
            string newValue = string.Empty;
            // The row being edited is looked up so its new checkbox value can replace the stored
            // one while the list is scanned.
            IO.Swagger.Model.EditFunctionKeyForwardNumberUnconditionalNumberSetting row = this.gridControlForwardNumber.MainView.GetRow(eventArgs.RowHandle) as IO.Swagger.Model.EditFunctionKeyForwardNumberUnconditionalNumberSetting;
            foreach (IO.Swagger.Model.EditFunctionKeyForwardNumberUnconditionalNumberSetting entry in m_forwardNumberUnconditionalNumberSettings)
            {
                bool activated = entry.Activated ?? false;
                if (row == entry)
                {
                    // During the changing event the row still holds its old Activated value, so
                    // the edited row takes the value from the event instead. A value that is not a
                    // bool counts as unchecked.
                    activated = (eventArgs.Value as bool?) ?? false;
                }
                if (activated)
                {
                    if (String.IsNullOrEmpty(newValue))
                    {
                        // The first activated number starts the string and later ones get a comma
                        // prefix. For example, 100 checked, 200 being checked and 300 checked give
                        // "100,200,300". If the first number is empty, the next one starts the
                        // string without a comma.
                        newValue = entry.Number;
                    }
                    else
                    {
                        newValue = newValue + ',' + entry.Number;
                    }
                }
            }

            // The current name and the joined numbers (empty when nothing is active) go to
            // GetSuggestedParameterizedKeyName, and its result replaces the key name text.
            textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, newValue);

        }

        private void gridViewForwardToTarget_CustomDrawCell(
            object sender,
            RowCellCustomDrawEventArgs e)
        {
            try
            {
                int absoluteIndex = e.Column.AbsoluteIndex;
                switch (absoluteIndex)
                {
                    case 1:
                        {
                            // Draws the same group marker as the forwarding grid, but reads the
                            // row from the forward-to-target grid.
                            EditFunctionKeyForwardNumberUnconditionalNumberSetting row = gridControlForwardNumberToTarget.MainView.GetRow(e.RowHandle) as EditFunctionKeyForwardNumberUnconditionalNumberSetting;
                            if (row != null &&
                                row.Group.HasValue)
                            {
                                if (row.Group.Value)
                                {
                                    Point point = new Point(
                                        e.Bounds.X + ((e.Bounds.Width - m_bmpGroupNumber.Width) / 2),
                                        e.Bounds.Y + ((e.Bounds.Height - m_bmpGroupNumber.Height) / 2));
                                    e.Graphics.DrawImage(m_bmpGroupNumber, point);
                                }
                            }

                            // Handled is set whether or not the bitmap is drawn, so column 1 never
                            // gets default text.
                            e.Handled = true;
                        }
                        break;
                }

                if (e.Handled)
                {
                    return;
                }
                e.DefaultDraw();
            }
            catch (Exception)
            {
            }
        }

        private void GridViewForwardToTarget_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs eventArgs)
        {
            string newValue = string.Empty;
            // Same rebuild as the forwarding handler, but over _forwardToTargetNumberSettings and
            // the forward-to-target grid.
            IO.Swagger.Model.EditFunctionKeyForwardNumberUnconditionalNumberSetting row = this.gridControlForwardNumberToTarget.MainView.GetRow(eventArgs.RowHandle) as IO.Swagger.Model.EditFunctionKeyForwardNumberUnconditionalNumberSetting;
            foreach (IO.Swagger.Model.EditFunctionKeyForwardNumberUnconditionalNumberSetting entry in _forwardToTargetNumberSettings)
            {
                bool activated = entry.Activated ?? false;
                if (row == entry)
                {
                    // The edited row uses the pending value from the event, because its stored
                    // Activated value is not updated yet.
                    activated = (eventArgs.Value as bool?) ?? false;
                }
                if (activated)
                {
                    if (String.IsNullOrEmpty(newValue))
                    {
                        newValue = entry.Number;
                    }
                    else
                    {
                        newValue = newValue + ',' + entry.Number;
                    }
                }
            }

            textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, newValue);

        }

        private void GridViewGroupLogOn_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs eventArgs)
        {
            string newValue = string.Empty;
            // Joins group names instead of numbers, using the same pending-value substitution for
            // the edited row.
            IO.Swagger.Model.EditFunctionKeyGroupLoginGroupSettings row = this.gridControlGroupLogOn.MainView.GetRow(eventArgs.RowHandle) as IO.Swagger.Model.EditFunctionKeyGroupLoginGroupSettings;
            foreach (IO.Swagger.Model.EditFunctionKeyGroupLoginGroupSettings entry in m_groupLoginGroupSettings)
            {
                bool activated = entry.Activated ?? false;
                if (row == entry)
                {
                    activated = (eventArgs.Value as bool?) ?? false;
                }
                if (activated)
                {
                    if (String.IsNullOrEmpty(newValue))
                    {
                        newValue = entry.Groupname;
                    }
                    else
                    {
                        newValue = newValue + ',' + entry.Groupname;
                    }
                }
            }

            // With no group checked, an empty list is passed along with the current name.
            textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, newValue);

        }

        private void GridViewModuleActivation_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs eventArgs)
        {
            string newValue = string.Empty;
            // Joins module names; null names were already turned into empty strings when the list
            // was filled.
            IO.Swagger.Model.EditFunctionKeyModuleActivationModuleSettings row = this.gridControlModuleActivation.MainView.GetRow(eventArgs.RowHandle) as IO.Swagger.Model.EditFunctionKeyModuleActivationModuleSettings;
            foreach (IO.Swagger.Model.EditFunctionKeyModuleActivationModuleSettings entry in m_moduleActivationModuleSettings)
            {
                bool activated = entry.Activated ?? false;
                if (row == entry)
                {
                    activated = (eventArgs.Value as bool?) ?? false;
                }
                if (activated)
                {
                    if (String.IsNullOrEmpty(newValue))
                    {
                        newValue = entry.Name;
                    }
                    else
                    {
                        newValue = newValue + ',' + entry.Name;
                    }
                }
            }

            // The suggested name reflects the checkbox state as it will be after this change, not
            // before it.
            textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, newValue);

        }

        private void simpleButtonEmptyBlfSelectUser_Click(
            object sender,
            EventArgs e)
        {
            // The empty page has no entries, so the dialog opens in add mode and editIndex is
            // ignored.
            SelectUserForBlf(false, 0);
        }

        private void simpleButtonBlfMultiSelectUser_Click(
            object sender,
            EventArgs e)
        {
            // One button serves three multi-entry pages, and the checks run in sequence. After a
            // BLF selection, the BLF tab logic keeps the page among the BLF pages, so the later
            // checks do not match.
            if (xtraTabControlKeyDetails.SelectedTabPage == xtraTabPageBusyLampFieldMulti)
            {
                SelectUserForBlf(false, 0);
            }

            if (xtraTabControlKeyDetails.SelectedTabPage == xtraTabPagePoMulti)
            {
                SelectNumberForPo(false, 0);
            }

            if (xtraTabControlKeyDetails.SelectedTabPage == xtraTabPageSignalNumberMulti)
            {
                SelectNumberForSignalNumber(false, 0);
            }
        }

        private void simpleButtonBlfSelectUser_Click(
            object sender,
            EventArgs e)
        {
            // True if we edit the existing one; False otherwise.
            bool isEditExistingEntry = m_blfMultiselectionDetails.Count == 1;
            // Index 0 is the only entry when the count is one. With zero or several entries the
            // dialog opens in add mode, and the index is not used.
            int editIndex = 0;

            SelectUserForBlf(isEditExistingEntry, editIndex);
        }

        private void SelectUserForBlf(
            bool isEditExistingEntry,
            int editIndex)
        {
            // Works on a copy, so removing accounts that other entries already use does not shrink
            // m_availableAccountsForBlfsIncludingThisOne. This keeps the same account from being
            // assigned to two entries.
            var availableAccounts = new List<Account>(m_availableAccountsForBlfsIncludingThisOne);
            Account accountToEdit = null;
            for (int i = 0; i < m_blfMultiselectionDetails.Count; i++)
            {
                BlfMultiselectionDetails blfMultiselectionDetails = m_blfMultiselectionDetails[i];
                // The entry being edited keeps its own account in the offer and passes it to the
                // dialog as accountToEdit.
                if (isEditExistingEntry && i == editIndex)
                {
                    accountToEdit = blfMultiselectionDetails.AssignedAccount;
                    continue;
                }

                // List.Remove drops only the first equal item and does nothing if the account is
                // not in the copy.
                availableAccounts.Remove(blfMultiselectionDetails.AssignedAccount);
            }

            var formFunctionKeySelectUser = new FormFunctionKeySelectUser(availableAccounts, accountToEdit)
            { StartPosition = FormStartPosition.CenterParent };
            // Cancelling the dialog, or confirming it with nothing selected, leaves the entries
            // unchanged.
            if (formFunctionKeySelectUser.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (formFunctionKeySelectUser.SelectedAccounts.Count == 0)
            {
                // No selection was made
                return;
            }

            // In edit mode the first selected account replaces the entry at editIndex and any
            // further accounts are appended. For example, entries [A, B] edited at index 1 with
            // [C, D] chosen become [A, C, D].
            bool isFirstEntry = isEditExistingEntry;
            foreach (Account account in formFunctionKeySelectUser.SelectedAccounts)
            {
                if (isFirstEntry)
                {
                    isFirstEntry = false;
                    m_blfMultiselectionDetails[editIndex].AssignedAccount = account;
                    // The replaced entry takes the account's display information as its key name.
                    m_blfMultiselectionDetails[editIndex].FunctionKeyName = account.DisplayInformation;
                    continue;
                }

                // Appended entries start with an empty key name.
                m_blfMultiselectionDetails.Add(new BlfMultiselectionDetails(
                    String.Empty,
                    account));
            }

            // The page is chosen again because the entry count may now be above one, which
            // switches to the multi-user page.
            ShowBlfPropertiesTabAccordingToSelectedUsersCount();
        }

        private void ShowBlfPropertiesTabAccordingToSelectedUsersCount()
        {
            // Zero entries show the empty page with the key name box visible and the multi-select
            // button hidden.
            if (m_blfMultiselectionDetails.Count == 0)
            {
                xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageBlfEmpty;
                labelControlKeyName.Visible = true;
                textEditKeyName.Visible = true;
                simpleButtonBlfMultiSelectUser.Visible = false;
            }
            else if (m_blfMultiselectionDetails.Count == 1)
            {
                xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageBusyLampField;
                labelControlKeyName.Visible = true;
                textEditKeyName.Visible = true;
                simpleButtonBlfMultiSelectUser.Visible = false;
                // With one entry, the key name box is overwritten with that entry's name, so any
                // typed name is replaced.
                textEditKeyName.Text = m_blfMultiselectionDetails[0].FunctionKeyName;
                textEditBlfUser.Text = m_blfMultiselectionDetails[0].FunctionKeyName;
                labelControlBlfNumber.Text = m_blfMultiselectionDetails[0].CallNumber;
            }
            else
            {
                // With several entries each one carries its own name, so the single key name label
                // and box are hidden and the multi-select button is shown.
                xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageBusyLampFieldMulti;
                labelControlKeyName.Visible = false;
                textEditKeyName.Visible = false;
                simpleButtonBlfMultiSelectUser.Visible = true;
                simpleButtonBlfMultiSelectUser.Text = UccUtils.GetString("LabelFunctionKeyEditorSelectUser");
            }
        }

        private void simpleButtonSelectPoEmpty_Click(
            object sender,
            EventArgs e)
        {
            // The empty PO page has no entries, so selection runs in add mode.
            SelectNumberForPo(false, 0);
        }

        private void simpleButtonSelectPo_Click(
            object sender,
            EventArgs e)
        {
            // True if we edit the existing one; False otherwise.
            bool isEditExistingEntry = m_poMultiselectionDetails.Count == 1;
            // Editing in place happens only when exactly one PO entry exists. Otherwise the chosen
            // numbers are added.
            int editIndex = 0;

            SelectNumberForPo(isEditExistingEntry, editIndex);
        }

        private void SelectNumberForPo(
            bool isEditExistingEntry,
            int editIndex)
        {
            // The copy of the available numbers loses every number used by another entry; the
            // number being edited stays available and is preselected through numberToEdit.
            var availableNumbers = new List<string>(m_availableParkAndOrbitNumbersIncludingThisOne);
            string numberToEdit = string.Empty;
            for (int i = 0; i < m_poMultiselectionDetails.Count; i++)
            {
                PoMultiselectionDetails poMultiselectionDetails = m_poMultiselectionDetails[i];
                if (isEditExistingEntry && i == editIndex)
                {
                    numberToEdit = poMultiselectionDetails.PoNumber;
                    continue;
                }

                availableNumbers.Remove(poMultiselectionDetails.PoNumber);
            }

            var formFunctionKeySelectPoNumber = new FormFunctionKeySelectPoNumber(availableNumbers, numberToEdit)
            { StartPosition = FormStartPosition.CenterParent };
            // A cancelled dialog or an empty selection changes nothing.
            if (formFunctionKeySelectPoNumber.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (formFunctionKeySelectPoNumber.SelectedPoNumbers.Count == 0)
            {
                // No selection was made
                return;
            }

            bool isFirstEntry = isEditExistingEntry;

            // Always get the name from the text box, not from the Function Key Details
            // This is so, if the user changed the key name but didn't click Save
            // (which is mandatory to make the changes take effect),
            // the new name will still be used.
            string baseKeyName = textEditKeyName.Text;
            if (String.IsNullOrEmpty(baseKeyName))
            {
                // If the box is empty, the stored park-and-orbit name is used as the base instead.
                // For a new key this can be null.
                baseKeyName = m_editFunctionKey?.EditFunctionKeyParkAndOrbit?.Name;
            }
            foreach (string poNumber in formFunctionKeySelectPoNumber.SelectedPoNumbers)
            {
                // Each number gets its own suggested name built from the same base name.
                string suggestedName = GetSuggestedParameterizedKeyName(baseKeyName, poNumber);

                if (isFirstEntry)
                {
                    isFirstEntry = false;
                    // In edit mode the first chosen number and its suggested name overwrite the
                    // entry at editIndex. The remaining numbers become new entries.
                    m_poMultiselectionDetails[editIndex].PoNumber = poNumber;
                    m_poMultiselectionDetails[editIndex].FunctionKeyName = suggestedName;
                    continue;
                }

                m_poMultiselectionDetails.Add(new PoMultiselectionDetails(
                    suggestedName,
                    poNumber));
            }

            // The page is chosen again from the new number of PO entries.
            ShowPoPropertiesTabAccordingToSelectedPosCount();
        }
    }
}
