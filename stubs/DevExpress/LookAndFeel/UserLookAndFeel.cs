// Stand-in for DevExpress (DevExpress.LookAndFeel): look-and-feel settings; they keep what they are given and announce changes.
using System;
using System.ComponentModel;
using DevExpress.Utils.Drawing;

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// Each look-and-feel keeps its own skin name and style. Until it is given its own, a
    /// non-default instance reads the skin name from Default, and it reads Default's active style
    /// while UseDefaultLookAndFeel is set. Setting either value raises StyleChanged. Painter picks
    /// from one static table indexed by the active style, and each painter set creates its button
    /// painter the first time it is read.
    /// </summary>
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel(null);

        string skinName;
        LookAndFeelStyle style = LookAndFeelStyle.Skin;

        public UserLookAndFeel(object owner) { Owner = owner; }

        public object Owner { get; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public event EventHandler StyleChanged;

        public string SkinName
        {
            get { return skinName ?? (this != Default ? Default.SkinName : null); }
            set { skinName = value; OnStyleChanged(); }
        }
        public LookAndFeelStyle Style
        {
            get { return style; }
            set { style = value; UseDefaultLookAndFeel = false; OnStyleChanged(); }
        }
        public LookAndFeelStyle ActiveStyle { get { return UseDefaultLookAndFeel && this != Default ? Default.ActiveStyle : style; } }

        public void SetFlatStyle() { Style = LookAndFeelStyle.Flat; }

        /// <summary>The painters of this look-and-feel's active style.</summary>
        public BaseLookAndFeelPainters Painter { get { return LookAndFeelPainterHelper.GetPainter(this); } }

        protected internal void OnStyleChanged() { StyleChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Component that holds the application-wide look-and-feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }

    public static class LookAndFeelHelper
    {
        /// <summary>Tells every listener of the default look-and-feel to apply it again.</summary>
        public static void ForceDefaultLookAndFeelChanged() { UserLookAndFeel.Default.OnStyleChanged(); }
    }

    /// <summary>The painters a look-and-feel style draws with.</summary>
    public class BaseLookAndFeelPainters
    {
        ObjectPainter button;
        public BaseLookAndFeelPainters(UserLookAndFeel owner) { Owner = owner; }
        public UserLookAndFeel Owner { get; }
        public ObjectPainter Button { get { return button ?? (button = CreateButtonPainter()); } }
        protected virtual ObjectPainter CreateButtonPainter() { return new ButtonObjectPainter(); }
    }

    public class FlatLookAndFeelPainters : BaseLookAndFeelPainters
    {
        public FlatLookAndFeelPainters(UserLookAndFeel owner) : base(owner) { }
        protected override ObjectPainter CreateButtonPainter() { return new FlatButtonObjectPainter(); }
    }

    public class UltraFlatLookAndFeelPainters : BaseLookAndFeelPainters
    {
        public UltraFlatLookAndFeelPainters(UserLookAndFeel owner) : base(owner) { }
        protected override ObjectPainter CreateButtonPainter() { return new UltraFlatButtonObjectPainter(); }
    }

    /// <summary>The process-wide table of painters, one per LookAndFeelStyle (the client replaces entries through reflection).</summary>
    public class LookAndFeelPainterHelper
    {
        static BaseLookAndFeelPainters[] painters =
        {
            new FlatLookAndFeelPainters(null), new UltraFlatLookAndFeelPainters(null), new BaseLookAndFeelPainters(null),
            new BaseLookAndFeelPainters(null), new BaseLookAndFeelPainters(null)
        };

        public static BaseLookAndFeelPainters GetPainter(UserLookAndFeel lookAndFeel)
        {
            return painters[(int)(lookAndFeel ?? UserLookAndFeel.Default).ActiveStyle];
        }
    }
}
