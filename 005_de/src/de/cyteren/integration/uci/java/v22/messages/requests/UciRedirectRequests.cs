/*
 * Declares the remote redirect-settings service. Callers query RedirectSetting objects by a
 * RedirectSettingType, a string, RedirectSettingProperties and an OrderDirection, and write back
 * one setting or a list. Lists are raw java.util.List values whose element type is stated only in
 * the Signature attributes. Every method declares UciException.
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
using RedirectSetting = de.cyteren.integration.uci.java.v22.types.RedirectSetting;
using OrderDirection = de.cyteren.integration.uci.java.v22.values.OrderDirection;
using RedirectSettingProperties = de.cyteren.integration.uci.java.v22.values.RedirectSettingProperties;
using RedirectSettingType = de.cyteren.integration.uci.java.v22.values.RedirectSettingType;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

/// <summary>
/// RpcInterface precedes UciService here, but both carry the same name string as in the other
/// request interfaces.
/// </summary>
[RpcInterface("ucp.v22.requests.redirect")]
[UciService("ucp.v22.requests.redirect")]
[RpcValueTranslation(version=22)]
public interface UciRedirectRequests
{
	/// <summary>
	/// Unlike the call, fax and voicemail list queries, this takes no dates or int arguments and
	/// returns a plain List&lt;RedirectSetting&gt; rather than a dedicated list type.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Lde/cyteren/integration/uci/java/v22/values/RedirectSettingType;Ljava/lang/String;Lde/cyteren/integration/uci/java/v22/values/RedirectSettingProperties;Lde/cyteren/integration/uci/java/v22/values/OrderDirection;)Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/RedirectSetting;>;")]
	List getRedirectSettings(RedirectSettingType rst, string str, RedirectSettingProperties rsp, OrderDirection od);

	/// <summary>
	/// Writes one RedirectSetting. setRedirectSettings takes several in a list.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setRedirectSetting(RedirectSetting rs);

	/// <summary>
	/// Takes a list of RedirectSetting objects, the element type getRedirectSettings returns.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/RedirectSetting;>;)V")]
	void setRedirectSettings(List l);

}

}
