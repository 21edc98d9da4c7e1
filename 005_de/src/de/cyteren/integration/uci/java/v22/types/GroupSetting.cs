using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// A group the user belongs to: its id and name, whether the user is logged on, the logon id and the phone numbers of the group.
	/// </summary>
	[RpcValueObject]
	public class GroupSetting : global::java.lang.Object
	{
		[RpcValue]
		private string id;

		[RpcValue]
		private string name;

		[RpcValue]
		private bool loggedOn;

		[RpcValue]
		private string logonId;

		[RpcValue]
		private global::java.util.List phoneNumbers;

		public virtual string getId()
		{
			return this.id;
		}

		public virtual void setId(string id)
		{
			this.id = id;
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		public virtual bool isLoggedOn()
		{
			return this.loggedOn;
		}

		public virtual void setLoggedOn(bool loggedOn)
		{
			this.loggedOn = loggedOn;
		}

		public virtual string getLogonId()
		{
			return this.logonId;
		}

		public virtual void setLogonId(string logonId)
		{
			this.logonId = logonId;
		}

		public virtual global::java.util.List getPhoneNumbers()
		{
			return this.phoneNumbers;
		}

		public virtual void setPhoneNumbers(global::java.util.List phoneNumbers)
		{
			this.phoneNumbers = phoneNumbers;
		}
	}
}
