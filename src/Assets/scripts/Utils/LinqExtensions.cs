using System;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
	// Extensions over sequences for the game's code: Do, SortBy, and the LINQ calls of the files that don't import
	// System.Linq, handed on to it. Being in the namespace TimeManagerEngine, they are found before System.Linq's by
	// the code in this namespace; internal, so the host and tests see only System.Linq.
	internal static class LinqExtensions
	{
		// Calls the action for each element.
		public static void Do<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
			{
				action(item);
			}
		}

		// Sorts by a "comes before" test: aBeforeB(a, b) is true when a goes before b. Equal elements keep their order.
		public static IEnumerable<T> SortBy<T>(this IEnumerable<T> source, Func<T, T, bool> aBeforeB, bool descending = false)
		{
			List<T> list = new List<T>(source);
			// insertion sort: stable, and needs no more than the "before" test
			for (int i = 1; i < list.Count; i++)
			{
				T item = list[i];
				int j = i - 1;
				while (j >= 0 && (descending ? aBeforeB(list[j], item) : aBeforeB(item, list[j])))
				{
					list[j + 1] = list[j];
					j--;
				}
				list[j + 1] = item;
			}
			return list;
		}

		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return Enumerable.Where(source, predicate); }
		public static T FirstOrDefault<T>(this IEnumerable<T> source) { return Enumerable.FirstOrDefault(source); }
		public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return Enumerable.FirstOrDefault(source, predicate); }
		public static bool Any<T>(this IEnumerable<T> source) { return Enumerable.Any(source); }
		public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return Enumerable.Any(source, predicate); }
		public static int Count<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return Enumerable.Count(source, predicate); }
		public static List<T> ToList<T>(this IEnumerable<T> source) { return Enumerable.ToList(source); }
	}
}
