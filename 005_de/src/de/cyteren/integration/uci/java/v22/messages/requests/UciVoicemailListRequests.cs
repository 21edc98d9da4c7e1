/*
 * Declares the remote voicemail service. Callers fetch a VoicemailList narrowed by dates, a
 * string, a VoicemailListEntryFolder and VoicemailListEntryProperties, in an OrderDirection, with
 * two int arguments. Entries are deleted or moved between folders singly or in bulk, and an
 * entry's content is reached as a URL string or a java.io.File. Callers can also list Mailbox
 * objects and start calls to a mailbox or voicemail. automaticFileTransfer is enabled, as on the
 * fax interfaces, and every method declares UciException.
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
using Mailbox = de.cyteren.integration.uci.java.v22.types.Mailbox;
using VoicemailList = de.cyteren.integration.uci.java.v22.types.VoicemailList;
using OrderDirection = de.cyteren.integration.uci.java.v22.values.OrderDirection;
using VoicemailListEntryFolder = de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder;
using VoicemailListEntryProperties = de.cyteren.integration.uci.java.v22.values.VoicemailListEntryProperties;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

/// <summary>
/// Enables automaticFileTransfer, which applies to getVoicemailFile and its java.io.File result.
/// </summary>
[UciService("ucp.v22.requests.voicemailList")]
[RpcInterface("ucp.v22.requests.voicemailList")]
[RpcValueTranslation(version=22, automaticFileTransfer=true)]
public interface UciVoicemailListRequests
{
	/// <summary>
	/// Same shape as getFaxList, except that the string argument comes before the
	/// VoicemailListEntryFolder here rather than after it.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	VoicemailList getVoicemailList(Date d1, Date d2, string str, VoicemailListEntryFolder vlef, VoicemailListEntryProperties vlep, OrderDirection od, int i1, int i2);

	/// <summary>
	/// Deletes one entry by string. deleteVoicemailListEntries does the same for a list whose
	/// String element type only its Signature states.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void deleteVoicemailListEntry(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
	void deleteVoicemailListEntries(List l);

	/// <summary>
	/// Moves one entry to the given folder. The bulk form below applies the same folder to every
	/// string in the list.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void moveVoicemailListEntry(string str, VoicemailListEntryFolder vlef);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/util/List<Ljava/lang/String;>;Lde/cyteren/integration/uci/java/v22/values/VoicemailListEntryFolder;)V")]
	void moveVoicemailListEntries(List l, VoicemailListEntryFolder vlef);

	/// <summary>
	/// Returns a string, whereas getVoicemailFile takes the same string argument and returns a
	/// java.io.File.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	string getVoicemailFileUrl(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	File getVoicemailFile(string str);

	/// <summary>
	/// Elements are Mailbox objects per the Signature.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/Mailbox;>;")]
	List getMailboxes();

	/// <summary>
	/// All four call methods below take two strings and return void. The number and phone variants
	/// differ only by name, so the compiler cannot catch a call to the wrong one.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void callMailboxWithNumber(string str1, string str2);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void callMailboxWithPhone(string str1, string str2);

	/// <summary>
	/// Same signature as the two mailbox methods above, so choose by method name alone.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void callVoicemailWithNumber(string str1, string str2);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void callVoicemailWithPhone(string str1, string str2);

}

}
