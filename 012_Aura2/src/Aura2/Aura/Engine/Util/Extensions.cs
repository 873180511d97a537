/*
 * Small list and number helpers plus a snapshot-enumerating list. Replace splices items into a
 * list in place. GetRanged and GetReverse return tail and reversed copies, Except filters a
 * sequence by a key not found in another, ToUM scales by 1000 to an integer, and AddDigit writes
 * invariant-culture numbers. SafeList keeps a live list for changes and hands out copies for
 * reading through Items and through SaveListEnum, which walks an array taken when enumeration
 * starts. TrueAny counts a null collection as non-empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Aura2.Aura.Engine.Util;

[ExcludeFromCodeCoverage]
public static partial class Extensions
{
    /// <summary>
    /// The item must be in the list: IndexOf gives -1 otherwise and RemoveAt then throws. Only the
    /// first match is replaced.
    /// </summary>
    public static void Replace<T>(this IList<T> source, T item, IList<T> newItems)
    {
        var indexA = source.IndexOf(item);
        source.RemoveAt(indexA);
        // Inserting each item at the same index pushes earlier inserts right, so reversing first
        // keeps the original order. Example: [a,b,c] with b replaced by [x,y]: after removal
        // [a,c], inserting y then x at index 1 gives [a,x,y,c].
        newItems = newItems.Reverse().ToList();
        foreach (var item2 in newItems)
        {
            source.Insert(indexA, item2);
        }
    }
    /// <summary>
    /// Same splice as the overload above, by position; itemIndex must be within 0..Count-1.
    /// </summary>
    public static void Replace<T>(this IList<T> source, int itemIndex, IList<T> newItems)
    {
        source.RemoveAt(itemIndex);
        newItems = newItems.Reverse().ToList();
        foreach (var item in newItems)
        {
            source.Insert(itemIndex, item);
        }
    }
    /// <summary>
    /// Returns the items from startIndex to the end as a new list, e.g. Count 5 and start 2 gives
    /// GetRange(2, 3). A null or empty source is returned as it is, and startIndex must not exceed
    /// Count.
    /// </summary>
    public static List<T> GetRanged<T>(this List<T> source, int startIndex)
    {
        if (source == null || !source.Any())
        {
            return source;
        }
        return source.GetRange(startIndex, source.Count - startIndex);
    }

    [ExcludeFromCodeCoverage]
    public static int ToUM(this double mm) => ((int)(mm * 1000));

    public static void AddDigit(this StringBuilder builder, double value, int precision)
    {
        // Values within 1e-5 above a whole number print with no decimals, so 3.000001 writes "3".
        // 2.99999 is 0.99999 away from its floor 2, so it takes the fixed-point branch and prints
        // "3.00" at precision 2.
        if (Math.Abs(Math.Floor(value) - value) < 1e-5)
        {
            builder.Append(((int)Math.Floor(value)).ToString("F0", CultureInfo.InvariantCulture));
            return;
        }

        switch (precision)
        {
            case 1:
                builder.Append(value.ToString("F1", CultureInfo.InvariantCulture));
                break;
            case 2:
                builder.Append(value.ToString("F2", CultureInfo.InvariantCulture));
                break;
            case 3:
                builder.Append(value.ToString("F3", CultureInfo.InvariantCulture));
                break;
            case 4:
                builder.Append(value.ToString("F4", CultureInfo.InvariantCulture));
                break;
            case 5:
                builder.Append(value.ToString("F5", CultureInfo.InvariantCulture));
                break;
            // Any precision outside 1..5, including 0 or negatives, falls back to five decimals.
            default:
                builder.Append(value.ToString("F5", CultureInfo.InvariantCulture));
                break;
        }
    }

    /// <summary>
    /// Builds a new reversed list and leaves the source unchanged; null gives null and empty gives
    /// a fresh empty list.
    /// </summary>
    public static List<T>? GetReverse<T>(this List<T> enumerable)
    {
        if (enumerable == null)
        {
            return default;
        }
        if (!enumerable.Any())
        {
            return new List<T>();
        }
        var list = new List<T>();
        for (var i = enumerable.Count - 1; i >= 0; i--)
        {
            list.Add(enumerable[i]);
        }
        return list;
    }

    /// <summary>
    /// Keeps each source item whose key, taken by selectorForSource, does not occur among the keys
    /// of other taken by selectorForOther. Keys compare through object equality, and source is
    /// listed only once so it is enumerated a single time.
    /// </summary>
    public static IEnumerable<T> Except<T>(this IEnumerable<T> source, IEnumerable<T> other, Func<T, object> selectorForSource, Func<T, object> selectorForOther)
    {
        var sourceSelected = source.ToList();
        var sourceValues = sourceSelected.Select(selectorForSource);
        var otherValues = other.Select(selectorForOther);
        var exceptValues = sourceValues.Except(otherValues);

        // exceptValues is lazy, so the key difference is evaluated again for each Contains call.
        return sourceSelected.Where(a => exceptValues.Contains(selectorForSource(a))).ToList();
    }
}

/// <summary>
/// Enumeration iterates a snapshot array, so the list can be modified while it is being enumerated.
/// Items is a separate copy rebuilt on each Add, Remove or Set.
/// </summary>
public class SafeList<T> : IEnumerable<T>
{
    /// <summary>
    /// The live backing list. The list constructor and Set keep the caller's list rather than a
    /// copy, so outside changes to it show in Count, Any, Select and later enumerations but not in
    /// Items until the next mutation.
    /// </summary>
    private List<T> _allItems;
    private IReadOnlyCollection<T> _items;

    public int Count => _allItems.Count;

    public IReadOnlyCollection<T> Items
    {
        get { return _items; }
        private set { _items = value; }
    }

    public SafeList()
    {
        _allItems = new List<T>();
        Items = new List<T>(_allItems);
    }
    public SafeList(List<T> items)
    {
        _allItems = items;
        Items = new List<T>(items);
    }

    public void Add(T item)
    {
        _allItems.Add(item);
        Items = new List<T>(_allItems);
    }
    public void Add(List<T> items)
    {
        _allItems.AddRange(items);
        Items = new List<T>(_allItems);
    }
    public void Add(SafeList<T> safeList)
    {
        _allItems.AddRange(safeList._allItems);
        Items = new List<T>(_allItems);
    }
    public bool Remove(T item)
    {
        var removed = _allItems.Remove(item);
        Items = new List<T>(_allItems);
        return removed;
    }

    public void Set(List<T> items)
    {
        _allItems = items;
        Items = new List<T>(_allItems);
    }
    public void Set(SafeList<T> items)
    {
        _allItems = items._allItems;
        // Afterwards both SafeLists share one backing list, so an Add through either shows in the
        // other.
        Items = new List<T>(_allItems);
    }
    public bool Any()
    {
        return _allItems.Any();
    }
    /// <summary>
    /// Both Select overloads run over the live list, not a snapshot, so changes during that
    /// enumeration act directly on the backing List.
    /// </summary>
    public IEnumerable<TResult> Select<TResult>(Func<T, TResult> selector)
        => _allItems.Select(selector);
    public IEnumerable<TResult> Select<TResult>(Func<T, int, TResult> selector)
        => _allItems.Select(selector);

    public SafeList<T> Clone() => new(new List<T>(_allItems));

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    /// <summary>
    /// ToArray copies the current items, and the loop walks that copy, so Add or Remove during a
    /// foreach neither affects nor breaks it.
    /// </summary>
    public IEnumerator<T> GetEnumerator() => new SaveListEnum<T>(_allItems.ToArray());
}

public sealed class SaveListEnum<T> : IEnumerator<T>
{
    private T[] _enumerableInternal;
    /// <summary>
    /// Starts before the first element, so MoveNext must be called once before Current is read.
    /// </summary>
    private int _currentIndex = -1;

    public SaveListEnum(T[] list)
    {
        _enumerableInternal = list;
    }

    public bool MoveNext()
    {
        _currentIndex += 1;
        return _currentIndex < _enumerableInternal.Length;
    }

    public void Reset()
    {
        _currentIndex = -1;
    }

    object System.Collections.IEnumerator.Current => Current;

    public T Current
    {
        get
        {
            try
            {
                return _enumerableInternal[_currentIndex];
            }
            catch (IndexOutOfRangeException)
            {
                // Reading Current before the first MoveNext or after the last one yields
                // InvalidOperationException, matching the IEnumerator contract.
                throw new InvalidOperationException();
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    void Dispose(bool disposing)
    {
        // Drops the array reference and resets the position.
        _enumerableInternal = null;
        _currentIndex = -1;
    }
}

public static class SafeListExtension
{
    /// <summary>
    /// A null list counts as having items; otherwise the result is the list's own Any.
    /// </summary>
    public static bool TrueAny<T>(this SafeList<T> lst) => lst != null ? lst.Any() : true;
    public static bool TrueAny<T>(this IEnumerable<T> lst) => lst != null ? lst.Any() : true;
}
