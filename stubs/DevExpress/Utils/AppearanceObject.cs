// Stand-in for DevExpress (DevExpress.Utils): appearance settings (colors, font, text options) that a control applies to itself.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace DevExpress.Utils
{
    /// <summary>Which settings of an appearance are in force.</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
    }

    public class TextOptions
    {
        public TextOptions() { }
        public TextOptions(HorzAlignment hAlignment, VertAlignment vAlignment, WordWrap wordWrap, Trimming trimming)
        {
            HAlignment = hAlignment;
            VAlignment = vAlignment;
            WordWrap = wordWrap;
            Trimming = trimming;
        }
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }
        public bool RightToLeft { get; set; }

        public void Assign(TextOptions source)
        {
            HAlignment = source.HAlignment;
            VAlignment = source.VAlignment;
            WordWrap = source.WordWrap;
            Trimming = source.Trimming;
            HotkeyPrefix = source.HotkeyPrefix;
            RightToLeft = source.RightToLeft;
        }

        /// <summary>A StringFormat for these options; Default values fall back to the given defaults.</summary>
        public StringFormat GetStringFormat(TextOptions defaults)
        {
            StringFormat format = new StringFormat(StringFormat.GenericDefault);
            HorzAlignment h = HAlignment == HorzAlignment.Default && defaults != null ? defaults.HAlignment : HAlignment;
            VertAlignment v = VAlignment == VertAlignment.Default && defaults != null ? defaults.VAlignment : VAlignment;
            WordWrap w = WordWrap == WordWrap.Default && defaults != null ? defaults.WordWrap : WordWrap;
            Trimming t = Trimming == Trimming.Default && defaults != null ? defaults.Trimming : Trimming;
            HKeyPrefix p = HotkeyPrefix == HKeyPrefix.Default && defaults != null ? defaults.HotkeyPrefix : HotkeyPrefix;
            format.Alignment = h == HorzAlignment.Center ? StringAlignment.Center : h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = v == VertAlignment.Top ? StringAlignment.Near : v == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (w != WordWrap.Wrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            if (RightToLeft)
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            switch (t)
            {
                case Trimming.None: format.Trimming = StringTrimming.None; break;
                case Trimming.Word: format.Trimming = StringTrimming.Word; break;
                case Trimming.EllipsisCharacter: format.Trimming = StringTrimming.EllipsisCharacter; break;
                case Trimming.EllipsisWord: format.Trimming = StringTrimming.EllipsisWord; break;
                case Trimming.EllipsisPath: format.Trimming = StringTrimming.EllipsisPath; break;
                default: format.Trimming = StringTrimming.Character; break;
            }
            format.HotkeyPrefix = p == HKeyPrefix.Show ? System.Drawing.Text.HotkeyPrefix.Show : p == HKeyPrefix.Hide ? System.Drawing.Text.HotkeyPrefix.Hide : System.Drawing.Text.HotkeyPrefix.None;
            return format;
        }
    }

    /// <summary>
    /// Colors, font, image and text options of a control or a part of it. A value that is not set
    /// falls back to the parent appearance, then to the defaults. Setting a value raises Changed.
    /// </summary>
    public class AppearanceObject : ICloneable
    {
        static Font defaultFont;
        public static Font DefaultFont
        {
            get { return defaultFont ?? System.Windows.Forms.Control.DefaultFont; }
            set { defaultFont = value; }
        }
        public static Font DefaultMenuFont { get; set; }
        /// <summary>Whether the program chose the default font of its forms.</summary>
        internal static bool HasDefaultFont { get { return defaultFont != null; } }

        AppearanceObject parentAppearance;
        Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        Font font;
        Image image;
        LinearGradientMode gradientMode = LinearGradientMode.Horizontal;

        public AppearanceObject() { }
        public AppearanceObject(AppearanceObject parentAppearance) { this.parentAppearance = parentAppearance; }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceObject ParentAppearance { get { return parentAppearance; } }

        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Options.UseBorderColor = true; OnChanged(); } }
        public Font Font { get { return GetFont(); } set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; Options.UseImage = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get { return gradientMode; } set { gradientMode = value; OnChanged(); } }
        public HorzAlignment HAlignment { get { return TextOptions.HAlignment; } }

        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public Color GetBackColor() { return !backColor.IsEmpty || parentAppearance == null ? backColor : parentAppearance.GetBackColor(); }
        public Color GetBackColor2() { return !backColor2.IsEmpty || parentAppearance == null ? backColor2 : parentAppearance.GetBackColor2(); }
        public Color GetForeColor() { return !foreColor.IsEmpty || parentAppearance == null ? foreColor : parentAppearance.GetForeColor(); }
        public Color GetBorderColor() { return !borderColor.IsEmpty || parentAppearance == null ? borderColor : parentAppearance.GetBorderColor(); }
        public Font GetFont() { return font ?? (parentAppearance != null ? parentAppearance.GetFont() : DefaultFont); }
        public Image GetImage() { return image ?? parentAppearance?.GetImage(); }
        public LinearGradientMode GetGradientMode() { return gradientMode; }
        public TextOptions GetTextOptions() { return Options.UseTextOptions || parentAppearance == null ? TextOptions : parentAppearance.GetTextOptions(); }

        public StringFormat GetStringFormat() { return GetStringFormat(null); }
        public StringFormat GetStringFormat(TextOptions defaultOptions) { return GetTextOptions().GetStringFormat(defaultOptions); }

        public virtual void Assign(AppearanceObject source)
        {
            backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor; borderColor = source.borderColor;
            font = source.font; image = source.image; gradientMode = source.gradientMode;
            parentAppearance = source.parentAppearance;
            Options.UseBackColor = source.Options.UseBackColor; Options.UseForeColor = source.Options.UseForeColor;
            Options.UseBorderColor = source.Options.UseBorderColor; Options.UseFont = source.Options.UseFont;
            Options.UseTextOptions = source.Options.UseTextOptions; Options.UseImage = source.Options.UseImage;
            TextOptions.Assign(source.TextOptions);
            OnChanged();
        }

        public virtual object Clone()
        {
            AppearanceObject copy = (AppearanceObject)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }

        public bool IsEqual(AppearanceObject other)
        {
            if (other == null) return false;
            TextOptions a = GetTextOptions(), b = other.GetTextOptions();
            return GetBackColor() == other.GetBackColor() && GetBackColor2() == other.GetBackColor2() && GetForeColor() == other.GetForeColor()
                && GetBorderColor() == other.GetBorderColor() && Equals(GetFont(), other.GetFont()) && GetImage() == other.GetImage()
                && gradientMode == other.gradientMode && a.HAlignment == b.HAlignment && a.VAlignment == b.VAlignment
                && a.WordWrap == b.WordWrap && a.Trimming == b.Trimming && a.HotkeyPrefix == b.HotkeyPrefix && a.RightToLeft == b.RightToLeft;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject parentAppearance) : base(parentAppearance) { }
    }

    public class FrozenAppearance : AppearanceObject
    {
        public FrozenAppearance() { }
        public FrozenAppearance(AppearanceObject source) { Assign(source); }
    }
}
