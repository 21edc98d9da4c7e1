// Stand-in for DevExpress (DevExpress.XtraEditors): the text editor (a hosted TextBox) with null-value prompt,
// password and mask settings, and the memo editor.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        readonly Control maskBox;
        readonly Label promptLabel;
        bool settingText;
        string lastValidText = string.Empty;

        public TextEdit()
        {
            maskBox = CreateMaskBox();
            maskBox.Dock = DockStyle.Fill;
            ForwardEvents(maskBox);
            maskBox.TextChanged += (s, e) => OnMaskBoxTextChanged();
            maskBox.GotFocus += (s, e) => UpdatePrompt();
            maskBox.LostFocus += (s, e) => UpdatePrompt();
            maskBox.Validating += (s, e) => OnMaskBoxValidating(e);
            promptLabel = new Label { AutoSize = false, ForeColor = SystemColors.GrayText, Visible = false, UseMnemonic = false, TextAlign = ContentAlignment.MiddleLeft };
            promptLabel.Click += (s, e) => maskBox.Focus();
            Controls.Add(maskBox);
            if (maskBox is TextBoxBase) maskBox.Controls.Add(promptLabel);
            promptLabel.Dock = DockStyle.Fill;
            OnPropertiesChanged();
            if (Properties.AutoHeight && IsSingleLine) Height = AutoHeightValue;
        }

        /// <summary>The hosted editing control.</summary>
        protected internal Control MaskBox { get { return maskBox; } }

        protected virtual Control CreateMaskBox() { return new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None, Multiline = false }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        TextBoxBase TextBox { get { return maskBox as TextBoxBase; } }

        [Bindable(true)]
        public override string Text
        {
            get { return maskBox.Text; }
            set
            {
                if (maskBox.Text == (value ?? string.Empty)) return;
                maskBox.Text = value ?? string.Empty;
            }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                ShowEditValue();
            }
        }

        /// <summary>Takes a value the user entered in the box, without writing it back to the box.</summary>
        protected void SetValueFromBox(object value) { base.EditValue = value; }

        /// <summary>Puts the display text of EditValue into the box.</summary>
        protected virtual void ShowEditValue()
        {
            string text = base.EditValue == null || base.EditValue is DBNull ? string.Empty : Properties.DisplayFormat.GetDisplayText(base.EditValue);
            if (maskBox.Text == text) return;
            settingText = true;
            try { maskBox.Text = text; }
            finally { settingText = false; }
            UpdatePrompt();
        }

        protected override void OnEditValueChangeCanceled() { ShowEditValue(); }

        protected virtual void OnMaskBoxTextChanged()
        {
            if (Properties.Mask.IsMatch(maskBox.Text)) lastValidText = maskBox.Text;
            if (!settingText) base.EditValue = maskBox.Text;
            UpdatePrompt();
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The mask is checked only when the box validates: text that fails IsMatch is replaced by
        /// the last text that matched. DevExpress masks instead block input that does not fit as it
        /// is typed.
        /// </summary>
        void OnMaskBoxValidating(CancelEventArgs e)
        {
            if (!Properties.Mask.IsMatch(maskBox.Text))
                maskBox.Text = lastValidText;
        }

        public int SelectionStart
        {
            get { return TextBox != null ? TextBox.SelectionStart : (maskBox as ComboBox)?.SelectionStart ?? 0; }
            set { if (TextBox != null) TextBox.SelectionStart = value; else if (maskBox is ComboBox c) c.SelectionStart = value; }
        }
        public int SelectionLength
        {
            get { return TextBox != null ? TextBox.SelectionLength : (maskBox as ComboBox)?.SelectionLength ?? 0; }
            set { if (TextBox != null) TextBox.SelectionLength = value; else if (maskBox is ComboBox c) c.SelectionLength = value; }
        }
        public virtual void SelectAll()
        {
            if (TextBox != null) TextBox.SelectAll();
            else if (maskBox is ComboBox c) c.SelectAll();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            maskBox.Focus();
            if (Properties.AutoSelectAllOnFocus) SelectAll();
        }

        protected override void Select(bool directed, bool forward)
        {
            if (maskBox.CanSelect) maskBox.Select();
            else base.Select(directed, forward);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey)
                DoValidate();
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (maskBox == null) return;
            RepositoryItemTextEdit p = Properties;
            if (TextBox != null)
            {
                TextBox.ReadOnly = p.ReadOnly;
                if (TextBox is TextBox box)
                {
                    box.UseSystemPasswordChar = p.UseSystemPasswordChar;
                    box.PasswordChar = p.PasswordChar;
                    box.CharacterCasing = p.CharacterCasing;
                }
                // A MaxLength of 0 or less caps the box at 32767 characters, the WinForms TextBox
                // default. In DevExpress, a MaxLength of 0 means the length is not limited.
                TextBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            }
            promptLabel.Text = p.NullValuePrompt;
            ApplyColors();
            UpdatePrompt();
            if (p.AutoHeight && IsSingleLine) Height = AutoHeightValue;
        }

        protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); ApplyColors(); }
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); ApplyColors(); }

        void ApplyColors()
        {
            if (maskBox == null) return;
            Color back = BackColor;
            for (Control c = Parent; back.A < 255 && c != null; c = c.Parent) back = c.BackColor;
            if (back.A == 255) { maskBox.BackColor = back; promptLabel.BackColor = back; }
            maskBox.ForeColor = ForeColor;
        }

        protected override void OnParentBackColorChanged(EventArgs e) { base.OnParentBackColorChanged(e); ApplyColors(); }
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); ApplyColors(); }

        /// <summary>Shows the null-value prompt while the box is empty (and, unless allowed, not focused).</summary>
        void UpdatePrompt()
        {
            if (promptLabel == null) return;
            RepositoryItemTextEdit p = Properties;
            // The prompt depends only on the box text being empty, so
            // NullValuePromptShowForEmptyValue has no effect here. In DevExpress, with that option
            // off, the prompt shows for a null EditValue but not for an empty string.
            bool show = !string.IsNullOrEmpty(p.NullValuePrompt) && maskBox.Text.Length == 0 && maskBox.Visible
                && (!maskBox.Focused || p.ShowNullValuePromptWhenFocused || p.NullValuePromptAlwaysVisible);
            promptLabel.Visible = show;
        }

        bool IsSingleLine { get { return !(maskBox is TextBoxBase t && t.Multiline); } }

        /// <summary>The height of a single-line editor: its box plus the border.</summary>
        protected int AutoHeightValue
        {
            get { return maskBox.PreferredSize.Height + (HasBorder ? 2 : 0) + (maskBox is TextBoxBase ? 4 : 0); }
        }

        /// <summary>A single-line box sits centred in the editor's height.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                if (maskBox is TextBoxBase && IsSingleLine && r.Height > maskBox.Height)
                {
                    int top = (r.Height - maskBox.Height) / 2;
                    r = new Rectangle(r.X, r.Y + top, r.Width, r.Height - top);
                }
                return r;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (maskBox != null && Properties.AutoHeight && IsSingleLine) height = AutoHeightValue;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (Properties.AutoHeight && IsSingleLine) Height = AutoHeightValue;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { }

        protected override Control CreateMaskBox()
        {
            return new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None, Multiline = true, AcceptsReturn = true, WordWrap = true, ScrollBars = ScrollBars.Vertical };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit { AutoSelectAllOnFocus = false }; }
        protected override Size DefaultEditSize { get { return new Size(100, 96); } }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox is TextBox box)
            {
                box.ScrollBars = Properties.ScrollBars;
                box.WordWrap = Properties.WordWrap;
            }
        }

        public override BaseEditViewInfo GetViewInfo() { return new MemoEditViewInfo(this); }
    }
}
