/*
 * Runs delegates one at a time in FIFO order on two independent queues, one for actions and one
 * for events, each served by at most one background task. Enqueuing into an empty queue with no
 * worker starts a worker; the worker drains the queue and, once it is empty, clears its task field
 * under the lock. UnInitializeActionProcessor sets IsTerminating, queues an end marker to each
 * running worker and waits for both; from then on only essential items still run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NLog;

namespace UccAPI
{
	public class UccSequentialActionProcessor : IDisposable
	{
		protected UccSequentialActionProcessor()
		{
		}

		public void Dispose()
		{
			UnInitializeActionProcessor();
		}

		protected bool IsTerminating { get; private set; }

		protected void UnInitializeActionProcessor()
		{
			Task actionTask = null;
			Task eventTask = null;

			// This is set before the markers are queued, so ordinary items enqueued from here on
			// are rejected and queued non-essential items are skipped.
			IsTerminating = true;

			// Signal End of Queue and wait for current processing to end
			lock (m_actionQueue)
			{
				if (m_processActionsTask != null)
				{
					// The marker is created with lastOrder true, which also makes it essential, so
					// the worker does not skip it.
					EnqueueSequentialAction( new UccAction( true ) );
					actionTask = m_processActionsTask;
					m_processActionsTask = null;
				}
			}

			lock (m_eventQueue)
			{
				// If no event worker is running, no end marker is queued for it.
				if (m_processEventTask != null)
				{
					EnqueueSequentialEvent( new UccAction( true ) );
					eventTask = m_processEventTask;
					m_processEventTask = null;
				}
			}

			eventTask?.Wait();
			actionTask?.Wait();
		}

		protected void EnqueueSequentialAction( Action action, string info, bool isEssential = false, bool alwaysExecuteNowIfIdle = false )
		{
			if (action == null)
				return;
			// When the synchronous run happens, the action never enters the queue, even if it
			// threw.
			if (alwaysExecuteNowIfIdle && TryRunNowIfIdle( action ))
				return;
			EnqueueSequentialAction( new UccAction( action, info, isEssential ) );
		}

		protected void EnqueueSequentialEvent( Action action, string info, bool isEssential = false )
		{
			if (action == null)
				return;
			EnqueueSequentialEvent( new UccAction( action, info, isEssential ) );
		}

		/// <summary>
		/// Runs the action at once on the calling thread when no action is queued or running.
		/// </summary>
		private bool TryRunNowIfIdle( Action action )
		{
			lock (m_actionQueue)
			{
				// The action runs while the queue lock is held, so concurrent enqueues wait until
				// it finishes and the order is kept.
				if (IsTerminating || m_processActionsTask != null || m_actionQueue.Count != 0)
					return false;
				try
				{
					action();
				}
				catch (Exception ex)
				{
					m_logger.ErrorException( "Action faulted.", ex );
				}
				return true;
			}
		}

		private void EnqueueSequentialAction( UccAction uccAction )
		{
			if (uccAction == null)
				return;

			if (IsTerminating && !uccAction.LastOrder)
				return;

			lock (m_actionQueue)
			{
				m_actionQueue.Enqueue( uccAction );

				// A second item means a worker has already been started. With one item and a live
				// task, that worker finds the item at its final check under the lock.
				if (m_actionQueue.Count > 1)
					return;

				if (m_processActionsTask != null)
					return;

				m_processActionsTask = Task.Factory.StartNew( ProcessTasks );
			}
		}

		private void EnqueueSequentialEvent( UccAction uccAction )
		{
			if (uccAction == null)
				return;

			if (IsTerminating && !uccAction.LastOrder)
				return;

			lock (m_eventQueue)
			{
				m_eventQueue.Enqueue( uccAction );

				if (m_eventQueue.Count > 1)
					return;

				if (m_processEventTask != null)
					return;

				m_processEventTask = Task.Factory.StartNew( ProcessEvents );
			}
		}

		private UccAction DequeueAction()
		{
			UccAction uccAction = null;
			lock (m_actionQueue)
			{
				if (m_actionQueue.Count != 0)
				{
					uccAction = m_actionQueue.Dequeue();
				}
			}

			return uccAction;
		}

		private UccAction DequeueEvent()
		{
			UccAction uccAction = null;
			lock (m_eventQueue)
			{
				if (m_eventQueue.Count != 0)
				{
					uccAction = m_eventQueue.Dequeue();
				}
			}

			return uccAction;
		}

		private void ProcessTasks()
		{
			for (;;)
			{
				UccAction uccAction = DequeueAction();
				if (uccAction != null)
				{
					if (IsTerminating)
					{
						if (!uccAction.IsEssential)
							continue;
					}

					try
					{
						uccAction.Run();
					}
					catch (Exception ex)
					{
						m_logger.ErrorException( "Async action faulted.", ex );
					}

					// After the end marker the loop still drains anything queued behind it before
					// it exits.
					if (!uccAction.LastOrder)
						continue;
				}

				// The empty check and the clearing of the task field happen under the enqueue
				// lock, so an item queued in the meantime is either seen here or starts a new
				// worker.
				lock (m_actionQueue)
				{
					if (m_actionQueue.Count != 0)
						continue;
					m_processActionsTask = null;
				}

				break;
			}
		}

		private void ProcessEvents()
		{
			for (;;)
			{
				UccAction uccAction = DequeueEvent();
				if (uccAction != null)
				{
					if (IsTerminating)
					{
						if (!uccAction.IsEssential)
							continue;
					}

					// As in ProcessTasks, a thrown exception is logged and the event worker
					// carries on.
					try
					{
						uccAction.Run();
					}
					catch (Exception ex)
					{
						m_logger.ErrorException( "Async event faulted.", ex );
					}

					if (!uccAction.LastOrder)
						continue;
				}

				lock (m_eventQueue)
				{
					if (m_eventQueue.Count != 0)
						continue;
					m_processEventTask = null;
				}

				break;
			}
		}

		private Task m_processActionsTask;
		private Task m_processEventTask;
		private readonly Queue<UccAction> m_actionQueue = new Queue<UccAction>();
		private readonly Queue<UccAction> m_eventQueue = new Queue<UccAction>();
		private Logger m_logger = LogManager.GetCurrentClassLogger();
	}
}
