/*
 * Builds readable log lines for RPC traffic. Each public formatter fills its own StringBuilder
 * with a fixed prefix, the method name or value, and the transport token of the other side.
 * Parameters and values go through appendRpcValue, which picks a format by runtime type and
 * recurses through appendRpcList and appendRpcMap, so nested collections print as brackets and
 * braces. No state is kept between calls.
 */
using System.Runtime.CompilerServices;
using de.cyteren.com.rpc.client;
using de.cyteren.com.rpc.server;
using IKVM.Attributes;
using java.lang;
using java.util;
using Object = java.lang.Object;
namespace de.cyteren.com.rpc.common
{
	public class LoggingUtils : Object
	{
		/// <summary>
		/// The private constructor means the class is never instantiated; every member is static.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 164, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LoggingUtils()
		{
			
		}
		
		/// <summary>
		/// Wraps appendRpcParameters. For example, an array holding "a", 5 and null gives ("a", 5,
		/// &lt;null&gt;).
		/// </summary>
		[LineNumberTable(new byte[]
		{
			21, 
			102, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string rpcParametersToString(object[] parameters)
		{
			StringBuilder stringBuilder = new StringBuilder();
			appendRpcParameters(stringBuilder, parameters);
			return stringBuilder.toString();
		}
		
		[Signature("(Ljava/lang/StringBuilder;Ljava/util/List<*>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 183, 108, 98, 118, 103, 109, 
			140, 98, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void appendRpcList(StringBuilder builder, List list)
		{
			// Elements go through appendRpcValue, so nested lists and maps are expanded too.
			builder.append("[");
			int num = 0;
			global::java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				appendRpcValue(builder, obj);
				num++;
				// The comma goes only after an element whose running count is below list.size(),
				// so there is no trailing separator. With three elements it comes after the first
				// and the second only.
				if (num < list.size())
				{
					builder.append(", ");
				}
			}
			builder.append("]");
		}
		
		[Signature("(Ljava/lang/StringBuilder;Ljava/util/Map<**>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 169, 108, 98, 127, 1, 109, 
			108, 108, 109, 140, 98, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void appendRpcMap(StringBuilder builder, Map map)
		{
			builder.append("{");
			int num = 0;
			// Entries print in whatever order the map's entrySet iterates.
			global::java.util.Iterator iterator = map.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				// Keys skip appendRpcValue and are appended by their plain string form, so a key
				// is never quoted and never expanded. A map from k to "v" prints as {k="v"}.
				builder.append(entry.getKey());
				builder.append("=");
				appendRpcValue(builder, entry.getValue());
				num++;
				// Uses the same separator rule as appendRpcList, based on map.size().
				if (num < map.size())
				{
					builder.append(", ");
				}
			}
			builder.append("}");
		}
		
		[LineNumberTable(new byte[]
		{
			3, 99, 113, 104, 110, 104, 110, 
			104, 108, 109, 110, 104, 142, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void appendRpcValue(StringBuilder builder, object value)
		{
			// Null is checked first, so the type tests below never see it.
			if (value == null)
			{
				builder.append("<null>");
				return;
			}
			// Lists and maps are tested before the string case, so collections are always expanded
			// and not passed to toString.
			if (value is List)
			{
				appendRpcList(builder, (List)value);
				return;
			}
			if (value is Map)
			{
				appendRpcMap(builder, (Map)value);
				return;
			}
			// Only strings get quotes. This keeps "5" apart from the number 5 in the output.
			if (value is string)
			{
				builder.append("\"");
				builder.append(Object.instancehelper_toString(value));
				builder.append("\"");
				return;
			}
			// Only arrays of boxed java.lang.Byte are hidden. Any other type, including other
			// array types, falls through to its toString.
			if (value is global::java.lang.Byte[])
			{
				builder.append("<binary data>");
				return;
			}
			builder.append(Object.instancehelper_toString(value));
		}
		
		[LineNumberTable(new byte[]
		{
			27, 108, 99, 98, 112, 104, 105, 
			236, 61, 230, 71, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void appendRpcParameters(StringBuilder builder, object[] parameters)
		{
			builder.append("(");
			// A null array prints as "()", the same as an empty one.
			if (parameters != null)
			{
				int num = 0;
				object[] array = parameters;
				int num2 = array.Length;
				for (int num3 = 0; num3 < num2; num3++)
				{
					object value = array[num3];
					appendRpcValue(builder, value);
					num++;
					// The comma appears only between parameters. For two parameters there is one,
					// after the first.
					if (num < parameters.Length)
					{
						builder.append(", ");
					}
				}
			}
			builder.append(")");
		}
		
		[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<*>;)Ljava/lang/String;")]
		[LineNumberTable(new byte[]
		{
			41, 
			102, 108, 108, 109, 108, 108, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string outgoingRequestToString(OutgoingRequest request)
		{
			// The method name is followed directly by the parameter list, for example Sending RPC
			// request: ping("x") to followed by the target token.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("Sending ");
			stringBuilder.append("RPC request: ");
			stringBuilder.append(request.getRpcMethodName());
			appendRpcParameters(stringBuilder, request.getParameters());
			stringBuilder.append(" to ");
			stringBuilder.append(request.getTargetTransportToken());
			return stringBuilder.toString();
		}
		
		[Signature("(Lde/cyteren/com/rpc/server/IncomingRequest<*>;)Ljava/lang/String;")]
		[LineNumberTable(new byte[]
		{
			52, 
			102, 108, 109, 108, 108, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string incomingRequestToString(IncomingRequest request)
		{
			// Names the source transport token, because the request came from the peer.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("Incoming RPC request: ");
			stringBuilder.append(request.getRpcMethodName());
			appendRpcParameters(stringBuilder, request.getParameters());
			stringBuilder.append(" from ");
			stringBuilder.append(request.getSourceTransportToken());
			return stringBuilder.toString();
		}
		
		[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<*>;)Ljava/lang/String;")]
		[LineNumberTable(new byte[]
		{
			62, 
			102, 108, 108, 108, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string incomingReturnValueToString(OutgoingRequest request)
		{
			// Takes the client-side OutgoingRequest because the return value answers a request
			// this side sent. It reports the target token as the sender of the value.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("Incoming RPC return value: ");
			appendRpcValue(stringBuilder, request.getReturnValue());
			stringBuilder.append(" from ");
			stringBuilder.append(request.getTargetTransportToken());
			return stringBuilder.toString();
		}
		
		[Signature("(Lde/cyteren/com/rpc/server/IncomingRequest<*>;)Ljava/lang/String;")]
		[LineNumberTable(new byte[]
		{
			71, 
			102, 108, 108, 108, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string outgoingReturnValueToString(IncomingRequest request)
		{
			// The server side answers an IncomingRequest, so the value goes back to that request's
			// source token.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("Sending RPC return value: ");
			appendRpcValue(stringBuilder, request.getReturnValue());
			stringBuilder.append(" to ");
			stringBuilder.append(request.getSourceTransportToken());
			return stringBuilder.toString();
		}
	}
}
