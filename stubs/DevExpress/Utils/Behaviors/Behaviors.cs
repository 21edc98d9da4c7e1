// Stand-in for DevExpress (DevExpress.Utils.Behaviors, .Behaviors.Common, .BehaviorSource, .Controls):
// behaviors attached to forms; the snap-window behavior snaps a moved form to the screen's working area.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Controls;

namespace DevExpress.Utils.Behaviors
{
    public abstract class Behavior
    {
        protected internal abstract void Attach(Control target);
        protected internal abstract void Detach(Control target);
    }

    /// <summary>Attaches behaviors to controls and detaches them when it is disposed.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        readonly List<KeyValuePair<Control, Behavior>> attached = new List<KeyValuePair<Control, Behavior>>();
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { container?.Add(this); }

        public void SetBehaviors(Control target, Behavior[] behaviors)
        {
            foreach (var pair in attached.FindAll(p => p.Key == target)) pair.Value.Detach(target);
            attached.RemoveAll(p => p.Key == target);
            foreach (Behavior behavior in behaviors ?? new Behavior[0])
            {
                behavior.Attach(target);
                attached.Add(new KeyValuePair<Control, Behavior>(target, behavior));
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var pair in attached) pair.Value.Detach(pair.Key);
                attached.Clear();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.BehaviorSource
{
    /// <summary>Names the kind of target a snap-window behavior works on (a Form).</summary>
    public class SnapWindowBehaviorSourceForForm { }
}

namespace DevExpress.Utils.Controls
{
    public class SnapOptions
    {
        public DefaultBoolean SnapOnMoving { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean SnapOnResizing { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean SnapToGrid { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean SnapToScreen { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean SnapToSnapForms { get; set; } = DefaultBoolean.Default;
        public int SnapThreshold { get; set; } = 10;
    }
}

namespace DevExpress.Utils.Behaviors.Common
{
    /// <summary>Snaps a moved or resized form to the edges of its screen's working area within the threshold.</summary>
    public class SnapWindowBehavior : Behavior
    {
        readonly SnapOptions options;
        bool snapping;

        SnapWindowBehavior(SnapOptions options) { this.options = options ?? new SnapOptions(); }

        /// <summary>
        /// This stub ignores behaviorSourceType and always builds the same screen-edge snapping
        /// behavior, while in DevExpress that type picks the source that ties the behavior to its
        /// kind of target.
        /// </summary>
        public static SnapWindowBehavior Create(Type behaviorSourceType, SnapOptions options) { return new SnapWindowBehavior(options); }

        protected internal override void Attach(Control target)
        {
            target.LocationChanged += OnMoved;
            target.SizeChanged += OnResized;
        }
        protected internal override void Detach(Control target)
        {
            target.LocationChanged -= OnMoved;
            target.SizeChanged -= OnResized;
        }

        void OnMoved(object sender, EventArgs e)
        {
            if (options.SnapOnMoving != DefaultBoolean.False) Snap((Control)sender, false);
        }
        void OnResized(object sender, EventArgs e)
        {
            if (options.SnapOnResizing != DefaultBoolean.False) Snap((Control)sender, true);
        }

        void Snap(Control form, bool resize)
        {
            // This stub never reads SnapToGrid or SnapToSnapForms and snaps only to the working
            // area of the form's own screen, while DevExpress can also snap a form to other
            // snapping forms.
            if (snapping || options.SnapToScreen == DefaultBoolean.False || !(form is Form f) || f.WindowState != FormWindowState.Normal) return;
            Rectangle area = Screen.FromControl(form).WorkingArea;
            Rectangle b = form.Bounds;
            int t = options.SnapThreshold;
            if (resize)
            {
                if (Math.Abs(b.Right - area.Right) <= t) b.Width = area.Right - b.X;
                if (Math.Abs(b.Bottom - area.Bottom) <= t) b.Height = area.Bottom - b.Y;
            }
            else
            {
                if (Math.Abs(b.Left - area.Left) <= t) b.X = area.Left;
                else if (Math.Abs(b.Right - area.Right) <= t) b.X = area.Right - b.Width;
                if (Math.Abs(b.Top - area.Top) <= t) b.Y = area.Top;
                else if (Math.Abs(b.Bottom - area.Bottom) <= t) b.Y = area.Bottom - b.Height;
            }
            if (b == form.Bounds) return;
            snapping = true;
            try { form.Bounds = b; }
            finally { snapping = false; }
        }
    }
}
