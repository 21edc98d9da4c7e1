/*
 * Declares the asynchronous function-key callbacks. receiveFunctionKeyState takes one Map<String,
 * Object>, and functionKeysChanged takes a List of such maps. Both raw types get their element
 * types only from the Signature attributes.
 */
using System;
using System.Collections.Generic;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.ucp.messages.events
{

using List = global::java.util.List;
using Map = global::java.util.Map;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[RpcInterface("ucp.v22.events.functionKey")]
[UciService("ucp.v22.events.functionKey")]
public interface UcpFunctionKeyEvents
{

	/// <summary>
	/// Takes a single map, unlike functionKeysChanged, which takes a list of maps.
	/// </summary>
	[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
	[RpcAsynchronous]
	void receiveFunctionKeyState(Map m);

	/// <summary>
	/// Each list element is a Map&lt;String, Object&gt; per the Signature.
	/// </summary>
	[Signature("(Ljava/util/List<Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;>;)V")]
	[RpcAsynchronous]
	void functionKeysChanged(List l);


	[global::IKVM.Attributes.HideFromJava]
	public static class __Fields
	{
			/// <summary>
			/// Holds the same string as the two attributes above, as a constant.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v22.events.functionKey";
	}

}

}
