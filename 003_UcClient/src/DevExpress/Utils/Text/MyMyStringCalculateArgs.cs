/*
 * Carries the inputs for measuring or laying out a formatted string: graphics surface, appearance,
 * fallback text options, painter and device DPI, next to the text, bounds and context kept by the
 * base class. Every constructor overload chains down to the eight-parameter one. The GraphicsCache
 * variants take graphics, painter and DPI from the cache and also set DpiScaleFactor. The painter
 * is filled in lazily when none is given.
 */
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
namespace DevExpress.Utils.Text {
    public class MyMyStringCalculateArgs : MyStringCalculateArgsBase {
        AppearanceObject appearance;
        TextOptions defaultTextOptions;
        XPaint painter;
        Graphics graphics;

        /// <summary>
        /// DpiScaleFactor is set after the chained constructor runs; a null cache ScaleFactor
        /// becomes 1, and a null cache throws before any of this.
        /// </summary>
        public MyMyStringCalculateArgs(GraphicsCache cache, AppearanceObject appearance, TextOptions defaultTextOptions, string text, Rectangle bounds, object context)
            : this(cache.Graphics, appearance, defaultTextOptions, text, bounds, cache.Paint, context, cache.DeviceDpi) {
            DpiScaleFactor = cache.ScaleFactor.GetValueOrDefault(1f);
        }
        public MyMyStringCalculateArgs(GraphicsCache cache, AppearanceObject appearance, string text, Rectangle bounds)
            : this(cache, appearance, null, text, bounds) { }
        public MyMyStringCalculateArgs(GraphicsCache cache, AppearanceObject appearance, TextOptions defaultTextOptions, string text, Rectangle bounds)
            : this(cache, appearance, defaultTextOptions, text, bounds, null) { }
        public MyMyStringCalculateArgs(GraphicsCache cache, AppearanceObject appearance, string text, Rectangle bounds, object context) :
            this(cache, appearance, null, text, bounds, context) { }

        public MyMyStringCalculateArgs(Graphics graphics, AppearanceObject appearance, string text, Rectangle bounds, XPaint painter)
            : this(graphics, appearance, null, text, bounds, painter) { }
        public MyMyStringCalculateArgs(Graphics graphics, AppearanceObject appearance, TextOptions defaultTextOptions, string text, Rectangle bounds, XPaint painter) :
            this(graphics, appearance, defaultTextOptions, text, bounds, painter, null) { }
        /// <summary>
        /// The painter is passed as null here, so Painter later falls back to XPaint.Graphics.
        /// </summary>
        public MyMyStringCalculateArgs(Graphics graphics, AppearanceObject appearance, string text, Rectangle bounds, object context) :
            this(graphics, appearance, null, text, bounds, null, context) { }
        /// <summary>
        /// A value of -1 means no DPI was supplied; every Graphics-based overload leaves it at -1,
        /// and only the cache path passes cache.DeviceDpi.
        /// </summary>
        int deviceDpi = -1;
        public MyMyStringCalculateArgs(Graphics graphics, AppearanceObject appearance, TextOptions defaultTextOptions, string text, Rectangle bounds, XPaint painter, object context, int deviceDpi = -1)
            : base(text, bounds, context) {
            this.appearance = appearance;
            this.defaultTextOptions = defaultTextOptions;
            this.painter = painter;
            this.graphics = graphics;
            this.deviceDpi = deviceDpi;
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public TextOptions DefaultTextOptions { get { return defaultTextOptions; } }
        public Graphics Graphics { get { return graphics; } }
        public XPaint Painter {
            get {
                // The fallback is stored in the field at first read, so later reads return the
                // same XPaint.Graphics instance.
                if(painter == null)
                    painter = XPaint.Graphics;
                return painter;
            }
        }
        public int DeviceDpi { get { return deviceDpi; } }
    }
}
