/*
 * Returns the first list item that the predicate accepts, or null when none does or the list is
 * empty.
 */
using System;
using System.Collections.Generic;

internal static class CollectionHelper
{
	public static T FindFirstMatch<T>(IList<T> items, Func<T, bool> predicate) where T : class
	{
		foreach (T item in items)
		{
			if (predicate(item))
			{
				return item;
			}
		}
		return null;
	}
}
