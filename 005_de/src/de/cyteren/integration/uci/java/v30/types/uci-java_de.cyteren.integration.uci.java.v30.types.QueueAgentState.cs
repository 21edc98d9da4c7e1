/*
 * Extends UserState with one agent's place in a queue: an account id, the queue's account id, a
 * logged-in flag and a name, each tagged with the RpcValue attribute. The full constructor builds
 * the object from an existing UserState by copying six of its inherited fields and then storing
 * the queue-specific values. Serialization goes through the base class's deserialization
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace de.cyteren.integration.uci.java.v30.types
{
	[Serializable]
	[global::de.cyteren.com.rpc.annotation.RpcValueObject(new object[] {
		(byte)64,
		"Lde/cyteren/com/rpc/annotation/RpcValueObject;"
	})]
	[global::IKVM.Attributes.Implements(new string[] {
		"java.io.Serializable"
	})]
	public class QueueAgentState : UserState, global::java.io.Serializable.__Interface
	{
		private const long serialVersionUID = 1L;
		// These four fields are internal, not private, so code in the same assembly can change
		// them without going through the setters.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		internal int accountId;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		internal int queueAccountId;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		internal bool loggedIn;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		internal string name;
		// Leaves the four queue fields at their defaults: 0, 0, false and null.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 166, 104
		})]
		public QueueAgentState() {
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 135, 66, 104, 109, 109, 109, 109, 109, 109,
			103, 103, 103, 104
		})]
		public QueueAgentState(int accountId, int qAccountId, bool loggedIn, string name, UserState userState) {
			// userState must not be null: reading its first field would throw before any field of
			// the new object is set.
			int num = loggedIn ? 1 : 0;
			// Copies six fields from the given UserState into the inherited fields of this object.
			// The queue-specific fields are set only after that.
			avatarHash = userState.avatarHash;
			chatPresence = userState.chatPresence;
			chatPresenceMessage = userState.chatPresenceMessage;
			doNotDisturbSetting = userState.doNotDisturbSetting;
			redirectAlwaysActive = userState.redirectAlwaysActive;
			telephonyState = userState.telephonyState;
			this.accountId = accountId;
			// The constructor parameter is named qAccountId but is stored in queueAccountId, the
			// value that getQueueAccountId returns.
			queueAccountId = qAccountId;
			// The flag is converted to 1 or 0 and back, so the stored value always equals the
			// parameter. setLoggedIn does the same.
			this.loggedIn = (num != 0);
			this.name = name;
		}

		public virtual int getAccountId() {
			return accountId;
		}

		public virtual void setAccountId(int accountId) {
			this.accountId = accountId;
		}

		public virtual int getQueueAccountId() {
			return queueAccountId;
		}

		public virtual void setQueueAccountId(int qAccountId) {
			queueAccountId = qAccountId;
		}

		public virtual bool isLoggedIn() {
			return loggedIn;
		}

		public virtual void setLoggedIn(bool loggedIn) {
			int num = loggedIn ? 1 : 0;
			this.loggedIn = (num != 0);
		}

		public virtual string getName() {
			return name;
		}

		public virtual void setName(string name) {
			this.name = name;
		}

		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(QueueAgentState arg_06_0) {
			return global::java.io.Serializable.Cast(arg_06_0);
		}

		// Deserialization is handed entirely to the UserState serialization constructor. Nothing
		// in this class reads the four queue fields itself.
		[global::IKVM.Attributes.HideFromJava]
		protected QueueAgentState(SerializationInfo arg_06_0, StreamingContext arg_06_1)
		: base(arg_06_0, arg_06_1) {
		}
	}
}
