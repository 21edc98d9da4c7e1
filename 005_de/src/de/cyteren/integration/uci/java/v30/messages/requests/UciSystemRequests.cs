/*
 * Declares the system part of the remote request API, bound to "ucp.v30.requests.system" with
 * version 30 values. It returns server facts: the version and the time zone id as strings, plus
 * line and web server configuration objects. It also lists and requests the user's permissions.
 * Every method declares UciException.
 */
using IKVM.Attributes;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciService = de.cyteren.integration.uci.java.v30.UciService;

namespace de.cyteren.integration.uci.java.v30.messages.requests
{
	/// <summary>
	/// Facts about the server and the permissions of the user.
	/// </summary>
	[UciService("ucp.v30.requests.system")]
	[RpcInterface("ucp.v30.requests.system")]
	[RpcValueTranslation(version=30)]
	public interface UciSystemRequests
	{
		/// <summary>
		/// Both the version and the time zone id come back as plain strings, with no parsing here.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string getServerVersion();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string getTimeZoneId();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		GlobalLineConfiguration getGlobalLineConfiguration();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		WebServerConfiguration getWebServerConfiguration();

		/// <summary>
		/// Returns a raw List of String, as recorded by the Signature attribute, narrowed by the
		/// filter argument.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
		global::java.util.List getPermissions(string filter);

		/// <summary>
		/// Returns a bool rather than throwing for the outcome; only errors surface as
		/// UciException.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool requestPermission(string permission);

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Must equal the service name in both attributes above.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v30.requests.system";
		}
	}
}
