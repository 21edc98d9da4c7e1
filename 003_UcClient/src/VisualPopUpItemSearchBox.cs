/*
 * A search box for a pop-up, built from a text edit and a clickable send image, that reports input
 * through two events. InputChanged is raised on every text change, and InputConfirmed on Return or
 * a left click on the image when the text is not empty. Both events pass a SearchBoxEventArgs
 * holding the text, typed as plain EventArgs, so handlers must cast to read it. The short-input
 * warning is delayed: TextChanged restarts a one-second timer, and its Tick handler checks the
 * text again before setting the warning. The constructor scales the designer layout, and the Load
 * handler then fits the heights to the real text edit.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using UccAPI;
using Drawing = System.Drawing;
using DevExpress.XtraBars;

namespace UcClient
{
    public partial class VisualPopUpItemSearchBox : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised only by OnEnter, and only when the text is non-empty.
        /// </summary>
        public event EventHandler InputConfirmed;
        public event EventHandler InputChanged;

        /// <summary>
        /// Both bitmaps are rendered in LoadSkin, and m_mouseOver picks which one UpdateSendButton
        /// shows.
        /// </summary>
        private Drawing.Bitmap m_bmpSend;
        private Drawing.Bitmap m_bmpSendMouseOver;
        private bool           m_mouseOver;

        public VisualPopUpItemSearchBox(BarManager barManager)
        {
            // InitializeComponent must run first so the child controls exist before LoadSkin and
            // the scaling below touch them.
            InitializeComponent();

            LoadSkin();

            // These calls replace the designer's pixel layout with values scaled through
            // UccSkinManager.
            this.Size = UccSkinManager.UpScaleSize(283, 36, true);

            this.panelBorder.BorderSize  = UccSkinManager.UpScale(1, true);
            this.panelBorder.Location    = UccSkinManager.UpScalePoint(0, 8);
            this.panelBorder.Size        = UccSkinManager.UpScaleSize(283, 20, true);

            this.pictureBoxConfirm.Location = UccSkinManager.UpScalePoint(265, 4);
            this.pictureBoxConfirm.Size     = UccSkinManager.UpScaleSize(14, 12, true);

            this.textEditSearch.Location    = UccSkinManager.UpScalePoint(1,  1);
            this.textEditSearch.Size        = UccSkinManager.UpScaleSize(259, 18, true);
            this.labelControlSeparator.Location = UccSkinManager.UpScalePoint(0, 35);
            this.labelControlSeparator.Size     = UccSkinManager.UpScaleSize(283, 1, true);

            // Menus of the text edit are handled through the caller's BarManager.
            this.textEditSearch.MenuManager = barManager;

            // Make sure we release resources when we're closing
            this.Disposed += VisualPopUpItemSearchBox_Disposed;
        }

        /// <summary>
        /// Unsubscribes itself before destroying the handle, so this cleanup runs once per
        /// subscription.
        /// </summary>
        void VisualPopUpItemSearchBox_Disposed(object sender, EventArgs e)
        {
            this.Disposed -= VisualPopUpItemSearchBox_Disposed;
            this.DestroyHandle();
        }

        /// <summary>
        /// Public so the skin can be applied again later; it ends by refreshing the send image for
        /// the current hover state.
        /// </summary>
        public void LoadSkin()
        {
            UccSkinFormat formatToolTipWindow = UccSkinManager.GetFormat("CallManager", "CallEgg");
            UccSkinFormat formatIconSend = UccSkinManager.GetFormat("CallManager", "PopUpButton");
            this.panelBorder.BorderColor = formatIconSend.BorderColor;
         
            this.labelControlSeparator.Appearance.BorderColor = formatToolTipWindow.BackColor;
            // The separator is hidden whatever the skin says, but the Load handler still lays it
            // out and counts it in the control's height.
            this.labelControlSeparator.Visible = false;

            m_bmpSend = UccSkinManager.RenderSvg("CallManager", "callm_button_send.svg", UccSkinManager.UpScaleSize(12, 12, true), UccColors.UccTextColorHeaders, false);
            m_bmpSendMouseOver = UccSkinManager.RenderSvg("CallManager", "callm_button_send.svg", UccSkinManager.UpScaleSize(12, 12, true), UccColors.UccTextColorLight, false);
            UpdateSendButton();
        }

        private void UpdateSendButton()
        {
            this.pictureBoxConfirm.Image = m_mouseOver ? m_bmpSendMouseOver : m_bmpSend;
        }

        private void VisualPopUpItemSearchBox_ClientSizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Layout here uses the text edit's actual height. At unscaled sizes with height 18 and Top
        /// 1: the panel becomes 20, the image Y is 1+(18-12)/2=4, the separator Y is 8+20+2=30, and
        /// the control height is 31+1=32.
        /// </summary>
        private void VisualPopUpItemSearchBox_Load(object sender, EventArgs e)
        {
            textEditSearch.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageEnterNameOrNumber");
            textEditSearch.Properties.NullValuePromptShowForEmptyValue = true;

            this.panelBorder.Height = this.textEditSearch.Height + this.textEditSearch.Top * 2;

            this.pictureBoxConfirm.Location = new Drawing.Point(this.pictureBoxConfirm.Location.X,
                this.textEditSearch.Location.Y + (this.textEditSearch.Height - this.pictureBoxConfirm.Height) / 2);

            this.labelControlSeparator.Location = new Drawing.Point(this.labelControlSeparator.Location.X, this.panelBorder.Bottom + 2);

            Height = this.labelControlSeparator.Bottom + 1;
        }

        private void VisualPopUpItemSearchBox_MouseEnter(object sender, EventArgs e)
        {
        }

        private void VisualPopUpItemSearchBox_MouseLeave(object sender, EventArgs e)
        {
        }

        private void pictureBoxConfirm_MouseEnter(object sender, EventArgs e)
        {
            m_mouseOver = true;
            UpdateSendButton();
        }

        private void pictureBoxConfirm_MouseLeave(object sender, EventArgs e)
        {
            m_mouseOver = false;
            UpdateSendButton();
        }

        private void pictureBoxConfirm_MouseClick(object sender, MouseEventArgs mouseEvent)
        {
            // Returns early on null args and on any button other than left.
            if (mouseEvent == null)
            {
                return;
            }
            if (mouseEvent.Button != MouseButtons.Left)
            {
                return;
            }
            this.OnEnter();
        }

        private void textEditSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// KeyUp is used, so Return confirms once per key release.
        /// </summary>
        private void textEditSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Clearing the text raises TextChanged, so subscribers to InputChanged receive an
                // empty string.
                this.textEditSearch.Text = String.Empty;
                return;
            }
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            this.OnEnter();
        }

        private void textEditSearch_TextChanged(object sender, EventArgs e)
        {
            // If nothing subscribes to InputChanged, the method returns here and no validation or
            // warning timer runs at all.
            EventHandler inputChanged = this.InputChanged;
            if (inputChanged == null)
            {
                return;
            }

            string currentInput = this.textEditSearch.Text;

            // Stopping and then maybe restarting the timer means the warning can only show after
            // one full second with no edits.
            timerShowShortSearchStringWarning.Stop();

            if (String.IsNullOrEmpty(currentInput))
            {
                dxErrorProvider.ClearErrors();
            }
            else if (!UccUtils.NotDigitBracketPlusDotOrWhitespace.IsMatch(currentInput))
            {
                dxErrorProvider.ClearErrors();
            }
            else if (currentInput.Trim().Length < 2)
            {
                // In this branch an existing warning is not cleared; the Tick handler decides.
                // Whitespace-only input trims to length 0 and also lands here if the pattern
                // matches.
                timerShowShortSearchStringWarning.Start();
            }
            else
            {
                dxErrorProvider.ClearErrors();
            }

            SearchBoxEventArgs args = new SearchBoxEventArgs(currentInput);
            inputChanged(this, args);
        }


        /// <summary>
        /// Reads and writes the inner edit's text; setting it raises InputChanged like typing does.
        /// </summary>
        internal String Text
        {
            get
            {
                return this.textEditSearch.Text;
            }

            set
            {
                this.textEditSearch.Text = value;
            }
        }


        private void OnEnter()
        {
            // Only empty text is refused; text made only of whitespace is still confirmed.
            if (String.IsNullOrEmpty(this.textEditSearch.Text))
            {
                return;
            }

            EventHandler inputConfirmed = this.InputConfirmed;
            if (inputConfirmed == null)
            {
                return;
            }

            SearchBoxEventArgs args = new SearchBoxEventArgs(this.textEditSearch.Text);
            inputConfirmed(this, args);
        }


        /// <summary>
        /// Re-checks the current text when the timer fires, because the input may have changed
        /// since the timer started. A warning is set only for a name (not a number) that is still
        /// under two characters after trimming.
        /// </summary>
        private void timerShowShortSearchStringWarning_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each start of the timer produce one check at most.
            timerShowShortSearchStringWarning.Stop();

            String currentInput = textEditSearch.Text;

            if (String.IsNullOrEmpty(currentInput))
            {
                dxErrorProvider.ClearErrors();
            }
            else if (!UccUtils.NotDigitBracketPlusDotOrWhitespace.IsMatch(currentInput))
            {
                dxErrorProvider.ClearErrors();
            }
            else if (currentInput.Trim().Length < 2)
            {
                dxErrorProvider.SetError(this.textEditSearch, UccUtils.GetString("MessageWarningSearchStringTooShort"));
                dxErrorProvider.SetErrorType(this.textEditSearch, ErrorType.Warning);
            }
            else
            {
                dxErrorProvider.ClearErrors();
            }
        }
    }


    /// <summary>
    /// Carries the text as it was when the event was raised, and it cannot be changed afterwards.
    /// </summary>
    public class SearchBoxEventArgs
        : EventArgs
    {
        private readonly String m_input;

        public SearchBoxEventArgs(String input)
        {
            this.m_input = input;
        }

        public String TextInput
        {
            get
            {
                return this.m_input;
            }
        }
    }
}
