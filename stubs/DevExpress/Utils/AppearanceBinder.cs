// Stand-in for DevExpress (DevExpress.Utils): applies an appearance's colors and font to the control it belongs to.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    internal static class AppearanceBinder
    {
        /// <summary>Keeps the control's BackColor, ForeColor and Font in step with the appearance's settings in force.</summary>
        public static void Bind(Control control, AppearanceObject appearance)
        {
            appearance.Changed += (s, e) => Apply(control, appearance);
        }

        public static void Apply(Control control, AppearanceObject appearance)
        {
            if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty)
            {
                if (appearance.BackColor.A == 255 || control.GetType().IsSubclassOf(typeof(ScrollableControl)) || control is Label || control is ButtonBase)
                    control.BackColor = appearance.BackColor;
            }
            if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty) control.ForeColor = appearance.ForeColor;
            if (appearance.Options.UseFont && appearance.GetFont() != null) control.Font = appearance.GetFont();
            control.Invalidate();
        }
    }
}
