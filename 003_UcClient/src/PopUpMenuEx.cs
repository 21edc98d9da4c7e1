/*
 * Provides a DevExpress popup menu that can shift itself to line up with an attached drop-down
 * button and, when it closes, unlinks its items recursively and disposes itself. Removed bar items
 * are not disposed at once. They are queued in a static list shared by every instance, and that
 * list is disposed and emptied the next time any instance pops up. Both steps lock the shared
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors;

namespace UcClient
{
    internal class PopUpMenuEx : PopupMenu
    {
        private readonly bool                  m_cleanUpOnClose;
        /// <summary>
        /// Static, so items queued by one menu are disposed by whichever instance pops up next.
        /// </summary>
        private static readonly List<BarItem>  m_barItemsToDispose = new List<BarItem>();

        public PopUpMenuEx(IContainer container, bool cleanUpOnClose = true)
            : base(container)
        {
            m_cleanUpOnClose = cleanUpOnClose;
        }

        public PopUpMenuEx(bool cleanUpOnClose = true)
        {
            m_cleanUpOnClose = cleanUpOnClose;
        }

        public PopUpMenuEx(BarManager manager, bool cleanUpOnClose = true)
            : base(manager)
        {
            m_cleanUpOnClose = cleanUpOnClose;
        }

        protected override void ShowDXDropDownControlCore(Control control, Point pos)
        {
            base.ShowDXDropDownControlCore(control, pos);
        }

        public DropDownButton DropDownButton { get; set; }

        protected override LocationInfo CalcLocationInfo(Point p)
        {
            var baseLocationInfo = base.CalcLocationInfo(p);

            if (DropDownButton == null)
            {
                return baseLocationInfo;
            }

            // Moves the popup left by how much wider its form is than the button; a 200 px popup
            // and an 80 px button give dx = -120, so X 500 becomes 380.
            var dx = -(SubControl.PopupForm.Width - DropDownButton.Width);

            return new LocationInfo(new Point(baseLocationInfo.Location.X + dx, baseLocationInfo.Location.Y));
        }

        protected override void OnPopup()
        {
            // Runs before showing, so items queued by earlier close-ups are disposed first.
            CleanUpGarbage();
            base.OnPopup();
        }

        protected override void OnCloseUp(DevExpress.XtraBars.Controls.CustomPopupBarControl prevControl)
        {
            base.OnCloseUp(prevControl);

            // With cleanUpOnClose false the menu keeps its links and is not disposed.
            if (!m_cleanUpOnClose)
            {
                return;
            }

            ClearLinksAndCollectGarbage();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ClearLinksAndCollectGarbage()
        {
            try
            {
                // Recursing first queues nested sub-item entries before the top-level links are
                // cleared.
                foreach (object barItemLink in ItemLinks)
                {
                    ClearLinksAndCollectGarbage(barItemLink as BarItemLink);
                }

                ClearLinks();
                // Any exception in this sequence is swallowed, so the remaining steps are skipped
                // silently.
                Dispose();
            }
            catch (Exception)
            {
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ClearLinksAndCollectGarbage(BarItemLink barItemLink)
        {
            try
            {
                // Entries that are not BarItemLink become null through the as cast and return here
                // with no effect.
                var barItem = barItemLink?.Item;

                if (barItem == null)
                {
                    return;
                }

                // The item is only queued here; its disposal waits for the next popup.
                CollectGarbage(barItem);

                if (!(barItem is BarSubItem barSubItem))
                {
                    return;
                }

                foreach (object itemLink in barSubItem.ItemLinks)
                {
                    ClearLinksAndCollectGarbage(itemLink as BarItemLink);
                }

                // Sub-item links are cleared only after every child item has been queued.
                barSubItem.ClearLinks();
            }
            catch (Exception)
            {
            }
        }

        private static void CollectGarbage(BarItem barItem)
        {
            lock (m_barItemsToDispose)
            {
                m_barItemsToDispose.Add(barItem);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void CleanUpGarbage()
        {
            lock (m_barItemsToDispose)
            {
                try
                {
                    foreach (BarItem barItem in m_barItemsToDispose)
                    {
                        barItem.Tag = null;
                        barItem.Dispose();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The finally empties the queue even when a Dispose throws, so no item is
                    // processed twice.
                    m_barItemsToDispose.Clear();
                }
            }
        }
    }
}
