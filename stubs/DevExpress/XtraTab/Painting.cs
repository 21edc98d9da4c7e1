// Stand-in for DevExpress (DevExpress.XtraTab.ViewInfo, .Drawing, .Registrator): layout and painting of the tab
// headers (scrolled with prev/next buttons when they don't fit) and page frame; a paint style (registrator) supplies the header view info and the painter.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTab.Drawing;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab.ViewInfo
{
    /// <summary>
    /// Imitates the tab control's header layout and painting. The control view info lays out the
    /// header first and places the page area below it, shrinking the client area by one pixel on
    /// each side when there is a border. The painter then draws the page frame, each header and the
    /// scroll buttons. Header widths come from each visible page's text and image, or from an even
    /// split in auto fill. When the headers overflow, a stored first-shown index moves with
    /// scrolling and with changes of selection. A registrator looked up by name creates the header
    /// view info and the painter.
    /// </summary>
    public class BaseTabPageViewInfo
    {
        public BaseTabPageViewInfo(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; }
        public Rectangle Bounds { get; set; }
        public bool IsActiveState { get; set; }
    }

    public class BaseTabRowViewInfo
    {
        public Rectangle Bounds { get; set; }
        public List<BaseTabPageViewInfo> Pages { get; } = new List<BaseTabPageViewInfo>();
    }

    public class BaseTabRowViewInfoCollection : Collection<BaseTabRowViewInfo>
    {
        /// <summary>Moves the row holding the active page to the end (next to the page).</summary>
        public virtual void MakeSelectedRowLast()
        {
            for (int i = 0; i < Count - 1; i++)
            {
                if (!this[i].Pages.Exists(p => p.IsActiveState)) continue;
                BaseTabRowViewInfo row = this[i];
                RemoveAt(i);
                Add(row);
                return;
            }
        }
    }

    /// <summary>Header layout: one row of page headers along the top.</summary>
    public class BaseTabHeaderViewInfo
    {
        readonly BaseTabRowViewInfoCollection rows = new BaseTabRowViewInfoCollection();

        public BaseTabHeaderViewInfo(BaseTabControlViewInfo viewInfo) { ViewInfo = viewInfo; }
        public BaseTabControlViewInfo ViewInfo { get; }
        public virtual BaseTabRowViewInfoCollection Rows { get { return rows; } }
        public Rectangle Bounds { get; private set; }

        /// <summary>Lets the view info adjust a page header to its row; true when it changed the bounds.</summary>
        protected virtual bool UpdateFillPageBounds(BaseTabRowViewInfo row, BaseTabPageViewInfo page, int headerBounds)
        {
            if (page.IsActiveState || page.Bounds.Height == row.Bounds.Height) return false;
            Rectangle r = page.Bounds;
            r.Height = row.Bounds.Height;
            page.Bounds = r;
            return true;
        }

        // Headers that don't fit scroll: the first one shown, and the selected page the last layout brought into view.
        int firstPage;
        XtraTabPage shownSelected;
        public Rectangle PrevButtonBounds { get; private set; }
        public Rectangle NextButtonBounds { get; private set; }
        public bool CanScrollPrev { get { return firstPage > 0; } }
        public bool CanScrollNext { get; private set; }

        /// <summary>Scrolls the headers when p is on the prev or next button; true when it is on one.</summary>
        internal bool ScrollAt(Point p)
        {
            if (PrevButtonBounds.Contains(p)) { if (CanScrollPrev) firstPage--; return true; }
            if (NextButtonBounds.Contains(p)) { if (CanScrollNext) firstPage++; return true; }
            return false;
        }

        /// <summary>
        /// Always builds a single row of headers along the top. XtraTabControl, by contrast, can
        /// place headers on any side through HeaderLocation and wrap them into several rows through
        /// MultiLine.
        /// </summary>
        internal void Calc(Rectangle bounds, XtraTabControl tab)
        {
            Rows.Clear();
            PrevButtonBounds = NextButtonBounds = Rectangle.Empty;
            CanScrollNext = false;
            if (!tab.HeaderShown) { Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, 0); return; }
            Font font = tab.AppearancePage.Header.GetFont();
            int height = font.Height + 8;
            BaseTabRowViewInfo row = new BaseTabRowViewInfo { Bounds = new Rectangle(bounds.X, bounds.Y + 2, bounds.Width, height) };
            int x = bounds.X;
            List<XtraTabPage> visible = new List<XtraTabPage>();
            foreach (XtraTabPage page in tab.TabPages) if (page.PageVisible) visible.Add(page);
            bool fill = tab.HeaderAutoFill == DefaultBoolean.True && visible.Count > 0;
            List<int> widths = new List<int>();
            for (int i = 0; i < visible.Count; i++)
                widths.Add(fill ? (bounds.Width * (i + 1) / visible.Count) - (bounds.Width * i / visible.Count)
                    : TextRenderer.MeasureText(visible[i].Text ?? string.Empty, font).Width + 16 + (visible[i].Image != null ? visible[i].Image.Width + 4 : 0));
            bool scroll = !fill && tab.HeaderButtonsShowMode != TabButtonShowMode.Never && (tab.HeaderButtons & (TabButtons.Prev | TabButtons.Next | TabButtons.Default)) != 0
                && (widths.Sum() > bounds.Width || tab.HeaderButtonsShowMode == TabButtonShowMode.Always);
            int right = scroll ? bounds.Right - 2 * height : bounds.Right;
            int selected = visible.IndexOf(tab.SelectedTabPage);
            if (!scroll) firstPage = 0;
            else
            {
                if (selected >= 0 && tab.SelectedTabPage != shownSelected)
                {
                    firstPage = Math.Min(firstPage, selected);
                    while (firstPage < selected && widths.Skip(firstPage).Take(selected - firstPage + 1).Sum() > right - bounds.X) firstPage++;
                }
                while (firstPage > 0 && widths.Skip(firstPage - 1).Sum() <= right - bounds.X) firstPage--;
                firstPage = Math.Max(0, Math.Min(firstPage, visible.Count - 1));
                PrevButtonBounds = new Rectangle(right, bounds.Y + 2, height, height);
                NextButtonBounds = new Rectangle(right + height, bounds.Y + 2, height, height);
            }
            shownSelected = tab.SelectedTabPage;
            for (int i = scroll ? firstPage : 0; i < visible.Count; i++)
            {
                XtraTabPage page = visible[i];
                int width = widths[i];
                if (scroll && i > firstPage && x + width > right) { CanScrollNext = true; break; }
                bool active = i == selected;
                BaseTabPageViewInfo info = new BaseTabPageViewInfo(page)
                {
                    IsActiveState = active,
                    Bounds = active ? new Rectangle(x, bounds.Y, width, height + 2) : new Rectangle(x, bounds.Y + 2, width, height)
                };
                row.Pages.Add(info);
                x += width;
            }
            Rows.Add(row);
            foreach (BaseTabRowViewInfo r in Rows)
                foreach (BaseTabPageViewInfo p in r.Pages)
                    UpdateFillPageBounds(r, p, r.Bounds.Bottom);
            Rows.MakeSelectedRowLast();
            Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, height + 2);
        }
    }

    public class SkinTabHeaderViewInfo : BaseTabHeaderViewInfo
    {
        public SkinTabHeaderViewInfo(BaseTabControlViewInfo viewInfo) : base(viewInfo) { }
    }

    public class BaseTabControlViewInfo
    {
        public BaseTabControlViewInfo(IXtraTab tabControl) { TabControl = tabControl; }
        public IXtraTab TabControl { get; }
        public BaseTabHeaderViewInfo HeaderInfo { get; internal set; }
        public Rectangle Bounds { get; private set; }
        /// <summary>The page area including its frame.</summary>
        public Rectangle PageBounds { get; private set; }
        /// <summary>The area the selected page's controls occupy.</summary>
        public Rectangle PageClientBounds { get; private set; }

        internal void Calc(Rectangle bounds)
        {
            XtraTabControl tab = (XtraTabControl)TabControl.OwnerControl;
            Bounds = bounds;
            HeaderInfo.Calc(bounds, tab);
            int top = HeaderInfo.Bounds.Bottom;
            PageBounds = new Rectangle(bounds.X, top, bounds.Width, Math.Max(0, bounds.Bottom - top));
            Rectangle client = PageBounds;
            if (tab.BorderStyle != DevExpress.XtraEditors.Controls.BorderStyles.NoBorder) client.Inflate(-1, -1);
            PageClientBounds = client;
        }

        internal BaseTabPageViewInfo PageAt(Point p)
        {
            foreach (BaseTabRowViewInfo row in HeaderInfo.Rows)
                foreach (BaseTabPageViewInfo page in row.Pages)
                    if (page.Bounds.Contains(p)) return page;
            return null;
        }
    }
}

