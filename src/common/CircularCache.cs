using System;
using System.Collections;
using System.Collections.Generic;

namespace torverix.common
{
	/// <summary>
	/// Keeps the last items added, up to its capacity: when full, the oldest one is dropped.
	/// Enumerates oldest first.
	/// </summary>
	public class CircularCache<T> : IEnumerable<T>
	{
		private readonly T[] items;
		// Index of the next write, and number of items held.
		private int next;
		private int count;

		public CircularCache(int capacity)
		{
			items = new T[capacity];
		}

		public void Add(T item)
		{
			items[next] = item;
			next = (next + 1) % items.Length;
			if (count < items.Length) count++;
		}

		public void Clear()
		{
			Array.Clear(items, 0, items.Length);
			next = 0;
			count = 0;
		}

		/// <summary>
		/// The items held, oldest first.
		/// </summary>
		public T[] GetAllOrdered()
		{
			T[] result = new T[count];
			int oldest = (next - count + items.Length) % items.Length;
			for (int i = 0; i < count; i++)
			{
				result[i] = items[(oldest + i) % items.Length];
			}
			return result;
		}

		/// <summary>
		/// The items held, newest first.
		/// </summary>
		public T[] GetAllOrderedInverted()
		{
			T[] result = GetAllOrdered();
			Array.Reverse(result);
			return result;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)GetAllOrdered()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
