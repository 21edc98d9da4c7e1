/*
 * Dictionary key that pairs a render size with a tint color, so one SVG rendered at one size in
 * several colors gets one cached bitmap per color.
 */
using System;
using System.Drawing;

namespace UccAPI {
    public class ColoredRenderedSvgsKey {
        public readonly Size RenderedSize;
        public readonly Color RenderedColor;

        public ColoredRenderedSvgsKey( Size size, Color color ) {
            RenderedSize = size;
            RenderedColor = color;
        }

        public override int GetHashCode() {
            return RenderedSize.GetHashCode() * 42 + RenderedColor.GetHashCode();
        }

        public override bool Equals( object obj ) {
            return Equals( obj as ColoredRenderedSvgsKey );
        }

        public bool Equals( ColoredRenderedSvgsKey obj ) {
            if ( obj == null ) {
                return false;
            }

            if ( !obj.RenderedSize.Equals( RenderedSize ) ) {
                return false;
            }

            // Uses Color.Equals, which also compares a color's name and state, not only its ARGB
            // value.
            return obj.RenderedColor.Equals( RenderedColor );
        }
    }
}
