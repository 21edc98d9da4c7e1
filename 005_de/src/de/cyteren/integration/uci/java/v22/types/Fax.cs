/*
 * Carries the state of one fax as six RpcValue fields, each with a get/set pair. The state is a
 * FaxState value, the time is a java.util.Date, and the page counts are ints that start at 0.
 * Nothing checks that sentPages stays at or below totalPages.
 */
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// State of one sent fax: its id, state, time and called number, and the pages sent so far of all pages.
	/// </summary>
	[RpcValueObject]
	public class Fax : global::java.lang.Object
	{
		[RpcValue]
		private string id;

		[RpcValue]
		private FaxState state;

		[RpcValue]
		private global::java.util.Date timestamp;

		[RpcValue]
		private string calledNumber;

		[RpcValue]
		private int sentPages;

		[RpcValue]
		private int totalPages;

		public virtual string getId()
		{
			return this.id;
		}

		public virtual void setId(string id)
		{
			this.id = id;
		}

		public virtual FaxState getState()
		{
			return this.state;
		}

		public virtual void setState(FaxState state)
		{
			this.state = state;
		}

		public virtual global::java.util.Date getTimestamp()
		{
			return this.timestamp;
		}

		/// <summary>
		/// The Date reference is stored as passed, so a later change to that Date object shows
		/// through getTimestamp.
		/// </summary>
		public virtual void setTimestamp(global::java.util.Date timestamp)
		{
			this.timestamp = timestamp;
		}

		public virtual string getCalledNumber()
		{
			return this.calledNumber;
		}

		public virtual void setCalledNumber(string calledNumber)
		{
			this.calledNumber = calledNumber;
		}

		public virtual int getSentPages()
		{
			return this.sentPages;
		}

		/// <summary>
		/// Takes any int: a fax of 5 pages with 2 sent holds 2 here and 5 in totalPages.
		/// </summary>
		public virtual void setSentPages(int sentPages)
		{
			this.sentPages = sentPages;
		}

		public virtual int getTotalPages()
		{
			return this.totalPages;
		}

		public virtual void setTotalPages(int totalPages)
		{
			this.totalPages = totalPages;
		}
	}
}
