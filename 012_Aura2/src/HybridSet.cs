/*
 * Implements a set that keeps at most one item inline in subValue until a second item, a Clear or
 * a Remove switches it to a HashSet in listAggregated, which from then on is the only store. The
 * constructor derives a new set from an existing one plus a value, copying any HashSet so the
 * existing set stays as it was. ScopedAdd puts a value into a set for the span of a using block.
 * An inline value equal to default(T) counts as no item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal struct HybridSet<T> : ICollection<T>, IEnumerable<T>, IEnumerable
{
	/// <summary>
	/// Compares by object identity and hashes with RuntimeHelpers.GetHashCode, so any Equals or
	/// GetHashCode overrides on T are bypassed.
	/// </summary>
	public sealed class ReferenceComparer : IEqualityComparer<T>
	{
		public static readonly ReferenceComparer Instance = new ReferenceComparer();

		bool IEqualityComparer<T>.Equals(T x, T y)
		{
			return (object)x == (object)y;
		}

		int IEqualityComparer<T>.GetHashCode(T obj)
		{
			return RuntimeHelpers.GetHashCode(obj);
		}
	}

	public struct ScopedAdd : IDisposable
	{
		private readonly T value;

		private readonly HashSet<T> hashSet;

		/// <summary>
		/// Dispose removes the value only where hashSet was kept: when the value was newly added to
		/// the caller's HashSet, or, when isReadonly is set, from the new set assigned to the
		/// caller. In the last branch the caller gets a new set and Dispose leaves it alone.
		/// </summary>
		public ScopedAdd(T value, ref HybridSet<T> hashSetWithOptionalItem, bool isReadonly, IEqualityComparer<T> comparer)
		{
			this.value = value;
			// The value goes into the caller's existing HashSet, so Dispose must take it out to
			// restore the set when it was not already there.
			if (hashSetWithOptionalItem.listAggregated != null)
			{
				// Add returns false when the value was already present; hashSet is then null, so
				// Dispose will not remove an item that an outer scope added.
				hashSet = hashSetWithOptionalItem.listAggregated.Add(value) ? hashSetWithOptionalItem.listAggregated : null;
				return;
			}
			if (isReadonly)
			{
				hashSetWithOptionalItem = new HybridSet<T>(value, hashSetWithOptionalItem, comparer);
				// If the constructor kept the value inline, this Add moves it into a HashSet so
				// Dispose has one to remove it from; otherwise it changes nothing.
				hashSetWithOptionalItem.Add(value);
				hashSet = hashSetWithOptionalItem.listAggregated;
			}
			else
			{
				hashSetWithOptionalItem = new HybridSet<T>(value, hashSetWithOptionalItem, comparer);
				hashSet = null;
			}
		}

		public void Dispose()
		{
			hashSet?.Remove(value);
		}
	}

	private readonly T subValue;

	private HashSet<T> listAggregated;

	private readonly IEqualityComparer<T> EqualityComparer;

	private IEqualityComparer<T> Comparer => EqualityComparer ?? EqualityComparer<T>.Default;

	public int Count
	{
		get
		{
			HashSet<T> hashSet = listAggregated;
			if (hashSet == null)
			{
				// For example, with T as int an inline 0 gives Count 0, and for reference types a
				// null subValue does.
				if (!EqualityComparer<T>.Default.Equals(subValue, default(T)))
				{
					return 1;
				}
				return 0;
			}
			return hashSet.Count;
		}
	}

	public bool IsReadOnly => false;

	public HybridSet(T subValue, HybridSet<T> existing, IEqualityComparer<T> comparer = null)
	{
		// The existing set's comparer wins over the argument, so a derived set keeps the
		// comparison rules of its source.
		IEqualityComparer<T> comparer2 = existing.EqualityComparer;
		EqualityComparer = ((comparer2 != null) ? comparer2 : (comparer ?? EqualityComparer<T>.Default));
		if (existing.listAggregated != null)
		{
			listAggregated = new HashSet<T>(existing.listAggregated, EqualityComparer);
			listAggregated.Add(subValue);
			this.subValue = default(T);
			return;
		}
		// One inline item plus the new value moves both into a fresh HashSet; with an empty
		// existing set the value stays inline and nothing is allocated.
		if (existing.Count == 1 && (object)existing.subValue != null)
		{
			listAggregated = new HashSet<T>(EqualityComparer);
			listAggregated.Add(existing.subValue);
			listAggregated.Add(subValue);
			this.subValue = default(T);
			return;
		}
		listAggregated = null;
		this.subValue = subValue;
	}

	public void Add(T item)
	{
		if (listAggregated != null)
		{
			listAggregated.Add(item);
			return;
		}
		HashSet<T> hashSet = new HashSet<T>(Comparer);
		// Promotion to a HashSet carries over the inline item, if any, before adding the new one.
		if (Count == 1 && (object)subValue != null)
		{
			hashSet.Add(subValue);
		}
		hashSet.Add(item);
		listAggregated = hashSet;
	}

	public void Clear()
	{
		if (listAggregated != null)
		{
			listAggregated.Clear();
		}
		else
		{
			// subValue is readonly and cannot be reset, so an empty HashSet takes over as the
			// store and the inline item is ignored from then on.
			listAggregated = new HashSet<T>(Comparer);
		}
	}

	public bool Contains(T item)
	{
		if (listAggregated != null)
		{
			return listAggregated.Contains(item);
		}
		if (Count == 1 && (object)subValue != null && Comparer.Equals(subValue, item))
		{
			return true;
		}
		return false;
	}

	public bool Remove(T item)
	{
		if (listAggregated != null)
		{
			return listAggregated.Remove(item);
		}
		if (Count == 1 && (object)subValue != null && Comparer.Equals(subValue, item))
		{
			// Same approach as Clear: an empty HashSet replaces the inline item.
			listAggregated = new HashSet<T>(Comparer);
			return true;
		}
		return false;
	}

	public void CopyTo(T[] array, int arrayIndex)
	{
		if (listAggregated != null)
		{
			listAggregated.CopyTo(array, arrayIndex);
		}
		else if (Count == 1 && (object)subValue != null)
		{
			// Writes the one inline item; an empty set writes nothing.
			array[arrayIndex] = subValue;
		}
	}

	public IEnumerator<T> GetEnumerator()
	{
		if (listAggregated != null)
		{
			return listAggregated.GetEnumerator();
		}
		return EnumerateSingle();
	}

	private IEnumerator<T> EnumerateSingle()
	{
		if (Count == 1 && (object)subValue != null)
		{
			yield return subValue;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
