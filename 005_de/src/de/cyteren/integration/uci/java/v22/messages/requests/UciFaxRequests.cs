/*
 * Declares the remote fax-sending service. Callers list fax ids as strings, read a Fax by string,
 * and send a fax with two strings and two java.io.File arguments. Sending can be synchronous,
 * returning a string, or asynchronous, returning nothing. automaticFileTransfer is enabled on this
 * interface.
 */
using System;
using System.Collections.Generic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.messages.requests
{

using File = global::java.io.File;
using List = global::java.util.List;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciException = de.cyteren.integration.uci.java.v22.exceptions.UciException;
using Fax = de.cyteren.integration.uci.java.v22.types.Fax;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

/// <summary>
/// The interface enables automaticFileTransfer, and both send methods take two File arguments.
/// </summary>
[UciService("ucp.v22.requests.fax")]
[RpcInterface("ucp.v22.requests.fax")]
[RpcValueTranslation(version=22, automaticFileTransfer=true)]
public interface UciFaxRequests
{
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
	List getFaxIds();

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	Fax getFaxState(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	string sendFax(string str1, string str2, File f1, File f2);

	/// <summary>
	/// RpcAsynchronous marks this variant. Unlike sendFax it returns void, so a caller that needs
	/// the returned string must use sendFax.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[RpcAsynchronous]
	void sendFaxAsync(string str1, string str2, File f1, File f2);

}

}
