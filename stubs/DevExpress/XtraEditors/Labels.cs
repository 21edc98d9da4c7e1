// Stand-in for DevExpress (DevExpress.XtraEditors): LabelControl (a Label drawing its text with the appearance's
// text options, border and auto-size mode) and HyperlinkLabelControl (text with <href=...>links</href>).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// This stub builds LabelControl on the WinForms Label and paints it itself, while DevExpress
    /// derives it from its own BaseStyleControl and draws it with skins.
    /// </summary>
    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        BorderStyles borderStyle = BorderStyles.Default;
        bool adjusting;
        string toolTip;

        public LabelControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            base.AutoSize = false;
            Appearance = CreateAppearance();
            AppearanceBinder.Bind(this, Appearance);
            Appearance.Changed += (s, e) => AdjustSize();
        }

        protected virtual AppearanceObject CreateAppearance() { return new AppearanceObject(); }

        public AppearanceObject Appearance { get; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AdjustSize(); }
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public LineLocation LineLocation { get; set; }
        /// <summary>
        /// ImageAlignToText and LineLocation are only stored in this stub: painting always puts the
        /// image left of the text and draws no line, whereas DevExpress uses them to place the
        /// image relative to the text and to position the label's line.
        /// </summary>
        public ImageAlignToText ImageAlignToText { get; set; }
        /// <summary>
        /// AllowHtmlString is stored but ignored here, since DrawText renders Text as plain text,
        /// while DevExpress formats the HTML-like tags in the text when it is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTipController.DefaultController.SetToolTip(this, value); }
        }

        bool HasBorder { get { return borderStyle != BorderStyles.Default && borderStyle != BorderStyles.NoBorder; } }

        /// <summary>The TextRenderer flags for the appearance's text options.</summary>
        protected TextFormatFlags GetTextFlags()
        {
            TextOptions o = Appearance.TextOptions;
            TextFormatFlags flags = TextFormatFlags.NoPadding;
            flags |= o.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : o.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
            flags |= o.VAlignment == VertAlignment.Center ? TextFormatFlags.VerticalCenter : o.VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top;
            if (o.WordWrap == WordWrap.Wrap || autoSizeMode == LabelAutoSizeMode.Vertical) flags |= TextFormatFlags.WordBreak;
            switch (o.Trimming)
            {
                case Trimming.EllipsisCharacter: flags |= TextFormatFlags.EndEllipsis; break;
                case Trimming.EllipsisWord: flags |= TextFormatFlags.WordEllipsis; break;
                case Trimming.EllipsisPath: flags |= TextFormatFlags.PathEllipsis; break;
            }
            if (AutoEllipsis) flags |= TextFormatFlags.EndEllipsis;
            if (!UseMnemonic || o.HotkeyPrefix == HKeyPrefix.None) flags |= TextFormatFlags.NoPrefix;
            return flags;
        }

        protected Rectangle TextBounds
        {
            get
            {
                Rectangle r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
                if (HasBorder) r.Inflate(-1, -1);
                return r;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = TextBounds;
            Image image = Appearance.GetImage() ?? Image;
            if (image != null)
            {
                e.Graphics.DrawImage(image, r.X, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                r = new Rectangle(r.X + image.Width + 2, r.Y, Math.Max(0, r.Width - image.Width - 2), r.Height);
            }
            DrawText(e.Graphics, r);
            if (HasBorder)
            {
                Color color = Appearance.Options.UseBorderColor && !Appearance.BorderColor.IsEmpty ? Appearance.BorderColor : SystemColors.ControlDark;
                using (Pen pen = new Pen(color))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        protected virtual void DrawText(Graphics g, Rectangle r)
        {
            TextRenderer.DrawText(g, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText, GetTextFlags());
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int extra = (HasBorder ? 2 : 0);
            int width = WrapsAtWidth ? Math.Max(1, Width - Padding.Horizontal - extra) : int.MaxValue;
            Size text = TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, Font, new Size(width, int.MaxValue), GetTextFlags() & ~TextFormatFlags.EndEllipsis & ~TextFormatFlags.WordEllipsis & ~TextFormatFlags.PathEllipsis);
            Image image = Appearance.GetImage() ?? Image;
            if (image != null) text = new Size(text.Width + image.Width + 2, Math.Max(text.Height, image.Height));
            return new Size(text.Width + Padding.Horizontal + extra, text.Height + Padding.Vertical + extra);
        }

        /// <summary>Whether the text wraps at the label's width (Vertical mode, or word wrap on).</summary>
        bool WrapsAtWidth { get { return (GetTextFlags() & TextFormatFlags.WordBreak) != 0; } }

        /// <summary>Fits the size to the text as the auto-size mode says (Default and Horizontal: both sides, Vertical or word wrap: the height).</summary>
        protected void AdjustSize()
        {
            if (adjusting || autoSizeMode == LabelAutoSizeMode.None || Dock == DockStyle.Fill || base.AutoSize) return;
            adjusting = true;
            try
            {
                Size preferred = GetPreferredSize(Size.Empty);
                bool fixedWidth = WrapsAtWidth || Dock == DockStyle.Top || Dock == DockStyle.Bottom
                    || (Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == (AnchorStyles.Left | AnchorStyles.Right);
                bool fixedHeight = Dock == DockStyle.Left || Dock == DockStyle.Right;
                Size = new Size(fixedWidth ? Width : preferred.Width, fixedHeight ? Height : preferred.Height);
            }
            finally { adjusting = false; }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); AdjustSize(); Invalidate(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); AdjustSize(); }
        protected override void OnPaddingChanged(EventArgs e) { base.OnPaddingChanged(e); AdjustSize(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); if (WrapsAtWidth) AdjustSize(); }
        protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); AdjustSize(); }
    }

    /// <summary>Colors of the links of a HyperlinkLabelControl.</summary>
    public class HyperlinkAppearance : AppearanceObject
    {
        public Color LinkColor { get; set; } = Color.Blue;
        public Color PressedColor { get; set; } = Color.Red;
        public Color VisitedColor { get; set; } = Color.Purple;
    }

    public class HyperlinkLabelControl : LabelControl
    {
        static readonly Regex LinkPattern = new Regex("<href\\s*=\\s*\"?([^\">]*)\"?\\s*>(.*?)</href>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly List<KeyValuePair<Rectangle, string>> linkAreas = new List<KeyValuePair<Rectangle, string>>();
        readonly HashSet<string> visited = new HashSet<string>();
        string pressedLink;

        public HyperlinkLabelControl() { Cursor = Cursors.Hand; }

        protected override AppearanceObject CreateAppearance() { return new HyperlinkAppearance(); }
        public new HyperlinkAppearance Appearance { get { return (HyperlinkAppearance)base.Appearance; } }
        public LinkBehavior LinkBehavior { get; set; } = LinkBehavior.AlwaysUnderline;

        public event HyperlinkClickEventHandler HyperlinkClick;

        /// <summary>The text split into plain and link parts (link = null for plain text).</summary>
        List<KeyValuePair<string, string>> Parts()
        {
            List<KeyValuePair<string, string>> parts = new List<KeyValuePair<string, string>>();
            string text = Text ?? string.Empty;
            int pos = 0;
            foreach (Match m in LinkPattern.Matches(text))
            {
                if (m.Index > pos) parts.Add(new KeyValuePair<string, string>(text.Substring(pos, m.Index - pos), null));
                parts.Add(new KeyValuePair<string, string>(m.Groups[2].Value, m.Groups[1].Value));
                pos = m.Index + m.Length;
            }
            if (pos < text.Length) parts.Add(new KeyValuePair<string, string>(text.Substring(pos), null));
            return parts;
        }

        /// <summary>Lays the parts out word by word, wrapping at the width; draws them when a Graphics is given.</summary>
        Size Layout(Graphics g, Rectangle r)
        {
            linkAreas.Clear();
            bool wrap = (GetTextFlags() & TextFormatFlags.WordBreak) != 0;
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
            int x = r.X, y = r.Y, lineHeight = Font.Height, maxWidth = 0;
            foreach (var part in Parts())
            {
                Font font = part.Value != null && LinkBehavior != LinkBehavior.NeverUnderline ? new Font(Font, Font.Style | FontStyle.Underline) : Font;
                try
                {
                    foreach (string token in Regex.Split(part.Key, "(\\s+)"))
                    {
                        if (token.Length == 0) continue;
                        if (token.Contains("\n"))
                        {
                            int breaks = token.Split('\n').Length - 1;
                            x = r.X; y += lineHeight * breaks;
                            continue;
                        }
                        Size size = TextRenderer.MeasureText(g ?? CreateGraphicsSafe(), token, font, Size.Empty, flags);
                        if (wrap && x > r.X && x + size.Width > r.Right && !char.IsWhiteSpace(token[0])) { x = r.X; y += lineHeight; }
                        if (x == r.X && char.IsWhiteSpace(token[0])) continue;
                        Rectangle bounds = new Rectangle(x, y, size.Width, lineHeight);
                        if (g != null)
                        {
                            Color color = part.Value == null ? (Enabled ? ForeColor : SystemColors.GrayText)
                                : part.Value == pressedLink ? Appearance.PressedColor : visited.Contains(part.Value) ? Appearance.VisitedColor : Appearance.LinkColor;
                            TextRenderer.DrawText(g, token, font, bounds, color, flags);
                        }
                        if (part.Value != null) linkAreas.Add(new KeyValuePair<Rectangle, string>(bounds, part.Value));
                        x += size.Width;
                        maxWidth = Math.Max(maxWidth, x - r.X);
                    }
                }
                finally { if (font != Font) font.Dispose(); }
            }
            return new Size(maxWidth, y - r.Y + lineHeight);
        }

        Graphics measureGraphics;
        Graphics CreateGraphicsSafe() { return measureGraphics ?? (measureGraphics = Graphics.FromImage(new Bitmap(1, 1))); }

        protected override void DrawText(Graphics g, Rectangle r) { Layout(g, r); }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int width = AutoSizeMode == LabelAutoSizeMode.Vertical || (GetTextFlags() & TextFormatFlags.WordBreak) != 0 ? Math.Max(1, Width - Padding.Horizontal) : 100000;
            Size size = Layout(null, new Rectangle(0, 0, width, 100000));
            return new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
        }

        string LinkAt(Point p)
        {
            foreach (var area in linkAreas) if (area.Key.Contains(p)) return area.Value;
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressedLink = LinkAt(e.Location);
            if (pressedLink != null) Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            string link = LinkAt(e.Location);
            bool click = link != null && link == pressedLink;
            pressedLink = null;
            Invalidate();
            base.OnMouseUp(e);
            if (!click) return;
            visited.Add(link);
            // Text gets the link target here, whereas DevExpress passes the link's displayed text
            // in Text and the target in Link.
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link, Text = link, MouseArgs = e });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) measureGraphics?.Dispose();
            base.Dispose(disposing);
        }
    }
}
