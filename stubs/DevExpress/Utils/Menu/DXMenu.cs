// Stand-in for DevExpress (DevExpress.Utils.Menu): menu items of the context menus DevExpress controls build, shown as a ContextMenuStrip.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>Marks what shows the menus of editors (a BarManager); the editors keep it.</summary>
    public interface IDXMenuManager
    {
    }

    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public Image Image { get; set; }
        public event EventHandler Click;
        public void PerformClick() { OnClick(); }
        protected virtual void OnClick() { Click?.Invoke(this, EventArgs.Empty); }

        /// <summary>The WinForms item this menu item shows as.</summary>
        protected internal virtual ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = this };
            item.Click += (s, e) => OnClick();
            return item;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public bool Checked { get; set; }
        public event EventHandler CheckedChanged;
        protected override void OnClick()
        {
            Checked = !Checked;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            base.OnClick();
        }
        protected internal override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = Checked;
            return item;
        }
    }

    /// <summary>A menu item that a control adds for one of its own commands.</summary>
    public class CommandMenuItem : DXMenuItem
    {
        public CommandMenuItem() { }
        public CommandMenuItem(string caption, EventHandler click) : base(caption, click) { }
    }

    public class DXPopupMenu : DXMenuItem
    {
        public DXPopupMenu() { }
        public Collection<DXMenuItem> Items { get; } = new Collection<DXMenuItem>();

        /// <summary>Shows the visible items as a context menu at a point of the control.</summary>
        public void Show(Control control, Point position)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (DXMenuItem child in Items)
            {
                if (!child.Visible) continue;
                if (child.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(child.CreateToolStripItem());
            }
            if (strip.Items.Count == 0) { strip.Dispose(); return; }
            strip.Closed += (s, e) => control.BeginInvoke((Action)strip.Dispose);
            strip.Show(control, position);
        }
    }
}
