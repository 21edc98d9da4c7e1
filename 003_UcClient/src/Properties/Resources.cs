namespace UcClient.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The client's resources (Properties/Resources.resx, manifest name
    /// UcClient.Properties.Resources.resources): the string table read by UccUtils.GetString and
    /// the tray icons.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("UcClient.Properties.Resources", typeof(Resources).Assembly));

        internal static Icon brandingIcon => (Icon)ResourceManager.GetObject("brandingIcon");

        internal static Icon CYTEREN_Icon_grey => (Icon)ResourceManager.GetObject("CYTEREN_Icon_grey");

        internal static Icon CYTEREN_Icon_Chat => (Icon)ResourceManager.GetObject("CYTEREN_Icon_Chat");
    }
}
