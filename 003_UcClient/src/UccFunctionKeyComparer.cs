/*
 * Orders function-key edits by ascending Position; equal positions compare as 0.
 */
using System.Collections.Generic;

namespace UcClient
{
	public class UccFunctionKeyComparer : IComparer<VisualFunctionKeyEdit>
	{
		public int Compare(VisualFunctionKeyEdit x, VisualFunctionKeyEdit y)
		{
			if (x.Position == y.Position)
			{
				return 0;
			}
			if (x.Position < y.Position)
			{
				return -1;
			}
			return 1;
		}
	}
}
