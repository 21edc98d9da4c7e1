/*
 * Holds a user's contact details as fifteen string fields, each read and written through its own
 * get/set pair. The class is marked RpcValueObject and every field RpcValue, both attributes from
 * the RPC annotation package. The accessors do no checking, trimming or formatting. A new instance
 * has every field null, and each value stays as set until its setter is called again.
 */
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// Contact details of the user behind a function key.
	/// </summary>
	[RpcValueObject]
	public class ContactInfo : global::java.lang.Object
	{
		/// <summary>
		/// First and family name stay separate, and nothing here joins them.
		/// </summary>
		[RpcValue]
		private string firstName;

		[RpcValue]
		private string familyName;

		[RpcValue]
		private string company;

		[RpcValue]
		private string jobTitle;

		/// <summary>
		/// The internal, general, mobile, home and fax numbers are independent strings, and an
		/// empty one does not fall back to another.
		/// </summary>
		[RpcValue]
		private string internalPhone;

		[RpcValue]
		private string phone;

		[RpcValue]
		private string mobilePhone;

		[RpcValue]
		private string homePhone;

		[RpcValue]
		private string fax;

		/// <summary>
		/// The field keeps the spelling eMail, which is why its accessors are getEMail and
		/// setEMail.
		/// </summary>
		[RpcValue]
		private string eMail;

		[RpcValue]
		private string jabberId;

		/// <summary>
		/// The postal address is split over street, postCode, city and country, and none of them is
		/// checked for format.
		/// </summary>
		[RpcValue]
		private string street;

		[RpcValue]
		private string postCode;

		[RpcValue]
		private string city;

		[RpcValue]
		private string country;

		/// <summary>
		/// Each getter returns the stored reference, or null when its setter never ran.
		/// </summary>
		public virtual string getFirstName()
		{
			return this.firstName;
		}

		/// <summary>
		/// Each setter stores its argument as given, null included, and touches no other field.
		/// </summary>
		public virtual void setFirstName(string firstName)
		{
			this.firstName = firstName;
		}

		public virtual string getFamilyName()
		{
			return this.familyName;
		}

		public virtual void setFamilyName(string familyName)
		{
			this.familyName = familyName;
		}

		public virtual string getCompany()
		{
			return this.company;
		}

		public virtual void setCompany(string company)
		{
			this.company = company;
		}

		public virtual string getJobTitle()
		{
			return this.jobTitle;
		}

		public virtual void setJobTitle(string jobTitle)
		{
			this.jobTitle = jobTitle;
		}

		public virtual string getInternalPhone()
		{
			return this.internalPhone;
		}

		public virtual void setInternalPhone(string internalPhone)
		{
			this.internalPhone = internalPhone;
		}

		public virtual string getPhone()
		{
			return this.phone;
		}

		public virtual void setPhone(string phone)
		{
			this.phone = phone;
		}

		public virtual string getMobilePhone()
		{
			return this.mobilePhone;
		}

		public virtual void setMobilePhone(string mobilePhone)
		{
			this.mobilePhone = mobilePhone;
		}

		public virtual string getHomePhone()
		{
			return this.homePhone;
		}

		public virtual void setHomePhone(string homePhone)
		{
			this.homePhone = homePhone;
		}

		public virtual string getFax()
		{
			return this.fax;
		}

		public virtual void setFax(string fax)
		{
			this.fax = fax;
		}

		public virtual string getEMail()
		{
			return this.eMail;
		}

		public virtual void setEMail(string eMail)
		{
			this.eMail = eMail;
		}

		public virtual string getJabberId()
		{
			return this.jabberId;
		}

		public virtual void setJabberId(string jabberId)
		{
			this.jabberId = jabberId;
		}

		public virtual string getStreet()
		{
			return this.street;
		}

		public virtual void setStreet(string street)
		{
			this.street = street;
		}

		public virtual string getPostCode()
		{
			return this.postCode;
		}

		public virtual void setPostCode(string postCode)
		{
			this.postCode = postCode;
		}

		public virtual string getCity()
		{
			return this.city;
		}

		public virtual void setCity(string city)
		{
			this.city = city;
		}

		public virtual string getCountry()
		{
			return this.country;
		}

		public virtual void setCountry(string country)
		{
			this.country = country;
		}
	}
}
