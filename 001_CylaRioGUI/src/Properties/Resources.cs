/*
 * Each property loads a new Bitmap on every access from the embedded PNG named
 * "CylaRio.GUI.Properties.", then the property's name, then ".png".
 */
using System.Drawing;

namespace CylaRio.GUI.Properties
{
    /// <summary>The program's images, embedded as PNG files beside this class.</summary>
    internal static class Resources
    {
        internal static Bitmap Logo_32_32 => Load("Logo_32_32");

        internal static Bitmap PI_TORDEREL_Arbeitsplatz_16x16 => Load("PI_TORDEREL_Arbeitsplatz_16x16");

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("CylaRio.GUI.Properties." + name + ".png"));
        }
    }
}
