/*
 * Creates a single ResourceManager on first use over this assembly's UccAPI.Properties.Resources,
 * and holds a settable Culture that stays null until it is assigned.
 */
using System.Globalization;
using System.Resources;

namespace UccAPI.Properties
{
    /// <summary>
    /// The library's localizable strings (Resources.resx), read through UccUtils.GetString.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // There is no lock, so two simultaneous first calls may each create a manager; the
                // one stored last is kept.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("UccAPI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }
    }
}
