/*
 * Declares the remote phone-settings service as getter and setter pairs. The pairs cover the
 * primary phone id string, the display number id string and a boolean call waiting indication,
 * plus read-only lists of phone ids and available display numbers. Setters return nothing, so a
 * change can be confirmed only by reading back through the matching getter. Every method declares
 * UciException.
 */
using System;
using System.Collections.Generic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.messages.requests
{

using List = global::java.util.List;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciException = de.cyteren.integration.uci.java.v22.exceptions.UciException;
using PhoneNumber = de.cyteren.integration.uci.java.v22.types.PhoneNumber;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[UciService("ucp.v22.requests.phone")]
[RpcInterface("ucp.v22.requests.phone")]
[RpcValueTranslation(version=22)]
public interface UciPhoneRequests
{
	/// <summary>
	/// The list holds Strings per the Signature, the same type getPrimaryPhoneId returns and
	/// setPrimaryPhoneId accepts.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
	List getPhoneIds();

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	string getPrimaryPhoneId();

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setPrimaryPhoneId(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	string getDisplayNumberId();

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setDisplayNumberId(string str);

	/// <summary>
	/// Returns PhoneNumber objects, not strings, unlike getPhoneIds, even though setDisplayNumberId
	/// takes a string.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/PhoneNumber;>;")]
	List getAvailableDisplayNumbers();

	/// <summary>
	/// A plain bool, so only true or false can come back. setCallWaitingIndication writes the same
	/// flag type.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	bool getCallWaitingIndication();

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setCallWaitingIndication(bool b);

}

}
