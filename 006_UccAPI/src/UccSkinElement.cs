/*
 * Loads one skin image from disk on demand and caches the results: PNGs as original or upscaled
 * bitmaps, SVGs as rasterized bitmaps per size and per size and tint, and GIFs fresh on each call.
 * Each getter returns null when the element's type does not match, and load failures are logged
 * and yield null. With oversampling, SVGs are drawn large into a per-thread scratch bitmap and
 * then scaled down to the target size; tinted variants are built from the uncolored render.
 * GetSpriteInfo reads the frame count and duration of PNG sprites from the XMP metadata embedded
 * in the file and memoizes the answer.
 */
using Svg;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Xml;
using NLog;

namespace UccAPI {
    internal class UccSkinElement {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Side length in pixels of the square scratch bitmap; the upscale factor for large SVGs is
        /// derived from it.
        /// </summary>
        private static int BufferedImageLength = 1536;

        private readonly string m_filePath;
        private readonly UccSkinElementType m_elementType;

        private Bitmap m_bitmapOriginal;
        private Bitmap m_bitmapScaled;
        /// <summary>
        /// Uncolored SVG renders keyed by requested size, created on the first SVG render.
        /// </summary>
        private Dictionary<Size, Bitmap> m_renderedBitmapDictionary;
        /// <summary>
        /// Tinted renders keyed by size and color; each entry is built from the matching uncolored
        /// render.
        /// </summary>
        private Dictionary<ColoredRenderedSvgsKey, Bitmap> m_renderedColoredBitmapDictionary;
        private SvgDocument m_svgDocument = null;

        /// <summary>
        /// Sprite values stay at 1, 0 and 0 until GetSpriteInfo parses the metadata.
        /// </summary>
        private int m_frameCount = 1;
        private int m_frameWidth;
        private int m_frameDuration;
        
        /// <summary>
        /// Set once GetSpriteInfo has run; after that m_isSprite is returned without reading the
        /// file again, whether the check succeeded or not.
        /// </summary>
        private bool m_checkedForSprite;
        private bool m_isSprite;

        /// <summary>
        /// One scratch bitmap per thread, created lazily by RenderSvg and reused by all elements on
        /// that thread, so renders on different threads never draw into the same bitmap.
        /// </summary>
        [ThreadStatic]
        internal static Image bufferedImage;

        internal UccSkinElement( UccSkinElementType elementType, string elementName, string filePath ) {
            Name = elementName;
            m_filePath = filePath;
            m_elementType = elementType;

            m_bitmapOriginal = null;
            m_bitmapScaled = null;
        }

        internal string Name {
            get;
        }

        /// <summary>
        /// Caches the original and the upscaled PNG separately. The zoom flag only matters on the
        /// load that fills the scaled cache; later scaled requests get that bitmap whatever flag
        /// they pass. A failed load leaves the cache null, so the next call tries the file again.
        /// </summary>
        internal Bitmap GetPng( bool getScaledBitmap, bool getZoomedBitmap ) {
            if ( m_elementType != UccSkinElementType.UccSkinElementPng ) {
                return null;
            }

            if ( getScaledBitmap && m_bitmapScaled != null ) {
                return m_bitmapScaled;
            }

            if ( !getScaledBitmap && m_bitmapOriginal != null ) {
                return m_bitmapOriginal;
            }

            try {
                if ( getScaledBitmap ) {
                    m_bitmapScaled = (Bitmap)UccSkinManager.UpScaleImage( Image.FromFile( m_filePath ), getZoomedBitmap );
                }
                else {
                    m_bitmapOriginal = (Bitmap)Image.FromFile( m_filePath );
                }
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "Could not load png from file", ex );
            }

            return ( !getScaledBitmap ) ? m_bitmapOriginal : m_bitmapScaled;
        }

