/*
 * Declares the remote function-key service. Callers fetch the FunctionKey list, press a key named
 * by a string with any number of extra arguments, and look up per-key redirect settings, contact
 * info, call info and an image by the same kind of string. List results are raw java.util.List
 * values whose element types are stated only in the Signature attributes. Every method declares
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
using CallInfo = de.cyteren.integration.uci.java.v22.types.CallInfo;
using ContactInfo = de.cyteren.integration.uci.java.v22.types.ContactInfo;
using FunctionKey = de.cyteren.integration.uci.java.v22.types.FunctionKey;
using Image = de.cyteren.integration.uci.java.v22.types.Image;
using RedirectSetting = de.cyteren.integration.uci.java.v22.types.RedirectSetting;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[UciService("ucp.v22.requests.functionKey")]
[RpcInterface("ucp.v22.requests.functionKey")]
[RpcValueTranslation(version=22)]
public interface UciFunctionKeyRequests
{
	/// <summary>
	/// Elements are FunctionKey objects per the Signature. The raw type gives no compile-time
	/// check.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/FunctionKey;>;")]
	List getFunctionKeys();

	/// <summary>
	/// The params object[] array accepts zero or more extra arguments after the key string, with no
	/// type checking at this level.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void pressKey(string str, params object[] objarr);

	/// <summary>
	/// Returns List&lt;RedirectSetting&gt;, the same element type
	/// UciRedirectRequests.getRedirectSettings returns.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/lang/String;)Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/RedirectSetting;>;")]
	List getRedirectSettingsForKey(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	ContactInfo getContactInfoForKey(string str);

	/// <summary>
	/// Returns a list of CallInfo, while the contact-info and image lookups each return a single
	/// object.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/lang/String;)Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/CallInfo;>;")]
	List getCallInfoForKey(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	Image getImageForKey(string str);

}

}
