// Stand-in for DevExpress (DevExpress.Skins): skin registry; skins keep their palettes and elements, nothing is painted from them.
using System;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;

namespace DevExpress.Skins
{
    /// <summary>
    /// SkinManager.Default keeps one Skin for each pair of product id and skin name, created empty
    /// the first time it is asked for. Registered assemblies are only recorded. Skins, palette sets
    /// and elements likewise create an empty entry when a new name is first looked up, so whatever
    /// a caller sets on them is kept.
    /// </summary>
    public enum SkinProductId { Common, Editors, Bars, Docking, Grid, Tab, Form, Ribbon }

    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        static bool formSkinsEnabled;

        readonly List<Assembly> assemblies = new List<Assembly>();
        readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();

        public static void EnableFormSkins() { formSkinsEnabled = true; }

        public void RegisterAssembly(Assembly assembly)
        {
            if (assembly != null && !assemblies.Contains(assembly))
                assemblies.Add(assembly);
        }

        /// <summary>The skin of a product for the look-and-feel's skin name; one instance per pair.</summary>
        public Skin GetSkin(SkinProductId productId, UserLookAndFeel lookAndFeel)
        {
            string key = productId + "/" + (lookAndFeel ?? UserLookAndFeel.Default).SkinName;
            Skin skin;
            if (!skins.TryGetValue(key, out skin))
                skins[key] = skin = new Skin();
            return skin;
        }
    }

    public class Skin
    {
        public const string DefaultSkinPaletteName = "DefaultSkinPalette";

        readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        public SkinSvgPalettes SvgPalettes { get; } = new SkinSvgPalettes();
        public Dictionary<SvgPaletteKey, SvgPalette> CustomSvgPalettes { get; } = new Dictionary<SvgPaletteKey, SvgPalette>();

        public SkinElement this[string name]
        {
            get
            {
                SkinElement element;
                if (!elements.TryGetValue(name, out element))
                    elements[name] = element = new SkinElement();
                return element;
            }
        }
    }

    public class SkinSvgPalettes
    {
        readonly Dictionary<string, SvgPaletteSet> sets = new Dictionary<string, SvgPaletteSet>();
        public SvgPaletteSet this[string name]
        {
            get
            {
                SvgPaletteSet set;
                if (!sets.TryGetValue(name, out set))
                    sets[name] = set = new SvgPaletteSet();
                return set;
            }
        }
    }

    public class SvgPaletteSet
    {
        public SvgPalette CustomPalette { get; set; }
    }

    public class SkinElement
    {
        public SkinImage Image { get; } = new SkinImage();
    }

    public class SkinImage
    {
        public Dictionary<string, SvgPalette> SvgPalettes { get; } = new Dictionary<string, SvgPalette>();
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) { return SkinManager.Default.GetSkin(SkinProductId.Common, lookAndFeel); }
    }

    public static class DockingSkins
    {
        public const string SkinDockWindow = "DockWindow";
        public const string SkinFloatingWindow = "FloatingWindow";
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) { return SkinManager.Default.GetSkin(SkinProductId.Docking, lookAndFeel); }
    }
}
