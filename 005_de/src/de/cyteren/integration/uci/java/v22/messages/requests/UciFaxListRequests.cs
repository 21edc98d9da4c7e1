/*
 * Declares the remote fax-list service. A caller fetches a FaxList narrowed by dates, a
 * FaxListEntryFolder, a string and FaxListEntryProperties, in an OrderDirection, with two int
 * arguments. It reaches one entry's content either as a string from getFaxFileUrl or as a
 * java.io.File. Entries are deleted or moved to another FaxListEntryFolder, singly by string or in
 * bulk through raw java.util.List arguments whose String element type appears only in the
 * Signature attributes.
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
using FaxList = de.cyteren.integration.uci.java.v22.types.FaxList;
using FaxListEntryFolder = de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder;
using FaxListEntryProperties = de.cyteren.integration.uci.java.v22.values.FaxListEntryProperties;
using OrderDirection = de.cyteren.integration.uci.java.v22.values.OrderDirection;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

/// <summary>
/// automaticFileTransfer=true is set here, where getFaxFile returns a java.io.File. The call and
/// call-list interfaces leave it unset.
/// </summary>
[UciService("ucp.v22.requests.faxList")]
[RpcInterface("ucp.v22.requests.faxList")]
[RpcValueTranslation(version=22, automaticFileTransfer=true)]
public interface UciFaxListRequests
{
	/// <summary>
	/// Same shape as getCallList, except that one FaxListEntryFolder replaces the direction and
	/// result filters and the string follows the folder.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	FaxList getFaxList(Date d1, Date d2, FaxListEntryFolder flef, string str, FaxListEntryProperties flep, OrderDirection od, int i1, int i2);

	/// <summary>
	/// Takes one string and returns a string, whereas getFaxFile takes the same argument type and
	/// returns a java.io.File.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	string getFaxFileUrl(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	File getFaxFile(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void deleteFaxListEntry(string str);

	/// <summary>
	/// Bulk form of deleteFaxListEntry. The list holds Strings per the Signature.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
	void deleteFaxListEntries(List l);

	/// <summary>
	/// Moves one entry to the given folder. moveFaxListEntries applies the same move to a list of
	/// strings.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void moveFaxListEntry(string str, FaxListEntryFolder flef);

	/// <summary>
	/// The Signature confirms a List&lt;String&gt; followed by the same FaxListEntryFolder type the
	/// single-entry move takes.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/util/List<Ljava/lang/String;>;Lde/cyteren/integration/uci/java/v22/values/FaxListEntryFolder;)V")]
	void moveFaxListEntries(List l, FaxListEntryFolder flef);

}

}
