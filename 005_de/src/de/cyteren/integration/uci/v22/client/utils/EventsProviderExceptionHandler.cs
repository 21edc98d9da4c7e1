/*
 * Single-method callback that receives an events target, the reflected Method, the argument array
 * and an Exception. The Signature attributes keep the generic EventsInterface type visible to
 * Java.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace de.cyteren.integration.uci.v22.client.utils
{
	[Signature("<EventsInterface:Ljava/lang/Object;>Ljava/lang/Object;")]
	public interface EventsProviderExceptionHandler
	{
		[Signature("(TEventsInterface;Ljava/lang/reflect/Method;[Ljava/lang/Object;Ljava/lang/Exception;)V")]
		void handleException(object eventsTarget, global::java.lang.reflect.Method eventsMethod, object[] eventsArguments, global::java.lang.Exception exception);
	}
}
