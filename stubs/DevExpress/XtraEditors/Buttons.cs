// Stand-in for DevExpress (DevExpress.XtraEditors): SimpleButton (a Button; in the Flat and UltraFlat looks it is
// drawn by the look-and-feel's button painter) and DropDownButton.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Derives from the WinForms Button in this stub, whereas DevExpress's SimpleButton derives
    /// from its own control base classes, not from Button.
    /// </summary>
    public class SimpleButton : Button
    {
        string toolTip;
        bool allowFocus = true;
        bool hot, pressed;
        ImageLocation imageLocation;

        public SimpleButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            LookAndFeel = new UserLookAndFeel(this);
            LookAndFeel.StyleChanged += (s, e) => Invalidate();
            AppearanceBinder.Bind(this, Appearance);
            Appearance.Changed += (s, e) => ApplyTextOptions();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTipController.DefaultController.SetToolTip(this, value); }
        }

        /// <summary>Whether the button can take the keyboard focus.</summary>
        public bool AllowFocus
        {
            get { return allowFocus; }
            set { allowFocus = value; SetStyle(ControlStyles.Selectable, value); TabStop = value; }
        }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                switch (value)
                {
                    case ImageLocation.TopCenter: ImageAlign = ContentAlignment.TopCenter; TextImageRelation = TextImageRelation.ImageAboveText; break;
                    case ImageLocation.MiddleCenter: ImageAlign = ContentAlignment.MiddleCenter; TextImageRelation = TextImageRelation.Overlay; break;
                    case ImageLocation.MiddleRight: ImageAlign = ContentAlignment.MiddleRight; TextImageRelation = TextImageRelation.TextBeforeImage; break;
                    case ImageLocation.BottomCenter: ImageAlign = ContentAlignment.BottomCenter; TextImageRelation = TextImageRelation.TextAboveImage; break;
                    default: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; break;
                }
            }
        }

        void ApplyTextOptions()
        {
            if (!Appearance.Options.UseTextOptions) return;
            HorzAlignment h = Appearance.TextOptions.HAlignment;
            TextAlign = h == HorzAlignment.Near ? ContentAlignment.MiddleLeft : h == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
        }

        bool UsesPainter { get { return !LookAndFeel.UseDefaultLookAndFeel && (LookAndFeel.Style == LookAndFeelStyle.Flat || LookAndFeel.Style == LookAndFeelStyle.UltraFlat); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Unlike DevExpress, which draws each button with its own skin or style painter, this
            // stub leaves drawing to the WinForms Button unless a non-default Flat or UltraFlat
            // look-and-feel is set.
            if (!UsesPainter) { base.OnPaint(e); return; }
            AppearanceObject style = (AppearanceObject)Appearance.Clone();
            if (!style.Options.UseBackColor) style.BackColor = BackColor;
            if (!style.Options.UseForeColor) style.ForeColor = ForeColor;
            if (!style.Options.UseFont) style.Font = Font;
            ObjectState state = !Enabled ? ObjectState.Disabled : pressed ? ObjectState.Pressed : hot ? ObjectState.Hot : ObjectState.Normal;
            if (Focused && ShowFocusCues) state |= ObjectState.Selected;
            using (GraphicsCache cache = new GraphicsCache(e.Graphics))
                LookAndFeel.Painter.Button.DrawObject(new StyleObjectInfoArgs { Cache = cache, Bounds = ClientRectangle, State = state, Appearance = style, Caption = Text });
            // On this path the image is always centered over the caption and ImageLocation is
            // ignored, unlike DevExpress, which places the image by its location setting.
            if (Image != null)
                e.Graphics.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
        }

        protected override void OnMouseEnter(EventArgs e) { hot = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { hot = false; pressed = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { if (e.Button == MouseButtons.Left) { pressed = true; Invalidate(); } base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }
    }

    /// <summary>
    /// Empty in this stub: it has no drop-down arrow and no DropDownControl, unlike DevExpress's
    /// DropDownButton.
    /// </summary>
    public class DropDownButton : SimpleButton
    {
    }
}
