/*
 * A panel that paints itself and draws a rectangle around its client area in BorderColor with a
 * pen BorderSize wide; with the default transparent colour the border is not visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UcClient {
    public class PanelWithBorderColor : Panel {

        public Color BorderColor { get; set; } = Color.Transparent;

        public int BorderSize { get; set; } = 1;

        public PanelWithBorderColor() : base() {
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e) {
            try {
                base.OnPaint(e);

                using(var Pen = new Pen(this.BorderColor, BorderSize)) {
                    // Subtracting one from width and height keeps the right and bottom edges
                    // inside the client area.
                    e.Graphics.DrawRectangle(Pen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                }
            }
            catch(Exception) {
                
            }
        }
    }
}
