/*
 * Draws a block of DevExpress-style marked-up text (plain text, links, emoji and file thumbnails)
 * into a region of a parent control without being a control itself, and supports link clicks and
 * mouse text selection over it. Setting Text or Width measures the required height, rebuilds the
 * client rectangle and marks character positions stale. The next OnPaint or selection call then
 * lays the text out again and records one hit rectangle per character or image in m_hitInfos.
 * Selection and click handling look points up in that list, build a highlight Region and
 * invalidate the parent, which later calls OnPaint to draw the background, the text and the
 * highlight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;
using DevExpress.Utils.Drawing;
using System.Collections.Concurrent;

namespace UcClient
{
    /// <summary>
    /// Works as a painted helper: the owning control forwards paint and mouse calls to it and
    /// receives redraw requests through Invalidate.
    /// </summary>
    public class VisualHyperlinkLabelControl : IDisposable
    {
        static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Raised by OnMouseClick with the link found under the mouse.
        /// </summary>
        public delegate void LinkClickEventHandler(HyperlinkClickEventArgs hyperlinkEvent);
        public event LinkClickEventHandler HyperlinkClickEvent = null;
        /// <summary>
        /// Static, so thumbnails are shared by all instances; the key is the full quoted image
        /// name. Entries are only added, so each file is decoded and scaled once per process unless
        /// loading fails.
        /// </summary>
        static ConcurrentDictionary<string, Image> m_thumbnailCache = new ConcurrentDictionary<string, Image>();    

        #region Public properties
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color LinkColor { get; set; }
        /// <summary>
        /// The font is copied into the appearance so that the layout done through Appearance
        /// measures with the same font that DrawString and AddHitInfos use. Setting it does not
        /// recompute height or mark positions stale.
        /// </summary>
        public Font Font
        {
            get
            {
                return m_font;
            }
            set
            {
                m_font = value;
                m_appearance.Font = m_font;
            }
        }
        internal string SelectedText { get { return m_selectedText; } }
        /// <summary>
        /// A null region means nothing is selected; every selection path keeps m_selectedRegion and
        /// m_selectedText in step.
        /// </summary>
        internal bool HasSelection { get { return m_selectedRegion != null ? true : false; } }
        /// <summary>
        /// Height must be computed before the client rectangle, because CalculateClientRect builds
        /// its size from m_height.
        /// </summary>
        public string Text
        {
            get
            {
                return m_text;
            }
            set
            {
                if(value == m_text)
                {
                    return;
                }

                m_text = value;
                CalculateRequiredHeight();
                CalculateClientRect();
            }
        }
        /// <summary>
        /// Used only as the text of SelectAllText; changing it does not trigger layout or redraw.
        /// </summary>
        public string UnEncodedText
        {
            get
            {
                return m_unEncodedText;
            }
            set
            {
                if (value == m_unEncodedText)
                {
                    return;
                }

                m_unEncodedText = value;
            }
        }
        public Rectangle ClientRectangle
        {
            get
            {
                return m_clientRectangle;
            }
        }
        /// <summary>
        /// Changing the width can change line wrapping, so height and rectangle are recomputed in
        /// the same order as for Text.
        /// </summary>
        public int Width
        {
            get
            {
                return m_width;
            }
            set
            {
                if(value == m_width)
                {
                    return;
                }
                m_width = value;
                CalculateRequiredHeight();
                CalculateClientRect();
            }
        }
        /// <summary>
        /// Positions are only marked stale when the rectangle really changed, so repeated calls
        /// with the same location and size keep the current hit rectangles. LowerRight is refreshed
        /// every time because GetHitInfo compares points to it.
        /// </summary>
        private void CalculateClientRect()
        {
            Rectangle newRect = new Rectangle(Location, new Size(m_width, m_height));

            if (newRect != m_clientRectangle)
            {
                m_clientRectangle = newRect;
                m_needCalcTextPosition = true;
            }

            m_lowerRight = new Point(Location.X + m_width, Location.Y + m_height);
        }
        /// <summary>
        /// Set only by CalculateRequiredHeight; 0 while Text is empty.
        /// </summary>
        public int Height { get { return m_height; } }
        /// <summary>
        /// Moving the label changes ClientRectangle, so hit rectangles are rebuilt at the next
        /// paint or selection.
        /// </summary>
        public Point Location
        {
            get { return m_location; }
            set
            {
                m_location = value;
                CalculateClientRect();
            }
        }
        public Point LowerRight
        {
            get
            {
                return m_lowerRight;
            }
        }

        public AppearanceObject Appearance
        {
            get
            {
                return m_appearance;
            }
        }
        #endregion

        #region Private and Internal fields

        /// <summary>
        /// Holds the most recent layout from CalculateTextPositions; HitInfo.BlockIndex and
        /// m_lineEndings index into its Blocks.
        /// </summary>
        MyMyStringInfo myMyStringInfo = new MyMyStringInfo();

        /// <summary>
        /// One entry per block, in block order: the source text between a block and the next one
        /// with bold tags removed, appended after a block when a selection spans several blocks.
        /// </summary>
        List<string> m_lineEndings = new List<string>();
        /// <summary>
        /// In block order: one entry per character of a text or link block and one entry for each
        /// image block. All point look-ups scan it linearly.
        /// </summary>
        List<HitInfo> m_hitInfos = new List<HitInfo>();
        string m_selectedText = String.Empty;
        string m_text = String.Empty;
        string m_unEncodedText = String.Empty;
        AppearanceObject m_appearance;
        /// <summary>
        /// Default width used until the owner sets Width.
        /// </summary>
        int m_width = 1000;
        Control m_parentControl;
        bool m_hasHyperLink = false;
        /// <summary>
        /// Set whenever text, size or location change; cleared right before CalculateTextPositions
        /// runs.
        /// </summary>
        bool m_needCalcTextPosition = false;
        StringFormat m_stringFormat;
        Font m_font;
        Region m_selectedRegion = null;
        bool m_selectedAll = false;
        int m_height = 0;
        Rectangle m_clientRectangle;
        Point m_location;
        Point m_lowerRight;

        #endregion

        /// <summary>
        /// The label gets its own appearance derived from the parent's, so font changes here do not
        /// affect the parent. HotkeyPrefix None makes '&amp;' draw as a literal character. The
        /// string format is cloned before it is changed, and it is later reused for drawing and for
        /// per-character measuring, so both agree on positions. m_font stays null until Font is
        /// set, and OnPaint draws nothing until then.
        /// </summary>
        internal VisualHyperlinkLabelControl(bool hasHyperlink, AppearanceObject parentAppearance, Control parentControl)
        {
            m_appearance = new AppearanceObject(parentAppearance);
            m_appearance.TextOptions.HotkeyPrefix = HKeyPrefix.None;
            m_parentControl = parentControl;
            SetHasHyperLink(hasHyperlink);

            m_stringFormat = Appearance.GetStringFormat(DefaultTextOptions).Clone() as StringFormat;
            if (m_stringFormat == null)
                return;
            m_stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            m_stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            m_stringFormat.Alignment = StringAlignment.Near;
        }

        #region Private helper methods
        /// <summary>
        /// Draws either the whole source string into the client rectangle, or each layout block at
        /// the bounds computed by CalculateTextPositions. OnPaint calls it twice, the second time
        /// clipped to the selection with the highlight brush, so selected characters are repainted
        /// in highlight colours. Any exception ends the drawing silently.
        /// </summary>
        private void DrawText(Graphics graphics, Brush brush)
        {
            try
            {
                if (myMyStringInfo.SimpleString)
                {
                    graphics.DrawString(myMyStringInfo.SourceString, m_font, brush, ClientRectangle, m_stringFormat);
                }
                else if (!myMyStringInfo.IsEmpty)
                {
                    for (int i = 0; i < myMyStringInfo.Blocks.Count; i++)
                    {
                        MyStringBlock block = myMyStringInfo.Blocks[i];
                        Rectangle rect = myMyStringInfo.BlocksBounds[i];

                        switch (block.Type)
                        {
                            case MyStringBlockType.Text:
                                graphics.DrawString(block.Text, block.Font, brush, rect, m_stringFormat);
                                break;
                            case MyStringBlockType.Link:
                                // Link text shows encoded spaces as real spaces; only the drawn
                                // text changes, not the block.
                                graphics.DrawString(block.Text.Replace("%20", " "), block.Font, brush, rect, m_stringFormat);
                                break;
                            case MyStringBlockType.Image:
                                if (String.IsNullOrEmpty(block.ImageName) == false)
                                {
                                    Image img = null;

                                    // Handle thumbnails
                                    if (block.ImageName.StartsWith("\"file:///"))
                                    {
                                        if (!m_thumbnailCache.TryGetValue(block.ImageName, out img))
                                        {
                                            var uri = new Uri(block.ImageName.Substring(1, block.ImageName.Length - 2));
                                            var localPath = uri.LocalPath;
                                            try
                                            {
                                                // The image is scaled to fit the block bounds and
                                                // cached. A file that cannot be loaded leaves img
                                                // null, so the block is skipped and loading is tried
                                                // again at the next paint.
                                                img = ImageUtils.GetThumbnail(Image.FromFile(localPath), rect.Width, rect.Height, ForeColor);
                                                m_thumbnailCache[block.ImageName] = img;
                                            }
                                            catch (Exception) { }
                                        }
                                        if (img == null) continue;
                                        // Thumbnails are drawn at their scaled size instead of the
                                        // block's bounds.
                                        rect.Width = img.Width;
                                        rect.Height = img.Height;
                                    }
                                    else
                                    {
                                        // Emoji images are looked up by name in the "Emojis" set;
                                        // SVG files are rendered at the block's size, other names
                                        // are loaded as PNG.
                                        if (block.ImageName.EndsWith(".svg"))
                                            img = UccAPI.UccSkinManager.RenderSvg("Emojis", block.ImageName, block.Size, false);
                                        else
                                            img = UccAPI.UccSkinManager.GetPng("Emojis", block.ImageName, false, false);

                                        if (img == null) continue;
                                        // Emojis are drawn in a square as tall as the block.
                                        rect.Width = rect.Height;
                                    }

                                    if (img != null)
                                        graphics.DrawImage(img, rect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Entry point for the owning control's paint handler. Hit rectangles are rebuilt here with
        /// the paint Graphics when stale; the flag is cleared first so the rebuild runs once per
        /// change.
        /// </summary>
        public void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (m_font == null)
                    return;

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                if (m_needCalcTextPosition)
                {
                    m_needCalcTextPosition = false;
                    CalculateTextPositions(e.Graphics);
                }

                Brush fgBrush = UccAPI.UccSkinManager.GetSolidColorBrush(ForeColor);
                Brush bgBrush = UccAPI.UccSkinManager.GetSolidColorBrush(BackColor);

                // The whole client rectangle is filled first so text from a previous layout does
                // not show through.
                e.Graphics.FillRectangle(bgBrush, ClientRectangle);

                DrawText(e.Graphics, fgBrush);

                if (m_selectedRegion == null)
                    return;

                // The highlight is drawn as a highlight-coloured fill of the selection plus a
                // second text pass clipped to it, and the original clip is put back so later
                // painting by the owner is not confined to the selection.
                Brush selectBgBrush = UccAPI.UccSkinManager.GetSolidColorBrush(SystemColors.Highlight);
                Brush selectFgBrush = UccAPI.UccSkinManager.GetSolidColorBrush(SystemColors.HighlightText);
                Region oldRegion = e.Graphics.Clip;
                e.Graphics.Clip = m_selectedRegion;
                e.Graphics.FillRegion(selectBgBrush, m_selectedRegion);
                DrawText(e.Graphics, selectFgBrush);
                e.Graphics.Clip = oldRegion;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds new options on every read: left/top aligned, no word wrap, character trimming.
        /// The constructor uses them only to get the base StringFormat.
        /// </summary>
        public TextOptions DefaultTextOptions
        {
            get
            {
                TextOptions textOptions = new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.NoWrap, DevExpress.Utils.Trimming.Character);
                return textOptions;
            }
        }

        /// <summary>
        /// Returns true only when the point is on a link and a handler is attached, so the caller
        /// can tell whether the click was consumed. Link and Text of the event both carry the link
        /// string.
        /// </summary>
        internal bool OnMouseClick(object sender, MouseEventArgs e)
        {
            string link;

            if (IsHyperlink(e.Location, out link) == false)
                return false;

            var hyperlinkEventHandler = HyperlinkClickEvent;
            if (hyperlinkEventHandler != null)
            {
                HyperlinkClickEventArgs ha = new HyperlinkClickEventArgs()
                {
                    Link = link,
                    Text = link,
                    MouseArgs = e
                };

                hyperlinkEventHandler(ha);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unions the hit rectangles of one block whose positions lie in the inclusive range
        /// startPos..endPos; returns null when no character matches. An image block has a single
        /// entry at position 0, so any range that includes 0 selects it.
        /// </summary>
        private Region GetRegion(int blockIndex, int startPos, int endPos)
        {
            Region rgn = null;

            foreach (HitInfo hitInfo in m_hitInfos)
            {
                if (hitInfo.BlockIndex == blockIndex && hitInfo.Pos >= startPos && hitInfo.Pos <= endPos)
                {
                    Region r = new Region(hitInfo.ClientRect);

                    if (rgn != null)
                    {
                        rgn.Union(r);
                    }
                    else
                    {
                        rgn = r;
                    }
                }
            }

            return rgn;
        }

        /// <summary>
        /// Unions every hit rectangle; null when no positions are calculated, which leaves the
        /// label with no selection.
        /// </summary>
        private Region GetSelectAllRegion()
        {
            Region rgn = null;

            foreach (HitInfo hitInfo in m_hitInfos)
            {
                Region r = new Region(hitInfo.ClientRect);

                if (rgn != null)
                {
                    rgn.Union(r);
                }
                else
                {
                    rgn = r;
                }
            }

            return rgn;
        }

        /// <summary>
        /// The old region is invalidated after clearing the state so the next paint erases the
        /// highlight.
        /// </summary>
        internal void UnSelectText()
        {
            if (m_selectedRegion != null)
            {
                m_selectedAll = false;
                Region redrawRegion = m_selectedRegion;
                m_selectedRegion = null;
                m_selectedText = string.Empty;

                Invalidate(redrawRegion);
            }
        }

        /// <summary>
        /// Uses UnEncodedText rather than the marked-up Text as the selected text. The
        /// m_selectedAll flag stops repeated calls from redrawing; UnSelectText and SelectText
        /// reset it.
        /// </summary>
        internal void SelectAllText()
        {
            if (m_selectedAll == false)
            {
                m_selectedAll = true;
                m_selectedText = m_unEncodedText;
                m_selectedRegion = GetSelectAllRegion();
                Invalidate(m_selectedRegion);
            }
        }

        /// <summary>
        /// Handles a drag from startPoint to endPoint; the parent is invalidated only for the part
        /// of the highlight that changed.
        /// </summary>
        internal void SelectText(Point startPoint, Point endPoint)
        {
            m_selectedAll = false;
            bool selectionRegionChanged;
            Region redrawRegion;

            CalculateSelection(startPoint, endPoint, false, out selectionRegionChanged, out redrawRegion);

            if (selectionRegionChanged == false)
                return;

            Invalidate(redrawRegion);
        }

        /// <summary>
        /// Selects the word under the point; start and end of the selection are the same point.
        /// </summary>
        internal void SelectByDoubleclick(Point clickPoint)
        {
            bool selectionRegionChanged;
            Region redrawRegion;

            CalculateSelection(clickPoint, clickPoint, true, out selectionRegionChanged, out redrawRegion);

            if (selectionRegionChanged == false)
                return;

            Invalidate(redrawRegion);
        }

        /// <summary>
        /// Returns only the area that differs between two selections. For example, growing a
        /// selection from characters 0–2 to 0–4 gives the XOR area of characters 3–4. When one side
        /// is null, the whole other region is returned.
        /// </summary>
        private Region GetRedrawRegion(Region rgn1, Region rgn2)
        {
            if (rgn1 == null && rgn2 == null)
                return null;

            if (rgn1 == null)
                return rgn2;

            if (rgn2 == null)
                return rgn1;

            Region rgn = rgn1.Clone();
            rgn.Xor(rgn2);
            return rgn;
        }

        /// <summary>
        /// Two nulls count as equal, one null and one region as different.
        /// </summary>
        private bool AreRegionsEqual(Region rgn1, Region rgn2)
        {
            if (rgn1 == null && rgn2 == null)
                return true;

            if (rgn1 == null || rgn2 == null)
                return false;

            return rgn1.Equals(rgn2);
        }

        /// <summary>
        /// Works out the new selection and text for a drag or double-click and stores them only if
        /// the region differs from the current one. Positions are brought up to date first using a
        /// temporary Graphics, which is released in finally even if layout fails. The end point
        /// must resolve to a hit; otherwise nothing changes.
        /// </summary>
        private void CalculateSelection(Point startPoint, Point endPoint, bool wasDoubleClick, out bool selectedRegionChanged, out Region redrawRegion)
        {
            selectedRegionChanged = false;
            redrawRegion = null;

            if (m_needCalcTextPosition)
            {
                m_needCalcTextPosition = false;

                try
                {
                    Graphics graphics = GraphicsInfo.Default.AddGraphics(null);
                    CalculateTextPositions(graphics);
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
                finally
                {
                    GraphicsInfo.Default.ReleaseGraphics();
                }
            }

            // determine first and last char of selection
            HitInfo startHitInfo = null;
            HitInfo endHitInfo = null;
            GetHitInfo(startPoint, out startHitInfo);
            GetHitInfo(endPoint, out endHitInfo);
            string selectedText = string.Empty;
            Region newSelectedRegion = null;

            if (endHitInfo == null)
                return;

            // A double-click expands from the hit character to the nearest whitespace on both
            // sides within the same block. For example, with block text "hello world" and a hit at
            // position 7, the start moves back to 6 and the end forward to 10, giving "world".
            // Image hits use position 0 with ' ' as their character, so double-clicking an image
            // selects nothing. Here m_selectedText is set even when the region turns out
            // unchanged.
            if (wasDoubleClick)
            {
                if (Char.IsWhiteSpace(endHitInfo.HitChar))
                    return;

                int startPos = endHitInfo.Pos;
                int endPos = endHitInfo.Pos;
                int blockIndex = endHitInfo.BlockIndex;
                string fullString;

                if (myMyStringInfo.SimpleString)
                {
                    fullString = myMyStringInfo.SourceString;
                }
                else
                {
                    fullString = myMyStringInfo.Blocks[blockIndex].Text;

                    if (myMyStringInfo.Blocks[blockIndex].Type == MyStringBlockType.Image)
                    {
                        fullString = UccAPI.UccUtils.GetAltText(fullString);
                    }
                }

                for (int i = endHitInfo.Pos - 1; i >= 0; i--)
                {
                    if (Char.IsWhiteSpace(fullString[i]))
                        break;
                    startPos = i;
                }

                for (int i = endHitInfo.Pos + 1; i < fullString.Length; i++)
                {
                    if (Char.IsWhiteSpace(fullString[i]))
                        break;
                    endPos = i;
                }

                m_selectedText = fullString.Substring(startPos, endPos - startPos + 1);
                newSelectedRegion = GetRegion(blockIndex, startPos, endPos);

                if (!AreRegionsEqual(newSelectedRegion, m_selectedRegion))
                {
                    selectedRegionChanged = true;
                    redrawRegion = GetRedrawRegion(newSelectedRegion, m_selectedRegion);
                    m_selectedRegion = newSelectedRegion;
                }

                return;
            }
            else
            {
                if (startHitInfo == null)
                    return;

                // A plain string has one block (index 0), and the selection is the inclusive range
                // between the two hit positions, whichever comes first.
                if (myMyStringInfo.SimpleString)
                {
                    int startPos = Math.Min(startHitInfo.Pos, endHitInfo.Pos);
                    int endPos = Math.Max(startHitInfo.Pos, endHitInfo.Pos);
                    selectedText = myMyStringInfo.SourceString.Substring(startPos, endPos - startPos + 1);
                    newSelectedRegion = GetRegion(0, startPos, endPos);
                }
                else
                {
                    int firstBlockIndex = Math.Min(startHitInfo.BlockIndex, endHitInfo.BlockIndex);
                    int lastBlockIndex = Math.Max(startHitInfo.BlockIndex, endHitInfo.BlockIndex);

                    if (firstBlockIndex == lastBlockIndex)
                    {
                        int startPos = Math.Min(startHitInfo.Pos, endHitInfo.Pos) ;
                        int endPos = Math.Max(startHitInfo.Pos, endHitInfo.Pos);

                        // An image contributes its alt text, but alt text starting with "callto:"
                        // is dropped so call icons add nothing to the copied text.
                        if (myMyStringInfo.Blocks[firstBlockIndex].Type == MyStringBlockType.Image)
                        {
                            string txt = UccAPI.UccUtils.GetAltText(myMyStringInfo.Blocks[firstBlockIndex].Text);

                            if(txt.StartsWith("callto:"))
                            {
                                txt = string.Empty;
                            }

                            selectedText = txt;
                            newSelectedRegion = GetRegion(firstBlockIndex, startPos, endPos);
                        }
                        else
                        {
                            selectedText = myMyStringInfo.Blocks[firstBlockIndex].Text.Substring(startPos, endPos - startPos + 1);
                            newSelectedRegion = GetRegion(firstBlockIndex, startPos, endPos);
                        }
                    }
                    else
                    {
                        // startPos is the hit position in the first block and endPos the hit
                        // position in the last block, swapped when the drag ran backwards. For
                        // example, with blocks "ab", "cd", "ef", a drag from 'b' (block 0,
                        // position 1) to 'e' (block 2, position 0) yields "b" + line ending 0 +
                        // "cd" + line ending 1 + "e". The last block's line ending is not added.
                        int startPos = 0;
                        int endPos = 0;

                        // Determine text first block
                        // =======================================
                        if(firstBlockIndex == startHitInfo.BlockIndex)
                        {
                            startPos = startHitInfo.Pos;
                            endPos = endHitInfo.Pos;
                        }
                        else
                        {
                            startPos = endHitInfo.Pos;
                            endPos = startHitInfo.Pos;
                        }

                        for (int i = firstBlockIndex; i <= lastBlockIndex; i++)
                        {
                            
                            if (i == firstBlockIndex)
                            {
                                if (myMyStringInfo.Blocks[i].Type == MyStringBlockType.Image)
                                {
                                    string txt = UccAPI.UccUtils.GetAltText(myMyStringInfo.Blocks[firstBlockIndex].Text);

                                    if (txt.StartsWith("callto:"))
                                    {
                                        txt = string.Empty;
                                    }

                                    selectedText = txt;
                                }
                                else
                                {
                                    selectedText = myMyStringInfo.Blocks[firstBlockIndex].Text.Substring(startPos);
                                }

                                if (firstBlockIndex < m_lineEndings.Count)
                                {
                                    selectedText += m_lineEndings[firstBlockIndex];
                                }

                                // The first block's region starts the union; the regions of later
                                // blocks are added to it.
                                newSelectedRegion = GetRegion(i, startPos, myMyStringInfo.Blocks[firstBlockIndex].Text.Length - 1);
                            }
                            else if (i == lastBlockIndex)
                            {
                                string txt;

                                if (myMyStringInfo.Blocks[i].Type == MyStringBlockType.Image)
                                {
                                    string imgTxt = UccAPI.UccUtils.GetAltText(myMyStringInfo.Blocks[lastBlockIndex].Text);

                                    if (imgTxt.StartsWith("callto:"))
                                    {
                                        imgTxt = string.Empty;
                                    }

                                    txt = imgTxt;
                                }
                                else
                                {
                                    txt = myMyStringInfo.Blocks[lastBlockIndex].Text.Substring(0, endPos + 1);
                                }

                                selectedText += txt;

                                Region r = GetRegion(i, 0, endPos);

                                if (r != null)
                                {
                                    newSelectedRegion?.Union(r);
                                }
                            }
                            else
                            {
                                string txt;

                                if (myMyStringInfo.Blocks[i].Type == MyStringBlockType.Image)
                                {
                                    string imgTxt = UccAPI.UccUtils.GetAltText(myMyStringInfo.Blocks[i].Text);

                                    if (imgTxt.StartsWith("callto:"))
                                    {
                                        imgTxt = string.Empty;
                                    }

                                    txt = imgTxt;
                                }
                                else
                                {
                                    txt = myMyStringInfo.Blocks[i].Text;
                                }
                                
                                if (i < m_lineEndings.Count)
                                {
                                    txt += m_lineEndings[i];
                                }

                                selectedText += txt;

                                Region r = GetRegion(i, 0, myMyStringInfo.Blocks[i].Text.Length - 1);

                                if (r != null)
                                {
                                    newSelectedRegion?.Union(r);
                                }
                            }
                        }
                    }
                }
            }

            // Region and text are replaced together, and redrawRegion is set only when something
            // changed, so callers can skip invalidation.
            if (!AreRegionsEqual(newSelectedRegion, m_selectedRegion))
            {
                selectedRegionChanged = true;
                redrawRegion = GetRedrawRegion(newSelectedRegion, m_selectedRegion);
                m_selectedRegion = newSelectedRegion;
                m_selectedText = selectedText;
            }
        }

        internal void SetHasHyperLink(bool hasHyperlink)
        {
            m_hasHyperLink = hasHyperlink;
        }

        internal bool HasHyperlink
        {
            get
            {
                return m_hasHyperLink;
            }
        }

        /// <summary>
        /// The label's own Location and LowerRight map straight to the first and last character, so
        /// callers can pass those corners to select from the start or to the end. Otherwise the
        /// first rectangle containing the point wins. Failing that, the last entry whose vertical
        /// span covers the point is used; because entries are in text order, a point to the right
        /// of a line's end picks that line's last character. Returns false only when there is no
        /// hit information or no row matches.
        /// </summary>
        internal bool GetHitInfo(Point pt, out HitInfo charRectInfo)
        {
            charRectInfo = null;

            if (m_hitInfos == null)
                return false;
            if (m_hitInfos.Count == 0)
                return false;

            if (pt == m_location)
            {
                charRectInfo = m_hitInfos[0];
                return true;
            }
            if (pt == m_lowerRight)
            {
                charRectInfo = m_hitInfos[m_hitInfos.Count - 1];
                return true;
            }

            HitInfo possbileInfo = null;

            foreach (HitInfo charInfo in m_hitInfos)
            {
                if (charInfo.ClientRect.Contains(pt))
                {
                    charRectInfo = charInfo;
                    return true;
                }
                if (pt.Y >= charInfo.ClientRect.Top && pt.Y <= charInfo.ClientRect.Bottom)
                {
                    possbileInfo = charInfo;
                }
            }

            if (possbileInfo != null)
            {
                charRectInfo = possbileInfo;
                return true;
            }

            return false;
        }

        internal bool IsHyperlink(Point pt, out string link)
        {
            link = string.Empty;

            if (m_hitInfos == null)
                return false;
            if (m_hitInfos.Count == 0)
                return false;

            foreach (HitInfo charInfo in m_hitInfos)
            {
                if (myMyStringInfo.SimpleString)
                {
                    return false;
                }

                if (charInfo.ClientRect.Contains(pt))
                {

                    switch (myMyStringInfo.Blocks[charInfo.BlockIndex].Type)
                    {
                        case MyStringBlockType.Link:
                            link = myMyStringInfo.Blocks[charInfo.BlockIndex].Link;
                            return true;
                        case MyStringBlockType.Image:
                            {
                                string txt = UccAPI.UccUtils.GetAltText(myMyStringInfo.Blocks[charInfo.BlockIndex].Text);
                                if (txt.StartsWith("callto:"))
                                {
                                    link = txt;
                                    return true;
                                }
                                if (txt.StartsWith("file://"))
                                {
                                    link = txt;
                                    return true;
                                }
                                break;
                            }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Measures each character's rectangle with the same format and rectangle used for drawing,
        /// so hit areas match the drawn glyphs. Characters are measured in batches of at most 32
        /// ranges; for example, a 70-character string is measured as 32, 32 and 6. Each batch
        /// overwrites the measurable ranges of the shared string format, which affects only
        /// measuring, not drawing.
        /// </summary>
        private void AddHitInfos(string str, StringFormat stringFormat, Font font, Graphics graphics, Rectangle drawingRect, int blockIndex)
        {
            int currentPos = 0;
            Rectangle r = new Rectangle(drawingRect.X, drawingRect.Y, drawingRect.Width, drawingRect.Height);

            // do not allow more than 32 ranges at a time (Windows restriction)
            do
            {
                int nLen = Math.Min(32, str.Length - currentPos);

                CharacterRange[] cr = new CharacterRange[nLen];

                for (int i = 0; i < nLen; i++)
                {
                    cr[i].First = currentPos + i;
                    cr[i].Length = 1;
                }
                // set our array of CharacterRange structs as our stringFormat object's MeasurableCharacterRanges
                stringFormat.SetMeasurableCharacterRanges(cr);

                // determine region which will be returned contiaing an array of regions each
                // corresponding to a measurable range
                Region[] regions = graphics.MeasureCharacterRanges(str, font, r, stringFormat);

                for (int i = 0; i < nLen; i++)
                {
                    var rbound = regions[i].GetBounds(graphics);
                    char c = str[currentPos + i];
                    m_hitInfos.Add(new HitInfo(rbound, currentPos + i, blockIndex, c));
                }

                currentPos += nLen;
            }
            while (currentPos < str.Length);
        }

        /// <summary>
        /// Images get a single hit entry at position 0 with a space as their character, covering
        /// the whole image bounds.
        /// </summary>
        private void AddHitInfo(Rectangle drawingRect, int blockIndex)
        {
            m_hitInfos.Add(new HitInfo(drawingRect, 0, blockIndex, ' ') );
        }

        /// <summary>
        /// Measures the text with a temporary Graphics at the current width minus 5 scaled pixels
        /// and stores the resulting height. Empty text gives height 0; finally still releases the
        /// Graphics. Both the changed and unchanged paths mark positions stale, because the layout
        /// must be redone even when the height stays the same. On an exception the error is logged
        /// and the old height is kept.
        /// </summary>
        private void CalculateRequiredHeight()
        {
            try
            {
                Graphics graphics = GraphicsInfo.Default.AddGraphics(null);

                string str = Text;

                if (string.IsNullOrEmpty(str))
                {
                    m_height = 0;
                    return;
                }

                // Height is measured with 5 scaled pixels less than the full width. The hit
                // positions are marked stale and are rebuilt on the next paint or selection.
                MyMyStringInfo mystrInfo = MyStringPainter.Default.Calculate(graphics, Appearance, str, m_width - UccAPI.UccSkinManager.UpScale(5));

                if (m_height == mystrInfo.Bounds.Height)
                {
                    m_needCalcTextPosition = true;
                    return;
                }

                m_height = mystrInfo.Bounds.Height;
                m_needCalcTextPosition = true;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex); 
                return;
            }
            finally
            {
                GraphicsInfo.Default.ReleaseGraphics();
            }
        }

        /// <summary>
        /// Rebuilds the layout, the hit rectangles and the line endings from scratch. Both lists
        /// are cleared before the early returns, so with empty text or no Graphics clicks and
        /// selection find nothing. Layout here uses the full client rectangle.
        /// </summary>
        internal void CalculateTextPositions(Graphics graphics)
        {
            m_hitInfos.Clear();
            m_lineEndings.Clear();
            string str = this.Text;
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            if (graphics == null)
            {
                return;
            }

            m_logger.Info("CalculateTextPositions ...");

            myMyStringInfo = MyStringPainter.Default.Calculate(graphics, Appearance, str, ClientRectangle);

            if (myMyStringInfo.SimpleString)
            {
                AddHitInfos(myMyStringInfo.SourceString, m_stringFormat, m_font, graphics, ClientRectangle, 0);
            }
            else if (myMyStringInfo.IsEmpty == false)
            {
                if (myMyStringInfo.Blocks != null)
                {
                    // Search start in the source markup, moved forward block by block so repeated
                    // words are matched at the right occurrence.
                    int previousBlockOffset = 0;

                    for (int i = 0; i < myMyStringInfo.Blocks.Count; i++)
                    {
                        MyStringBlock block = myMyStringInfo.Blocks[i];
                        Rectangle rect = myMyStringInfo.BlocksBounds[i];
                        string addLineEnding = string.Empty;

                        switch (block.Type)
                        {
                            case MyStringBlockType.Text:
                            case MyStringBlockType.Link:
                                AddHitInfos(block.Text, m_stringFormat, m_font, graphics, rect, i);

                                try
                                {
                                    string containsString = block.Text;

                                    // A link block's text differs from its markup, so it is
                                    // encoded again with the same settings used for chat messages
                                    // to get the string that actually appears in SourceString.
                                    if (block.Type == MyStringBlockType.Link)
                                    {
                                        UccAPI.UccUtils.EncodeHyperLinksEmoticonsAndPhoneNumbersForDevExpress(block.Text, UccAPI.UccSkinManager.UpScale(16), ref containsString,
                                            Properties.Settings.Default.ShowGraphicalEmoticonsInChatMessage, Properties.Settings.Default.MarkPhonenumbersInChatMessage,
                                            Properties.Settings.Default.MarkPhonenumbersMinimumDigits);
                                    }


                                    int startIdx = myMyStringInfo.SourceString.IndexOf(containsString, previousBlockOffset);
                                    if (startIdx != -1)
                                    {
                                        int endIdx = startIdx + containsString.Length;

                                        // For the last block, the line ending is everything in the
                                        // source after it.
                                        if (i == myMyStringInfo.Blocks.Count - 1)
                                        {
                                            // Last block
                                            addLineEnding = myMyStringInfo.SourceString.Substring(endIdx);
                                        }
                                        else
                                        {
                                            MyStringBlock nextBlock = myMyStringInfo.Blocks[i + 1];
                                            string nextBlockString = nextBlock.Text;

                                            if (nextBlock.Type == MyStringBlockType.Link)
                                            {
                                                UccAPI.UccUtils.EncodeHyperLinksEmoticonsAndPhoneNumbersForDevExpress(nextBlock.Text, UccAPI.UccSkinManager.UpScale(16), ref nextBlockString,
                                                    Properties.Settings.Default.ShowGraphicalEmoticonsInChatMessage, Properties.Settings.Default.MarkPhonenumbersInChatMessage,
                                                    Properties.Settings.Default.MarkPhonenumbersMinimumDigits);
                                            }
                                            else if (nextBlock.Type == MyStringBlockType.Image)
                                            {
                                                // An image block is found in the source by its
                                                // "<image=" tag followed by its name.
                                                nextBlockString = "<image=" + nextBlock.Text;
                                            }
                                            
                                            int processIdx = myMyStringInfo.SourceString.IndexOf(nextBlockString, endIdx);
                                            if (processIdx != -1)
                                            {
                                                // The gap between this block and the next becomes
                                                // this block's line ending, with bold tags removed.
                                                // For example, with source "one\r\n<b>two</b>" and
                                                // blocks "one" and "two", the gap is "\r\n<b>" and
                                                // the stored line ending is "\r\n".
                                                addLineEnding = myMyStringInfo.SourceString.Substring(endIdx, processIdx - endIdx);

                                                if(addLineEnding.Contains("</b>"))
                                                {
                                                    addLineEnding = addLineEnding.Replace("</b>", string.Empty);
                                                }

                                                if (addLineEnding.Contains("<b>"))
                                                {
                                                    addLineEnding = addLineEnding.Replace("<b>", string.Empty);
                                                }

                                                previousBlockOffset = processIdx;
                                            }
                                        }
                                    }
                                }
                                catch (Exception) { }
                                break;
                            case MyStringBlockType.Image:
                                // Images are not measured per character; the offset is advanced
                                // past the image name plus a fixed markup length, which differs
                                // for "callto.svg" images.
                                AddHitInfo(rect, i);

                                if (block.Text.StartsWith("callto.svg"))
                                {
                                    previousBlockOffset += block.Text.Length + 11;
                                }
                                else
                                {
                                    previousBlockOffset += block.Text.Length + 8;
                                }

                                
                                break;
                        }

                        // Each block gets exactly one entry, empty for images and for blocks whose
                        // text was not found, so m_lineEndings stays aligned with block indexes.
                        m_lineEndings.Add(addLineEnding);
                    }
                }
            }

            

            m_logger.Info("CalculateTextPositions ...Done " + myMyStringInfo.Blocks.Count);
        }

        #endregion

        #region Public helper methods

        /// <summary>
        /// Asks the parent to repaint the label's area; without a parent nothing happens.
        /// </summary>
        public void Invalidate()
        {
            if (m_parentControl == null)
                return;

            m_parentControl.Invalidate(ClientRectangle);
        }

        /// <summary>
        /// Repaints only the given area, for example the changed part of a selection.
        /// </summary>
        public void Invalidate(Region redrawRegion)
        {
            if (m_parentControl == null)
                return;

            m_parentControl.Invalidate(redrawRegion);
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Does nothing; no resources are released here.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
