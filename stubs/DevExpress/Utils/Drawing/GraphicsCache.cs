// Stand-in for DevExpress (DevExpress.Utils.Drawing): graphics helpers the client's painting code draws through.
using System;
using System.Drawing;
using DevExpress.Utils.Paint;

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Wraps a Graphics with the paint helper and the DPI it draws at.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }

        public Graphics Graphics { get; }
        public XPaint Paint { get { return XPaint.Graphics; } }
        public int DeviceDpi { get { return Graphics != null ? (int)Graphics.DpiX : 96; } }
        public float? ScaleFactor { get { return Graphics != null ? Graphics.DpiX / 96f : (float?)null; } }

        public void FillRectangle(Brush brush, Rectangle rect) { Graphics.FillRectangle(brush, rect); }
        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format) { Graphics.DrawString(text, font, brush, bounds, format); }
        /// <summary>
        /// Dispose is empty in this stub, so it releases nothing, while DevExpress's GraphicsCache
        /// frees the pens, brushes and fonts it keeps on Dispose.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Hands out a screen-compatible Graphics for measuring text; AddGraphics/ReleaseGraphics nest.</summary>
    public class GraphicsInfo
    {
        [ThreadStatic] static GraphicsInfo current;
        public static GraphicsInfo Default { get { return current ?? (current = new GraphicsInfo()); } }

        Bitmap bitmap;
        Graphics graphics;
        int lockCount;

        public Graphics Graphics { get { return graphics; } }

        public Graphics AddGraphics(Graphics g) { return AddGraphics(g, null); }
        public Graphics AddGraphics(Graphics g, object owner)
        {
            lockCount++;
            if (g != null && graphics == null) return g;
            if (graphics == null)
            {
                bitmap = new Bitmap(1, 1);
                graphics = System.Drawing.Graphics.FromImage(bitmap);
            }
            return graphics;
        }

        public void ReleaseGraphics()
        {
            if (lockCount > 0) lockCount--;
            if (lockCount == 0 && graphics != null)
            {
                graphics.Dispose();
                bitmap.Dispose();
                graphics = null;
                bitmap = null;
            }
        }
    }

    /// <summary>What a painter draws: bounds, state and the cache to draw into.</summary>
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e) { }
        public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
    }

    /// <summary>A one-pixel border painter.</summary>
    public class BorderPainter : ObjectPainter
    {
        public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e) { Rectangle r = e.Bounds; r.Inflate(1, 1); return r; }
    }

    /// <summary>Draws a button: background, border and caption, by state.</summary>
    public class ButtonObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            StyleObjectInfoArgs args = e as StyleObjectInfoArgs;
            AppearanceObject style = args?.Appearance ?? new AppearanceObject();
            if ((e.State & ObjectState.Pressed) != 0) DrawPressed(e, style);
            else DrawNormal(e, style);
            if ((e.State & ObjectState.Selected) != 0) DrawSelectedFrame(e);
            if (args != null && !string.IsNullOrEmpty(args.Caption))
            {
                Rectangle r = e.Bounds;
                if ((e.State & ObjectState.Pressed) != 0 && AllowShiftDisabledCaption) r.Offset(1, 1);
                using (Brush brush = new SolidBrush(style.GetForeColor().IsEmpty ? Color.Black : style.GetForeColor()))
                    DrawCaption(e, args.Caption, style.GetFont(), brush, r, style.GetStringFormat(new TextOptions(HorzAlignment.Center, VertAlignment.Center, WordWrap.NoWrap, Trimming.EllipsisCharacter)));
            }
        }
        protected virtual bool AllowShiftDisabledCaption { get { return false; } }
        protected virtual void DrawNormal(ObjectInfoArgs e, AppearanceObject style) { DrawNormal(e, e.Bounds, style); }
        protected virtual void DrawPressed(ObjectInfoArgs e, AppearanceObject style) { DrawPressed(e, e.Bounds, style); }
        protected virtual void DrawNormal(ObjectInfoArgs e, Rectangle r, AppearanceObject style)
        {
            using (Brush back = new SolidBrush(style.GetBackColor().IsEmpty ? SystemColors.Control : style.GetBackColor()))
                e.Cache.Paint.FillRectangle(e.Graphics, back, r);
        }
        protected virtual void DrawPressed(ObjectInfoArgs e, Rectangle r, AppearanceObject style) { DrawNormal(e, r, style); }
        protected virtual void DrawSelectedFrame(ObjectInfoArgs e) { }
        public virtual void DrawCaption(ObjectInfoArgs e, string caption, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            e.Graphics.DrawString(caption, font, brush, bounds, format);
        }
    }

    /// <summary>Painter arguments carrying an appearance and a caption.</summary>
    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public AppearanceObject Appearance { get; set; }
        public string Caption { get; set; }
    }

    public class FlatButtonObjectPainter : ButtonObjectPainter
    {
        protected override void DrawNormal(ObjectInfoArgs e, Rectangle r, AppearanceObject style)
        {
            Color border = style.GetBorderColor().IsEmpty ? SystemColors.ControlDark : style.GetBorderColor();
            using (Brush b = new SolidBrush(border))
                DrawFlatBounds(e, r, b, b);
            r.Inflate(-1, -1);
            base.DrawNormal(e, r, style);
        }
        /// <summary>Draws a one-pixel frame: left and top with the first brush, right and bottom with the second.</summary>
        public static void DrawFlatBounds(ObjectInfoArgs e, Rectangle r, Brush leftTop, Brush rightBottom)
        {
            e.Cache.Paint.FillRectangle(e.Graphics, leftTop, new Rectangle(r.X, r.Y, 1, r.Height));
            e.Cache.Paint.FillRectangle(e.Graphics, leftTop, new Rectangle(r.X, r.Y, r.Width, 1));
            e.Cache.Paint.FillRectangle(e.Graphics, rightBottom, new Rectangle(r.Right - 1, r.Y, 1, r.Height));
            e.Cache.Paint.FillRectangle(e.Graphics, rightBottom, new Rectangle(r.X, r.Bottom - 1, r.Width, 1));
        }
    }

    public class UltraFlatButtonObjectPainter : ButtonObjectPainter
    {
        protected override void DrawNormal(ObjectInfoArgs e, Rectangle r, AppearanceObject style)
        {
            bool hot = (e.State & (ObjectState.Hot | ObjectState.Pressed)) != 0;
            bool pressed = (e.State & ObjectState.Pressed) != 0;
            e.Cache.Paint.FillRectangle(e.Graphics, hot ? GetHotBackBrush(e, pressed) : GetNormalBackBrush(e), r);
            using (Pen pen = new Pen(hot ? GetHotBorderColor(e, pressed) : GetBorderColor(e)))
                e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
        }
        protected virtual Brush GetNormalBackBrush(ObjectInfoArgs e) { return SystemBrushes.Control; }
        protected virtual Brush GetHotBackBrush(ObjectInfoArgs e, bool pressed) { return pressed ? SystemBrushes.ControlDark : SystemBrushes.ControlLight; }
        protected virtual Color GetHotBorderColor(ObjectInfoArgs e, bool pressed) { return SystemColors.Highlight; }
        public virtual Color GetBorderColor(ObjectInfoArgs e) { return SystemColors.ControlDark; }
    }
}
