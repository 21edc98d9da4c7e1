/*
 * Read-only COM view of contact settings: key lookups and Count use m_dictionary, while index
 * access and the Keys and Values arrays come from two parallel lists. Nothing in this class adds
 * entries, so the three stores match only when filled together.
 */
using Microsoft.Office.Uc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace UcClient
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    class UcOfficeContactSettingDictionary : ContactSettingDictionary
    {
        Dictionary<ContactSetting, object> m_dictionary = new Dictionary<ContactSetting, object>();
        /// <summary>
        /// m_keys and m_values pair up by index: the key at position i belongs to the value at
        /// position i.
        /// </summary>
        List<ContactSetting> m_keys = new List<ContactSetting>();
        List<object> m_values = new List<object>();

        public bool ContainsKey(ContactSetting _key)
        {
            return m_dictionary.ContainsKey(_key);
        }

        public int Count
        {
            get { return m_dictionary.Count; }
        }

        /// <summary>
        /// An out-of-range index returns ContactSettingIsPrimaryIMAddress instead of throwing, so a
        /// caller cannot tell it from a real key at that index.
        /// </summary>
        public ContactSetting GetKeyAt(int _index)
        {
            if (_index < 0)
                return ContactSetting.ContactSettingIsPrimaryIMAddress;

            if (_index >= m_keys.Count)
                return ContactSetting.ContactSettingIsPrimaryIMAddress;

            return m_keys[_index];
        }

        public object GetValueAt(int _index)
        {
            if (_index < 0)
                return null;

            if (_index >= m_values.Count)
                return null;

            return m_values[_index];
        }

        public ContactSetting[] Keys
        {
            get
            {
                // ToArray returns a new array, so callers cannot change the stored list through
                // it.
                return m_keys.ToArray();
            }
        }

        public bool TryGetValue(ContactSetting _key, out object _value)
        {
            return m_dictionary.TryGetValue(_key, out _value);
        }

        public object[] Values
        {
            get
            {
                return m_values.ToArray();
            }
        }

        /// <summary>
        /// A missing key yields null rather than a KeyNotFoundException.
        /// </summary>
        public object this[ContactSetting _key]
        {
            get
            {
                object tmp = null;
                m_dictionary.TryGetValue(_key, out tmp);
                return tmp;
            }
        }
    }
}
