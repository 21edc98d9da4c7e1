/*
 * Declares the asynchronous group-event callback. groupSettingChanged takes a raw java.util.List,
 * and only its Signature states that the elements are Map<String, Object>.
 */
using System;
using System.Collections.Generic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.ucp.messages.events
{

using List = global::java.util.List;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[UciService("ucp.v22.events.group")]
[RpcInterface("ucp.v22.events.group")]
public interface UcpGroupEvents
{

	/// <summary>
	/// The map type appears only inside the Signature string, so the file declares no Map alias.
	/// </summary>
	[Signature("(Ljava/util/List<Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;>;)V")]
	[RpcAsynchronous]
	void groupSettingChanged(List l);


	[global::IKVM.Attributes.HideFromJava]
	public static class __Fields
	{
			/// <summary>
			/// Holds the same string as the two attributes above, as a constant.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v22.events.group";
	}

}

}
