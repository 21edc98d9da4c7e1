/*
 * Fans one call out to many listeners. The constructor builds a dynamic proxy of the given events
 * interface, and each method called on that proxy (from getEventsDistributor) reaches
 * EventsInvocationHandler. The handler calls the same method with the same arguments on every
 * subscribed listener. Listeners live in a copy-on-write set: subscribing and unsubscribing can
 * happen during a distribution, and a listener added twice is kept once. A listener that throws an
 * Exception does not stop delivery to the others; the error goes to the optional exception
 * handler, or else is logged as a warning.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.concurrent;
using org.apache.commons.lang3;
using org.apache.logging.log4j;
using InvocationHandler = java.lang.reflect.InvocationHandler;
using Object = java.lang.Object;
namespace de.cyteren.com.rpc.common.events
{
	[Signature("<EventsInterface:Ljava/lang/Object;>Ljava/lang/Object;Lde/cyteren/com/rpc/common/events/EventsProvider<TEventsInterface;>;")]
	public class EventsProviderSupport : Object, EventsProvider
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Logger log;
		
		/// <summary>
		/// CopyOnWriteArraySet keeps insertion order and ignores duplicates. Iteration runs over a
		/// snapshot, so changes made during delivery never disturb the loop.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Set<TEventsInterface;>;")]
		private Set listeners;
		
		/// <summary>
		/// Created once in the constructor; every caller of getEventsDistributor gets this same
		/// proxy.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("TEventsInterface;")]
		private object distributor;
		
		/// <summary>
		/// Optional; when null, sendEvents logs listener failures instead.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lde/cyteren/com/rpc/common/events/EventsProviderExceptionHandler<TEventsInterface;>;")]
		private EventsProviderExceptionHandler exceptionHandler;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/lang/Class<TEventsInterface;>;")]
		private Class eventsInterface;
		
		/// <summary>
		/// Passes null for both the exception handler and the logger; the full constructor turns a
		/// null logger into a default one.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 188, 
			107
		})]
		[Signature("(Ljava/lang/Class<TEventsInterface;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EventsProviderSupport(Class eventsInterface) : this(eventsInterface, default(EventsProviderExceptionHandler), default(Logger))
		{
			
		}
		
		[LineNumberTable(new byte[]
		{
			9, 
			107
		})]
		[Signature("(Ljava/lang/Class<TEventsInterface;>;Lorg/apache/logging/log4j/Logger;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EventsProviderSupport(Class eventsInterface, Logger log) : this(eventsInterface, default(EventsProviderExceptionHandler), log)
		{
			
		}
		
		[LineNumberTable(new byte[]
		{
			23, 
			107
		})]
		[Signature("(Ljava/lang/Class<TEventsInterface;>;Lde/cyteren/com/rpc/common/events/EventsProviderExceptionHandler<TEventsInterface;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EventsProviderSupport(Class eventsInterface, EventsProviderExceptionHandler exceptionHandler) : this(eventsInterface, exceptionHandler, default(Logger))
		{
			
		}
		
		[LineNumberTable(new byte[]
		{
			39, 
			232, 6, 235, 123, 103, 114, 
			103, 99, 142, 135
		})]
		[Signature("(Ljava/lang/Class<TEventsInterface;>;Lde/cyteren/com/rpc/common/events/EventsProviderExceptionHandler<TEventsInterface;>;Lorg/apache/logging/log4j/Logger;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EventsProviderSupport(Class eventsInterface, EventsProviderExceptionHandler exceptionHandler, Logger log)
		{
			
			// The set must exist before the proxy is built. createInvocationHandler is virtual and
			// runs here, before exceptionHandler and log are assigned, so an override must not
			// read those fields.
			listeners = new CopyOnWriteArraySet();
			this.eventsInterface = eventsInterface;
			this.distributor = createProxy(eventsInterface, createInvocationHandler());
			this.exceptionHandler = exceptionHandler;
			// Without a logger, one named after the events interface is used.
			if (log == null)
				this.log = LogManager.getLogger(eventsInterface);
			else
				this.log = log;
		}
		
		[Signature("()TEventsInterface;")]
		public virtual object getEventsDistributor()
		{
			return distributor;
		}
		
		[LineNumberTable(136)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual InvocationHandler createInvocationHandler()
		{
			return new EventsProviderSupport.EventsInvocationHandler(this);
		}
		
		[Signature("<Interface:Ljava/lang/Object;>(Ljava/lang/Class<TInterface;>;Ljava/lang/reflect/InvocationHandler;)TInterface;")]
		[LineNumberTable(new byte[]
		{
			92, 114, 127, 
			17, 108, 99, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static object createProxy(Class interfaceClass, InvocationHandler invocationHandler)
		{
			// commons-lang3 Validate throws NullPointerException for a null class and
			// IllegalArgumentException for a class that is not an interface. A proxy can only
			// implement interfaces.
			Validate.notNull(interfaceClass, "eventsInterface=null", new object[]
			{
				
			});
			Validate.isTrue(interfaceClass.isInterface(), interfaceClass.getName() + " is not an interface", new object[]
			{
				
			});
			// Interfaces loaded by the bootstrap loader report a null class loader, so the
			// thread's context loader is used instead.
			global::java.lang.ClassLoader classLoader = interfaceClass.getClassLoader();
			if (classLoader == null)
				classLoader = Thread.currentThread().getContextClassLoader();
			return Proxy.newProxyInstance(classLoader, new global::java.lang.Class[]
			{
				interfaceClass
			}, invocationHandler);
		}
		
		[Signature("()Ljava/lang/Class<TEventsInterface;>;")]
		public virtual Class getEventsInterface()
		{
			return eventsInterface;
		}
		
		[LineNumberTable(new byte[]
		{
			65, 
			114, 109
		})]
		[Signature("(TEventsInterface;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeEvents(object listener)
		{
			Validate.notNull(listener, "listener=null", new object[]
			{
				
			});
			// Adding a listener that is already subscribed leaves the set unchanged.
			listeners.add(listener);
		}
		
		[LineNumberTable(new byte[]
		{
			74, 
			114, 109
		})]
		[Signature("(TEventsInterface;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscribeEvents(object listener)
		{
			Validate.notNull(listener, "listener=null", new object[]
			{
				
			});
			// Removing a listener that was never added does nothing.
			listeners.remove(listener);
		}
		
		[LineNumberTable(new byte[]
		{
			82, 
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscribeAll()
		{
			listeners.clear();
		}
		
		[LineNumberTable(158)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasSubscribers()
		{
			// True as soon as one listener is subscribed.
			return !(listeners.isEmpty() == true);
		}
		
		/// <summary>
		/// Bridges proxy calls to the listeners through the outer instance.
		/// </summary>
		[InnerClass(null, Modifiers.Protected)]
		public class EventsInvocationHandler : Object, InvocationHandler
		{
			internal EventsProviderSupport outer;
			
			[LineNumberTable(new byte[]
			{
				123, 127, 26, 159, 4, 255, 6, 72, 226, 
				57, 97, 109, 150, 223, 27, 101
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual void sendEvents(Method method, object[] args)
			{
				outer.log.trace("Distributing event " + method.getName() + " to subscribers. (A)");
				// The iterator is a snapshot: a listener added during this loop misses the current
				// event, and one removed still receives it.
				global::java.util.Iterator iterator = outer.listeners.iterator();

				while (iterator.hasNext())
				{
					object obj = iterator.next();
					try
					{
						// Reflection wraps a listener's own exception in
						// InvocationTargetException, so the handler or log receives that wrapper.
						method.invoke(obj, args);
					}
					catch (global::System.Exception ex)
					{
						// Throwables that do not map to java.lang.Exception, such as Errors, are
						// rethrown. This ends delivery to the remaining listeners.
						global::java.lang.Exception ex2 = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (ex2 == null)
						{
							throw;
						}

						if (outer.exceptionHandler != null)
							outer.exceptionHandler.handleException(obj, method, args, ex2);
						else
							outer.log.warn("Exception while invoking method " + method.getName() + " of event subscriber.", ex2);
					}
				}
			}
			
			[LineNumberTable(161)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal EventsInvocationHandler(EventsProviderSupport outer)
			{
				this.outer = outer;
			}
			
			[Throws(new string[] { "java.lang.Throwable" })]
			[LineNumberTable(new byte[]
			{
				118, 
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual object invoke(object proxy, Method method, object[] args)
			{
				// Every proxy call is treated as an event; listener results are discarded and the
				// proxy returns null.
				this.sendEvents(method, args);
				return null;
			}
		}
	}
}
