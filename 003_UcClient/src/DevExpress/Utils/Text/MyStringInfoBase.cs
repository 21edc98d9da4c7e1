/*
 * Turns chat message text with simple markup into laid-out runs. MyStringParser splits the text at
 * tags into blocks that carry style, link and color. MyStringPainter measures them with
 * TextRenderer, breaks them into lines within a width and stores the result in a string info
 * object derived from MyStringInfoBase. Text containing neither '<' nor '&' skips parsing and is
 * stored as a simple string with only its measured height. Layout first makes one block per word
 * piece and then merges neighbours, so each stored block is a run on one line whose rectangle sits
 * at the same index in BlocksBounds.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Text {
    public enum MyStringBlockType { Text, Link, Image }

    /// <summary>
    /// One run of formatted text: plain text, a link (Link holds the target) or an image
    /// (ImageName, Size; Text keeps the image tag so its alt text can be read), on line LineNumber.
    /// </summary>
    public class MyStringBlock {
        public MyStringBlockType Type;
        public string Text = string.Empty;
        public string Link;
        public string ImageName;
        public Size Size;
        public Font Font;
        public FontStyle FontStyle;
        public Color ForeColor;
        public int LineNumber;

        /// <summary>
        /// This is a shallow copy via MemberwiseClone: the clone shares the Font object with the
        /// source and keeps Type, Link, LineNumber and Size, and only Text is replaced. Merge
        /// relies on the shared Font reference to recognise pieces of the same run.
        /// </summary>
        public MyStringBlock Clone(string text) {
            MyStringBlock block = (MyStringBlock)MemberwiseClone();
            block.Text = text;
            return block;
        }
    }

    public class MyHyperlinkSettings {
        public Color Color;
        public bool Underline;
    }

    /// <summary>
    /// Formatted text laid out in bounds: the blocks with one rectangle each, or, for text without
    /// markup, just the source string (SimpleString).
    /// </summary>
    public abstract class MyStringInfoBase {
        protected MyStringInfoBase(List<MyStringBlock> blocks, List<Rectangle> blockBounds, string sourceString) {
            Assign(blocks, blockBounds, sourceString);
        }

        public List<MyStringBlock> Blocks { get; private set; }
        public List<Rectangle> BlocksBounds { get; private set; }
        public string SourceString { get; private set; }
        public Rectangle Bounds { get; set; }
        public bool SimpleString { get; private set; }
        /// <summary>
        /// A simple string is never empty, even with empty text, because it stores no blocks by
        /// design; otherwise empty means null or zero blocks.
        /// </summary>
        public bool IsEmpty => !SimpleString && (Blocks == null || Blocks.Count == 0);

        public abstract bool RightToLeft { get; }
        public abstract WordWrap WordWrap { get; }
        public abstract VertAlignment VAlignment { get; }
        public abstract HorzAlignment HAlignment { get; }
        public abstract Font Font { get; }
        public abstract StringFormat GetStringFormat();
        public abstract bool GetIsEllipsisTrimming();

        /// <summary>
        /// List references are copied, so both infos share the same Blocks and BlocksBounds lists
        /// afterwards. SimpleString is restored after the protected Assign because that overload
        /// always clears it.
        /// </summary>
        public virtual void Assign(MyStringInfoBase info) {
            Assign(info.Blocks, info.BlocksBounds, info.SourceString);
            SimpleString = info.SimpleString;
            Bounds = info.Bounds;
        }

        /// <summary>
        /// Always resets SimpleString to false; callers that want a simple string set it again
        /// afterwards, as SetSimpleStringInfo does.
        /// </summary>
        protected internal void Assign(List<MyStringBlock> blocks, List<Rectangle> blockBounds, string sourceString) {
            Blocks = blocks;
            BlocksBounds = blockBounds;
            SourceString = sourceString;
            SimpleString = false;
        }

        public void SetSimpleStringInfo(string text, Rectangle bounds) {
            // No blocks, but lists: the chat message label counts the blocks of every string.
            Assign(new List<MyStringBlock>(), new List<Rectangle>(), text);
            SimpleString = true;
            Bounds = bounds;
        }

        /// <summary>Moves every block by the distance from the current bounds' location to location.</summary>
        protected void UpdateLocation(Point location) {
            if(BlocksBounds == null) return;
            // dx and dy come from the current Bounds and Bounds itself is not moved here, so this
            // must run before SetBoundsLocation; e.g. Bounds at (10,5) and location (30,5) give dx
            // 20, dy 0. Rectangle is a struct, so each offset copy is written back into the list.
            int dx = location.X - Bounds.X, dy = location.Y - Bounds.Y;
            for(int i = 0; i < BlocksBounds.Count; i++) {
                Rectangle r = BlocksBounds[i];
                r.Offset(dx, dy);
                BlocksBounds[i] = r;
            }
        }

        protected void SetBoundsLocation(Point location) {
            Bounds = new Rectangle(location, Bounds.Size);
        }
    }

    public abstract class MyStringCalculateArgsBase {
        protected MyStringCalculateArgsBase(string text, Rectangle bounds, object context) {
            Text = text;
            Bounds = bounds;
            Context = context;
        }

        public string Text { get; }
        public Rectangle Bounds { get; }
        public object Context { get; }
        public float DpiScaleFactor { get; set; } = 1f;
    }
}

namespace DevExpress.Utils.Text.Internal {
    using System;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Parses the formatted text of chat messages: &lt;href=target&gt;…&lt;/href&gt; links,
    /// &lt;image=name;size=w,h;alt="…"&gt; images, &lt;b&gt;, &lt;i&gt;, &lt;u&gt; and the entities
    /// &amp;amp; &amp;lt; &amp;gt; &amp;quot;.
    /// </summary>
    public static class MyStringParser {
        /// <summary>
        /// Matches an opening or closing tag with an ASCII letter name and an optional =value
        /// running to the next '&gt;'; e.g. '&lt;image=smile;size=20,16&gt;' gives name 'image' and
        /// value 'smile;size=20,16', and '&lt;/b&gt;' gives close '/' and name 'b'.
        /// </summary>
        static readonly Regex Tag = new Regex(@"<(?<close>/?)(?<name>[a-zA-Z]+)(?:=(?<value>[^>]*))?>", RegexOptions.Compiled);

        public static List<MyStringBlock> Parse(Color foreColor, Color backColor, MyHyperlinkSettings hyperlinkSettings, float fontSize, string text, bool ignoreTags) {
            return Parse(foreColor, backColor, hyperlinkSettings, fontSize, FontStyle.Regular, text, ignoreTags);
        }

        public static List<MyStringBlock> Parse(Color foreColor, Color backColor, MyHyperlinkSettings hyperlinkSettings, float fontSize, FontStyle fontStyle, string text, bool ignoreTags) {
            var blocks = new List<MyStringBlock>();
            // Null or empty text gives an empty list; with ignoreTags the whole text becomes one
            // plain block with tags and entities left as they are.
            if(string.IsNullOrEmpty(text)) return blocks;
            if(ignoreTags) {
                blocks.Add(new MyStringBlock { Text = text, FontStyle = fontStyle, ForeColor = foreColor });
                return blocks;
            }
            FontStyle style = fontStyle;
            string link = null;
            int position = 0;
            // Walks the tag matches in order: the text before each tag becomes a block with the
            // style and link in force at that point, then the tag changes that state.
            foreach(Match match in Tag.Matches(text)) {
                AddText(blocks, text.Substring(position, match.Index - position), style, link, link != null ? hyperlinkSettings.Color : foreColor);
                position = match.Index + match.Length;
                bool close = match.Groups["close"].Value == "/";
                string value = match.Groups["value"].Value;
                switch(match.Groups["name"].Value.ToLowerInvariant()) {
                    // Styles are flags, not a stack, so one closing tag clears the flag however
                    // many were opened; e.g. 'a <b>bold</b> c' yields 'a ' regular, 'bold' bold
                    // and ' c' regular.
                    case "b": style = close ? style & ~FontStyle.Bold : style | FontStyle.Bold; break;
                    case "i": style = close ? style & ~FontStyle.Italic : style | FontStyle.Italic; break;
                    case "u": style = close ? style & ~FontStyle.Underline : style | FontStyle.Underline; break;
                    case "href":
                        // A link lasts until the next closing href. With Underline set, the link
                        // text is underlined through the same flag that <u> uses.
                        link = close ? null : value;
                        if(hyperlinkSettings != null && hyperlinkSettings.Underline)
                            style = close ? style & ~FontStyle.Underline : style | FontStyle.Underline;
                        break;
                    case "image":
                        // Closing image tags are ignored; the image block keeps the whole tag text
                        // in Text.
                        if(!close) blocks.Add(ParseImage(match.Value, value, fontSize));
                        break;
                    default:
                        // Any other tag name is kept as literal text in the normal fore color,
                        // even inside a link.
                        AddText(blocks, match.Value, style, link, foreColor);
                        break;
                }
            }
            // The text after the last tag, or all of it if there are no tags, is added with the
            // final style and link.
            AddText(blocks, text.Substring(position), style, link, link != null ? hyperlinkSettings.Color : foreColor);
            return blocks;
        }

        static void AddText(List<MyStringBlock> blocks, string text, FontStyle style, string link, Color color) {
            if(text.Length == 0) return;
            // Entities are decoded only in text between tags, after the split, so '&lt;b&gt;'
            // shows as '<b>' instead of acting as a tag. '&amp;' is replaced last, so '&amp;lt;'
            // ends as the text '&lt;'.
            text = text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");
            blocks.Add(new MyStringBlock { Type = link != null ? MyStringBlockType.Link : MyStringBlockType.Text, Text = text, Link = link, FontStyle = style, ForeColor = color });
        }

        static MyStringBlock ParseImage(string tag, string value, float fontSize) {
            string[] parts = value.Split(';');
            // The default image side is the font size converted from points to pixels at 96 per
            // inch, rounded up: 9 pt gives 12, and 10 pt gives ceil(13.33) = 14.
            int side = (int)Math.Ceiling(fontSize * 96 / 72);
            var block = new MyStringBlock { Type = MyStringBlockType.Image, Text = tag, ImageName = parts[0], Size = new Size(side, side) };
            // The first part is always the image name. Any 'size=w,h' part with two integers
            // replaces the square default, and a malformed size is skipped.
            foreach(string part in parts) {
                if(!part.StartsWith("size=", StringComparison.OrdinalIgnoreCase)) continue;
                string[] size = part.Substring(5).Split(',');
                if(size.Length == 2 && int.TryParse(size[0], out int width) && int.TryParse(size[1], out int height))
                    block.Size = new Size(width, height);
            }
            return block;
        }
    }

    /// <summary>
    /// Lays formatted text out in a width: text is broken into lines at spaces (a word longer
    /// than the line at characters), blocks are split where the line breaks, and every block gets
    /// its rectangle.
    /// </summary>
    public class MyStringPainter {
        public static readonly MyStringPainter Default = new MyStringPainter();

        /// <summary>
        /// Measures single-line without padding or '&amp;' prefix handling, so each piece is
        /// measured as one run.
        /// </summary>
        static readonly TextFormatFlags MeasureFlags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;

        public MyMyStringInfo Calculate(Graphics graphics, AppearanceObject appearance, string text, int maxWidth) {
            // A max width below 1 is raised to 1; the height of 0 lets Layout grow the bounds to
            // fit the text.
            return Calculate(graphics, appearance, text, new Rectangle(0, 0, Math.Max(1, maxWidth), 0));
        }

        public MyMyStringInfo Calculate(Graphics graphics, AppearanceObject appearance, string text, Rectangle bounds) {
            var info = new MyMyStringInfo();
            info.Appearance.Assign(appearance);
            // Text without '<' or '&' cannot hold markup or entities, so it is measured whole with
            // word breaking and stored as a simple string whose height is at least the bounds
            // height.
            if(text.IndexOf('<') < 0 && text.IndexOf('&') < 0) {
                Size size = TextRenderer.MeasureText(graphics, text, appearance.GetFont(), new Size(bounds.Width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                info.SetSimpleStringInfo(text, new Rectangle(bounds.Location, new Size(bounds.Width, Math.Max(bounds.Height, size.Height))));
                return info;
            }
            List<MyStringBlock> parsed = MyStringParser.Parse(appearance.GetForeColor(), Color.Empty, new MyHyperlinkSettings { Color = Color.Blue, Underline = true }, appearance.GetFont().Size, text, false);
            Layout(graphics, info, parsed, appearance.GetFont(), bounds);
            return info;
        }

        /// <summary>Lays the blocks out again in the new bounds.</summary>
        public void UpdateLocation(MyMyStringInfo info, Rectangle bounds, int lineHeight) {
            // Simple strings keep their bounds and are not laid out again. The stored blocks are
            // already merged runs, which Layout splits at spaces again for the new width; a 1x1
            // bitmap supplies the Graphics for measuring.
            if(info.SimpleString || info.Blocks == null) return;
            using(var bitmap = new Bitmap(1, 1))
            using(Graphics graphics = Graphics.FromImage(bitmap)) {
                List<MyStringBlock> merged = new List<MyStringBlock>(info.Blocks);
                Layout(graphics, info, merged, info.Font, bounds);
            }
        }

        void Layout(Graphics graphics, MyMyStringInfo info, List<MyStringBlock> source, Font baseFont, Rectangle bounds) {
            var blocks = new List<MyStringBlock>();
            var rects = new List<Rectangle>();
            // x is the pen position within the line, y the top of the current line relative to
            // bounds.Y, and lineHeight the tallest item on the line, starting at the font height.
            // lineStart indexes the first rectangle of the current line.
            int x = 0, y = 0, line = 0, lineHeight = baseFont.Height;
            int lineStart = 0;
            void NewLine() {
                for(int i = lineStart; i < rects.Count; i++) {
                    Rectangle r = rects[i];
                    rects[i] = new Rectangle(r.X, bounds.Y + y + lineHeight - r.Height, r.Width, r.Height);
                }
                y += lineHeight;
                x = 0;
                line++;
                lineHeight = baseFont.Height;
                lineStart = rects.Count;
            }
            void Place(MyStringBlock block, Size size) {
                // A piece that would overflow starts a new line unless it is already first on the
                // line, which keeps an oversized image from producing empty lines.
                if(x > 0 && x + size.Width > bounds.Width) NewLine();
                block.LineNumber = line;
                blocks.Add(block);
                rects.Add(new Rectangle(bounds.X + x, 0, size.Width, size.Height));
                x += size.Width;
                lineHeight = Math.Max(lineHeight, size.Height);
            }
            foreach(MyStringBlock block in source) {
                if(block.Type == MyStringBlockType.Image) {
                    Place(block.Clone(block.Text), block.Size);
                    continue;
                }
                // Each block whose style differs from the base style gets its own new Font, so
                // pieces of different source blocks never share such a Font and Merge keeps them
                // apart.
                Font font = block.FontStyle == baseFont.Style ? baseFont : new Font(baseFont, block.FontStyle);
                // Line breaks in the text force new lines; '\r\n' is normalized first so no
                // carriage return stays in the text.
                string[] lines = block.Text.Replace("\r\n", "\n").Split('\n');
                for(int l = 0; l < lines.Length; l++) {
                    if(l > 0) NewLine();
                    // The lookbehind splits after each space and keeps the space on the preceding
                    // word: 'ab cd' gives 'ab ' and 'cd'. Empty pieces come from a trailing space
                    // and are skipped.
                    foreach(string word in Regex.Split(lines[l], @"(?<= )")) {
                        if(word.Length == 0) continue;
                        string rest = word;
                        while(rest.Length > 0) {
                            Size size = TextRenderer.MeasureText(graphics, rest, font, Size.Empty, MeasureFlags);
                            // A piece is placed if it fits in the rest of the line, or if it is
                            // first on the line and fits the whole width. Otherwise a piece that
                            // is not first moves to a new line and is tried again. A piece too
                            // wide even for a whole line is cut at characters, one line at a time.
                            if(size.Width <= bounds.Width - x || x == 0 && size.Width <= bounds.Width) {
                                Place(NewBlock(block, rest, font), size);
                                break;
                            }
                            if(x > 0) { NewLine(); continue; }
                            int fit = FitCharacters(graphics, rest, font, bounds.Width);
                            Place(NewBlock(block, rest.Substring(0, fit), font), TextRenderer.MeasureText(graphics, rest.Substring(0, fit), font, Size.Empty, MeasureFlags));
                            rest = rest.Substring(fit);
                            NewLine();
                        }
                    }
                }
            }
            // A last line that holds pieces is closed, so its rectangles get their Y and y
            // includes its height; the total height never goes below the bounds height.
            if(rects.Count > lineStart) NewLine();
            // SourceString is empty for laid-out text; the merged block and rectangle lists
            // replace the info's previous ones.
            info.Assign(Merge(blocks, rects, out List<Rectangle> mergedRects), mergedRects, string.Empty);
            info.Bounds = new Rectangle(bounds.Location, new Size(bounds.Width, Math.Max(bounds.Height, y)));
        }

        static MyStringBlock NewBlock(MyStringBlock source, string text, Font font) {
            MyStringBlock block = source.Clone(text);
            block.Font = font;
            return block;
        }

        static int FitCharacters(Graphics graphics, string text, Font font, int width) {
            // Grows the prefix while one more character still fits. It starts at 1 and returns at
            // least 1 even if a single character is wider than the width, so the breaking loop
            // always makes progress.
            int fit = 1;
            while(fit < text.Length && TextRenderer.MeasureText(graphics, text.Substring(0, fit + 1), font, Size.Empty, MeasureFlags).Width <= width)
                fit++;
            return fit;
        }

        /// <summary>Joins the words of one block on one line back into one block.</summary>
        static List<MyStringBlock> Merge(List<MyStringBlock> blocks, List<Rectangle> rects, out List<Rectangle> mergedRects) {
            var merged = new List<MyStringBlock>();
            mergedRects = new List<Rectangle>();
            for(int i = 0; i < blocks.Count; i++) {
                int last = merged.Count - 1;
                // Only consecutive text or link pieces on the same line with the same link and the
                // same Font instance are joined; images always stay separate. The union of
                // rectangles covers both pieces, and the clone keeps the first piece's line and
                // font.
                if(last >= 0 && blocks[i].Type != MyStringBlockType.Image && merged[last].Type == blocks[i].Type && merged[last].LineNumber == blocks[i].LineNumber
                    && merged[last].Link == blocks[i].Link && ReferenceEquals(merged[last].Font, blocks[i].Font)) {
                    merged[last] = merged[last].Clone(merged[last].Text + blocks[i].Text);
                    mergedRects[last] = Rectangle.Union(mergedRects[last], rects[i]);
                }
                else {
                    merged.Add(blocks[i]);
                    mergedRects.Add(rects[i]);
                }
            }
            return merged;
        }
    }
}
