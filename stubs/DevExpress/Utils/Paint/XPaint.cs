// Stand-in for DevExpress (DevExpress.Utils.Paint): the paint helper that draws onto a Graphics.
using System.Drawing;

namespace DevExpress.Utils.Paint
{
    public class XPaint
    {
        public static XPaint Graphics { get; } = new XPaint();
        public virtual void FillRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r) { g.FillRectangle(brush, r); }
    }
}
