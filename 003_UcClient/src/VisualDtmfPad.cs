/*
 * Shows a borderless keypad form that turns button clicks, typed keys and pasted text into DTMF
 * characters and raises them through the DtmfInput event. All of these paths end in SendDtmfInput,
 * which raises the event and appends the character to m_collectedInput. The collected string then
 * appears in the text box, either at once or on the following KeyUp. The allowed-character set is
 * static and is built by the first constructor, which also replaces the process-wide Flat and
 * UltraFlat painters before creating controls. Losing activation or pressing Escape closes the
 * form.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
    public partial class VisualDtmfPad : XtraForm
    {
        #region Variables

        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared by all instances: digits 0–9, '*' and '#', filled once by the first constructor
        /// and only read afterwards.
        /// </summary>
        private static HashSet<char> m_allowedDtmfInput = null;
        /// <summary>
        /// Every character sent since the form was created; the text box is rewritten from this
        /// string each time input is shown.
        /// </summary>
        private string m_collectedInput = string.Empty;
        /// <summary>
        /// Skin format that supplies the frame, button, border and hover colors.
        /// </summary>
        private UccSkinFormat m_dtmfWidgetFormat = UccSkinManager.GetFormat("CallManager", "DtmfWidget");

        #endregion Variables

        #region Construction

        /// <summary>
        /// barManager becomes the text box's menu manager; if it does not implement IDXMenuManager,
        /// the cast yields null.
        /// </summary>
        public VisualDtmfPad(BarManager barManager)
        {
            // Initialize DTMF input set
            if (m_allowedDtmfInput == null)
            {
                m_allowedDtmfInput = new HashSet<char>();
                for (char i = '0'; i <= '9'; i++)
                    m_allowedDtmfInput.Add(i);

                m_allowedDtmfInput.Add('*');
                m_allowedDtmfInput.Add('#');
            }

            // Set the DevExpress painters
            SetMyUltraFlatPainter();

            InitializeComponent();

            // Frame
            this.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColorEditable);

            this.panelControlFrame.BackColor = this.m_dtmfWidgetFormat.BackColor;
            this.panelControlFrame.BorderColor = this.m_dtmfWidgetFormat.BorderColor;
            this.panelControlFrame.BorderSize = 1;

            this.panelWithBorderColor1.BorderColor = this.m_dtmfWidgetFormat.BorderColor;
            this.panelWithBorderColor1.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
            this.panelWithBorderColor1.BorderSize = 1;

            // KeyPress
            this.KeyPress += new KeyPressEventHandler(textEditDTMF_KeyPress);
            // The form and the buttons share the text box's key handlers, so typing works
            // whichever of them has the keyboard. In those cases the sender is no TextEdit, so
            // input is shown at once.
            this.KeyUp += new KeyEventHandler(textEditDTMF_KeyUp);

            // Button handler
            foreach (Control oc in this.panelControlFrame.Controls)
            {
                SimpleButton btn = oc as SimpleButton;
                if (btn != null)
                {
                    btn.KeyPress += new KeyPressEventHandler(textEditDTMF_KeyPress);
                    btn.KeyUp += new KeyEventHandler(textEditDTMF_KeyUp);
                    // Flat style makes the button take its painter from the Flat entry that
                    // SetMyUltraFlatPainter replaced, giving border-and-fill drawing without a
                    // focus rectangle.
                    btn.LookAndFeel.SetFlatStyle();

                    btn.BackColor = this.m_dtmfWidgetFormat.BackColor;
                    btn.ForeColor = this.m_dtmfWidgetFormat.ForeColor;
                    btn.MouseEnter += new EventHandler(btn_MouseEnter);
                    btn.MouseLeave += new EventHandler(btn_MouseLeave);

                    btn.AllowFocus = false;
                }
            }

            // Paste
            this.textEditDTMF.UseCustomPasteText = true;
            this.textEditDTMF.WmPasteText += new EventHandler(textEditDTMF_OnWmPasteText);

            this.textEditDTMF.MenuManager = barManager as IDXMenuManager;
            this.textEditDTMF.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
        }

        /// <summary>
        /// This is needed to get rid of the focus style
        /// Otherwise a black rectangle is displayed around the button when its pressed.
        /// Not sure if this works in all LookAndFeel modes.
        /// </summary>
        private void SetMyUltraFlatPainter()
        {
            // Reads the library's private static painter table by reflection. Because the table is
            // static, the replacement applies to every control in the process that uses these two
            // styles, not just this form.
            BaseLookAndFeelPainters[] painters = (BaseLookAndFeelPainters[])
                typeof(LookAndFeelPainterHelper).GetField("painters", 
                BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            painters[(int)LookAndFeelStyle.UltraFlat] = new MyDtmfPadUltraFlatLookAndFeelPainters(null);
            painters[(int)LookAndFeelStyle.Flat] = new MyDtmfPadFlatLookAndFeelPainters(null);
        }

        #endregion Construction

        #region MouseEvents

        private void btn_MouseLeave(object sender, EventArgs e)
        {
            var btn = sender as SimpleButton;
            btn.Appearance.ForeColor = this.m_dtmfWidgetFormat.ForeColor;
        }

        /// <summary>
        /// Hovering switches the caption to the highlight color, and MouseLeave restores the normal
        /// fore color.
        /// </summary>
        private void btn_MouseEnter(object sender, EventArgs e)
        {
            var btn = sender as SimpleButton;
            btn.Appearance.ForeColor = this.m_dtmfWidgetFormat.HighLightColor;
        }

        #endregion MouseEvents

        #region Textfeld-Events

        /// <summary>
        /// Sends each allowed clipboard character in order and drops the rest, so pasting "12-34#"
        /// sends 1, 2, 3, 4 and #. The text box shows the collected input, not the raw clipboard
        /// text.
        /// </summary>
        private void textEditDTMF_OnWmPasteText(object sender, EventArgs e)
        {
            string clipboardText = KeyboardHelper.GetClipboardText();
            if (string.IsNullOrEmpty(clipboardText)) return;

            // Send clipboard DTMF to SIP stack
            foreach (char c in clipboardText)
            {
                if (m_allowedDtmfInput.Contains(c))
                    SendDtmfInput(c);
            }
        }

        /// <summary>
        /// Closes the pad as soon as it loses activation, for example when another window is
        /// clicked.
        /// </summary>
        private void VisualDtmfPad_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        private void VisualDtmfPad_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void VisualDtmfPad_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void VisualDtmfPad_Leave(object sender, EventArgs e)
        {
        }

        private void VisualDtmfPad_Load(object sender, EventArgs e)
        {
            // Fix: Layout seemed different at startup 
            this.Width = this.panelControlFrame.Width + 2;
            // Sizes the form to the panel plus one pixel per side, so a 200×300 panel gives a
            // 202×302 form.
            this.Height = this.panelControlFrame.Height + 2;
        }

        /// <summary>
        /// Returning false means showing the form activates it; without that activation, the
        /// Deactivate handler that closes the pad would have nothing to react to.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return false; }
        }

        private void VisualDtmfPad_Shown(object sender, EventArgs e)
        {
        }

        #endregion Textfeld-Events

        #region DTMF-Events}

        /// <summary>
        /// Enter is sent as character 13 and is not collected, and any other character outside the
        /// allowed set is ignored. fromKeyboard is true only when the sender is a TextEdit, which
        /// defers the display to KeyUp.
        /// </summary>
        private void textEditDTMF_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_allowedDtmfInput == null) return;

            // Enter
            if (e.KeyChar == '\r')
            {
                SendReturn();
                return;
            }

            // Irgendwas unbekanntes?
            if (!m_allowedDtmfInput.Contains(e.KeyChar)) return;

            // Send DTMF to SIP stack
            SendDtmfInput(e.KeyChar, (sender as DevExpress.XtraEditors.TextEdit) != null);
        }

        /// <summary>
        /// Runs after every key release, including ones that sent nothing, so disallowed characters
        /// typed into the box are overwritten by the collected input.
        /// </summary>
        private void textEditDTMF_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }

            // Show input
            ShowCollectedInput();
        }

        #region Numeric keys click events

        private void buttonDtmf1_Click(object sender, EventArgs e)
        {
            SendDtmfInput('1');
        }

        private void buttonDtmf2_Click(object sender, EventArgs e)
        {
            SendDtmfInput('2');
        }

        private void buttonDtmf3_Click(object sender, EventArgs e)
        {
            SendDtmfInput('3');
        }

        private void buttonDtmf4_Click(object sender, EventArgs e)
        {
            SendDtmfInput('4');
        }

        private void buttonDtmf5_Click(object sender, EventArgs e)
        {
            SendDtmfInput('5');
        }

        private void buttonDtmf6_Click(object sender, EventArgs e)
        {
            SendDtmfInput('6');
        }

        private void buttonDtmf7_Click(object sender, EventArgs e)
        {
            SendDtmfInput('7');
        }

        private void buttonDtmf8_Click(object sender, EventArgs e)
        {
            SendDtmfInput('8');
        }

        private void buttonDtmf9_Click(object sender, EventArgs e)
        {
            SendDtmfInput('9');
        }

        private void buttonDtmfAsterisk_Click(object sender, EventArgs e)
        {
            SendDtmfInput('*');
        }

        private void buttonDtmf0_Click(object sender, EventArgs e)
        {
            SendDtmfInput('0');
        }

        private void buttonDtmfHash_Click(object sender, EventArgs e)
        {
            SendDtmfInput('#');
        }

        #endregion Numeric keys click events

        /// <summary>
        /// Key happened
        /// </summary>
        /// <param name="input"></param>
        private void SendDtmfInput(char input, bool fromKeyboard = false)
        {
            // With no subscriber, the character is neither sent nor collected.
            if (this.DtmfInput == null)
                return;

            this.DtmfInput(input);

            m_collectedInput += input.ToString();
            // For typing in the text box, the refresh waits for KeyUp. For example, typing '5'
            // after "12" collects "125" here, and KeyUp then shows it.
            if (fromKeyboard)
                return;
            ShowCollectedInput();
        }

        /// <summary>
        /// Enter goes only to subscribers; m_collectedInput and the text box stay unchanged.
        /// </summary>
        private void SendReturn()
        {
            if (this.DtmfInput == null)
                return;
            this.DtmfInput((char)13);
        }

        /// <summary>
        /// Replaces the box text with all collected input and puts the caret after the last
        /// character, for example at index 3 for "123".
        /// </summary>
        private void ShowCollectedInput()
        {
            this.textEditDTMF.Text = m_collectedInput;
            this.textEditDTMF.SelectionLength = 0;
            this.textEditDTMF.SelectionStart = m_collectedInput.Length;
        }

        #endregion DTMF-Events

        #region Events

        /// <summary>
        /// Receives each digit, '*', '#', or character 13 for Enter.
        /// </summary>
        internal delegate void OnDtmfInput(char input);

        internal event OnDtmfInput DtmfInput;

        #endregion Events

        #region dispose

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

        #endregion dispose
    }
}
