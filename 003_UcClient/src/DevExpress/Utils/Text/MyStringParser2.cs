/*
 * Adapts an AppearanceObject to MyStringParser.Parse, passing its font size (and its font style in
 * one overload) with empty colors and a final false, and returns the parsed blocks. The appearance
 * and its font must be non-null.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Text.Internal;
namespace DevExpress.Utils.Text {
    public static class MyStringParser2 {
        public static List<MyStringBlock> Parse(AppearanceObject appearance, Color hyperlinkColor, string text) {
            // Hyperlink settings are built here with underline always on; the two-argument
            // overload passes Color.Empty as the hyperlink color.
            return MyStringParser.Parse(Color.Empty, Color.Empty, new MyHyperlinkSettings() { Color = hyperlinkColor, Underline = true }, appearance.Font.Size, text, false);
        }
        public static List<MyStringBlock> Parse(AppearanceObject appearance, MyHyperlinkSettings myHyperlinkSettings, string text) {
            return MyStringParser.Parse(Color.Empty, Color.Empty, myHyperlinkSettings, appearance.Font.Size, appearance.Font.Style, text, false);
        }
        public static List<MyStringBlock> Parse(AppearanceObject appearance, string text) {
            return Parse(appearance, Color.Empty, text);
        }

    }

}
