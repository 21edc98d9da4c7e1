using System;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.IO;
using System.Xml.Linq;
using System.Linq;

namespace CylaRio.GUI {

    /// <summary>
    /// Custom settings provider class to edit the config file at runtime.
    /// This file is not deleted by the updates or new versions, so the
    /// configuration made can be kept. 
    /// </summary>
    class TorderelSettingsProvider : SettingsProvider {
        private const string NAME = "name";
        private const string SERIALIZE_AS = "serializeAs";
        private const string CONFIG = "configuration";
        private const string USER_SETTINGS = "userSettings";
        private const string SETTING = "setting";

        private bool _loaded;

        /// <summary>
        /// The dictionary must exist before GetPropertyValues or SetPropertyValues runs, because
        /// both read it before any file is loaded.
        /// </summary>
        public TorderelSettingsProvider() {
            this.SettingsDictionary = new Dictionary<string, SettingStruct>();
        }

        public override void Initialize(string name, NameValueCollection config) {
            // The name passed in is ignored; the provider always registers under the executing
            // module's file name.
            base.Initialize(this.ApplicationName, config);
        }

        /// <summary>
        /// The name of the executing application
        /// </summary>
        public override string ApplicationName {
            get {
                return Assembly.GetExecutingAssembly().ManifestModule.Name;
            }
            // The setter is empty, so the name cannot be changed from outside.
            set { }
        }

        /// <summary>
        /// Loads the special folder and fills the settingsDictionary
        /// </summary>
        /// <param name="context">the context</param>
        /// <param name="collection">the collection</param>
        /// <returns></returns>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection) {
            //load the file
            if (!this._loaded) {
                // The flag is set before loading, so a load that throws is not retried on later
                // reads.
                this._loaded = true;
                LoadValuesFromFile();
            }

            //collection that will be returned.
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();

            //itarate through the settings to be retrieved
            foreach (SettingsProperty setting in collection) {
                SettingsPropertyValue value = new SettingsPropertyValue(setting);
                value.IsDirty = false;

                // Type.GetType resolves the name through the full name only, so it finds types in
                // mscorlib or this assembly.
                Type type = Type.GetType(setting.PropertyType.FullName);

                if (SettingsDictionary.ContainsKey(setting.Name)) {
                    value.SerializedValue = SettingsDictionary[setting.Name].value;
                    // A stored value wins over the default; both are converted from their string
                    // form to the property type.
                    value.PropertyValue = Convert.ChangeType(SettingsDictionary[setting.Name].value, type);
                } else { //use defaults in the case where there are no settings yet
                    value.SerializedValue = setting.DefaultValue;
                    // With no file entry yet, the declared default is used, so a first run reads
                    // the same values as the designer.
                    value.PropertyValue = Convert.ChangeType(setting.DefaultValue, type);
                }

                values.Add(value);
            }

            return values;
        }

        /// <summary>
        /// Saves the values to the file.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="collection">collection to save</param>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection) {
            //itarate through the settings to be stored
            foreach (SettingsPropertyValue setting in collection) {
                //create new instance of the struct and fill with all settings details.
                SettingStruct toSave = new SettingStruct() {
                    value = setting.PropertyValue == null ? string.Empty : setting.PropertyValue.ToString(),
                    name = setting.Name,
                    serializeAs = setting.Property.SerializeAs.ToString()
                };

                //check if value already exists
                if (!SettingsDictionary.ContainsKey(setting.Name)) {//add new struct
                    // Entries are replaced whole, so the stored serializeAs always follows the
                    // current property declaration.
                    SettingsDictionary.Add(setting.Name, toSave);
                } else {//change existing struct
                    SettingsDictionary[setting.Name] = toSave;
                }
            }

