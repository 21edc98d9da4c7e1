/*
 * Declares the call request service "ucp.v30.requests.call", the largest request set here. Its
 * synchronous methods list call ids, read a call's state, and place, hold, resume, transfer,
 * forward, conference, park, monitor and end calls. Most operations take a string callId, and each
 * method declares UciException through Throws.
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
	/// Calls of the user: placing, answering, holding, transferring and ending them.
	/// </summary>
	[UciService("ucp.v30.requests.call")]
	[RpcInterface("ucp.v30.requests.call")]
	[RpcValueTranslation(version=30)]
	public interface UciCallRequests
	{
		/// <summary>
		/// Signature types the returned raw List as List&lt;String&gt;.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		global::java.util.List getCallIds();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		Call getCallState(string callId);

		/// <summary>
		/// The three place methods share a trailing callId parameter and a string result.
		/// placeCallWithNumber takes an originating number where the other two take a phone id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string placeCallWithPhone(string destination, string phoneId, string callId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string placeCallWithNumber(string destination, string originatingNumber, string callId);

		/// <summary>
		/// referenceCallId is a fourth string after callId. With four string parameters in a row,
		/// only their position tells them apart.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string placeConsultationCallWithPhone(string destination, string phoneId, string callId, string referenceCallId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void hangupCall(string callId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void hold(string callId);

		/// <summary>
		/// resume takes a phone id besides the call id, while hold takes only the call id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void resume(string callId, string phoneId);

		/// <summary>
		/// The active call comes first and the held call second. Both are strings, so a swap still
		/// compiles.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void transfer(string activeCallId, string heldCallId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void transferConsultationCall(string callId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void transferToConferenceConsultationCall(string callId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void transferToVoicemailBox(string callId, string mailboxId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void forward(string callId, string destination);

		/// <summary>
		/// conference receives several call ids as a List&lt;String&gt;, per Signature, plus one
		/// phone id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/lang/String;)V")]
		void conference(global::java.util.List callIds, string phoneId);

		/// <summary>
		/// The orbit number is passed as a string, not an int, together with a phone id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void parkAndOrbit(string callId, string orbitNumber, string phoneId);

		/// <summary>
		/// The DTMF digits go as one string in a single call.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void playDtmf(string callId, string digits);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void monitor(string callId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void switchPhone(string callId);

		/// <summary>
		/// Returns a string and takes only a phone id, with no call id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string callVoicemailBox(string phoneId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void grabVoicemailBoxCallerWithPhone(string callId, string phoneId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void getCurrentMessageWaitingState();

		/// <summary>
		/// Looks up an Image by a hash string. getImageForKey in the function key service returns
		/// the same Image type.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		Image getImageOfHash(string hash);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.call";
		}
	}
}
