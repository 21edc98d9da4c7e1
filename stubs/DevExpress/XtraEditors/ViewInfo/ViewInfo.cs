// Stand-in for DevExpress (DevExpress.XtraEditors.ViewInfo): an editor's layout (bounds, text area) and measuring.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(BaseEdit owner) { OwnerEdit = owner; }
        public BaseEdit OwnerEdit { get; }
        public Rectangle Bounds { get { return OwnerEdit.ClientRectangle; } }
        public Rectangle ClientRect { get { return OwnerEdit.ContentBounds; } }
        public ObjectPainter BorderPainter { get { return OwnerEdit.Properties.BorderStyle == Controls.BorderStyles.NoBorder ? new ObjectPainter() : new BorderPainter(); } }
    }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        public TextEditViewInfo(TextEdit owner) : base(owner) { }
        /// <summary>The bounds of the text box inside the editor.</summary>
        public Rectangle MaskBoxRect
        {
            get
            {
                Control box = ((TextEdit)OwnerEdit).MaskBox;
                return box.Bounds;
            }
        }
    }

    public class MemoEditViewInfo : TextEditViewInfo
    {
        public MemoEditViewInfo(MemoEdit owner) : base(owner) { }

        /// <summary>The height the memo's text needs when wrapped at the given width.</summary>
        public int CalcHeight(GraphicsCache cache, int width)
        {
            string text = OwnerEdit.Text;
            if (string.IsNullOrEmpty(text)) text = " ";
            if (text.EndsWith("\n")) text += " ";
            Size size = TextRenderer.MeasureText(cache.Graphics, text, OwnerEdit.Font, new Size(Math.Max(1, width), int.MaxValue),
                TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl | TextFormatFlags.NoPadding);
            return size.Height + 4;
        }
    }
}
