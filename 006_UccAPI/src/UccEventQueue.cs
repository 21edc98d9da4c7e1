/*
 * Queues server events and delivers them one at a time on a single background task. Each event
 * goes to in-process UccEventHandler subscribers and to the WCF duplex callbacks whose filter mask
 * matches. Enqueue starts the task when needed, and ProcessEvents drains the queue and clears the
 * task reference under the same lock once the queue is empty. Closed, faulted or failing callbacks
 * are put on a removal list, which the processing task purges before and after each delivery.
 * UnInitialize blocks new events, queues a termination marker and waits for the task to finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace UccAPI
{
  /// <summary>
  /// Internal marker that ends processing. Enqueue lets it through even while terminating or
  /// paused.
  /// </summary>
  internal class UccEventQueueTerminationEvent : UccEventBase
  {
    internal UccEventQueueTerminationEvent()
    {
    }

    public override UccEventType EventType
    {
      get { return UccEventType.UccEventQueueTerminationEvent; }
      set { }
    }

    public override UccEventTypeFilter EventFilter
    {
      get { return UccEventTypeFilter.UccEventsInternal; }
      set { }
    }
  }

  public class UccEventQueue
  {
    private readonly Queue<UccEventBase> m_eventQueue = new Queue<UccEventBase>();
    /// <summary>
    /// Guards m_eventQueue and m_processEventTask together. This is what lets Enqueue and
    /// ProcessEvents agree on whether a task is running.
    /// </summary>
    private readonly object m_eventQueueLock = new object();
    /// <summary>
    /// Guards the removal list and the snapshot of m_wcfCallbacks taken for each event.
    /// </summary>
    private readonly  object m_wcfCallbacksLock = new object();
    private readonly EventWaitHandle m_newEventSync = new EventWaitHandle(false, EventResetMode.AutoReset);
    /// <summary>
    /// Maps each registered client callback to its subscription mask, where 0 means every event.
    /// </summary>
    private readonly ConcurrentDictionary<IUccServerConnectionCallback, int> m_wcfCallbacks = new ConcurrentDictionary<IUccServerConnectionCallback, int>();
    /// <summary>
    /// Callbacks waiting to be removed. The processing task is the one that removes them from
    /// m_wcfCallbacks.
    /// </summary>
    private readonly List<IUccServerConnectionCallback> m_faultedOrClosedCallbacks = new List<IUccServerConnectionCallback>();
    private Task m_processEventTask;
    private bool m_paused;
    private UccEventHandler m_uccEventHandler;
    private readonly Logger m_logger;
    internal bool IsHeadlessClient { get; }

    internal UccEventQueue(bool isHeadlessClient, string loggerName)
    {
      IsHeadlessClient = isHeadlessClient;
      // A headless client logs under the logger name it is given. Otherwise the class logger is
      // used.
      m_logger = IsHeadlessClient ? LogManager.GetLogger(loggerName) : LogManager.GetCurrentClassLogger();
    }

    private bool IsTerminating { get; set; }

    /// <summary>
    /// Sets IsTerminating first so that Enqueue drops every ordinary event. The wait happens
    /// outside the lock, because the processing task needs that lock to dequeue and finish, and
    /// waiting while holding it would deadlock.
    /// </summary>
    internal void UnInitialize()
    {
      Task taskToWaitFor = null;
      IsTerminating = true;
      lock (m_eventQueueLock)
      {
        if (m_processEventTask == null)
        {
          return;
        }
        Enqueue(new UccEventQueueTerminationEvent());
        taskToWaitFor = m_processEventTask;
        m_processEventTask = null;                
      }

      taskToWaitFor?.Wait();
    }


    /// <summary>
    /// Filter 0 accepts everything. Otherwise the event's category bits must overlap the mask: if
    /// an event's flag were 4, a filter of 6 gives 4 &amp; 6 = 4 and matches, while a filter of 3
    /// gives 0 and does not.
    /// </summary>
    private static bool MatchEventTypeFilter(UccEventTypeFilter curEvent, int filter)
    {
      if (filter == 0)  // 0 means all types
      {
        return true;
      }

      if (((int)curEvent & filter) == 0)
      {
        return false;
      }
      return true;
    }

    public void AddEventHandler(UccEventHandler uccEventHandler)
    {
      m_uccEventHandler += uccEventHandler;
    }

    public void RemoveEventHandler(UccEventHandler uccEventHandler)
    {
      m_uccEventHandler -= uccEventHandler;
    }

    /// <summary>
    /// Must be called inside a WCF operation, since it reads OperationContext.Current. Hooking
    /// Closing and Faulted lets a disconnecting client be queued for removal. Registering the same
    /// callback again keeps its first filter. Any exception, including a missing context, is logged
    /// and swallowed.
    /// </summary>
    internal void RegisterCallback(int filter)
    {
      try
      {
        m_logger.Trace("");
        var callback = OperationContext.Current.GetCallbackChannel<IUccServerConnectionCallback>();
        if (callback == null)
        {
          return;
        }
        OperationContext.Current.Channel.Closing += Channel_Closing;
        OperationContext.Current.Channel.Faulted += Channel_Faulted;

        m_logger.Info("Add to callback list. Filter: {0}", filter);
        if (m_wcfCallbacks.TryAdd(callback, filter) == false)
        {
          m_logger.Trace("is duplicate");
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }

    /// <summary>
    /// Detaches the channel handlers and only marks the callback for removal. It stops receiving
    /// events once the processing task purges the removal list.
    /// </summary>
    internal void UnRegisterCallback()
    {
      try
      {
        m_logger.Trace("");
        var callback = OperationContext.Current.GetCallbackChannel<IUccServerConnectionCallback>();
        if (callback == null)
        {
          return;
        }

        OperationContext.Current.Channel.Closing -= Channel_Closing;
        OperationContext.Current.Channel.Faulted -= Channel_Faulted;
        UnRegisterCallback(callback);
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }

    /// <summary>
    /// Besides answering, it queues a keep-alive event when registered. That event skips in-process
    /// handlers but is sent to matching callbacks, so a client that no longer answers gets dropped
    /// as broken.
    /// </summary>
    internal bool IsCallbackRegistered()
    {
      var isRegistered = false;

      try
      {
        var callback = OperationContext.Current.GetCallbackChannel<IUccServerConnectionCallback>();
        if (callback != null)
        {
          isRegistered = m_wcfCallbacks.ContainsKey(callback);
          if (isRegistered == true)
          {
            Enqueue(new UccKeepAliveEvent());
          }
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }

      return isRegistered;
    }

    private void Channel_Faulted(object sender, EventArgs e)
    {
      try
      {
        m_logger.Warn("Callback channel faulted, UCC API client is gone");
        UnRegisterCallback((IUccServerConnectionCallback) sender);
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }

    private void Channel_Closing(object sender, EventArgs e)
    {
      try
      {
        m_logger.Trace("Callback channel closing, UCC API client is closing the connection");
        UnRegisterCallback((IUccServerConnectionCallback)sender);
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }

    /// <summary>
    /// Ignores callbacks that are not registered or already marked, so each one appears at most
    /// once on the removal list.
    /// </summary>
    private void UnRegisterCallback(IUccServerConnectionCallback callback)
    {
      if (callback == null)
      {
        return;
      }

      try
      {
        if (m_wcfCallbacks.ContainsKey(callback) == false)
        {
          m_logger.Trace("Not in registered list anymore, ignore");
          return;
        }

        lock (m_wcfCallbacksLock)
        {
          if (m_faultedOrClosedCallbacks.Contains(callback) == true)
          {
            m_logger.Trace("Already in 'removal' list");
            return;
          }

          m_logger.Trace("Add to 'removal' list");
          m_faultedOrClosedCallbacks.Add(callback);
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }

    /// <summary>
    /// A new task is started only when this event is the only one queued and no task is running.
    /// Otherwise the running task picks it up. Because ProcessEvents clears the task reference
    /// under this same lock, and only after finding the queue empty, no event is left without a
    /// task to process it.
    /// </summary>
    internal void Enqueue(UccEventBase uccEvent)
    {
      if (IsTerminating || m_paused)
      {
        if (uccEvent.EventType != UccEventType.UccEventQueueTerminationEvent)
        {
          return;
        }
      }

      lock (m_eventQueueLock)
      {
        m_eventQueue.Enqueue(uccEvent);
        if (m_eventQueue.Count > 1)
        {
          //already processing events
          return;
        }

        if (m_processEventTask != null)
        {
          //already processing events
          return;
        }

        m_processEventTask = Task.Factory.StartNew(ProcessEvents);
      }
    }

    /// <summary>
    /// While paused, Enqueue drops new events. Events already queued still go to WCF callbacks but
    /// skip the in-process handlers.
    /// </summary>
    internal void PauseEventQueue(bool pause)
    {
      m_logger.Trace("Pause: {0}", pause);
      m_paused = pause;
    }


    /// <summary>
    /// Returns null when the queue is empty. ProcessEvents treats that like the termination marker.
    /// </summary>
    private UccEventBase Dequeue()
    {
      UccEventBase uccEvent = null;
      lock (m_eventQueueLock)
      {
        if (m_eventQueue.Count > 0)
        {
          uccEvent = m_eventQueue.Dequeue();
        }
      }

      return uccEvent;
    }

    /// <summary>
    /// On an empty queue or the termination marker, it checks the queue again under the lock. It
    /// continues if more events arrived, and otherwise clears the task reference and exits, so
    /// events queued after the marker are still delivered.
    /// </summary>
    private void ProcessEvents()
    {
      while (true)
      {
        var uccEvent = Dequeue();
        if (uccEvent != null && uccEvent.EventType != UccEventType.UccEventQueueTerminationEvent)
        {
            if (uccEvent.EventType != UccEventType.UccKeepAliveEvent && m_paused == false)
            {
              InvokeUccEventHandlers(uccEvent);
            }

            RemoveFaultedOrClosedCallbacks();
            if (m_wcfCallbacks.Count > 0)
            {
              // Matching callbacks are copied under the lock so that the remote calls, which may
              // block or throw, run outside it.
              var activeCallbacks = new List<KeyValuePair<IUccServerConnectionCallback, int>>();
              GetActiveCallbacksForEvent(uccEvent, activeCallbacks);

              var brokenCallbacks = InvokeCallbacks(activeCallbacks, uccEvent);
              RemoveBrokenCallbacks(brokenCallbacks);

              RemoveFaultedOrClosedCallbacks();
            }
        }
        else
        {
          lock (m_eventQueueLock)
          {
              if (m_eventQueue.Count > 0)
              {
                continue;
              }

            m_processEventTask = null;
          }
          break;
        }
      }
    }

    /// <summary>
    /// The delegate is copied first so that concurrent add or remove calls do not affect this
    /// delivery. Each handler has its own try block, so one that throws does not stop the rest.
    /// With no subscribers the delegate is null, and the resulting exception is caught by the outer
    /// block.
    /// </summary>
    private void InvokeUccEventHandlers(UccEventBase uccEvent)
    {
      try
      {
        // call our subscribers
        var uccEventHandler = m_uccEventHandler;
        Array handlers = uccEventHandler.GetInvocationList();
        foreach (UccEventHandler handler in handlers)
        {
          try
          {
            handler(uccEvent);
          }
          catch (Exception)
          {
            // ignore
          }
        }
      }
      catch (Exception)
      {
        // ignore
      }
    }

    /// <summary>
    /// Clears the removal list after each purge, so a callback is removed at most once per request.
    /// </summary>
    private void RemoveFaultedOrClosedCallbacks()
    {
      lock (m_wcfCallbacksLock)
      {
        if (m_faultedOrClosedCallbacks.Count == 0)
        {
          return;
        }
        m_logger.Warn("Remove all closed or faulted UCC API callbacks");
        foreach (var callback in m_faultedOrClosedCallbacks)
        {
          if (m_wcfCallbacks.ContainsKey(callback))
          {
            int dummy;
            m_wcfCallbacks.TryRemove(callback, out dummy);
          }
        }

        m_faultedOrClosedCallbacks.Clear();
      }
    }

    private void GetActiveCallbacksForEvent(UccEventBase uccEvent, List<KeyValuePair<IUccServerConnectionCallback, int>> activeCallbacks)
    {
      lock (m_wcfCallbacksLock)
      {
        foreach (var callback in m_wcfCallbacks)
        {
          if (MatchEventTypeFilter(uccEvent.EventFilter, callback.Value))
          {
            activeCallbacks.Add(callback);
          }
        }
      }
    }

    /// <summary>
    /// Returns null when every call succeeded. Otherwise it returns the callbacks that threw, which
    /// RemoveBrokenCallbacks then unregisters.
    /// </summary>
    private List<IUccServerConnectionCallback> InvokeCallbacks(List<KeyValuePair<IUccServerConnectionCallback, int>> activeCallbacks, UccEventBase uccEvent)
    {
      List<IUccServerConnectionCallback> brokenCallbacks = null;
      try
      {
        foreach (var callback in activeCallbacks)
        {
          try
          {
            callback.Key.OnUccEvent(uccEvent);
          }
          catch (Exception ex)
          {
            m_logger.WarnException("Sending UCC event to API client failed", ex);
            if (brokenCallbacks == null)
            {
              brokenCallbacks = new List<IUccServerConnectionCallback>();
            }
            brokenCallbacks.Add(callback.Key);
          }
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("Enumerating through callbacks", ex);
      }
      return brokenCallbacks;
    }

    private void RemoveBrokenCallbacks(List<IUccServerConnectionCallback> brokenCallbacks)
    {
      lock (m_wcfCallbacksLock)
      {
        if (brokenCallbacks == null)
        {
          return;
        }
        m_logger.Warn("Remove all broken UCC API callbacks");
        foreach (var brokenCallback in brokenCallbacks)
        {
          int dummy;
          m_wcfCallbacks.TryRemove(brokenCallback, out dummy);
        }
      }
    }
  }
}
