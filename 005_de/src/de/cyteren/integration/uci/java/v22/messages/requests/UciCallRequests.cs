/*
 * Declares the remote call-control service. Callers list call ids as strings, read a Call for one
 * string, place a call with three strings and get a string back, and hang up by string. Every
 * method declares UciException.
 */
using System;
using System.Collections.Generic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.messages.requests
{

using List = global::java.util.List;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciException = de.cyteren.integration.uci.java.v22.exceptions.UciException;
using Call = de.cyteren.integration.uci.java.v22.types.Call;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[UciService("ucp.v22.requests.call")]
[RpcInterface("ucp.v22.requests.call")]
[RpcValueTranslation(version=22)]
public interface UciCallRequests
{
	/// <summary>
	/// The raw List return is typed List&lt;String&gt; only through the Signature attribute.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
	List getCallIds();

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	Call getCallState(string str);

	/// <summary>
	/// placeCallWithNumber below has the identical three-string signature, so the compiler cannot
	/// catch a call to the wrong one.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	string placeCallWithPhone(string str1, string str2, string str3);

	/// <summary>
	/// Marked Obsolete, so any use raises a compiler warning, though the RPC binding still exposes
	/// it.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Obsolete]
	string placeCallWithNumber(string str1, string str2, string str3);

	/// <summary>
	/// Returns nothing, so a failure can only reach the caller as UciException.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void hangupCall(string str);

}

}