namespace DevExpress.XtraTab.Drawing
{
    public class TabDrawArgs
    {
        public TabDrawArgs(GraphicsCache cache, BaseTabControlViewInfo viewInfo) { Cache = cache; ViewInfo = viewInfo; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public BaseTabControlViewInfo ViewInfo { get; }
    }

    /// <summary>Draws the page headers and the page frame.</summary>
    public class BaseTabPainter
    {
        public BaseTabPainter(IXtraTab tabControl) { TabControl = tabControl; }
        public IXtraTab TabControl { get; }

        public virtual void Draw(TabDrawArgs args)
        {
            DrawTabPage(args);
            foreach (BaseTabRowViewInfo row in args.ViewInfo.HeaderInfo.Rows)
                foreach (BaseTabPageViewInfo page in row.Pages)
                    DrawHeader(args, page);
            BaseTabHeaderViewInfo header = args.ViewInfo.HeaderInfo;
            DrawHeaderButton(args, header.PrevButtonBounds, header.CanScrollPrev, -1);
            DrawHeaderButton(args, header.NextButtonBounds, header.CanScrollNext, 1);
        }

        /// <summary>Draws a header scroll button: an arrow pointing left (-1) or right (1), grey when it can't scroll.</summary>
        protected virtual void DrawHeaderButton(TabDrawArgs args, Rectangle r, bool enabled, int direction)
        {
            if (r.IsEmpty) return;
            args.Graphics.FillRectangle(SystemBrushes.Control, r);
            using (Pen p = new Pen(SystemColors.ControlDark)) args.Graphics.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, d = Math.Max(2, r.Height / 5);
            Point[] arrow = { new Point(cx - direction * d, cy - 2 * d), new Point(cx - direction * d, cy + 2 * d), new Point(cx + direction * d, cy) };
            args.Graphics.FillPolygon(enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, arrow);
        }

