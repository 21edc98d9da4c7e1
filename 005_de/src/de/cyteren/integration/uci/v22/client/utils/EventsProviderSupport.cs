/*
 * Turns calls on one events interface into broadcasts to a set of listeners. The constructor
 * builds a dynamic proxy for that interface. Code that raises events calls methods on the object
 * returned by getEventsDistributor, and the invocation handler replays each call by reflection on
 * every subscribed listener. The subscribe and unsubscribe methods change the shared listener set,
 * which the handler reads when an event is sent, together with the exception handler and the log.
 */
using System;

namespace de.cyteren.integration.uci.v22.client.utils
{
	public class EventsProviderSupport : de.cyteren.com.rpc.common.events.EventsProvider
	{
		//Can be overridden in subclasses
		public class EventsInvocationHandler : global::java.lang.reflect.InvocationHandler
		{
			/// <exception cref="java.lang.Throwable"></exception>
			public virtual object invoke(object proxy, global::java.lang.reflect.Method method, object
				[] args)
			{
				sendEvents(method, args);
				return null;
			}

			protected internal virtual void sendEvents(global::java.lang.reflect.Method method, object
				[] args)
			{
				this._enclosing.log.trace("Distributing event " + method.getName() + " to subscribers."
					);
				// The iterator of a CopyOnWriteArraySet walks a snapshot, so listeners added or
				// removed while an event is being sent do not affect the loop already running.
				global::java.util.Iterator iterator = this._enclosing.listeners.iterator();
				while (iterator.hasNext())
				{
					object listener = iterator.next();
					try
					{
						method.invoke(listener, args);
					}
					catch (global::java.lang.Exception e)
					{
						// A failure in one listener is reported here and the loop continues, so
						// the remaining listeners still receive the event.
						if (this._enclosing.exceptionHandler != null)
						{
							this._enclosing.exceptionHandler.handleException(listener, method, args, e);
						}
						else
						{
							this._enclosing.log.warn("Exception while invoking method " + method.getName() + 
								" of event subscriber.", e);
						}
					}
				}
			}

			protected internal EventsInvocationHandler(EventsProviderSupport
				 _enclosing)
			{
				this._enclosing = _enclosing;
			}

			private readonly EventsProviderSupport _enclosing;
		}

		private org.apache.commons.logging.Log log;

		private global::java.util.Set listeners;

		private object distributor;

		private de.cyteren.com.rpc.common.events.EventsProviderExceptionHandler exceptionHandler;

		private global::java.lang.Class eventsInterface;

		public EventsProviderSupport(global::java.lang.Class eventsInterface, de.cyteren.com.rpc.common.events.EventsProviderExceptionHandler
			 exceptionHandler, org.apache.commons.logging.Log log) : base()
		{
			// Because this is a set, subscribing the same listener twice keeps one entry, and that
			// listener receives each event only once.
			listeners = new global::java.util.concurrent.CopyOnWriteArraySet();
			this.eventsInterface = eventsInterface;
			// The proxy is built before exceptionHandler and log are assigned. This causes no
			// problem, because the handler reads them through _enclosing only when an event is
			// sent.
			distributor = createProxy(eventsInterface, createInvocationHandler());
			this.exceptionHandler = exceptionHandler;
			// When no log is supplied, messages go to a logger named after the events interface.
			if (log == null)
			{
				this.log = org.apache.commons.logging.LogFactory.getLog(eventsInterface);
			}
			else
			{
				this.log = log;
			}
		}

		/// <summary>
		/// This runs from the constructor, so an override executes before the subclass constructor
		/// body.
		/// </summary>
		protected internal virtual global::java.lang.reflect.InvocationHandler createInvocationHandler
			()
		{
			return new EventsProviderSupport.EventsInvocationHandler(this);
		}

		protected internal static object createProxy(global::java.lang.Class interfaceClass, global::java.lang.reflect.InvocationHandler invocationHandler)
		{
			org.apache.commons.lang3.Validate.notNull(interfaceClass, "eventsInterface=null");
			org.apache.commons.lang3.Validate.isTrue(interfaceClass.isInterface(), interfaceClass
				.getName() + " is not an interface");
			global::java.lang.ClassLoader loader = interfaceClass.getClassLoader();
			// A null loader means the interface came from the bootstrap loader, so the current
			// thread's context loader is used instead.
			if (loader == null)
			{
				loader = global::java.lang.Thread.currentThread().getContextClassLoader();
			}
			return global::java.lang.reflect.Proxy.newProxyInstance(loader, new global::java.lang.Class[]
				 { interfaceClass }, invocationHandler);
		}

		public EventsProviderSupport(global::java.lang.Class eventsInterface) : 
			this(eventsInterface, null, null)
		{
		}

		public EventsProviderSupport(global::java.lang.Class eventsInterface, org.apache.commons.logging.Log
			 log) : this(eventsInterface, null, log)
		{
		}

		public EventsProviderSupport(global::java.lang.Class eventsInterface, de.cyteren.com.rpc.common.events.EventsProviderExceptionHandler
			 exceptionHandler) : this(eventsInterface, exceptionHandler, null
			)
		{
		}

		public virtual object getEventsDistributor()
		{
			return distributor;
		}

		public virtual void subscribeEvents(object listener)
		{
			org.apache.commons.lang3.Validate.notNull(listener, "listener=null");
			listeners.add(listener);
		}

		public virtual void unsubscribeEvents(object listener)
		{
			org.apache.commons.lang3.Validate.notNull(listener, "listener=null");
			listeners.remove(listener);
		}

		public virtual void unsubscribeAll()
		{
			listeners.clear();
		}

		public virtual bool hasSubscribers()
		{
			return !listeners.isEmpty();
		}

		public virtual global::java.lang.Class getEventsInterface()
		{
			return eventsInterface;
		}
	}
}
