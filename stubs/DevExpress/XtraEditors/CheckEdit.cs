// Stand-in for DevExpress (DevExpress.XtraEditors): check box / radio editor, radio group and progress bar.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A check box (or a radio button when CheckStyle is Radio: checking one unchecks the editors of the same
    /// RadioGroupIndex in the same parent). MouseDown handlers get DXMouseEventArgs; Handled keeps the state.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        ButtonBase box;
        bool suppressToggle;
        bool settingState;

        public CheckEdit()
        {
            base.EditValue = false;
            CreateBox();
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        protected override Size DefaultEditSize { get { return new Size(75, 19); } }

        void CreateBox()
        {
            bool radio = Properties.CheckStyle == CheckStyles.Radio;
            if (box != null && (box is RadioButton) == radio) return;
            if (box != null) { Controls.Remove(box); box.Dispose(); }
            // The state is shown by a hosted WinForms CheckBox or RadioButton that fills the
            // editor, whereas DevExpress's CheckEdit paints its own glyph. AutoCheck is off, so a
            // click changes the value only through Toggle.
            box = radio ? (ButtonBase)new RadioButton { AutoCheck = false } : new CheckBox { AutoCheck = false };
            box.Dock = DockStyle.Fill;
            box.UseMnemonic = false;
            ForwardEventsExceptMouseDown(box);
            box.MouseDown += (s, e) =>
            {
                DXMouseEventArgs args = Translate(box, e);
                OnMouseDown(args);
                suppressToggle = args.Handled;
            };
            box.Click += (s, e) =>
            {
                if (suppressToggle || Properties.ReadOnly) { suppressToggle = false; return; }
                Toggle();
            };
            Controls.Add(box);
            ShowState();
            ApplyProperties();
        }

        void ForwardEventsExceptMouseDown(Control inner)
        {
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.MouseUp += (s, e) => OnMouseUp(Translate(inner, e));
            inner.MouseMove += (s, e) => OnMouseMove(Translate(inner, e));
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.Click += (s, e) => OnClick(e);
        }

        void Toggle()
        {
            if (box is RadioButton) Checked = true;
            else Checked = !Checked;
        }

        public bool Checked
        {
            get { return Equals(base.EditValue, true) || Equals(base.EditValue, Properties.ValueChecked); }
            set { EditValue = value; }
        }

        public event EventHandler CheckedChanged;

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                // This stub has no grayed state: Indeterminate becomes true, and null or DBNull
                // becomes false. DevExpress's CheckEdit can show a third, grayed state when
                // AllowGrayed is set.
                if (value is CheckState state) value = state != CheckState.Unchecked;
                if (value == null || value is DBNull) value = false;
                base.EditValue = value;
            }
        }

        protected override void OnEditValueChanged()
        {
            ShowState();
            if (Checked && box is RadioButton) UncheckGroup();
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        void UncheckGroup()
        {
            if (Parent == null) return;
            foreach (Control c in Parent.Controls)
                if (c != this && c is CheckEdit other && other.Properties.CheckStyle == CheckStyles.Radio
                    && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex && other.Checked)
                    other.Checked = false;
        }

        void ShowState()
        {
            if (box == null || settingState) return;
            settingState = true;
            try
            {
                if (box is CheckBox c) c.Checked = Checked;
                else ((RadioButton)box).Checked = Checked;
            }
            finally { settingState = false; }
        }

        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (box == null) return;
            CreateBox();
            ApplyProperties();
        }

        void ApplyProperties()
        {
            RepositoryItemCheckEdit p = Properties;
            box.Text = p.Caption;
            ContentAlignment glyph = p.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight
                : p.GlyphAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            if (box is CheckBox c) c.CheckAlign = glyph; else ((RadioButton)box).CheckAlign = glyph;
            box.TextAlign = p.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter
                : p.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            if (p.AutoWidth && !string.IsNullOrEmpty(p.Caption))
                Width = TextRenderer.MeasureText(p.Caption, Font).Width + 24 + Padding.Horizontal;
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); if (box != null) ApplyProperties(); }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); box.Focus(); }
        protected override void Select(bool directed, bool forward) { if (box.CanSelect) box.Select(); else base.Select(directed, forward); }
    }

    /// <summary>A group of radio buttons, one per item; EditValue is the value of the checked item.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, BackColor = Color.Transparent };
        bool syncing;

        public RadioGroup()
        {
            Controls.Add(panel);
            Properties.Items.CollectionChanged += (s, e) => BuildButtons();
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Properties.Items.Count; i++)
                    if (Equals(Properties.Items[i].Value, EditValue)) return i;
                return -1;
            }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override void OnEditValueChanged()
        {
            ShowSelection();
            base.OnEditValueChanged();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); if (panel != null) BuildButtons(); }

        void BuildButtons()
        {
            panel.SuspendLayout();
            panel.Controls.Clear();
            int columns = Properties.Columns > 0 ? Properties.Columns : Math.Max(1, Properties.Items.Count);
            panel.ColumnCount = columns;
            panel.ColumnStyles.Clear();
            for (int i = 0; i < columns; i++) panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / columns));
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                RadioGroupItem item = Properties.Items[i];
                // Each item is a WinForms RadioButton laid out by the table panel, whereas
                // DevExpress's RadioGroup paints its items itself.
                RadioButton button = new RadioButton { Text = item.Description, Enabled = item.Enabled, AutoSize = true, Tag = item, AutoCheck = false };
                button.Click += (s, e) => { if (!Properties.ReadOnly) EditValue = item.Value; };
                panel.Controls.Add(button);
            }
            panel.ResumeLayout();
            ShowSelection();
        }

        void ShowSelection()
        {
            if (syncing) return;
            syncing = true;
            try
            {
                foreach (Control c in panel.Controls)
                    if (c is RadioButton b) b.Checked = Equals(((RadioGroupItem)b.Tag).Value, EditValue);
            }
            finally { syncing = false; }
        }
    }

    /// <summary>A progress bar drawn with the appearance colors; CustomDisplayText supplies the text shown on it.</summary>
    public class ProgressBarControl : BaseEdit
    {
        int position;

        public ProgressBarControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Properties.BorderStyle = BorderStyles.Simple;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        protected override Size DefaultEditSize { get { return new Size(100, 18); } }

        public event CustomDisplayTextEventHandler CustomDisplayText;
        /// <summary>
        /// Only stored in this stub. DevExpress's ProgressBarControl also shows its progress on the
        /// application's taskbar button when this is set.
        /// </summary>
        public bool ShowProgressInTaskBar { get; set; }

        public int Position
        {
            get { return position; }
            set
            {
                value = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value));
                if (position == value) return;
                position = value;
                EditValue = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ContentBounds;
            using (Brush back = new SolidBrush(BackColor.A == 255 ? BackColor : SystemColors.Control)) e.Graphics.FillRectangle(back, r);
            int range = Math.Max(1, Properties.Maximum - Properties.Minimum);
            int width = (int)((long)r.Width * (position - Properties.Minimum) / range);
            // The bar is always filled with the system highlight color, whereas DevExpress draws
            // it with the skin or the appearance settings.
            Color bar = SystemColors.Highlight;
            using (Brush fill = new SolidBrush(bar)) e.Graphics.FillRectangle(fill, new Rectangle(r.X, r.Y, width, r.Height));
            string text = Properties.ShowTitle ? (100 * (position - Properties.Minimum) / range) + "%" : string.Empty;
            if (CustomDisplayText != null)
            {
                CustomDisplayTextEventArgs args = new CustomDisplayTextEventArgs(position, text);
                CustomDisplayText(this, args);
                text = args.DisplayText;
            }
            if (!string.IsNullOrEmpty(text))
                TextRenderer.DrawText(e.Graphics, text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnPaint(e);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (position < Properties.Minimum || position > Properties.Maximum) Position = position;
        }
    }
}
