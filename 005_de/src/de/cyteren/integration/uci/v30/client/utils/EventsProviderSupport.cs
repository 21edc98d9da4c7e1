#pragma warning disable 109

#region Imports

using System;
using System.Runtime.CompilerServices;

#endregion

namespace de.cyteren.integration.uci.v30.client.utils
{
    #region Imports

    using CallerID = ikvm.@internal.CallerID;
    using EventsProviderExceptionHandler = de.cyteren.com.rpc.common.events.EventsProviderExceptionHandler;
    using IKVM.Attributes;
    using IKVM.Runtime;
    using InnerClassAttribute = IKVM.Attributes.InnerClassAttribute;
    using Logger = org.apache.logging.log4j.Logger;
    using LogManager = org.apache.logging.log4j.LogManager;
    using Validate = org.apache.commons.lang3.Validate;
    using CopyOnWriteArraySet = global::java.util.concurrent.CopyOnWriteArraySet;
    using Exception = global::java.lang.Exception;
    using Method = global::java.lang.reflect.Method;
    using InvocationHandler = global::java.lang.reflect.InvocationHandler;
    using Proxy = global::java.lang.reflect.Proxy;
    using Iterator = global::java.util.Iterator;

    #endregion

    /// <summary>
    /// This class provides a helper for all classes that wish to provide functionality for
    /// the registration and distribution of events.
    /// </summary>
    [Signature("<EventsInterface:Ljava/lang/Object;>Ljava/lang/Object;Lde/cyteren/com/rpc/common/events/EventsProvider<TEventsInterface;>;")]
    public class EventsProviderSupport : System.Object, EventsProvider
    {
        /// <summary>
        /// Proxy that handles invocation of the event methods
        /// </summary>
        [InnerClass(null, Modifiers.Protected)]
        public class EventsInvocationHandler : System.Object, InvocationHandler
        {
            private void InitBlock(EventsProviderSupport enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private EventsProviderSupport enclosingInstance;
            private EventsProviderSupport Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }

            }
            [SpecialName]
            private static CallerID handlerCallerId;
            /// <summary>
            /// Distribute the event to all subscribers
            /// </summary>
            /// <param name="method"> the method being invoked
            /// </param>
            /// <param name="args"> the arguments visited on the method
            /// </param>
			virtual protected internal void  sendEvents(Method method, System.Object[] args)
            {
                Enclosing_Instance.log.trace("Distributing event " + method.getName() + " to subscribers. (C)");
				// The copy-on-write set's iterator works on a snapshot, so subscribing or
				// unsubscribing during delivery, even from inside a subscriber, never disturbs
				// this pass and only affects later events.
				Iterator it = Enclosing_Instance.listeners.iterator();
                while (it.hasNext())
                {
                    System.Object next = it.next();
                    try
                    {
                        // Reflection wraps anything a subscriber throws in an
                        // InvocationTargetException, so the exception handler and the warning log
                        // receive that wrapper rather than the subscriber's own exception.
                        method.invoke(next, args, getCallerId());
                    }
                    catch (System.Exception ex)
                    {
                        // A caught exception that does not map to a java.lang.Exception is
                        // rethrown, so it leaves sendEvents and the remaining subscribers in this
                        // pass get no call for this event.
                        Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                        if (e == null)
                        {
                            throw;
                        }
                        // With no custom handler, a failing subscriber is only logged and delivery
                        // continues with the next one.
                        if (Enclosing_Instance.exceptionHandler != null)
                        {
                            Enclosing_Instance.exceptionHandler.handleException(next, method, args, e);
                        }
                        else
                        {
                            Enclosing_Instance.log.warn("Exception while invoking method " + method.getName() + " of event subscriber.", e);
                        }
                    }
                }
            }
            /// <summary>
            /// Constructor
            /// </summary>
			protected internal EventsInvocationHandler(EventsProviderSupport enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
            [IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
            public virtual System.Object invoke(System.Object proxy, Method method, System.Object[] args)
            {
                sendEvents(method, args);
                // Subscriber return values are discarded. Because null is returned, event methods
                // with a primitive return type make the proxy call fail, so event interfaces
                // should declare void methods.
                return null;
            }
            internal static CallerID getCallerId()
            {
                // The instance is created on first use and the same one is returned afterwards.
                if (handlerCallerId == null)
                {
                    handlerCallerId = new HandlerCallerId();
                }
                return handlerCallerId;
            }
            internal sealed class HandlerCallerId : CallerID
            {
                internal HandlerCallerId()
                {
                }
            }
        }
        /// <summary>
        /// Provides a logger
        /// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Logger log;
        /// <summary>
        /// This is the list of listeners we manage
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/Set<TEventsInterface;>;")]
        private global::java.util.Set listeners;
        /// <summary>
        /// This is the "virtual" object which distributes the events to the listeners
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("TEventsInterface;")]
        private System.Object distributor;
        /// <summary>
        /// A custom exception handler
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Lde/cyteren/com/rpc/common/events/EventsProviderExceptionHandler<TEventsInterface;>;")]
        private EventsProviderExceptionHandler exceptionHandler;
        /// <summary>
        /// The management interface (relevant if more than one interface is implemented)
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/lang/Class<TEventsInterface;>;")]
        private global::java.lang.Class eventsInterface;
        [SpecialName]
        private static CallerID callerId;
        /// <param name="eventsInterface"> providing the interface of the events to call on subscribers
        /// @throws  IllegalArgumentException If the event interface is not provided
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<TEventsInterface;>;)V")]
        [LineNumberTable(new byte[] {159, 191, 107})]
		public EventsProviderSupport(global::java.lang.Class eventsInterface):this(eventsInterface, null, null)
        {
        }
        /// <summary> Register a subscriber with the event interface.
        /// 
        /// </summary>
        /// <param name="listener">the subscriber to register
        /// @throws IllegalArgumentException If the event interface is not provided or the listener couldn't be
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TEventsInterface;)V")]
        [LineNumberTable(new byte[] {68, 114, 109})]
        public virtual void  subscribeEvents(System.Object listener)
        {
            // A null listener is rejected before the set is touched.
            Validate.notNull(listener, "listener=null", new System.Object[]{});
            // Set semantics apply: subscribing an equal listener twice has no effect, and it still
            // receives each event only once.
            listeners.add(listener);
        }
        /// <summary> Remove a subscriber from the event interface.
        /// 
        /// This can be called multiple times if intrested.
        /// 
        /// </summary>
        /// <param name="listener">the subscriber to remove
        /// @throws IllegalArgumentException If the event interface is not provided or the listener couldn't be
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TEventsInterface;)V")]
        [LineNumberTable(new byte[] {77, 114, 109})]
        public virtual void  unsubscribeEvents(System.Object listener)
        {
            Validate.notNull(listener, "listener=null", new System.Object[]{});
            // Removing a listener that is not subscribed changes nothing, so repeated calls are
            // harmless.
            listeners.remove(listener);
        }
        /// <summary>
        /// Returns an object that implements the event inteface for receiving the messages 
        /// on all subscribers.
        /// </summary>
		[Signature("()TEventsInterface;")]
		public virtual System.Object getEventsDistributor()
        {
            // Calling any method on this object delivers that call to every current subscriber, in
            // set iteration order, on the calling thread.
            return distributor;
        }
        /// <param name="eventsInterface"> providing the interface of the events to call on subscribers
        /// </param>
        /// <param name="log">             Logger to be used or null if a default one is to be used.
        /// @throws IllegalArgumentException If the event interface is not provided
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<TEventsInterface;>;Lorg/apache/logging/log4j/Logger;)V")]
        [LineNumberTable(new byte[] {12, 107})]
        public EventsProviderSupport(global::java.lang.Class eventsInterface, Logger log):this(eventsInterface, null, log)
        {
        }
        /// <summary> Returns the current event interface.
        /// 
        /// </summary>
        /// <returns> the set event interface
        /// </returns>
        [Signature("()Ljava/lang/Class<TEventsInterface;>;")]
        public virtual global::java.lang.Class getEventsInterface()
        {
            return eventsInterface;
        }
        /// <summary>
        /// Indicates if the provider has subscribers or not
        /// 
        /// @since 4.2.0
        /// </summary>
        /// <returns> true when subscribers have been set, false otherwise 
        /// </returns>
        [LineNumberTable(161)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasSubscribers()
        {
            // With concurrent subscribe or unsubscribe calls this is only a snapshot, and a later
            // event may still reach a different set of subscribers.
            return !listeners.isEmpty();
        }
        /// <param name="eventsInterface"> providing the interface of the events to call on subscribers
        /// </param>
        /// <param name="exceptionHandler">handles registered subscribers whose invocation of the client-subscriber thread has thrown an exception,
        /// may be null to use the default one
        /// @throws IllegalArgumentException If the event interface is not provided
        /// @since 4.2.0
        /// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Class<TEventsInterface;>;Lde/cyteren/com/rpc/common/events/EventsProviderExceptionHandler<TEventsInterface;>;Lorg/apache/logging/log4j/Logger;)V")]
		[LineNumberTable(new byte[] { 42, 232, 6, 235, 123, 103, 114, 103, 99, 142, 135 })]
		public EventsProviderSupport(global::java.lang.Class eventsInterface, EventsProviderExceptionHandler exceptionHandler, Logger log)
        {
            
			listeners = new CopyOnWriteArraySet();
            this.eventsInterface = eventsInterface;
            // createProxy validates the interface, so a null or non-interface eventsInterface
            // throws here, before exceptionHandler and log are set. The same proxy is then used
            // for the whole lifetime of this object.
            distributor = createProxy(eventsInterface, createInvocationHandler());
            this.exceptionHandler = exceptionHandler;
            if (log == null)
            {
                // The default logger is named after the events interface.
                this.log = LogManager.getLogger(eventsInterface);
            }
            else
            {
                this.log = log;
            }
        }
        [LineNumberTable(139)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual InvocationHandler createInvocationHandler()
        {
            // This runs from the constructor, before exceptionHandler and log are assigned, so an
            // override must not rely on subclass state or on those fields yet.
            return new EventsInvocationHandler(this);
        }
        /// <summary>
        /// Creates a proxy instance which forwards a method call to the 
        /// passed invocation handler.
        /// </summary>
        /// <exception cref="IllegalArgumentException">If the interface is not 
        /// given</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<Interface:Ljava/lang/Object;>(Ljava/lang/Class<TInterface;>;Ljava/lang/reflect/InvocationHandler;)TInterface;")]
		[LineNumberTable(new byte[] { 95, 114, 127, 17, 108, 99, 139 })]
		protected internal static System.Object createProxy(global::java.lang.Class interfaceClass, InvocationHandler invocationHandler)
        {
            Validate.notNull(interfaceClass, "eventsInterface=null", new System.Object[]{});
            // Validate.isTrue throws IllegalArgumentException, so only interface types can be
            // proxied.
            Validate.isTrue(interfaceClass.isInterface(), interfaceClass.getName() + " is not an interface", new System.Object[]{});
            global::java.lang.ClassLoader cl = interfaceClass.getClassLoader(getCallerId());
            if (cl == null)
            {
                // Interfaces loaded by the bootstrap loader report a null class loader, so the
                // current thread's context loader is used to define the proxy instead.
                cl = global::java.lang.Thread.currentThread().getContextClassLoader();
            }
            return Proxy.newProxyInstance(cl, new global::java.lang.Class[]{interfaceClass}, invocationHandler, getCallerId());
        }
        /// <param name="eventsInterface"> providing the interface of the events to call on subscribers
        /// </param>
        /// <param name="exceptionHandler">handles registered subscribers whose invocation of the client-subscriber thread has thrown an exception,
        /// may be null to use the default one
        /// @throws IllegalArgumentException If the event interface is not provided
        /// 
        /// @since 4.2.0
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<TEventsInterface;>;Lde/cyteren/com/rpc/common/events/EventsProviderExceptionHandler<TEventsInterface;>;)V")]
        [LineNumberTable(new byte[] {26, 107})]
		public EventsProviderSupport(global::java.lang.Class eventsInterface, EventsProviderExceptionHandler exceptionHandler):this(eventsInterface, exceptionHandler, null)
        {
        }
        /// <summary> Removes all subscribers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {85, 109})]
        public virtual void  unsubscribeAll()
        {
            // An event pass that is already running still completes on the subscribers from its
            // snapshot.
            listeners.clear();
        }
        internal static CallerID getCallerId()
        {
            // The instance is created on first use and the same one is returned afterwards.
            if (callerId == null)
            {
                callerId = new ProviderCallerId();
            }
            return callerId;
        }
        private sealed class ProviderCallerId : CallerID
        {
            internal ProviderCallerId()
            {
            }
        }
    }
}
