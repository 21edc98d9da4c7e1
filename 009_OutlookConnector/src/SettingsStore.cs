using System;
using System.IO;
using System.Xml.Serialization;
using NLog;

namespace OutlookConnector
{
    /// <summary>
    /// Keeps the settings in the user's application data folder. Until the user has settings, a
    /// file of custom defaults next to the add-in (an administrator's choice) or the built-in
    /// defaults are used.
    /// </summary>
    public class SettingsStore
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Settings));

        /// <summary>The user's settings file.</summary>
        public static string SettingsFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CYTEREN", "OutlookConnector", "Settings.xml");

        public Settings Load(string customDefaultsFileName)
        {
            var customDefaultsFile = Path.Combine(Path.GetDirectoryName(typeof(SettingsStore).Assembly.Location) ?? string.Empty, customDefaultsFileName);
            foreach (var file in new[] { SettingsFile, customDefaultsFile })
            {
                try
                {
                    if (!File.Exists(file))
                        continue;
                    using (var stream = File.OpenRead(file))
                        return (Settings)Serializer.Deserialize(stream);
                }
                catch (Exception ex)
                {
                    logger.ErrorException("Cannot read settings from " + file, ex);
                }
            }
            return new Settings();
        }

        public void Store(Settings settings)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
                using (var stream = File.Create(SettingsFile))
                    Serializer.Serialize(stream, settings);
            }
            catch (Exception ex)
            {
                logger.ErrorException("Cannot store settings to " + SettingsFile, ex);
            }
        }
    }
}
