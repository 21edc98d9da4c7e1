/*
 * Declares the remote call-list service. A caller fetches a CallList narrowed by two Date values,
 * a CallListEntryDirection, a CallListEntryResult, a string and CallListEntryProperties, in an
 * OrderDirection, with two int arguments. Entries are then deleted one at a time by string or in
 * bulk from a list of strings. The interface has no body here. The RPC attributes bind it to one
 * service name, and every method declares UciException.
 */
using System;
using System.Collections.Generic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.messages.requests
{

using File = global::java.io.File;
using Date = global::java.util.Date;
using List = global::java.util.List;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciException = de.cyteren.integration.uci.java.v22.exceptions.UciException;
using CallList = de.cyteren.integration.uci.java.v22.types.CallList;
using CallListEntryDirection = de.cyteren.integration.uci.java.v22.values.CallListEntryDirection;
using CallListEntryProperties = de.cyteren.integration.uci.java.v22.values.CallListEntryProperties;
using CallListEntryResult = de.cyteren.integration.uci.java.v22.values.CallListEntryResult;
using OrderDirection = de.cyteren.integration.uci.java.v22.values.OrderDirection;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

/// <summary>
/// UciService and RpcInterface carry the same name string, and RpcValueTranslation ties value
/// translation to version 22.
/// </summary>
[UciService("ucp.v22.requests.callList")]
[RpcInterface("ucp.v22.requests.callList")]
[RpcValueTranslation(version=22)]
public interface UciCallListRequests
{
	/// <summary>
	/// Throws records UciException as the checked exception Java callers see. All three methods
	/// carry the same declaration.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	CallList getCallList(Date d1, Date d2, CallListEntryDirection cled, CallListEntryResult cler, string str, CallListEntryProperties clep, OrderDirection od, int i1, int i2);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void deleteCallListEntry(string str);

	/// <summary>
	/// The parameter is a raw java.util.List, and only this Signature states that its elements are
	/// Strings.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
	void deleteCallListEntries(List l);

}

}
