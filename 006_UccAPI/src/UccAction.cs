/*
 * Wraps a delegate with a description and an essential flag for the sequential queues; the bool
 * constructor builds an end marker with no delegate, which Run treats as a no-op.
 */
using System;

namespace UccAPI
{
	internal class UccAction
	{
		internal UccAction( Action action, string info, bool isEssential )
		{
			IsEssential = isEssential;
			m_action = action;
			Info = info;
		}

		internal UccAction( bool lastOrder )
		{
			LastOrder = lastOrder;
			IsEssential = lastOrder;
			m_action = null;
			Info = "lastOrder";
		}

		internal void Run()
		{
			m_action?.Invoke();
		}

		internal bool LastOrder { get; }

		internal bool IsEssential { get; }

		internal string Info { get; }

		private readonly Action m_action;
	}
}
