// Stand-in for DevExpress (DevExpress.XtraEditors): the editor base class. An editor is a Control hosting
// a WinForms editing control (its "mask box"); it forwards the box's keyboard and mouse events as its own,
// draws its border and applies the appearance of its Properties.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control, ISupportInitialize
    {
        readonly RepositoryItem properties;
        object editValue;
        string toolTip;

        public BaseEdit()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            Size = DefaultEditSize;
        }

        protected virtual Size DefaultEditSize { get { return new Size(100, 20); } }
        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties { get { return properties; } }

        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                ChangingEventArgs e = new ChangingEventArgs(editValue, value);
                properties.RaiseEditValueChanging(e);
                if (e.Cancel) { OnEditValueChangeCanceled(); return; }
                editValue = e.NewValue;
                OnEditValueChanged();
            }
        }

        /// <summary>Called when an EditValueChanging handler refused a change: the editor shows the old value again.</summary>
        protected virtual void OnEditValueChangeCanceled() { }

        protected virtual void OnEditValueChanged()
        {
            properties.RaiseEditValueChanged(EventArgs.Empty);
        }

        public event EventHandler EditValueChanged { add { properties.EditValueChanged += value; } remove { properties.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { properties.EditValueChanging += value; } remove { properties.EditValueChanging -= value; } }

        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }
        public BorderStyles BorderStyle { get { return properties.BorderStyle; } set { properties.BorderStyle = value; } }
        public IDXMenuManager MenuManager { get; set; }
        public bool EnterMoveNextControl { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }

        /// <summary>The hint shown when the mouse rests on the editor.</summary>
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTipController.DefaultController.SetToolTip(this, value); }
        }

        /// <summary>Raises Validating/Validated for the current value; false when a handler canceled.</summary>
        public virtual bool DoValidate()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }

        public virtual BaseEditViewInfo GetViewInfo() { return new BaseEditViewInfo(this); }

        /// <summary>The space inside the border.</summary>
        protected internal Rectangle ContentBounds
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (HasBorder) r.Inflate(-1, -1);
                return r;
            }
        }
        protected bool HasBorder { get { return properties != null && properties.BorderStyle != BorderStyles.NoBorder; } }

        /// <summary>The hosted control lies inside the border.</summary>
        public override Rectangle DisplayRectangle { get { return ContentBounds; } }

        /// <summary>Applies the settings of Properties to the editor.</summary>
        protected virtual void OnPropertiesChanged()
        {
            AppearanceObject a = properties.Appearance;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) BackColor = a.BackColor;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) ForeColor = a.ForeColor;
            if (a.Options.UseFont && a.GetFont() != null) Font = a.GetFont();
            PerformLayout();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!HasBorder) return;
            Color color = properties.Appearance.Options.UseBorderColor && !properties.Appearance.BorderColor.IsEmpty
                ? properties.Appearance.BorderColor : SystemColors.ControlDark;
            using (Pen pen = new Pen(color))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (EnterMoveNextControl && (keyData == Keys.Enter || keyData == Keys.Down) && Parent != null)
            {
                Parent.SelectNextControl(this, true, true, true, true);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>Makes a hosted control's keyboard and mouse events count as the editor's own.</summary>
        protected void ForwardEvents(Control inner)
        {
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => { properties.RaiseKeyPress(e); if (!e.Handled) OnKeyPress(e); };
            inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            inner.MouseDown += (s, e) => OnMouseDown(Translate(inner, e));
            inner.MouseUp += (s, e) => OnMouseUp(Translate(inner, e));
            inner.MouseMove += (s, e) => OnMouseMove(Translate(inner, e));
            inner.MouseClick += (s, e) => OnMouseClick(Translate(inner, e));
            inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Translate(inner, e));
            inner.MouseWheel += (s, e) => OnMouseWheel(Translate(inner, e));
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => { if (!ClientRectangle.Contains(PointToClient(MousePosition))) OnMouseLeave(e); };
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.LostFocus += (s, e) => OnLostFocus(e);
            inner.DragEnter += (s, e) => OnDragEnter(e);
            inner.DragOver += (s, e) => OnDragOver(e);
            inner.DragDrop += (s, e) => OnDragDrop(e);
            inner.DragLeave += (s, e) => OnDragLeave(e);
        }

        protected DXMouseEventArgs Translate(Control inner, MouseEventArgs e)
        {
            Point p = PointToClient(inner.PointToScreen(e.Location));
            return new DXMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            properties.RaiseMouseDown(e);
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            properties.RaiseMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }

        public virtual void BeginInit() { properties.BeginInit(); }
        public virtual void EndInit() { properties.EndInit(); }
    }
}
