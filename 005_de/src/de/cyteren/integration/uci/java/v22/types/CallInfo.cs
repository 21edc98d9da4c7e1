/*
 * A plain data holder whose fields carry RpcValue without arguments, so each is exchanged under
 * its own field name in every protocol version, and the class as a whole goes out as a struct.
 * Until set, duration is 0 and the other fields are null.
 */
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// Call information shown on a function key: the call state, its duration in seconds, the number and its description.
	/// </summary>
	[RpcValueObject]
	public class CallInfo : global::java.lang.Object
	{
		[RpcValue]
		private CallInfoState state;

		/// <summary>
		/// Nothing here checks the value, so negative durations pass through unchanged.
		/// </summary>
		[RpcValue]
		private int duration;

		[RpcValue]
		private string number;

		[RpcValue]
		private string description;

		public virtual CallInfoState getState()
		{
			return this.state;
		}

		public virtual void setState(CallInfoState state)
		{
			this.state = state;
		}

		public virtual int getDuration()
		{
			return this.duration;
		}

		public virtual void setDuration(int duration)
		{
			this.duration = duration;
		}

		public virtual string getNumber()
		{
			return this.number;
		}

		public virtual void setNumber(string number)
		{
			this.number = number;
		}

		public virtual string getDescription()
		{
			return this.description;
		}

		public virtual void setDescription(string description)
		{
			this.description = description;
		}
	}
}
