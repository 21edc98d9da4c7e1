/*
 * Declares the remote group-settings service. Callers read all GroupSetting objects and write back
 * either one or a list of several. Only the Signature attributes state that the raw lists hold
 * GroupSetting.
 */
using System.Collections.Generic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.messages.requests
{
using List = global::java.util.List;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciException = de.cyteren.integration.uci.java.v22.exceptions.UciException;
using GroupSetting = de.cyteren.integration.uci.java.v22.types.GroupSetting;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[UciService("ucp.v22.requests.group")]
[RpcInterface("ucp.v22.requests.group")]
[RpcValueTranslation(version=22)]
public interface UciGroupRequests
{
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/GroupSetting;>;")]
	List getGroupSettings();

	/// <summary>
	/// Writes a single GroupSetting. setGroupSettings takes a list for several at once.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setGroupSetting(GroupSetting gs);

	/// <summary>
	/// Pass a java.util.List of GroupSetting objects, the element type this Signature declares.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/GroupSetting;>;)V")]
	void setGroupSettings(List l);

}

}
