/*
 * Declares the connection-event callback, a single asynchronous reset that takes no arguments and
 * returns nothing.
 */
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.ucp.messages.events
{
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

[RpcInterface("ucp.v22.events.connection")]
[UciService("ucp.v22.events.connection")]
public interface UcpConnectionEvents
{

	[RpcAsynchronous]
	void reset();


	[global::IKVM.Attributes.HideFromJava]
	public static class __Fields
	{
			/// <summary>
			/// Holds the name given in both attributes, as a constant.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v22.events.connection";
	}

}

}
