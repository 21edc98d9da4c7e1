/*
 * List-backed group collection for COM: groups enter only through AddGroup, filtering by type
 * returns the collection itself, and lookup by name always fails.
 */
using Microsoft.Office.Uc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UcClient
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class UcOfficeGroupCollection : GroupCollection
    {
        List<UcOfficeGroup> m_groups = new List<UcOfficeGroup>();

        public void AddGroup(UcOfficeGroup group)
        {
            m_groups.Add(group);
        }

        public int Count
        {
            get { return m_groups.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_groups.GetEnumerator();
        }

        /// <summary>
        /// The type is ignored; every group is returned whatever type is asked for.
        /// </summary>
        public GroupCollection GetGroupsByType(GroupType _groupType)
        {
            return this;
        }

        /// <summary>
        /// Returns -1 for a group of another type or one not in the list.
        /// </summary>
        public int IndexOf(Group _group)
        {
            var ucOfficeGroup = _group as UcOfficeGroup;
            if (null == ucOfficeGroup)
                return -1;

            return m_groups.IndexOf(ucOfficeGroup);
        }
        /// <summary>
        /// Always reports no match and sets the out value to null.
        /// </summary>
        public bool TryGetGroup(string _groupName, out Group _value)
        {
            _value = null;
            return false;
        }

        /// <summary>
        /// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public Group this[int _index]
        {
            get { return m_groups[_index]; }
        }
    }
}
