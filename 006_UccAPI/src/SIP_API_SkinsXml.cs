/*
 * Reads a skin's UccSkin.xml with XmlSerializer into the XmlSkin, XmlSkinCategory, UccSkinFormat
 * and XmlSkinColor classes, then moves the palette colors and the formats into a UccSkin. After a
 * successful load, ApplyFormatDefaults completes the formats in two levels: the skin-wide
 * "default" format feeds each category's own "default" format, and that format feeds the other
 * formats of the category. CalculateColors then turns each format's string attributes into Color,
 * font size, style and hot spot values. SetCodedDefaults gives the same computed fields fixed
 * values without any XML, and UccKeyInfo holds a key's position and caption.
 */
using NLog;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Contains read functions for Skins and color / formatting  data
    /// </summary>
    internal class UccSkinXmlSettings
    {
        #region Init

        /// <summary>
        /// The defaults below are used whenever a format attribute is empty or cannot be parsed;
        /// highlight and disabled colors fall back to the foreground default, not to a color of
        /// their own.
        /// </summary>
        private static Logger m_logger = LogManager.GetCurrentClassLogger();
        private static Color defaultBackColor = Color.Black;
        private static Color defaultForeColor = Color.White;
        private static Color defaultBorderColor = Color.White;
        private static GraphicsUnit defaultGraphicsUnit = GraphicsUnit.Point;
        private static float defaultFontSize = 12.0f;
        private static string defaultFont = "Arial";
        private static int defaultHotSpotX = 0;
        private static int defaultHotSpotY = 0;
        /// <summary>
        /// de-DE is used because its decimal separator is a comma, which matches the dot-to-comma
        /// replacement in CalculateFontSize, so font sizes parse the same whatever culture the
        /// machine runs under.
        /// </summary>
        private static CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture("de-DE");

        #endregion

        #region Load and Store XML

        /// <summary>
        /// This functions loads system color settings and element formating settings from UccSkin.xml and and stores them in current existing or created instances of UccSkinCategory and UccSkinElementFormat
        /// The xml contains of a set of colors styles for element formatting and a list of elements. The xml is stored in subfolders for several 
        /// skins, e.g. Common, Default, and for a list of devices for these skins.
        /// </summary>
        /// <param name="panelContentXmlFilePath"></param>
        /// <returns>Success</returns>
        internal static bool LoadColorsAndFonts(string panelContentXmlFilePath, UccSkin uccSkin)
        {
            // Every failure path returns false before ApplyFormatDefaults runs, so a skin whose
            // XML is missing or broken keeps formats whose computed fields are not filled; any
            // exception from reading, deserializing or merging is logged and reported as false.
            try
            {
                // An empty path returns false without logging, unlike a path to a file that does
                // not exist.
                if (string.IsNullOrEmpty(panelContentXmlFilePath))
                {
                    return false;
                }

                if (!File.Exists(panelContentXmlFilePath))
                {
                    m_logger.Error("File not found: {0}", panelContentXmlFilePath);
                    return false;
                }

                XmlSkin xmlSkin = null;
                var xmlSerializer = new XmlSerializer(typeof(XmlSkin)); //Ein Objekt vom Typ XmlSkin für die Deserialisierung
                using (TextReader reader = new StreamReader(panelContentXmlFilePath, Encoding.UTF8))
                {
                    xmlSkin = (XmlSkin)xmlSerializer.Deserialize(reader);
                }

                if (xmlSkin == null)
                {
                    m_logger.Error("Loading skin settings from {0} failed.", panelContentXmlFilePath);
                    return false;
                }

                //Farben in das Dictionary des SkinManagers einfügen
                if (xmlSkin.SkinPalette != null)
                {
                    // Each palette entry keeps its raw Value and gets the parsed Color attached
                    // before it is handed to the skin, so later lookups by name need no parsing;
                    // for example Value "0,128,255" yields R=0, G=128, B=255.
                    foreach (XmlSkinColor color in xmlSkin.SkinPalette.SvgColors)
                    {
                        color.Color = ColorFromString(color.Value);
                        uccSkin.AddColor(color);
                    }
                }
                else
                {
                    // A missing palette is only logged: the categories are still merged and the
                    // load can still return true.
                    m_logger.Error("Skin does not contain SVG Palette. " + panelContentXmlFilePath);
                }

                //Gespeicherte Formate in die alten Strukturen zurück kopieren.
                if (xmlSkin.SkinCategories != null)
                {
                    foreach (XmlSkinCategory category in xmlSkin.SkinCategories)
                    {
                        // Categories without a name are skipped. Names are lower-cased, so
                        // "Buttons" and "buttons" in the file merge into one category, and both
                        // also merge into a category LoadSkins already created from a folder of
                        // that name.
                        if (!string.IsNullOrEmpty(category.Name))
                        {
                            string categoryName = category.Name.ToLower();
                            UccSkinCategory existingCategory = uccSkin.GetCategory(categoryName);

                            if (existingCategory == null)
                            {
                                existingCategory = new UccSkinCategory(categoryName);
                                uccSkin.AddCategory(existingCategory);
                            }

                            // Formats are added as deserialized, with only their string attributes
                            // set; their computed fields are filled later by ApplyFormatDefaults.
                            foreach (UccSkinFormat format in category.SkinFormats)
                            {
                                existingCategory.AddFormat(format);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("LoadColorsAndFonts", ex);
                return false;
            }

            // Reached only when the whole merge succeeded.
            ApplyFormatDefaults(uccSkin);

            return true;
        }

        /// <summary>
        /// Defaults for formats und werte ausfüllen und colors berechnen, so das leere schritzwerte in der Definitionsdatei nicht zu leeren Farbwerten führen
        /// </summary>
        private static void ApplyFormatDefaults(UccSkin uccSkin)
        {
            // Order matters: the skin-wide default must be completed first, then each category
            // default, then the category's other formats, because each level copies its empty
            // attributes from the level above. Exceptions are swallowed, so a failure part-way
            // leaves the remaining formats with unset computed fields.
            try
            {
                UccSkinCategory defaultCategory = uccSkin.GetCategory("default");
                if (defaultCategory == null)
                {
                    defaultCategory = new UccSkinCategory("default");
                    uccSkin.AddCategory(defaultCategory);
                }

                UccSkinFormat defaultFormat = defaultCategory.GetFormat("default");
                if (defaultFormat == null)
                {
                    defaultFormat = new UccSkinFormat();
                    defaultFormat.Name = "default";
                    defaultCategory.AddFormat(defaultFormat);
                }

                // The skin-wide default has no parent, so its empty attributes are not copied from
                // anywhere and CalculateColors gives them the coded defaults; for example an empty
                // BackColor becomes black and an empty FontSize 12 points.
                CalculateColors(uccSkin, defaultFormat);

                foreach (UccSkinCategory category in uccSkin.Categories)
                {
                    // The default category's other formats inherit from the skin's default
                    // format, which was completed above.
                    if (category.Name.ToLower() == "default")
                    {
                        foreach (UccSkinFormat format in category.Formats)
                        {
                            // Reference comparison: the format completed above must not be
                            // recalculated against itself.
                            if (format == defaultFormat)
                            {
                                continue;
                            }

                            UpdateFormatFromDefault(format, defaultFormat);
                            CalculateColors(uccSkin, format);
                        }
                        continue;
                    }

                    // Every other category gets its own "default" format, created empty when the
                    // XML has none, so that it inherits everything from the skin-wide default.
                    UccSkinFormat categoryFormat = category.GetFormat("default");
                    if (categoryFormat == null)
                    {
                        categoryFormat = new UccSkinFormat();
                        categoryFormat.Name = "default";
                        category.AddFormat(categoryFormat);
                    }

                    UpdateFormatFromDefault(categoryFormat, defaultFormat);
                    CalculateColors(uccSkin, categoryFormat);

                    // Example: skin default ForeColor "White", category default ForeColor "Red",
                    // and a format without ForeColor; the format copies "Red" from its category
                    // default, not "White".
                    foreach (UccSkinFormat format in category.Formats)
                    {
                        // The category default matched case-insensitively here was already
                        // completed above and is skipped.
                        if (format.Name.ToLower() == "default")
                        {
                            continue;
                        }

                        UpdateFormatFromDefault(format, categoryFormat);
                        CalculateColors(uccSkin, format);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Berechnet die interne Farbe aus dem HTML-String
        /// </summary>
        private static void CalculateColor(UccSkin uccSkin, string htmlColor, ref Color color, Color defaultColor)
        {
            // Resolution order: an empty string gives the passed default; a palette name known to
            // the skin gives that palette color; otherwise the string is parsed as an HTML color
            // such as "#FF8000" or a known color name. If the parse throws, the error is logged
            // and color keeps the value the palette lookup assigned to its out parameter.
            if (string.IsNullOrEmpty(htmlColor))
            {
                color = defaultColor;
                return;
            }

            if (uccSkin.GetColorOrDefault(htmlColor, defaultColor, out color))
            {
                return;
            }


            try
            {
                if (!string.IsNullOrEmpty(htmlColor))
                {
                    color = ColorTranslator.FromHtml(htmlColor);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("CalculateColor: " + htmlColor, ex);

            }
        }

        /// <summary>
        /// Accepts three forms: HTML values starting with "#", decimal "R,G,B" triples such as
        /// "255,128,0", and color names passed to Color.FromName. Empty input and any exception,
        /// for example a component that is not a number or lies outside 0 to 255, give Color.Empty.
        /// </summary>
        public static Color ColorFromString(string htmlColor)
        {
            try
            {
                if (string.IsNullOrEmpty(htmlColor))
                {
                    return Color.Empty;
                }

                if (htmlColor[0] == '#')
                {
                    return ColorTranslator.FromHtml(htmlColor);
                }

                // A comma-separated value with two or four parts falls through to Color.Empty
                // instead of being tried as a name.
                if (htmlColor.Contains(','))
                {
                    string[] temp = htmlColor.Split(',');

                    if (temp != null && temp.Length == 3)
                    {
                        int r = int.Parse(temp[0]);
                        int g = int.Parse(temp[1]);
                        int b = int.Parse(temp[2]);
                        return Color.FromArgb(r, g, b);
                    }
                }
                else
                {
                    return Color.FromName(htmlColor);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("ColorFromString: " + htmlColor, ex);
            }

            return Color.Empty;
        }

        /// <summary>
        /// Berechnet die interne Schriftgröße  und Einheit aus dem String
        /// </summary>
        private static void CalculateFontSize(string fontSizeString, ref float fontSize, ref GraphicsUnit fontUnit)
        {
            // Empty input yields 12 points.
            if (string.IsNullOrEmpty(fontSizeString))
            {
                fontSize = defaultFontSize;
                fontUnit = defaultGraphicsUnit;
                return;
            }

            // Dots become commas so that both "10.5" and "10,5" parse as 10.5 under the de-DE
            // culture used below.
            fontSizeString = fontSizeString.Replace('.', ','); //Korrektur aufgrund SP-11057
            // Example: "10.5px" becomes "10,5px", the unit is Pixel and "10,5" parses to 10.5. The
            // suffix checks are case-sensitive: "10PT" takes the else branch with unit Point, and
            // its number "10PT" then fails to parse and becomes 12.
            if (fontSizeString.EndsWith("pt"))
            {
                fontUnit = GraphicsUnit.Point;
                int pos = fontSizeString.IndexOf("pt");
                fontSizeString = fontSizeString.Substring(0, pos);
            }
            else if (fontSizeString.EndsWith("px"))
            {
                fontUnit = GraphicsUnit.Pixel;
                int pos = fontSizeString.IndexOf("px");
                fontSizeString = fontSizeString.Substring(0, pos);
            }
            else
            {
                //Point
                fontUnit = GraphicsUnit.Point;
            }

            // On a parse failure only the size is reset to 12; the unit chosen from the suffix is
            // kept.
            if (!float.TryParse(fontSizeString, NumberStyles.Float, cultureInfo, out fontSize))
            {
                fontSize = defaultFontSize;
            }
        }

        /// <summary>
        /// Copiert die Werte, der Default-Format-Definition für einzelne Einträge in andere Formatdefinitionen, wenn die Einträge leer sind.
        /// </summary>
        private static void UpdateFormatFromDefault(UccSkinFormat format, UccSkinFormat defaultFormat)
        {
            // Copies only the raw string attributes, never Name or any computed field, so
            // CalculateColors must run afterwards for the copied values to take effect. Null and
            // empty both count as missing.
            if (string.IsNullOrEmpty(format.BackColorString))
            {
                format.BackColorString = defaultFormat.BackColorString;
            }
            if (string.IsNullOrEmpty(format.ForeColorString))
            {
                format.ForeColorString = defaultFormat.ForeColorString;
            }
            if (string.IsNullOrEmpty(format.DisabledColorString))
            {
                format.DisabledColorString = defaultFormat.DisabledColorString;
            }
            if (string.IsNullOrEmpty(format.HighlightColorString))
            {
                format.HighlightColorString = defaultFormat.HighlightColorString;
            }
            if (string.IsNullOrEmpty(format.BorderColorString))
            {
                format.BorderColorString = defaultFormat.BorderColorString;
            }
            if (string.IsNullOrEmpty(format.Font))
            {
                format.Font = defaultFormat.Font;
            }
            if (string.IsNullOrEmpty(format.FontSizeString))
            {
                format.FontSizeString = defaultFormat.FontSizeString;
            }
            if (string.IsNullOrEmpty(format.BoldString))
            {
                format.BoldString = defaultFormat.BoldString;
            }
            if (string.IsNullOrEmpty(format.ItalicString))
            {
                format.ItalicString = defaultFormat.ItalicString;
            }
            if (string.IsNullOrEmpty(format.HotSpotXString))
            {
                format.HotSpotXString = defaultFormat.HotSpotXString;
            }
            if (string.IsNullOrEmpty(format.HotSpotYString))
            {
                format.HotSpotYString = defaultFormat.HotSpotYString;
            }
        }

        /// <summary>
        /// Berechnet die internen Farbwerte aus den String-Werten der Farben
        /// </summary>
        private static void CalculateColors(UccSkin uccSkin, UccSkinFormat format)
        {
            // Each string is resolved on its own; highlight and disabled colors fall back to the
            // foreground default (white), not to this format's ForeColor.
            CalculateColor(uccSkin, format.BackColorString, ref format.BackColor, defaultBackColor);
            CalculateColor(uccSkin, format.ForeColorString, ref format.ForeColor, defaultForeColor);
            CalculateColor(uccSkin, format.HighlightColorString, ref format.HighLightColor, defaultForeColor);
            CalculateColor(uccSkin, format.DisabledColorString, ref format.DisabledColor, defaultForeColor);
            CalculateColor(uccSkin, format.BorderColorString, ref format.BorderColor, defaultBorderColor);
            CalculateFontSize(format.FontSizeString, ref format.FontSizeUnscaled, ref format.FontUnit);
            // Only the exact lower-case string "true" turns bold or italic on; "True" or "1" count
            // as false.
            format.Bold = format.BoldString == "true";
            format.Italic = format.ItalicString == "true";

            // Style is rebuilt from Regular on every call, so recalculating a format cannot keep a
            // flag that was removed.
            format.Style = FontStyle.Regular;
            if (format.Bold)
            {
                format.Style |= FontStyle.Bold;
            }
            if (format.Italic)
            {
                format.Style |= FontStyle.Italic;
            }

            // Parsed with the current culture; null, empty or non-integer values such as "3.5"
            // give 0.
            if (!int.TryParse(format.HotSpotXString, out format.HotSpotX))
            {
                format.HotSpotX = defaultHotSpotX;
            }
            if (!int.TryParse(format.HotSpotYString, out format.HotSpotY))
            {
                format.HotSpotY = defaultHotSpotY;
            }
        }

        /// <summary>
        /// Diese Funktion soll statt vorhandender Schemen und Formate im XML (optional) gesetzt werden, um das Programm auch dann zu unterstützen, wenn keine XML-Datei gefunden wurde.
        /// </summary>
        internal static void SetCodedDefaults(UccSkinFormat format)
        {
            // Sets only the computed fields and Font; the string attributes stay as they are, so a
            // later CalculateColors call on this format would overwrite these values from its
            // strings.
            format.BackColor = defaultBackColor;
            format.ForeColor = defaultForeColor;
            format.BorderColor = defaultBorderColor;
            format.DisabledColor = defaultForeColor;
            format.HighLightColor = defaultForeColor;
            format.Font = defaultFont;
            format.FontSizeUnscaled = defaultFontSize;
            format.FontUnit = defaultGraphicsUnit;
            format.Bold = false;
            format.Italic = false;
            format.Style = FontStyle.Regular;
            format.HotSpotX = defaultHotSpotX;
            format.HotSpotY = defaultHotSpotY;
        }

        #endregion Load and Store

    }

    /// <summary>
    /// XML
    /// </summary>
    [XmlRoot(ElementName = "Skin")]
    public class XmlSkin
    {
        /// <summary>
        /// Maps the root &lt;Skin&gt; element: &lt;SvgPalette&gt; holds the colors, and each
        /// &lt;SkinCategory&gt; appears as a repeated direct child with no wrapping list element.
        /// </summary>
        [XmlElement("SvgPalette")]
        public XmlSkinPalette SkinPalette { get; set; }

        [XmlElement("SkinCategory")]
        public System.Collections.Generic.List<XmlSkinCategory> SkinCategories { get; set; }
    }

    /// <summary>
    /// One &lt;SkinCategory Name="..."&gt; element whose repeated &lt;SkinFormat&gt; children
    /// deserialize straight into UccSkinFormat.
    /// </summary>
    public class XmlSkinCategory
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("SkinFormat")]
        public System.Collections.Generic.List<UccSkinFormat> SkinFormats { get; set; }
    }

    /// <summary>
    /// This class contains formating definitions like font color and font sizes. The class is exended with colors and sizes as data types and can so be used also in the drawing code.
    /// </summary>
    public class UccSkinFormat
    {
        /// <summary>
        /// The string properties mirror the XML attributes as written; the [XmlIgnore] members
        /// below are derived from them by CalculateColors or set by SetCodedDefaults and are never
        /// serialized.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("ForeColor")]
        public string ForeColorString { get; set; }

        [XmlAttribute("HighlightColor")]
        public string HighlightColorString { get; set; }

        [XmlAttribute("DisabledColor")]
        public string DisabledColorString { get; set; }

        [XmlAttribute("BackColor")]
        public string BackColorString { get; set; }

        [XmlAttribute("BorderColor")]
        public string BorderColorString { get; set; }

        [XmlAttribute("Font")]
        public string Font { get; set; }

        [XmlAttribute("FontSize")]
        public string FontSizeString { get; set; }

        [XmlAttribute("Bold")]
        public string BoldString { get; set; }

        [XmlAttribute("Italic")]
        public string ItalicString { get; set; }

        [XmlAttribute("HotSpotX")]
        public string HotSpotXString { get; set; }

        [XmlAttribute("HotSpotY")]
        public string HotSpotYString { get; set; }

        /// <summary>
        /// These are public fields rather than properties so that CalculateColors can pass them by
        /// ref and out.
        /// </summary>
        [XmlIgnore]
        public Color BackColor;

        [XmlIgnore]
        public Color ForeColor;

        [XmlIgnore]
        public Color HighLightColor;

        [XmlIgnore]
        public Color DisabledColor;

        [XmlIgnore]
        public Color BorderColor;

        /// <summary>
        /// Size as read from the file, before zoom or DPI scaling.
        /// </summary>
        [XmlIgnore]
        public float FontSizeUnscaled;

        /// <summary>
        /// Point sizes are multiplied only by the zoom factor, since GDI+ converts points to pixels
        /// using the device resolution itself; pixel sizes also get the DPI factor. Example: 10
        /// with zoom 1.5 and DPI factor 1.25 gives 15 for points and 18.75 for pixels.
        /// </summary>
        [XmlIgnore]
        public float FontSize
        {
            get
            {
                if (FontUnit == GraphicsUnit.Point)
                {
                    return (FontSizeUnscaled * UccSkinManager.ZoomFactor);
                }
                else
                {
                    return (FontSizeUnscaled * UccSkinManager.UpScaleFactor);
                }
            }
        }

        [XmlIgnore]
        public GraphicsUnit FontUnit;

        [XmlIgnore]
        public FontStyle Style;

        [XmlIgnore]
        public bool Bold;

        [XmlIgnore]
        public bool Italic;

        [XmlIgnore]
        public int HotSpotX;

        [XmlIgnore]
        public int HotSpotY;

        /// <summary>
        /// A new Point is built on every read from the two parsed fields.
        /// </summary>
        [XmlIgnore]
        public Point HotSpot => new Point(HotSpotX, HotSpotY);
    }

    /// <summary>
    /// One &lt;SvgPalette&gt; element; its colors are repeated &lt;SvgColor&gt; children.
    /// </summary>
    public class XmlSkinPalette
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("SvgColor")]
        public System.Collections.Generic.List<XmlSkinColor> SvgColors { get; set; }
    }

    /// <summary>
    /// Name and Value come from the XML; Color is filled from Value by LoadColorsAndFonts and is
    /// not serialized.
    /// </summary>
    public class XmlSkinColor
    {
        [XmlIgnore]
        public Color Color;

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Hilfsklasse. Beinhaltet Definitionen zu einem Key-Element auf dem IP Phone Screen
    /// </summary>
    internal class UccKeyInfo
    {
        /// <summary>
        /// Row and column are fixed at construction; the caption, key id and color can be changed
        /// afterwards.
        /// </summary>
        private readonly int m_row;
        private readonly int m_column;

        internal UccKeyInfo(int row, int column)
        {
            m_row = row;
            m_column = column;
        }

        internal string Caption { get; set; }
        internal string FunctionKeyId { get; set; }
        internal UccSnomD7Color Color { get; set; }
        internal int Column => m_column;
        internal int Row => m_row;
    }
}