            // Every call rewrites the file, including entries whose values did not change.
            SaveValuesToFile();
        }

        /// <summary>
        /// Loads settings from settings file.
        /// </summary>
        private void LoadValuesFromFile() {
            //create new xml file, if it doesn't exist
            if (!File.Exists(this.UserConfigPath)) {
                // A fresh file holds only the empty setting container, so the query below finds no
                // settings on first use.
                CreateEmptyConfig();
            }
            //load the file
            XDocument doc = XDocument.Load(this.UserConfigPath);

            //retrieve all nodes with the <setting> tag
            var settingQuery = from c in doc.Element(CONFIG).Element(USER_SETTINGS).Element(typeof(CylaRio.GUI.Properties.Settings).FullName).Elements(SETTING)
                               select c;

            //add all <setting> tags
            foreach (var obj in settingQuery) {
                //Name
                string name = obj.Attribute(NAME) == null ? string.Empty : obj.Attribute(NAME).Value;
                // A setting without the serializeAs attribute is treated as a plain string.
                string serializeAs = obj.Attribute(SERIALIZE_AS) == null ? "String" : obj.Attribute(SERIALIZE_AS).Value;
                // An element with no text yields an empty string, never null.
                string value = obj.Value == null ? string.Empty : obj.Value;

                //new struct
                SettingStruct settingStruct = new SettingStruct() {
                    name = name,
                    serializeAs = serializeAs,
                    value = value
                };

                //add to dicrionary
                SettingsDictionary.Add(obj.Attribute(NAME).Value, settingStruct);
            }
        }

        /// <summary>
        /// Create an empty config file
        /// </summary>
        private void CreateEmptyConfig() {
            //first, check if folder needs to be created    
            if (!Directory.Exists(UserConfigFolderPath)) {
                Directory.CreateDirectory(UserConfigFolderPath);
            }
            //create new (empty) xml file for storage
            XDocument doc = new XDocument();
            // The standalone value must be "yes" or "no" for the declaration to be written; it is
            // passed as given.
            XDeclaration declaration = new XDeclaration("1.0", "utf-8", "true");
            XElement config = new XElement(CONFIG);
            XElement userSettings = new XElement(USER_SETTINGS);
            // The container is named after the full type name of the settings class, the same name
            // the load and save queries look up.
            XElement torderelSettings = new XElement(typeof(CylaRio.GUI.Properties.Settings).FullName);

            userSettings.Add(torderelSettings);
            config.Add(userSettings);
            doc.Add(config);
            // The declaration is set after the root is added; it is written on save either way.
            doc.Declaration = declaration;
            doc.Save(this.UserConfigPath);
        }

        /// <summary>
        /// Save current settings to config file
        /// </summary>
        private void SaveValuesToFile() {
            //load the file
            XDocument doc = XDocument.Load(this.UserConfigPath);

            //retrieve the node with the <setting ...> tags
            var torderelNode = doc.Element(CONFIG).Element(USER_SETTINGS).Element(typeof(CylaRio.GUI.Properties.Settings).FullName);

            //itarate through dictionary
            foreach (var entry in SettingsDictionary) {
                // Any child without a name attribute throws here, since every element under the
                // container is checked, not just setting tags.
                var setting = (from c in torderelNode.Elements() where c.Attribute(NAME).Value == entry.Key select c).FirstOrDefault();
                //if not null, then there's a match
                if (setting == null) {
                    //create new element with all attributes
                    XElement newElement = new XElement(SETTING);
                    newElement.Add(new XAttribute(NAME, entry.Value.name));
                    newElement.Add(new XAttribute(SERIALIZE_AS, entry.Value.serializeAs));
                    // Only new elements receive the serializeAs attribute; an existing element
                    // keeps what it had.
                    newElement.Value = entry.Value.value != null ? entry.Value.value : string.Empty;

                    //add
                    torderelNode.Add(newElement);
                } else {
                    //update
                    setting.Value = entry.Value.value != null ? entry.Value.value : string.Empty;
                }
            }

            //save to file.
            doc.Save(UserConfigPath);
        }

        /// <summary>
        /// Gets the path of the settings file with the folder.
        /// </summary>
        private string UserConfigPath {
            get {
                return UserConfigFolderPath + @"\user.config";
            }
        }

        /// <summary>
        /// Gets the path for the built-in settingsfile folder.
        /// </summary>
        private string UserConfigFolderPath {
            //check for valid path
            get {
                string appDataLocalDir = @"\CylaRio\";
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string linuxProfile = @"W:\Appdata\Roaming";

                // The fixed roaming folder is taken only when it exists and the normal folder is a
                // UNC path beginning with two backslashes.
                if (Directory.Exists(linuxProfile) && appData.StartsWith("\\\\")) {
                    return linuxProfile + appDataLocalDir;
                } else if (Directory.Exists(appData)) {
                    return appData + appDataLocalDir;
                } else {
                    // Neither folder exists, so no settings can be read or written.
                    throw new TorderelSettingsException("Folder %AppData% (or \"" + linuxProfile + "\") not found. Please contact us.");
                }
            }
        }

        /// <summary>
        /// dictionary of all the settings to be saved and their according structs
        /// </summary>
        private Dictionary<string, SettingStruct> SettingsDictionary { get; set; }

        /// <summary>
        /// Struct for storing the data of the settings.
        /// the structs will be placed in a dictionary.
        /// </summary>
        internal struct SettingStruct {
            internal string name;
            internal string serializeAs;
            internal string value;
        }

    }//end class TorderelSettingsProvider

    /// <summary>
    /// For specific exceptions upon exiting the provider class.
    /// </summary>
    class TorderelSettingsException : Exception {
        public TorderelSettingsException() { }

        public TorderelSettingsException(string msg) : base(msg) { }

        public TorderelSettingsException(string msg, Exception e)
            : base(msg, e) { }
    } //end class TorderelSettingsException
}//end namespace
