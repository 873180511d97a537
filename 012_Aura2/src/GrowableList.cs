/*
 * Abstract read-only list over a class-typed array, with a separate count of live elements.
 * Derived classes work on Items and Size directly. EnsureCapacity enlarges the array through the
 * Capacity setter, which only ever grows it and rounds the requested length. Reads and enumeration
 * are bounded by Size, not by the array length.
 */
using System;
using Aura2.Geometry;

internal abstract class GrowableList<T0> : System.Collections.Generic.IReadOnlyList<T0>, System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable, System.Collections.Generic.IReadOnlyCollection<T0> where T0 : class
{
	private const int DefaultCapacity = 4;

	/// <summary>
	/// The array length is the capacity; only the first Size slots are contents.
	/// </summary>
	protected T0[] Items;

	protected int Size;

	public T0 this[int index]
	{
		get
		{
			// Casting to uint turns a negative index into a huge value, so one comparison rejects
			// it too: -1 becomes 4294967295.
			if ((uint)index >= (uint)Size)
			{
				throw new System.ArgumentOutOfRangeException(StringTable.GetFormatString(71193));
			}
			return Items[index];
		}
	}

	public int Count => Size;

	public GrowableList()
	{
		Items = System.Array.Empty<T0>();
	}

	public GrowableList(int capacity)
	{
		Items = new T0[capacity];
	}

	public int Capacity
	{
		get
		{
			return Items.Length;
		}
		set
		{
			// A value no larger than the current length is ignored, so the array never shrinks
			// here.
			if (value > Items.Length)
			{
				value = (int)RoundUpToPowerOfTwo((uint)value);
				T0[] array = new T0[value];
				// The first Size elements are copied only when Size exceeds the provided constant.
				if (Size > ConstantProvider.GetConstant(3))
				{
					System.Array.Copy(Items, array, Size);
				}
				Items = array;
			}
		}
	}

	/// <summary>
	/// Subtracts a provided constant, ORs in right-shifted copies of the value to spread its set
	/// bits downward, then adds the same constant back.
	/// </summary>
	private static uint RoundUpToPowerOfTwo(uint a)
	{
		a -= (uint)ConstantProvider.GetConstant(0);
		a |= a >> ConstantProvider.GetConstant(12);
		a |= a >> ConstantProvider.GetConstant(18);
		a |= a >> ConstantProvider.GetConstant(0);
		a |= a >> ConstantProvider.GetConstant(5);
		a |= a >> ConstantProvider.GetConstant(36);
		return a + (uint)ConstantProvider.GetConstant(0);
	}

	public void Reserve(int a)
	{
		Capacity = a;
	}

	protected void EnsureCapacity()
	{
		// Growth happens only when Size plus the provided step would exceed the array length.
		if (Size + ConstantProvider.GetConstant(0) > Items.Length)
		{
			// A zero-length array grows to a provided size; otherwise the length is multiplied by
			// a provided factor, then rounded by the setter.
			int a = ((Items.Length == 0) ? ConstantProvider.GetConstant(12) : (ConstantProvider.GetConstant(5) * Items.Length));
			Capacity = a;
		}
	}

	public virtual void Clear()
	{
		// Only the count is reset; array slots keep their references.
		Size = ConstantProvider.GetConstant(3);
	}

	public Enumerator2<T0> CreateEnumerator()
	{
		return new Enumerator2<T0>(this);
	}

	System.Collections.Generic.IEnumerator<T0> System.Collections.Generic.IEnumerable<T0>.GetEnumerator()
	{
		return new Enumerator2<T0>(this);
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return new Enumerator2<T0>(this);
	}

	internal struct Enumerator2<T1> : System.Collections.Generic.IEnumerator<T1>, System.Collections.IEnumerator, System.IDisposable where T1 : class
	{
		private readonly GrowableList<T1> list;

		private int index;

		private T1 current;

		public Enumerator2(GrowableList<T1> a)
		{
			list = a;
			index = ConstantProvider.GetConstant(3);
			current = default(T1);
		}

		public T1 Current
		{
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return current;
			}
		}

		public void Dispose()
		{
		}

		public bool MoveNext()
		{
			// Size is read on every call, so items added or removed during enumeration change
			// where it stops.
			int a = list.Size;
			if ((uint)index < (uint)a)
			{
				current = list[index];
				index += ConstantProvider.GetConstant(0);
				return ConstantProvider.GetConstant(0) != 0;
			}
			return MoveNextPastEnd(a);
		}

		private bool MoveNextPastEnd(int a)
		{
			// Moves index beyond Size and clears current, so Current reads null after the end.
			index = a + ConstantProvider.GetConstant(0);
			current = default(T1);
			return ConstantProvider.GetConstant(3) != 0;
		}

		public void Reset()
		{
			index = ConstantProvider.GetConstant(3);
			current = default(T1);
		}
	}
}
