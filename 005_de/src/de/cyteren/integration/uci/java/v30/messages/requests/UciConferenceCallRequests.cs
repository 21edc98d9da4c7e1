/*
 * Declares the conference call request service "ucp.v30.requests.conferencecall". Room-level
 * methods take a roomId and call-level methods take a callId. getAllConferences returns a
 * List<String>, and getAllConferenceCallsInRoom returns a List<ConferenceCall> for one roomId.
 * Every method declares UciException.
 */
using IKVM.Attributes;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciService = de.cyteren.integration.uci.java.v30.UciService;

namespace de.cyteren.integration.uci.java.v30.messages.requests
{
	/// <summary>
	/// Conference rooms and their participants.
	/// </summary>
	[UciService("ucp.v30.requests.conferencecall")]
	[RpcInterface("ucp.v30.requests.conferencecall")]
	[RpcValueTranslation(version=30)]
	public interface UciConferenceCallRequests
	{
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		global::java.util.List getAllConferences();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/ConferenceCall;>;")]
		global::java.util.List getAllConferenceCallsInRoom(string roomId);

		/// <summary>
		/// The argument order is roomId, then callId; both are strings.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void transferToConference(string roomId, string callId);

		/// <summary>
		/// Unlike transferToConference, this takes a phone id instead of a call id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void joinToConference(string roomId, string phoneId);

		/// <summary>
		/// The number is passed as a string, with the room id first.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void callNumberToConference(string roomId, string number);

		/// <summary>
		/// Takes a conferenceId, a different parameter from the roomId used by the other room
		/// methods, plus a phone id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void startManagedConferenceById(string conferenceId, string phoneId);

		/// <summary>
		/// leaveConference and quitConference have the same shape: one roomId and no result.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void leaveConference(string roomId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void quitConference(string roomId);

		/// <summary>
		/// Same name and signature as hangupCall in the call service, but registered under this
		/// service's name.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void hangupCall(string callId);

		/// <summary>
		/// mute and listen each take a bool after the call id, so one method serves both on and
		/// off.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void muteToConference(string callId, bool mute);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void listenToConference(string callId, bool listen);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void wantToTalkToConference(string callId);

		/// <summary>
		/// allCanSpeakInRoom and allHearInRoom act on a whole room by roomId.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void allCanSpeakInRoom(string roomId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void allHearInRoom(string roomId);

		/// <summary>
		/// Takes a callId, not a roomId like the two methods above it.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void onlyOneCanSpeakInRoom(string callId);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.conferencecall";
		}
	}
}
