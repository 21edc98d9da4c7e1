/*
 * Keeps a string's parsed blocks and their bounds, together with an appearance that supplies font,
 * alignment, word wrap, trimming and right-to-left settings to the base string info. If no
 * appearance is assigned, the first read creates a FrozenAppearance, so Appearance is never null.
 * Moving Location shifts the blocks and bounds, then asks MyStringPainter.Default to update the
 * layout. Helper members report hyperlinks, multi-line layout, appearance equality and the plain
 * text joined from the blocks.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils.Text.Internal;
using System.Drawing;
using System.ComponentModel;
using DevExpress.Data;
using System.Text;

namespace DevExpress.Utils.Text {

    public class MyMyStringInfo : MyStringInfoBase {
        internal MyStringInfoMatch matchInfo;
        AppearanceObject appearance;
        bool useHighlightTextColorForDXSkinColors;
        /// <summary>
        /// Default counts as enabled: GetAutoCorrectForeColor returns false only for
        /// DefaultBoolean.False.
        /// </summary>
        DefaultBoolean autoCorrectForeColor = DefaultBoolean.Default;

        public DefaultBoolean AutoCorrectForeColor {
            get { return autoCorrectForeColor; }
            set { autoCorrectForeColor = value; }
        }
        /// <summary>
        /// Blocks and bounds start as null here, not empty lists.
        /// </summary>
        public MyMyStringInfo() : this(null, null, string.Empty) { }
        public MyMyStringInfo(
    List<MyStringBlock> blocks, List<Rectangle> blockBounds, string sourceString)
            : base(blocks, blockBounds, sourceString) {
            appearance = null;
        }
        public override void Assign(MyStringInfoBase info) {
            base.Assign(info);
            // The source must be a MyMyStringInfo or the cast throws; reading its Appearance
            // creates a FrozenAppearance on the source if it had none.
            appearance = ((MyMyStringInfo)info).Appearance.Clone() as AppearanceObject;
        }
        public void UpdateAppearanceColors(Color foreColor, Color backColor, Color backColor2) {
            Appearance.ForeColor = foreColor;
            Appearance.BackColor = backColor;
            Appearance.BackColor2 = backColor2;
        }
        /// <summary>
        /// Copies colors, gradient, image and border from the source's getter methods; font and
        /// text options are left unchanged.
        /// </summary>
        public void UpdateAppearanceColors(AppearanceObject source) {
            Appearance.ForeColor = source.GetForeColor();
            Appearance.BackColor = source.GetBackColor();
            Appearance.BackColor2 = source.GetBackColor2();
            Appearance.GradientMode = source.GetGradientMode();
            Appearance.Image = source.GetImage();
            Appearance.BorderColor = source.GetBorderColor();
        }
        public bool HasHyperlink {
            get {
                if(Blocks == null) return false;
                for(int i = 0; i < Blocks.Count; i++) {
                    if(Blocks[i].Type == MyStringBlockType.Link)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Font is compared with ==, which System.Drawing.Font does not overload, so two equal
        /// fonts that are separate objects count as different.
        /// </summary>
        public bool IsEqualsAppearanceVisual(AppearanceObject appearance) {
            if(appearance == null) return false;
            return Appearance.GetBackColor() == appearance.GetBackColor() &&
                Appearance.GetForeColor() == appearance.GetForeColor() &&
                Appearance.GetBackColor2() == appearance.GetBackColor2() &&
                Appearance.GetFont() == appearance.GetFont();
        }
        public bool IsEqualsAppearance(AppearanceObject appearance) {
            if(appearance == null) return false;
            return Appearance.IsEqual(appearance);
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public AppearanceObject Appearance {
            get {
                if(appearance == null)
                {
                    appearance = new FrozenAppearance();
                }
                return appearance;
            }
        }
        /// <summary>
        /// Setting the current location does nothing; otherwise the blocks move first, then the
        /// bounds, then the painter recomputes with -1.
        /// </summary>
        internal Point Location {
            get { return Bounds.Location; }
            set {
                if(Bounds.Location == value) return;
                UpdateLocation(value);
                SetBoundsLocation(value);
                MyStringPainter.Default.UpdateLocation(this, Bounds, -1);
            }
        }
        public bool IsMultiLine {
            get {
                if(Blocks == null || Blocks.Count == 0) return false;
                return Blocks[Blocks.Count - 1].LineNumber != 0;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool RightToLeft {
            get { return Appearance.TextOptions.RightToLeft; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override WordWrap WordWrap {
            get { return Appearance.TextOptions.WordWrap; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override VertAlignment VAlignment {
            get { return Appearance.TextOptions.VAlignment; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override HorzAlignment HAlignment {
            // Unlike the other overrides, this reads Appearance.HAlignment, not
            // Appearance.TextOptions.
            get { return Appearance.HAlignment; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Font Font {
            get { return Appearance.Font; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool UseHighlightTextColorForDXSkinColors {
            get { return useHighlightTextColorForDXSkinColors; }
            set { useHighlightTextColorForDXSkinColors = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override StringFormat GetStringFormat() {
            return Appearance.GetStringFormat();
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool GetIsEllipsisTrimming() {
            // With UseTextOptions off, trimming never counts as ellipsis; with it on,
            // Trimming.Character still returns false.
            if(!Appearance.Options.UseTextOptions) return false;
            switch(Appearance.TextOptions.Trimming) {
                case Trimming.EllipsisCharacter:
                case Trimming.EllipsisPath:
                case Trimming.EllipsisWord:
                    return true;
            }
            return false;
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void SetSimpleStringInfo(string text, Rectangle bounds, AppearanceObject appearance) {
            SetSimpleStringInfo(text, bounds);
            this.appearance = appearance;
        }
        /// <summary>
        /// Empty lists rather than null, so HasHyperlink and IsMultiLine give false and
        /// GetPlainText gives an empty string.
        /// </summary>
        internal void SetEmpty() {
            Assign(new List<MyStringBlock>(), new List<Rectangle>(), string.Empty);
        }
        protected internal bool GetAutoCorrectForeColor() {
            return autoCorrectForeColor != DefaultBoolean.False;
        }
        /// <summary>
        /// Block texts are joined with no separator: blocks "Hello " and "world" give "Hello
        /// world".
        /// </summary>
        public string GetPlainText() {
            if(SimpleString)
                return SourceString;
            if(Blocks == null)
                return string.Empty;
            StringBuilder builder = new StringBuilder();
            foreach(MyStringBlock block in Blocks) {
                builder.Append(block.Text);
            }
            return builder.ToString();
        }
    }
}
