using System;
using System.Collections.Generic;

namespace OutlookConnector
{
    /// <summary>
    /// Depth-first pre-order: each entry comes before its descendants. A null source yields
    /// nothing, and null children count as empty.
    /// </summary>
    public static class EnumerableExtensions
	{
        /// <summary>
        /// Gets the selection of a hierarchy as a flat structure.
        /// </summary>
		public static IEnumerable<T> SelectDeep<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> selector)
		{
			if (source == null)
				yield break;

			foreach (var entry in source)
			{
				yield return entry;

				var selection = selector(entry);

				if (selection == null)
					selection = new T[0];

				// Each level nests another iterator, so very deep hierarchies cost stack depth and
				// time per item.
				foreach (var inner in selection.SelectDeep(selector))
				{
					yield return inner;
				}
			}
		}
	}
}
