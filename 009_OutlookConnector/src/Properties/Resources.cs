/*
 * Gives typed access to the assembly's embedded resources through one ResourceManager that is
 * created lazily.
 */
namespace OutlookConnector.Properties
{
    /// <summary>
    /// The add-in's images (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Created on first use and reused after that.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("OutlookConnector.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Each read asks the manager again and returns a newly read object.
        /// </summary>
        internal static System.Drawing.Bitmap cyteren_icon_32 => (System.Drawing.Bitmap)ResourceManager.GetObject("cyteren_icon_32");
    }
}