        /// <summary>
        /// Returns the cached tint for this size and color if there is one; otherwise renders the
        /// uncolored SVG, which has its own size cache, recolors it and caches only a non-null
        /// result, so failures are retried on the next call.
        /// </summary>
        internal Bitmap RenderSvg( Size size, Color color, bool useOversampling ) {
            if ( m_elementType != UccSkinElementType.UccSkinElementSvg ) {
                return null;
            }

            var colorKey = new ColoredRenderedSvgsKey( size, color );
            if ( m_renderedColoredBitmapDictionary == null ) {
                m_renderedColoredBitmapDictionary = new Dictionary<ColoredRenderedSvgsKey, Bitmap>();
            }

            Bitmap res;
            if ( m_renderedColoredBitmapDictionary.TryGetValue( colorKey, out res ) ) {
                return res;
            }

            try {
                var originalBitmap = RenderSvg( size, useOversampling );
                if (originalBitmap == null) return null;

                res = RecolorBitmap( originalBitmap, color );
                if ( res != null ) {
                    m_renderedColoredBitmapDictionary.Add( colorKey, res );
                }
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "Could not load / render svg from file", ex );
            }

            return res;
        }

        /// <summary>
        /// Produces a new 32-bit ARGB bitmap in which every pixel takes newColor's red, green and
        /// blue and keeps the source pixel's alpha, so the shape and its antialiased edges survive
        /// while newColor's own alpha is ignored. Any exception is swallowed and yields null.
        /// </summary>
        private static unsafe Bitmap RecolorBitmap( Bitmap input, Color newColor ) {
            try {
                if ( input == null ) {
                    return null;
                }

                var newBitmap = new Bitmap( input.Width, input.Height, PixelFormat.Format32bppArgb );
                var size = new Rectangle(0, 0, input.Width, input.Height);

                // Both bitmaps are locked as 32bpp ARGB, so each pixel is 4 bytes, and rows are
                // reached through Stride, which can be larger than width times 4.
                var origBitmapData = input.LockBits( size, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
                var natBitmapData = newBitmap.LockBits( size, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb );

                var br = newColor.R;
                var bg = newColor.G;
                var bb = newColor.B;

                for ( var y = 0; y < input.Height; y++ ) {
                    var originRow = (byte*) (void*) origBitmapData.Scan0 + y * origBitmapData.Stride;
                    var natRow = (byte*) (void*) natBitmapData.Scan0 + y * natBitmapData.Stride;

                    for ( var x = 0; x < input.Width; x++ ) {
                        // Format32bppArgb keeps bytes in blue, green, red, alpha order in memory,
                        // so index 0 gets blue.
                        natRow[4 * x] = bb;
                        natRow[4 * x + 1] = bg;
                        natRow[4 * x + 2] = br;
                        natRow[4 * x + 3] = originRow[4 * x + 3]; // alpha channel
                    }
                }

                input.UnlockBits( origBitmapData );
                newBitmap.UnlockBits( natBitmapData );

                return newBitmap;
            }
            catch ( Exception ) { }

            return null;
        }

        /// <summary>
        /// Returns the cached bitmap for this exact requested size if there is one; the SVG file is
        /// opened once and kept for later sizes, and only completed renders are cached.
        /// </summary>
        internal Bitmap RenderSvg( Size requestedSize, bool useOversampling ) {
            if ( m_elementType != UccSkinElementType.UccSkinElementSvg ) {
                return null;
            }

            if (m_renderedBitmapDictionary == null) {
                m_renderedBitmapDictionary = new Dictionary<Size, Bitmap>();
            }

            Bitmap res;
            if ( m_renderedBitmapDictionary.TryGetValue( requestedSize, out res ) ) {
                return res;
            }

            try {
                // first time: open it
                if ( m_svgDocument == null ) {
                    m_svgDocument = SvgDocument.Open(m_filePath);
                }


                // get the svg size
                var originalSvgSize = m_svgDocument.GetDimensions();
                var svgSize = originalSvgSize;
                // Fits the SVG's own dimensions to the requested width and height; bmpSize then
                // rounds the result to whole pixels.
                m_svgDocument.RasterizeDimensions( ref svgSize, requestedSize.Width, requestedSize.Height );
                var bmpSize = new Size( (int) Math.Round( svgSize.Width ), (int) Math.Round( svgSize.Height ) );

                if (!useOversampling) {
                    res = new Bitmap( bmpSize.Width, bmpSize.Height );
                    using ( var g = Graphics.FromImage( res ) ) {
                        using ( var renderer = SvgRenderer.FromGraphics( g ) ) {
                            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                            // Scales from SVG units to output pixels, e.g. a 24x24 SVG rendered
                            // into 48x48 gets a factor of 2 on both axes.
                            renderer.ScaleTransform( (float) bmpSize.Width / originalSvgSize.Width, (float) bmpSize.Height / originalSvgSize.Height, System.Drawing.Drawing2D.MatrixOrder.Append );

                            m_svgDocument.Draw( renderer );
                        }
                    }
                }
                else {
                    // do the oversampled thing for smaller sizes

                    // distinct differences between different sizes ...
                    int upscaledSize = 16;
                    // Picks an integer upscale factor from the SVG's own size, 16 by default. With
                    // both sides under 16 it is 512 divided by the larger side, plus one: 10x12
                    // gives 42+1 = 43, about 430x516 pixels. With both sides under 32 it is 32, so
                    // 24x24 becomes 768x768. Sizes in between, such as 20x40, keep 16.
                    if (originalSvgSize.Width < 16 && originalSvgSize.Height < 16) {
                        // oversample to AT LEAST 512px (otherwise the scaling makes them "fuzzy")
                        upscaledSize = (int)(512 / Math.Max(originalSvgSize.Width, originalSvgSize.Height)) + 1;
                    }
                    else if (originalSvgSize.Width < 32 && originalSvgSize.Height < 32) {
                        // oversample to 32px
                        upscaledSize = 32;
                    }
                    else if (originalSvgSize.Width > 96 || originalSvgSize.Height > 96) {
                        // scale to fit
                        upscaledSize = (int)(BufferedImageLength / Math.Max(originalSvgSize.Width, originalSvgSize.Height));

                        // make it even
                        if (upscaledSize > 2) {
                            // Rounds an odd factor down to even, e.g. for 100x50: 1536/100 =
                            // 15.36, truncated to 15, then 14, rendering 1400x700.
                            upscaledSize = upscaledSize - (upscaledSize % 2);
                        }

                        // Factors under 14 fall back to 1, so an SVG whose larger side is above
                        // about 109.7 units is drawn at its own size; 200x100 gives 7, then 6,
                        // then 1.
                        if (upscaledSize < 14) {
                            upscaledSize = 1;
                        }
                    }

                    // Allocated once per thread at 1536x1536 and reused for every oversampled
                    // render.
                    if (bufferedImage == null) {
                        bufferedImage = new Bitmap(BufferedImageLength, BufferedImageLength, PixelFormat.Format32bppArgb);
                    }

                    // render at the upscaled size
                    using (var g = Graphics.FromImage( bufferedImage )) {
                        // Antialiasing is off while drawing large; the smoothing comes from the
                        // bicubic downscale afterwards.
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        g.TextContrast = 1; 

                        using (var renderer = SvgRenderer.FromGraphics(g)) {
                            // Clearing is needed because the scratch bitmap still holds the
                            // previous render from any element on this thread.
                            g.Clear( Color.Transparent );
                            // Scales about the origin, so the drawing lands in the top-left corner
                            // of the scratch bitmap.
                            renderer.ScaleTransform( (float)upscaledSize, (float)upscaledSize, System.Drawing.Drawing2D.MatrixOrder.Append);
                            m_svgDocument.Draw(renderer);
                        }
                    }

                    // scale down again
                    res = new Bitmap( bmpSize.Width, bmpSize.Height, PixelFormat.Format32bppArgb );
                    using (var resGrap = Graphics.FromImage( res )) {
                        resGrap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        resGrap.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        resGrap.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        resGrap.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                        var inAttributes = new ImageAttributes();
                        // Mirrored wrapping makes the bicubic filter reuse edge pixels instead of
                        // the transparent surroundings at the border of the source rectangle.
                        inAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                        // Reads only the region the SVG covered, its size times the factor rounded
                        // up (10x12 at 43 reads 430x516), and squeezes it into bmpSize.
                        resGrap.DrawImage( bufferedImage, new Rectangle( 0, 0, bmpSize.Width, bmpSize.Height ), /* dest rect */ 0, 0, (int)Math.Ceiling(originalSvgSize.Width * upscaledSize), (int)Math.Ceiling(originalSvgSize.Height * upscaledSize), GraphicsUnit.Pixel, inAttributes );
                    }
                }

                // Only a completed render reaches the cache.
                m_renderedBitmapDictionary.Add( requestedSize, res );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "Could not render file " + m_filePath, ex );
            }

            return res;
        }

        /// <summary>
        /// Loads a new bitmap on every call without caching it, so each caller gets its own
        /// instance and is responsible for disposing it.
        /// </summary>
        internal Bitmap GetUncachedGif() {
            if ( m_elementType != UccSkinElementType.UcSkinElementGif ) {
                return null;
            }

            try {
                return (Bitmap)Image.FromFile( m_filePath );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "Could not load gif from file", ex );
            }

            return null;
        }

        /// <summary>
        /// The ref outputs are set from the fields first, so a non-sprite or a repeat call reports
        /// whatever those hold. The first call parses the PNG's embedded XMP packet: the bytes from
        /// &lt;x:xmpmeta to the end of &lt;/x:xmpmeta&gt; are decoded as UTF-8 and loaded as XML,
        /// and the texts of rdf:li items under dc:subject give the frame count and the frame
        /// duration.
        /// </summary>
        internal bool GetSpriteInfo( ref int frameCount, ref int frameWidth, ref int frameDuration ) {
            frameCount = m_frameCount;
            frameWidth = m_frameWidth;
            frameDuration = m_frameDuration;

            if ( m_checkedForSprite ) {
                return m_isSprite;
            }

            m_checkedForSprite = true;
            m_isSprite = false;

            // sprites are only supported in PNG
            if ( m_elementType == UccSkinElementType.UccSkinElementPng ) {
                // Loads and caches the original PNG; its width is divided into frames below.
                var bitmap = GetPng( false, false );

                if ( bitmap != null ) {
                    try {
                        var contents = File.ReadAllBytes( m_filePath );
                        if ( contents == null ) {
                            return m_isSprite;
                        }

                        var startFind = "<x:xmpmeta";
                        var endFind = "</x:xmpmeta>";

                        var startPos = 0;
                        if ( !Search( contents, Encoding.UTF8.GetBytes( startFind ), ref startPos ) ) {
                            return m_isSprite;
                        }

                        var endPos = 0;
                        if ( !Search( contents, Encoding.UTF8.GetBytes( endFind ), ref endPos ) ) {
                            return m_isSprite;
                        }
                        // The end tag is ASCII, so its character count equals its byte count and
                        // endPos moves past the whole tag.
                        endPos += endFind.Length;

                        if ( endPos <= startPos ) {
                            return m_isSprite;
                        }


                        // extract all metadata xml
                        var allMetaText = Encoding.UTF8.GetString( contents, startPos, endPos - startPos );
                        var doc = new System.Xml.XmlDocument();
                        // With no resolver, no external DTDs or entities referenced by the
                        // metadata are fetched while loading.
                        doc.XmlResolver = null;
                        doc.LoadXml( allMetaText );

                        // parse xml for sprite info
                        var tags = doc.GetElementsByTagName( "dc:subject" );
                        if ( tags == null ) {
                            return m_isSprite;
                        }

                        var texts = new List<string>();
                        foreach ( var tag in tags ) {

                            // FirstChild is taken as the container of the rdf:li items; children
                            // with other names are skipped.
                            var node = ( (XmlNode)tag ).FirstChild;
                            if ( node != null ) {
                                foreach ( XmlNode li in node.ChildNodes ) {
                                    if ( li.Name != "rdf:li" ) {
                                        continue;
                                    }

                                    var st = li.InnerText;
                                    texts.Add( st );
                                }
                            }
                        }

                        // Texts from all dc:subject tags are pooled, and only the first two are
                        // used.
                        if ( texts.Count < 2 ) {
                            return m_isSprite;
                        }

                        // A failed parse sets the field to 0, and because the check is already
                        // marked done, later calls report that value.
                        if ( !int.TryParse( texts[0], out m_frameCount ) ) {
                            return m_isSprite;
                        }

                        if ( !int.TryParse( texts[1], out m_frameDuration ) ) {
                            return m_isSprite;
                        }

                        // A zero count would divide by zero below, so the element is treated as
                        // not a sprite.
                        if ( m_frameCount == 0 ) {
                            return m_isSprite;
                        }


                        // Integer division: a 480-pixel strip with 8 frames gives 60-pixel frames,
                        // while a 500-pixel strip gives 62 and the warning below, leaving 4 pixels
                        // unused.
                        m_frameWidth = bitmap.Width / m_frameCount;

                        if ( bitmap.Width % m_frameCount != 0 ) {
                            m_logger.Warn( "Sprite width is not correct. File: {0}, frame count: {1}, frame width: {2}, frame duration: {3}, image width: {4}", m_filePath, m_frameCount, m_frameWidth, m_frameDuration, bitmap.Width );
                        }

                        m_isSprite = true;

                        frameCount = m_frameCount;
                        frameWidth = m_frameWidth;
                        frameDuration = m_frameDuration;
                    }
                    catch ( Exception ex ) {
                        m_logger.ErrorException( "GetSpriteInfo", ex );
                    }
                }
            }

            return m_isSprite;
        }

        /// <summary>
        /// Scans byte by byte for the first occurrence of candidate in self; pos stays -1 unless a
        /// match is found.
        /// </summary>
        private bool Search( byte[] self, byte[] candidate, ref int pos ) {
            pos = -1;
            if ( IsEmptyLocate( self, candidate ) ) {
                return false;
            }

            for ( var i = 0; i < self.Length; i++ ) {
                if ( IsMatch( self, i, candidate ) ) {
                    pos = i;
                    return true;
                }
            }

            return false;
        }

        private bool IsMatch( byte[] array, int position, byte[] candidate ) {

            // Keeps a match from running past the end of the array near its tail.
            if ( candidate.Length > ( array.Length - position ) ) {
                return false;
            }

            for ( var i = 0; i < candidate.Length; i++ ) {
                if ( array[position + i] != candidate[i] ) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A null or empty array, or a candidate longer than the array, counts as nothing to find.
        /// </summary>
        private bool IsEmptyLocate( byte[] array, byte[] candidate ) {
            return array == null || candidate == null || array.Length == 0 || candidate.Length == 0 || candidate.Length > array.Length;
        }


        /// <summary>
        /// Copies the string's UTF-16 code units as raw bytes, two per character, in the machine's
        /// byte order.
        /// </summary>
        private byte[] GetBytes( string str ) {
            byte[] bytes = new byte[str.Length * sizeof( char )];
            Buffer.BlockCopy( str.ToCharArray(), 0, bytes, 0, bytes.Length );

            return bytes;
        }

        private string GetString( byte[] bytes ) {
            char[] chars = new char[bytes.Length / sizeof( char )];
            Buffer.BlockCopy( bytes, 0, chars, 0, bytes.Length );

            return new string( chars );
        }
    }

    /// <summary>
    /// This class allows you to create a boundable object directly.
    /// </summary>
    internal class MyGenericBoundable : ISvgBoundable {
        /// <summary>
        /// The only state; both constructors set it and no member changes it afterwards, so
        /// Location, Size and Bounds always describe the same rectangle.
        /// </summary>
        RectangleF _rect;

        public MyGenericBoundable( RectangleF rect ) {
            this._rect = rect;
        }

        public MyGenericBoundable( float x, float y, float width, float height ) {
            this._rect = new RectangleF( x, y, width, height );
        }

        #region ISvgBoundable Members

        public PointF Location {
            get {
                return this._rect.Location;
            }
        }

        public SizeF Size {
            get {
                return this._rect.Size;
            }
        }

        public RectangleF Bounds {
            get {
                return this._rect;
            }
        }

        #endregion
    }
}
