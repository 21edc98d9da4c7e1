/*
 * Wraps one application setting for an editing grid. It copies the setting's current and default
 * values at construction, and edits change only that copy until WriteSettingToProperty pushes it
 * back. Edits arrive as text through StringValue, which parses them by the setting's type. For
 * items given numbered choices through AddListitem, it instead maps the choice text to its
 * integer. Every change to Value raises PropertyChanged first on the parent ExpertModeConfigItems
 * and then on the item. IsDirty compares the copy with the live setting, and IsDefault compares it
 * with the default as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Text;
using UccAPI;
using UccSettingsUtils;

namespace UcClient
{
    public class ExpertModeConfigItem : INotifyPropertyChanged
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// ParentConfigItems and InternalPropertyName are set before Value because the Value setter
        /// raises change events that use both. A failure is only logged, which leaves the later
        /// properties unset.
        /// </summary>
        internal ExpertModeConfigItem(SettingsPropertyValue prop, string preferenceCategory, ExpertModeConfigItems parentConfigItems)
        {
            try
            {
                ParentConfigItems = parentConfigItems;
                Property = prop;
                InternalPropertyName = prop.Name;
                PreferenceCategory = preferenceCategory;
                // For example, category Fax gives ExpertModeCategory_Fax. A null category gives
                // ExpertModeCategory_, since string concatenation treats null as empty.
                CategoryLocalizationId = "ExpertModeCategory_" + PreferenceCategory;
                DescriptionLocalizationId = "ExpertModeDescription_" + InternalPropertyName;
                Value = prop.PropertyValue;
                DefaultValue = prop.Property.DefaultValue;
                PropertyType = prop.Property.PropertyType;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException(String.Empty, ex);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public SettingsPropertyValue Property { get; private set; }
        public string InternalPropertyName { get; private set; }
        public string PreferenceCategory { get; private set; }
        public string CategoryLocalizationId { get; private set; }
        public string LocalizedCategory { get { return UccUtils.GetString(CategoryLocalizationId); } }
        public string DescriptionLocalizationId { get; private set; }
        public string Description { get { return UccUtils.GetString(DescriptionLocalizationId); } }
        public string Status { get { return UccUtils.GetString(IsDefault ? "ExpertModeIsDefaultValue" : "ExpertModeIsUserDefinedValue"); } }
        public bool IsDefault
        {
            get
            {
                try
                {
                    // For items with numbered choices, Value holds the int, so its plain text (for
                    // example "2") is compared with the default's text rather than StringValue's
                    // display form "2 - text". A null Value in that branch throws, and the item is
                    // then reported as not default.
                    return m_intValueFromListItem != null ? Value.ToString() == StringDefaultValue : StringValue == StringDefaultValue;
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException(String.Empty, ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Liefert zurück, ob sich die Property seit dem letzten Öffnen des ExpertMode verändert hat.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                try
                {
                    // Compares text forms, so values with equal text count as unchanged. A null on
                    // either side throws, and the item is then reported as dirty.
                    return Value.ToString() != Property.PropertyValue.ToString();
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException(String.Empty, ex);
                }
                return true;
            }
        }

        public string StringValue
        {
            get
            {
                try
                {
                    string strVal;
                    // An int that has a matching choice is shown as its choice text, such as "1 -
                    // text". An int with no matching choice falls back to its plain digits.
                    if (PropertyType == typeof(int) && m_stringValueFromIntValue != null && m_stringValueFromIntValue.TryGetValue((int) Value, out strVal))
                    {
                        return strVal;
                    }

                    return Value?.ToString() ?? string.Empty;
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException(String.Empty, ex);
                }
                return string.Empty;
            }
            set
            {
                try
                {
                    int res;
                    // Choice text maps straight to its int. Any other text, including typed
                    // digits, goes through the settings parser for the property type. A null parse
                    // result leaves Value unchanged and raises no events.
                    if (PropertyType == typeof(int) && m_intValueFromListItem != null && m_intValueFromListItem.TryGetValue(value, out res))
                    {
                        Value = res;
                        return;
                    }

                    var obj = UccSettingsLoader.ParseSerializedValue(value, PropertyType);
                    if (obj == null)
                    {
                        return;
                    }
                    Value = obj;
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException(String.Empty, ex);
                }
            }
        }

        public string StringDefaultValue
        {
            get
            {
                return DefaultValue?.ToString() ?? string.Empty;
            }
        }

        public string StringType
        {
            get
            {
                return PropertyType != null ? PropertyType.Name : string.Empty;
            }
        }

        internal object Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                // The setting's name, not "Value", is used as the changed property name in both
                // events.
                OnPropertyChanged(this.InternalPropertyName);
            }
        }
        private object m_value;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        internal void OnPropertyChanged(string propertyName)
        {
            // The parent is notified before the item's own listeners.
            this.ParentConfigItems.OnPropertyChanged(this.InternalPropertyName);
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Settable so that the parent can replace the declared default with a value computed at
        /// run time.
        /// </summary>
        internal object DefaultValue { get; set; }
        internal System.Type PropertyType { get; }

        private ExpertModeConfigItems ParentConfigItems;

        internal void ResetToDefault()
        {
            try
            {
                // Goes through StringValue so the default text is parsed back into the property
                // type. For a choice item, "2" is not a choice key, so it takes the parser path.
                StringValue = StringDefaultValue;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException(String.Empty, ex);
            }
        }

        internal void WriteSettingToProperty()
        {
            try
            {
                // Hands the item's copy to the live setting, after which IsDirty is false as long
                // as both give the same text.
                Property.PropertyValue = Value;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException(String.Empty, ex);
            }
        }

        internal void SetListItems(List<string> listItems)
        {
            // This is a plain list with no value mapping, so the chosen text itself is parsed as
            // the value.
            ListItems = listItems;
        }

        /// <summary>
        /// Builds display text such as "3 - name" and records it in both directions. A repeated int
        /// replaces its reverse entry, but both texts stay in ListItems.
        /// </summary>
        internal void AddListitem(string stringVal, int intVal)
        {
            if (m_intValueFromListItem == null)
            {
                m_intValueFromListItem = new Dictionary<string, int>();
            }
            if (m_stringValueFromIntValue == null)
            {
                m_stringValueFromIntValue = new Dictionary<int, string>();
            }
            if (ListItems == null)
            {
                ListItems = new List<string>();
            }

            var listItem = $"{intVal} - {stringVal}";
            ListItems.Add(listItem);
            m_intValueFromListItem[listItem] = intVal;
            m_stringValueFromIntValue[intVal] = listItem;
        }

        internal bool HasListItems
        {
            get
            {
                // This becomes true once SetListItems or AddListitem has run, but SetListItems
                // with null leaves it false.
                return ListItems != null;
            }
        }
        internal List<string> ListItems { get; private set; }

        private Dictionary<string, int> m_intValueFromListItem;
        private Dictionary<int, string> m_stringValueFromIntValue;
    }
}
