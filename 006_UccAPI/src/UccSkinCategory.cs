/*
 * Stores the elements and formats of one skin category in two dictionaries keyed by lowercased
 * name, so both adding and lookup ignore letter case; the first item added under a name is kept
 * and later ones are dropped.
 */
using System.Collections.Generic;
using System.Linq;

namespace UccAPI {
    internal class UccSkinCategory {
        private string m_categoryName;
        private Dictionary<string, UccSkinElement> m_skinElements;
        private Dictionary<string, UccSkinFormat> m_skinFormats;

        internal UccSkinCategory( string categoryName ) {
            m_categoryName = categoryName;
            m_skinElements = new Dictionary<string, UccSkinElement>();
            m_skinFormats = new Dictionary<string, UccSkinFormat>();
        }

        internal void AddElement( UccSkinElement element ) {
            // Lowercasing here and in GetElement is what makes "Icon" and "icon" the same entry.
            string key = element.Name.ToLower();
            if ( m_skinElements.ContainsKey( key ) ) {
                return;
            }

            m_skinElements.Add( key, element );
        }

        internal void AddFormat( UccSkinFormat format ) {
            string key = format.Name.ToLower();
            if ( m_skinFormats.ContainsKey( key ) ) {
                return;
            }

            m_skinFormats.Add( key, format );
        }

        internal string Name => m_categoryName;
        /// <summary>
        /// Returns a fresh list on each access.
        /// </summary>
        internal List<UccSkinFormat> Formats => m_skinFormats.Values.ToList();

        /// <summary>
        /// Returns null when no element matches; a null name throws when lowercased.
        /// </summary>
        internal UccSkinElement GetElement( string elementName ) {
            UccSkinElement result = null;
            m_skinElements.TryGetValue( elementName.ToLower(), out result );
            return result;
        }

        internal UccSkinFormat GetFormat( string formatName ) {
            UccSkinFormat result = null;
            m_skinFormats.TryGetValue( formatName.ToLower(), out result );
            return result;
        }
    }
}
