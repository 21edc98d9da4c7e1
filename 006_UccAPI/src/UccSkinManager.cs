/*
 * Holds process-wide skin state in static fields: every skin found under the application's "skins"
 * folder, the selected skin, the shared "common" skin, and the zoom and DPI factors used for
 * scaling. LoadSkins must run first; it builds one UccSkin per folder and one category per
 * subfolder with its image files as elements, then reads each skin's UccSkin.xml for colors and
 * formats. Image and color lookups try the selected skin and then the common skin, while format
 * lookups fall back within the selected skin and finally to a coded default format. Brushes and
 * pens are cached per color and shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace UccAPI
{
    /// <summary>
    /// Verwaltet die verfügbaren Skins, Farben und Skalierungsfaktoren
    /// </summary>
    public class UccSkinManager
    {
        #region structs

        /// <summary>
        /// The dictionary is keyed by lower-cased folder name and includes "common"; the name list
        /// keeps the folder names in their original case and leaves "common" out.
        /// </summary>
        private static Dictionary<string, UccSkin> m_skinsDictionary;
        private static List<string> m_skinNames;
        private static UccSkin m_selectedSkin = null;
        private static UccSkin m_commonSkin = null;
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// m_upScaleFactor is kept equal to DPI factor × zoom factor by both setters, so reads
        /// never need to recompute it.
        /// </summary>
        private static float m_zoomFactor = 1f;
        private static float m_dpiFactor = 1f;
        private static float m_upScaleFactor = 1f;

        public static float ZoomFactor
        {
            get => m_zoomFactor;
            set
            {
                m_zoomFactor = value;
                m_upScaleFactor = m_dpiFactor * m_zoomFactor;
            }
        }

        public static float DpiFactor
        {
            get => m_dpiFactor;
            set
            {
                m_dpiFactor = value;
                m_upScaleFactor = m_dpiFactor * m_zoomFactor;
            }
        }

        public static float UpScaleFactor => m_upScaleFactor;

        /// <summary>
        /// Multiplies by the combined factor, or by the DPI factor alone when zoom is to be
        /// ignored, then rounds with Math.Round's default to-even rule: with factor 1.5, 5 becomes
        /// 8 (7.5) but 3 becomes 4 (4.5).
        /// </summary>
        public static int UpScale(int originalValue, bool useZoomFactor = true)
        {
            if (useZoomFactor)
            {
                return (int)Math.Round(originalValue * UpScaleFactor);
            }
            else
            {
                return (int)Math.Round(originalValue * DpiFactor);
            }
        }

        public static Size UpScaleSize(int width, int height, bool useZoomFactor = true)
        {
            return new Size(UpScale(width, useZoomFactor), UpScale(height, useZoomFactor));
        }

        /// <summary>
        /// The point, rectangle and padding helpers always include the zoom factor.
        /// </summary>
        public static Point UpScalePoint(int posX, int posY)
        {
            return new Point(UpScale(posX), UpScale(posY));
        }

        public static Rectangle UpScaleRectangle(int posX, int posY, int width, int height)
        {
            // Position and size are scaled separately, so the right edge can differ from scaling
            // it directly: with factor 1.5, x=3 and width 3 both become 4, giving a right edge of
            // 8 instead of 9.
            return new Rectangle(UpScalePoint(posX, posY), UpScaleSize(width, height));
        }

        public static Padding UpScalePadding(int left, int top, int right, int bottom)
        {
            return new Padding(UpScale(left), UpScale(top), UpScale(right), UpScale(bottom));
        }

        public static Padding UpScalePadding(int all)
        {
            return new Padding(UpScale(all));
        }

        /// <summary>
        /// When scaling leaves the size unchanged the same Image instance is returned; otherwise a
        /// new Bitmap is returned, so callers cannot assume they received a copy.
        /// </summary>
        public static Image UpScaleImage(Image original, bool useZoomFactor)
        {
            if (original == null)
            {
                return null;
            }

            Size originalSize = original.Size;
            Size upScaleSize = UpScaleSize(originalSize.Width, originalSize.Height, useZoomFactor);
            if (originalSize.Width == upScaleSize.Width && originalSize.Height == upScaleSize.Height)
            {
                return original;
            }

            var targetRect = new RectangleF(0.0f, 0.0f, upScaleSize.Width, upScaleSize.Height);
            // The source rectangle starts half a pixel in and still ends at the image's right and
            // bottom edge (0.5 + Width − 0.5 = Width); nearest-neighbor interpolation copies
            // pixels without blending them.
            var sourceRect = new RectangleF(0.5f, 0.5f, original.Width - 0.5f, original.Height - 0.5f);
            var newImage = new Bitmap(upScaleSize.Width, upScaleSize.Height);

            // Drawing errors are swallowed, in which case the new, still blank bitmap is returned.
            try
            {
                using (Graphics graphics = Graphics.FromImage(newImage))
                {
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    graphics.DrawImage(original, targetRect, sourceRect, GraphicsUnit.Pixel);
                }
            }
            catch (Exception)
            {
            }

            return newImage;
        }

        #endregion

        #region load and select skins

        /// <summary>
        /// Returns the last folder name of a path; for a path with an extension, the folder of the
        /// file is used. Example: "skins\Dark\Buttons" gives "Buttons", and
        /// "skins\Dark\UccSkin.xml" gives "Dark". A path without any separator comes back
        /// unchanged.
        /// </summary>
        private static string GetSubDirPart(string fullPath)
        {
            string result = fullPath;
            string folderPath = fullPath;
            if (System.IO.Path.HasExtension(fullPath))
            {
                folderPath = Path.GetDirectoryName(fullPath);
            }

            int pos = folderPath.LastIndexOfAny(@"/\".ToCharArray());
            if (pos == -1)
            {
                return result;
            }

            result = folderPath.Substring(pos + 1);

            return result;
        }

        /// <summary>
        /// Rebuilds the dictionary and the name list on each call. The fallback format gets its
        /// coded defaults here, so GetFormat returns unset values if called before.
        /// </summary>
        public static void LoadSkins()
        {
            UccSkinXmlSettings.SetCodedDefaults(m_fallbackFormat);
            m_skinsDictionary = new Dictionary<string, UccSkin>();
            m_skinNames = new List<string>();
            foreach (string dir in System.IO.Directory.EnumerateDirectories(Path.Combine(UccUtils.ApplicationPath(), "skins")))
            {
                string skinName = GetSubDirPart(dir);
                string skinNameLower = skinName.ToLower();
                var uccSkin = new UccSkin(skinNameLower);
                m_skinsDictionary.Add(skinNameLower, uccSkin);
                // The "common" folder is matched case-insensitively, kept apart and not listed in
                // AvailableSkins; it is the second place every element and color lookup tries.
                if (skinNameLower.Equals("common"))
                {
                    m_commonSkin = uccSkin;
                }
                else
                {
                    // The first other skin in file-system enumeration order becomes selected, but
                    // only if no skin is selected yet.
                    if (m_selectedSkin == null)
                    {
                        m_selectedSkin = uccSkin; //Einfach den ersten als Default verwenden.
                    }

                    m_skinNames.Add(skinName);
                }

                // Each subfolder becomes a lower-cased category, and its files become elements
                // keyed by lower-cased file name with extension, e.g. "Call.PNG" becomes
                // "call.png" of type Png. Files with other extensions are ignored, and folders
                // nested deeper are not read.
                foreach (string subDir in System.IO.Directory.EnumerateDirectories(dir))
                {
                    var skinCategory = new UccSkinCategory(GetSubDirPart(subDir).ToLower());
                    uccSkin.AddCategory(skinCategory);
                    foreach (string file in System.IO.Directory.EnumerateFiles(subDir))
                    {
                        string ext = Path.GetExtension(file).ToLower();
                        string name = Path.GetFileName(file);
                        UccSkinElementType type = UccSkinElementType.UccSkinElementUnknown;
                        switch (ext)
                        {
                            case ".png":
                                type = UccSkinElementType.UccSkinElementPng;
                                break;
                            case ".gif":
                                type = UccSkinElementType.UcSkinElementGif;
                                break;
                            case ".ico":
                                type = UccSkinElementType.UccSkinElementIco;
                                break;
                            case ".jpg":
                                type = UccSkinElementType.UccSkinElementJpg;
                                break;
                            case ".svg":
                                type = UccSkinElementType.UccSkinElementSvg;
                                break;
                            default:
                                break;
                        }

                        if (type != UccSkinElementType.UccSkinElementUnknown && name != null)
                        {
                            skinCategory.AddElement(new UccSkinElement(type, name.ToLower(), file));
                        }
                    }

                }

                // The XML is read after the folder categories exist, so its formats join the
                // categories of the same name; its result is not checked, so a skin without
                // UccSkin.xml still loads with images only.
                string xmlFile = Path.Combine(dir, "UccSkin.xml");
                UccSkinXmlSettings.LoadColorsAndFonts(xmlFile, uccSkin);
            }
        }

        /// <summary>
        /// Returns the names of all available skins.
        /// </summary>
        public static List<string> AvailableSkins => m_skinNames;

        /// <summary>
        /// Returns or sets the selected skins
        /// </summary>
        public static string SelectedSkin
        {
            get
            {
                if (m_selectedSkin != null)
                {
                    return m_selectedSkin.Name;
                }
                else
                {
                    return "";
                };
            }
            // The name is matched lower-cased; an unknown name leaves the selection unchanged
            // without an error. LoadSkins must have run, since it creates the dictionary.
            set
            {
                if (m_skinsDictionary.TryGetValue(value.ToLower(), out UccSkin newSkin))
                {
                    m_selectedSkin = newSkin;
                }

            }
        }

        /// <summary>
        /// Returns null when neither the selected nor the common skin has the element.
        /// </summary>
        public static Bitmap GetPng(string categoryName, string elementName, bool getScaledBitmap = true, bool getZoomedBitmap = true)
        {
            UccSkinElement skinElement = GetSkinElement(categoryName, elementName);
            Bitmap resultBitmap = skinElement?.GetPng(getScaledBitmap, getZoomedBitmap);

            return resultBitmap;
        }

        /// <summary>
        /// Returns a Bitmap as a result of drawn SVG of the corresponding element. Zoom factor and DPI factor are applied.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="elementName"></param>
        /// <param name="size"></param>
        /// <param name="uccColor"></param>
        /// <param name="useOversampling"></param>
        /// <returns>Bitmap or null if not found</returns>
        public static Bitmap RenderSvg(string categoryName, string elementName, Size size, UccColors uccColor, bool useOversampling = false)
        {
            // The enum is resolved against the current palette first; an entry missing from both
            // skins passes Color.Empty on to the element.
            Color colorToUse = GetColor(uccColor);
            return GetSkinElement(categoryName, elementName)?.RenderSvg(size, colorToUse, useOversampling);
        }

        /// <summary>
        /// Returns a Bitmap as a result of drawn SVG of the corresponding element. Zoom factor and DPI factor are applied.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="elementName"></param>
        /// <param name="size"></param>
        /// <param name="color"></param>
        /// <param name="useOversampling"></param>
        /// <returns>Bitmap or null if not found</returns>
        public static Bitmap RenderSvg(string categoryName, string elementName, Size size, Color color, bool useOversampling = false)
        {
            return GetSkinElement(categoryName, elementName)?.RenderSvg(size, color, useOversampling);
        }

        /// <summary>
        /// Returns a Bitmap as a result of drawn SVG of the corresponding element. Zoom factor and DPI factor are applied.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="elementName"></param>
        /// <param name="size"></param>
        /// <param name="useOversampling"></param>
        /// <returns>Bitmap or null if not found</returns>
        public static Bitmap RenderSvg(string categoryName, string elementName, Size size, bool useOversampling = false)
        {
            return GetSkinElement(categoryName, elementName)?.RenderSvg(size, useOversampling);
        }

        /// <summary>
        /// Returns a frame from GIF-Bitmap of the corresponding element.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public static Bitmap GetUncachedGif(string categoryName, string elementName)
        {
            return GetSkinElement(categoryName, elementName)?.GetUncachedGif();
        }

        /// <summary>
        /// Returns info reqarding Sprite-properties which are defined in separate text file. 
        /// A Sprite can be used for animated png/svg different than gif.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="elementName"></param>
        /// <param name="frameCount"></param>
        /// <param name="frameWidth"></param>
        /// <param name="frameDuration"></param>
        /// <returns></returns>
        public static bool GetSpriteInfo(string categoryName, string elementName, ref int frameCount, ref int frameWidth, ref int frameDuration)
        {
            // frameCount and frameDuration are preset to 1 and 0 so the caller gets usable values
            // when the element is missing and false is returned; frameWidth keeps whatever the
            // caller passed.
            frameCount = 1;
            frameDuration = 0;
            return GetSkinElement(categoryName, elementName)?.GetSpriteInfo(ref frameCount, ref frameWidth, ref frameDuration) ?? false;
        }

        /// <summary>
        /// Names are used as given, while LoadSkins stored categories and elements lower-cased. The
        /// selected skin is tried first, then the common skin; null results when neither has the
        /// element or LoadSkins has not run.
        /// </summary>
        private static UccSkinElement GetSkinElement(string categoryName, string elementName)
        {
            UccSkinElement element = m_selectedSkin?.GetCategory(categoryName)?.GetElement(elementName);
            if (element != null)
            {
                return element;
            }

            return m_commonSkin?.GetCategory(categoryName)?.GetElement(elementName);
        }

        #endregion

        /// <summary>
        /// Returns the UccSkinElementFormat
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public static UccSkinFormat GetFormat(string categoryName, string elementName)
        {
            // Only the selected skin is searched, never the common skin. After a successful XML
            // load every category has its own "default" format, so the skin-wide "default"
            // category is reached only when the named category does not exist; e.g. ("buttons",
            // "ok") without an "ok" format returns the buttons category's default.
            UccSkinFormat result = null;

            if (m_selectedSkin != null)
            {
                //Beides probieren
                UccSkinCategory category = m_selectedSkin.GetCategory(categoryName) ?? m_selectedSkin.GetCategory("default");

                if (category != null)
                {
                    result = category.GetFormat(elementName) ?? category.GetFormat("default");
                }
            }

            // The fallback instance is shared by all callers, so a change made to it shows up in
            // every later lookup that reaches it.
            result = result ?? m_fallbackFormat;

            return result;
        }

        private static readonly UccSkinFormat m_fallbackFormat = new UccSkinFormat();
        /// <summary>
        /// The caches are keyed by Color, whose equality also compares the color name, so Color.Red
        /// and Color.FromArgb(255, 0, 0) get separate entries. Entries are never removed or
        /// disposed.
        /// </summary>
        private static readonly Dictionary<Color, Brush> m_solidColorBrushes = new Dictionary<Color, Brush>();
        private static readonly Dictionary<Color, Pen> m_solidColorPens = new Dictionary<Color, Pen>();

        /// <summary>
        /// Returns a brush for the color for usage in the drawing code
        /// </summary>
        public static Brush GetSolidColorBrush(Color color)
        {
            // The returned brush is shared; a caller that disposed it would break every later draw
            // with this color.
            Brush brush;
            if (m_solidColorBrushes.TryGetValue(color, out brush))
            {
                return brush;
            }

            brush = new SolidBrush(color);
            m_solidColorBrushes.Add(color, brush);
            return brush;
        }

        /// <summary>
        /// Returns a Pen for the color for draing code
        /// </summary>
        public static Pen GetSolidColorPen(Color color)
        {
            Pen pen;
            if (m_solidColorPens.TryGetValue(color, out pen))
            {
                return pen;
            }

            // The pen is built from the cached brush with the default width of 1 and is shared in
            // the same way.
            pen = new Pen(GetSolidColorBrush(color));
            m_solidColorPens.Add(color, pen);
            return pen;
        }

        /// <summary>
        /// The selected skin's palette is used only when it has entries; an empty one falls through
        /// to the common skin, and with neither a new empty list is returned.
        /// </summary>
        public static List<XmlSkinColor> Colors
        {
            get
            {
                List<XmlSkinColor> result = m_selectedSkin?.Colors;
                if (result != null && result.Count != 0)
                {
                    return result;
                }

                return m_commonSkin?.Colors ?? new List<XmlSkinColor>();
            }
        }

        /// <summary>
        /// Tries the selected skin, then the common skin; an empty name or a name found in neither
        /// gives Color.Empty.
        /// </summary>
        public static Color GetColor(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return Color.Empty;
            }

            Color color = m_selectedSkin?.GetColor(name) ?? Color.Empty;
            if (!color.IsEmpty)
            {
                return color;
            }

            return m_commonSkin?.GetColor(name) ?? Color.Empty;
        }

        #region selected colors
        /// <summary>
        /// Interface to be used to access colors from the current skin
        /// </summary>
        /// <param name="uccColor"></param>
        /// <returns></returns>
        public static Color GetColor(UccColors uccColor)
        {
            // Each enum value maps to a fixed palette entry name that the selected or the common
            // skin's SvgPalette must define, otherwise Color.Empty results; values without a case
            // return DeepPink.
            switch (uccColor)
            {
                case UccColors.UccControlBackgroundColor:
                    return GetColor("Paint");
                case UccColors.UccControlBackgroundColorEditable:
                    return GetColor("Paint High");
                case UccColors.UccTextColor:
                    return GetColor("Brush");
                case UccColors.UccTextColorEditable:
                    return GetColor("Brush High");
                case UccColors.UccTextColorLight:
                    return GetColor("Brush Light");
                case UccColors.UccBorderColor:
                    return GetColor("Brush Major");
                case UccColors.UccBorderColor2:
                    return GetColor("Brush Minor");
                case UccColors.UccFillColorSelected:
                    return GetColor("Accent Paint");
                case UccColors.UccFillColorMouseOver:
                    return GetColor("Accent Paint Light");
                case UccColors.UccTextColorSelected:
                    return GetColor("Accent Brush");
                case UccColors.UccTextColorMouseOver:
                    return GetColor("Accent Brush Light");
                case UccColors.UccFillColorHeaders:
                    return GetColor("Key Paint");
                case UccColors.UccTextColorHeaders:
                    return GetColor("Key Brush");
                case UccColors.UccTextColorHeadersDisabled:
                    return GetColor("Key Brush Light");
                case UccColors.White:
                    return GetColor("White");
                case UccColors.Gray:
                    return GetColor("Gray");
                case UccColors.Red:
                    return GetColor("Red");
                default:
                    return Color.DeepPink;
            }
        }
        #endregion selected colors
    }
}
