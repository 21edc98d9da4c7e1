/*
 * Holds one named skin's color table and its categories in two dictionaries; the first entry added
 * under a name wins and later duplicates are ignored. Lookups return Color.Empty, a
 * caller-supplied default or null when a name is empty or absent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace UccAPI {
    internal class UccSkin {
        private readonly Dictionary<string, UccSkinCategory> m_categories;
        private readonly Dictionary<string, XmlSkinColor> m_colors;

        internal UccSkin( string skinName ) {
            Name = skinName;
            m_categories = new Dictionary<string, UccSkinCategory>();
            m_colors = new Dictionary<string, XmlSkinColor>();
        }

        internal void AddCategory( UccSkinCategory category ) {
            if ( m_categories.ContainsKey( category.Name ) ) {
                return;
            }

            m_categories.Add( category.Name, category );
        }

        internal void AddColor( XmlSkinColor color ) {
            if ( m_colors.ContainsKey( color.Name ) ) {
                return;
            }

            m_colors.Add( color.Name, color );
        }

        /// <summary>
        /// Builds a new list on every access, so callers get a snapshot they can change without
        /// touching the skin.
        /// </summary>
        internal List<XmlSkinColor> Colors => m_colors.Values.ToList();

        /// <summary>
        /// Color names match exactly with the dictionary's default case-sensitive comparison; null
        /// or empty names fail before any lookup and leave color as Color.Empty.
        /// </summary>
        internal bool TryGetColor( string name, out Color color ) {
            color = Color.Empty;
            if (    string.IsNullOrEmpty( name )
                 || !m_colors.TryGetValue( name, out XmlSkinColor c ) )
            {
                return false;
            }

            color = c.Color;
            return true;
        }

        internal Color GetColorOrDefault( string name, Color defaultColor ) {
            if ( string.IsNullOrEmpty( name ) ) {
                return defaultColor;
            }

            if ( m_colors.TryGetValue( name, out XmlSkinColor c ) ) {
                return c.Color;
            }

            return defaultColor;
        }

        /// <summary>
        /// Like the overload above, but also reports whether the name was found; result holds the
        /// default on a miss.
        /// </summary>
        internal bool GetColorOrDefault( string name, Color defaultColor, out Color result ) {
            if (    string.IsNullOrEmpty( name )
                 || !m_colors.TryGetValue( name, out XmlSkinColor c ) )
            {
                result = defaultColor;
                return false;
            }

            result = c.Color;
            return true;
        }

        internal Color GetColor( string name ) {
            if (string.IsNullOrEmpty( name )) {
                return Color.Empty;
            }

            if ( m_colors.TryGetValue( name, out XmlSkinColor c ) ) {
                return c.Color;
            }

            return Color.Empty;
        }

        internal List<UccSkinCategory> Categories => m_categories.Values.ToList();

        internal string Name {
            get;
        }

        /// <summary>
        /// Lowercases the requested name before the lookup and returns null when no category has
        /// that key; a null name throws.
        /// </summary>
        internal UccSkinCategory GetCategory( string categoryName ) {
            m_categories.TryGetValue( categoryName.ToLower(), out UccSkinCategory uccSkinCategory );
            return uccSkinCategory;
        }
    }
}
