// Stand-in for DevExpress (DevExpress.Utils.Svg): named color palettes for SVG images.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Svg
{
    public class SvgPalette
    {
        public List<SvgColor> Colors { get; } = new List<SvgColor>();
    }

    public class SvgColor
    {
        public SvgColor(string name, Color value) { Name = name; Value = value; }
        public string Name { get; set; }
        public Color Value { get; set; }
        /// <summary>The skin color this palette entry refers to.</summary>
        public string SkinColorId { get; set; }
    }

    public class SvgPaletteKey
    {
        public SvgPaletteKey(int index, string name) { Index = index; Name = name; }
        public int Index { get; }
        public string Name { get; }
        public override bool Equals(object obj) { SvgPaletteKey other = obj as SvgPaletteKey; return other != null && other.Index == Index && other.Name == Name; }
        public override int GetHashCode() { return Index ^ (Name ?? string.Empty).GetHashCode(); }
    }
}