        protected virtual void DrawHeader(TabDrawArgs args, BaseTabPageViewInfo info)
        {
            XtraTabControl tab = (XtraTabControl)TabControl.OwnerControl;
            AppearanceObject a = info.IsActiveState && tab.AppearancePage.HeaderActive.Options.UseBackColor ? tab.AppearancePage.HeaderActive : tab.AppearancePage.Header;
            Color back = !a.GetBackColor().IsEmpty ? a.GetBackColor() : info.IsActiveState ? SystemColors.Window : SystemColors.Control;
            Color fore = !a.GetForeColor().IsEmpty ? a.GetForeColor() : tab.ForeColor;
            Rectangle r = info.Bounds;
            using (Brush b = new SolidBrush(back)) args.Graphics.FillRectangle(b, r);
            using (Pen p = new Pen(SystemColors.ControlDark)) args.Graphics.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            Rectangle text = Rectangle.Inflate(r, -4, 0);
            if (info.Page.Image != null)
            {
                args.Graphics.DrawImage(info.Page.Image, text.X, r.Y + (r.Height - info.Page.Image.Height) / 2);
                text = new Rectangle(text.X + info.Page.Image.Width + 4, text.Y, text.Width - info.Page.Image.Width - 4, text.Height);
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
                | (tab.AppearancePage.Header.TextOptions.HAlignment == HorzAlignment.Near ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter);
            TextRenderer.DrawText(args.Graphics, info.Page.Text, a.GetFont(), text, fore, flags);
        }

        protected virtual void DrawTabPage(TabDrawArgs args)
        {
            XtraTabControl tab = (XtraTabControl)TabControl.OwnerControl;
            if (tab.BorderStyle == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder) return;
            Rectangle r = args.ViewInfo.PageBounds;
            if (r.Width <= 0 || r.Height <= 0) return;
            using (Pen p = new Pen(SystemColors.ControlDark)) args.Graphics.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
        }
    }

    /// <summary>
    /// The skin classes add nothing to the default ones, so the Skin paint style lays out and draws
    /// exactly like Default here. The library's skin painter draws the elements of the current
    /// skin.
    /// </summary>
    public class SkinTabPainter : BaseTabPainter
    {
        public SkinTabPainter(IXtraTab tabControl) : base(tabControl) { }
    }
}

namespace DevExpress.XtraTab.Registrator
{
    /// <summary>A paint style of tab controls: names it and creates its header view info and painter.</summary>
    public class BaseViewInfoRegistrator
    {
        public virtual string ViewName { get { return "Default"; } }
        public virtual BaseTabHeaderViewInfo CreateHeaderViewInfo(BaseTabControlViewInfo viewInfo) { return new BaseTabHeaderViewInfo(viewInfo); }
        public virtual BaseTabPainter CreatePainter(IXtraTab tabControl) { return new BaseTabPainter(tabControl); }
    }

    public class SkinViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public override string ViewName { get { return "Skin"; } }
        public override BaseTabHeaderViewInfo CreateHeaderViewInfo(BaseTabControlViewInfo viewInfo) { return new SkinTabHeaderViewInfo(viewInfo); }
        public override BaseTabPainter CreatePainter(IXtraTab tabControl) { return new SkinTabPainter(tabControl); }
    }

    /// <summary>The paint styles tab controls can use, looked up by name.</summary>
    public class PaintStyleCollection : Collection<BaseViewInfoRegistrator>
    {
        /// <summary>
        /// Only the Default and Skin styles are registered here, while the library registers more
        /// paint styles.
        /// </summary>
        public static PaintStyleCollection DefaultPaintStyles { get; } = new PaintStyleCollection { new BaseViewInfoRegistrator(), new SkinViewInfoRegistrator() };

        public BaseViewInfoRegistrator this[string name]
        {
            get
            {
                foreach (BaseViewInfoRegistrator r in this) if (r.ViewName == name) return r;
                return null;
            }
        }
    }
}
