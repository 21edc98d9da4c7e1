/*
 * Implements the Office group interface as a COM-visible holder of four values. The constructor
 * stores a group type, name, id and owning contact manager. The Type, Name, Id and ContactManager
 * properties return those values unchanged.
 */
namespace UcClient
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using Office = Microsoft.Office.Uc;

	using NLog;
	using UccAPI;
	using UccApiUtils;

	/// <summary>
	/// With ClassInterfaceType.None, COM clients reach this object only through the interfaces it
	/// implements, not through a generated class interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class UcOfficeGroup : Office.Group
	{
		/// <summary>
		/// Values are stored as given with no checks, so a null name or id is returned as null by
		/// the properties.
		/// </summary>
		public UcOfficeGroup(Office.GroupType groupType, string name, string id, UcOfficeContactManager contactManager)
		{
			m_groupType = groupType;
			m_groupName = name;
			m_groupId = id;
			m_contactManager = contactManager;
		}

		public Office.AsynchronousOperation AddContact(Office.Contact _contact, [MarshalAs(UnmanagedType.IUnknown), Optional, DefaultParameterValue(null)] object _groupCallback, [Optional] object _state)
		{
			throw new NotImplementedException();
		}

		public bool CanInvoke(Office.GroupAction _action, Office.Contact _contact = null)
		{
			throw new NotImplementedException();
		}

		public Office.ContactManager ContactManager
		{
			get { return m_contactManager; }
		}

		public int Count
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerator GetEnumerator()
		{
			throw new NotImplementedException();
		}

		public string Id
		{
			get { return m_groupId; }
		}

		public string Name
		{
			get { return m_groupName; }
		}

		public Office.AsynchronousOperation RemoveContact(Office.Contact pContact, [MarshalAs(UnmanagedType.IUnknown), Optional, DefaultParameterValue(null)] object _groupCallback, [Optional] object _state)
		{
			throw new NotImplementedException();
		}

		public bool TryGetContact(string _uri, out Office.Contact _value)
		{
			throw new NotImplementedException();
		}

		public Office.GroupType Type
		{
			get { return m_groupType; }
		}

		/// <summary>
		/// The field initializer runs before the constructor body, and the constructor always
		/// overwrites it, so Type reports the groupType argument.
		/// </summary>
		Office.GroupType m_groupType = (Office.GroupType)5;
		string m_groupName;
		string m_groupId;
		UcOfficeContactManager m_contactManager;
	}
}
