/*
 * Declares the asynchronous user-state callback. userStateChanged takes a raw java.util.Map that
 * the Signature types as Map<String, Object>.
 */
using System;
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.ucp.messages.events
{
using Map = global::java.util.Map;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[RpcInterface("ucp.v22.events.userState")]
[UciService("ucp.v22.events.userState")]
public interface UcpUserStateEvents
{

	/// <summary>
	/// Returns void and is marked RpcAsynchronous.
	/// </summary>
	[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
	[RpcAsynchronous]
	void userStateChanged(Map m);


	[global::IKVM.Attributes.HideFromJava]
	public static class __Fields
	{
			/// <summary>
			/// Holds the same string as the RpcInterface and UciService attributes, as a constant.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v22.events.userState";
	}

}

}
