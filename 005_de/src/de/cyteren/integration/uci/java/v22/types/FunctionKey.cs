/*
 * Carries one function key as seven RpcValue fields, each with a get/set pair that stores or
 * returns the value unchanged. State, type and user state use the FunctionKeyState,
 * FunctionKeyType and UserState types of the values namespace. Position is an int that starts at 0
 * and has no range check.
 */
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// One function key of the user: its id, name, state and type, the user state of a monitored user, the hash of its image and its position.
	/// </summary>
	[RpcValueObject]
	public class FunctionKey : global::java.lang.Object
	{
		[RpcValue]
		private string id;

		[RpcValue]
		private string name;

		[RpcValue]
		private FunctionKeyState state;

		[RpcValue]
		private FunctionKeyType type;

		/// <summary>
		/// Set independently of type, and nothing here ties a null user state to a kind of key.
		/// </summary>
		[RpcValue]
		private UserState userState;

		/// <summary>
		/// Only the hash string is kept here; the bytes themselves sit in Image, which pairs data
		/// with a hash.
		/// </summary>
		[RpcValue]
		private string imageHash;

		[RpcValue]
		private int position;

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

		public virtual FunctionKeyState getState()
		{
			return this.state;
		}

		public virtual void setState(FunctionKeyState state)
		{
			this.state = state;
		}

		public virtual FunctionKeyType getType()
		{
			return this.type;
		}

		public virtual void setType(FunctionKeyType type)
		{
			this.type = type;
		}

		public virtual UserState getUserState()
		{
			return this.userState;
		}

		public virtual void setUserState(UserState userState)
		{
			this.userState = userState;
		}

		public virtual string getImageHash()
		{
			return this.imageHash;
		}

		public virtual void setImageHash(string imageHash)
		{
			this.imageHash = imageHash;
		}

		public virtual int getPosition()
		{
			return this.position;
		}

		public virtual void setPosition(int position)
		{
			this.position = position;
		}
	}
}
