// Stand-in for DevExpress XtraBars PopupMenu: the menu's links are shown in a
// System.Windows.Forms ContextMenuStrip; closing it raises CloseUp.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraBars.ViewInfo;

namespace DevExpress.XtraBars.ViewInfo
{
    public class LocationInfo
    {
        public LocationInfo(Point location)
        {
            Location = location;
        }

        public Point Location { get; }
    }
}

namespace DevExpress.XtraBars.Controls
{
    /// <summary>The shown popup: PopupForm is the ContextMenuStrip on screen.</summary>
    public class CustomPopupBarControl
    {
        internal CustomPopupBarControl(ContextMenuStrip popupForm)
        {
            PopupForm = popupForm;
        }

        public Control PopupForm { get; }
    }
}

namespace DevExpress.XtraBars
{
    public class PopupMenuBase : BarLinksHolder, ISupportInitialize
    {
        public PopupMenuBase() { }

        public PopupMenuBase(IContainer container)
        {
            container?.Add(this);
        }

        public PopupMenuBase(BarManager manager)
        {
            Manager = manager;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        public event EventHandler Popup;
        public event EventHandler CloseUp;

        /// <summary>The popup while it is shown, else null.</summary>
        [Browsable(false)]
        public CustomPopupBarControl SubControl { get; private set; }

        public void ShowPopup(Point screenPoint) => ShowPopup(Manager, screenPoint);

        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            if (Manager == null && manager != null) Manager = manager;
            HidePopup();
            OnPopup();
            var strip = new ContextMenuStrip();
            BarItemLinkCollection.Fill(strip.Items, ItemLinks);
            if (strip.Items.Count == 0)
            {
                strip.Dispose();
                return;
            }
            var subControl = new CustomPopupBarControl(strip);
            SubControl = subControl;
            strip.PerformLayout();
            strip.Closed += (sender, e) =>
            {
                // Runs after the clicked item's handlers, which come after Closed on some runtimes.
                var context = SynchronizationContext.Current;
                if (context != null) context.Post(state => FinishPopup(strip, subControl), null);
                else FinishPopup(strip, subControl);
            };
            strip.Show(CalcLocationInfo(screenPoint).Location);
        }

        public void HidePopup()
        {
            (SubControl?.PopupForm as ContextMenuStrip)?.Close();
        }

        private void FinishPopup(ContextMenuStrip strip, CustomPopupBarControl subControl)
        {
            if (SubControl == subControl) SubControl = null;
            BarItemLinkCollection.Release(strip.Items);
            OnCloseUp(subControl);
            strip.Dispose();
        }

        protected virtual void OnPopup()
        {
            Popup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnCloseUp(CustomPopupBarControl prevControl)
        {
            CloseUp?.Invoke(this, EventArgs.Empty);
        }

        protected virtual LocationInfo CalcLocationInfo(Point p) => new LocationInfo(p);

        /// <summary>Shows the menu for a control (a drop-down button) at a point of that control.</summary>
        protected virtual void ShowDXDropDownControlCore(Control control, Point pos)
        {
            ShowPopup(control != null ? control.PointToScreen(pos) : pos);
        }
    }

    public class PopupMenu : PopupMenuBase
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) : base(container) { }
        public PopupMenu(BarManager manager) : base(manager) { }
    }
}
