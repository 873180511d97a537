using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System;
using Unity;

namespace Aura2.Aura.Util.Extensions;

[ExcludeFromCodeCoverage]
public static class Extensions // hash=9300c4c82b314e245f39229e08d089ce
{
    /// <summary>
    ///     Replaces the first instance of a specific object in an IList with the IList supplied in the argument
    /// </summary>
    /// <typeparam name="T">The Type of all elements within the IList</typeparam>
    /// <param name="source">The IList to perform the replace on (i.e. this)</param>
    /// <param name="item">The item to replace</param>
    /// <param name="newItems">The items to replace with</param>
    public static void Replace<T>(this IList<T> source, T item, IList<T> newItems)
    {
        // IndexOf returns -1 when the item is absent, and RemoveAt(-1) then throws
        // ArgumentOutOfRangeException. Only the first occurrence is replaced.
        var index = source.IndexOf(item);
        source.RemoveAt(index);
        // Each item is inserted at the same index, which pushes the earlier ones right, so the
        // list is reversed first to keep the original order. For example, [a,X,b] with [p,q]
        // inserts q and then p, giving [a,p,q,b]. An empty newItems only removes the item.
        newItems = newItems.Reverse().ToList();
        foreach (var newItem in newItems) source.Insert(index, newItem);
    }

    /// <summary>
    ///     Replaces the item at a specific index in an IList with the IList supplied in the argument
    /// </summary>
    /// <typeparam name="T">The Type of all elements within the IList</typeparam>
    /// <param name="source">The IList to perform the replace on (i.e. this)</param>
    /// <param name="itemIndex">The index of the item to replace</param>
    /// <param name="newItems">The items to replace with</param>
    public static void Replace<T>(this IList<T> source, int itemIndex, IList<T> newItems)
    {
        // itemIndex must be in the range 0..Count-1, or RemoveAt throws.
        source.RemoveAt(itemIndex);
        newItems = newItems.Reverse().ToList();
        foreach (var newItem in newItems) source.Insert(itemIndex, newItem);
    }

    /// <summary>
    /// Returns the tail of the list starting at startIndex, as a new list.
    /// </summary>
    public static List<T>? GetRanged<T>(this List<T> source, int startIndex)
    {
        // A null or empty list is returned as is. Otherwise startIndex must be in the range
        // 0..Count, or GetRange throws. For example, Count 5 with startIndex 2 gives 3 items.
        if (source is null || !source.Any()) return source;
        return source.GetRange(startIndex, source.Count - startIndex);
    }


    /// <summary>
    ///     Millimeters to micrometers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static int ToUM(this double mm)
    {
        // The cast truncates toward zero, so 1.9999 mm gives 1999 µm, not 2000.
        return (int) (mm * 1000);
    }

    /// <summary>
    ///     Micrometers to millimeters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static double ToMM(this int um)
    {
        return um * 0.001;
    }

    [ExcludeFromCodeCoverage]
    public static double ToMM(this long um)
    {
        return um * 0.001;
    }

    [ExcludeFromCodeCoverage]
    public static double ToMM(this double um)
    {
        return um * 0.001;
    }

    /// <summary>
    ///     Adds a value to a StringBuilder using a specific precision
    /// </summary>
    /// <param name="builder">The string builder to add the precision value to</param>
    /// <param name="value">The value to simplify</param>
    /// <param name="precision">The required precision level</param>
    public static void AddDigit(this StringBuilder builder, double value, int precision)
    {
        // Only values at or just above a whole number are printed as integers. For example, 3.0004
        // prints "3" because the value is floored. 2.9999 fails this test because the floor is 2, so
        // it goes to the formatted path and prints "3.0000" at precision 4.
        if (Math.Abs(Math.Floor(value) - value) < 0.001)
        {
            builder.Append(((int) Math.Floor(value)).ToString("0", CultureInfo.InvariantCulture));
            return;
        }

        switch (precision)
        {
            case 1:
                builder.Append(value.ToString("0.0", CultureInfo.InvariantCulture));
                break;
            case 2:
                builder.Append(value.ToString("0.00", CultureInfo.InvariantCulture));
                break;
            case 3:
                builder.Append(value.ToString("0.000", CultureInfo.InvariantCulture));
                break;
            case 4:
                builder.Append(value.ToString("0.0000", CultureInfo.InvariantCulture));
                break;
            case 5:
                builder.Append(value.ToString("0.0000", CultureInfo.InvariantCulture));
                break;
            default:
                builder.Append(value.ToString("0.0000", CultureInfo.InvariantCulture));
                break;
        }
    }

    /// <summary>
    ///     Returns a new, reversed list of the enumerable (List in this case)
    /// </summary>
    public static List<T>? GetReverse<T>(this List<T>? enumerable)
    {
        // A null input gives null and an empty input gives a new empty list. The input list is
        // never modified.
        if (enumerable is null) return null;
        if (!enumerable.Any()) return new();
        var result = new List<T>();
        for (var i = enumerable.Count - 1; i >= 0; i -= 1)
            result.Add(enumerable[i]);
        return result;
    }

    /// <summary>
    ///     Produces the set difference of two sequences by using a given comparer.
    ///     Note that this is the set difference as a mathematical set - that means only items
    ///     that are in the the source sequence and not in the other sequence will be returned.
    /// </summary>
    /// <param name="selectorForSource">A selector for source if source is a complex class.</param>
    /// <param name="selectorForOther">A selector for source if other is a complex class.</param>
    public static IEnumerable<T> Except<T>(this IEnumerable<T> source, IEnumerable<T> other, Func<T, object> selectorForSource,
    Func<T, object> selectorForOther)
    {
        // The source is materialised once so that the selector and the final filter see the same
        // items.
        var sourceList = source.ToList();
        // This is lazy and is re-enumerated for each Contains call below. The key set itself has
        // duplicates removed by Except.
        var withSelector = sourceList.Select(selectorForSource).Except(other.Select(selectorForOther));
        // Source items are filtered rather than keys returned, so duplicate source items whose key
        // is absent from other are all kept.
        return sourceList.Where(x => withSelector.Contains(selectorForSource(x))).ToList();
    }
}

public static class ListExtension // hash=59dad3dde18ae0b530a7d175679bbe47
{
    /// <summary>
    /// Flattens both sequences of sequences into one list, with all of firstPortion before
    /// secondPortion and inner order preserved.
    /// </summary>
    public static List<T> MakeAHugeMess<T>(IEnumerable<IEnumerable<T>> firstPortion,
        IEnumerable<IEnumerable<T>> secondPortion)
    {
        var retVal = new List<T>();
        retVal.AddRange(MakeAHugeMess(firstPortion));
        retVal.AddRange(MakeAHugeMess(secondPortion));
        return retVal;
    }

    public static List<T> MakeAHugeMess<T>(this IEnumerable<IEnumerable<T>> firstPortion)
    {
        var retVal = new List<T>();
        // Null inner sequences are not skipped, so AddRange would throw on one.
        foreach (var list in firstPortion) retVal.AddRange(list);
        return retVal;
    }

    /// <summary>
    ///     Checking the enumerable is null or empty.
    /// </summary>
    public static bool TrueAny<T>(this IEnumerable<T>? lst)
    {
        // Returns true for null or for a non-empty sequence, and false only for an empty, non-null
        // one.
        if (lst is not null)
            return lst.Any();
        return true;
    }
}


/// <summary>
///     Common class for unit conversion
///     All length size units are 'millimeters' e.g.: sizes, ...
///     All sizes will be internally handled as integer um - so rounding may occur
/// </summary>


public static class UnitConversion // hash=8bd999183ff2dbb586de3c6ca4feb941
{
    public const double UMPerMM = 1e+3;
    private const double UMPerM = 1e+6;
    private const double UMPerL = 1000;

    public static double MMToUM(double valueMM)
    {
        return valueMM * UMPerMM;
    }

    public static double UMToMM(double valueUM)
    {
        return valueUM / UMPerMM;
    }

    public static double MM2ToUM2(double valueMM2)
    {
        // The factor is applied twice for area, so 1 mm² equals 1,000,000 µm².
        return valueMM2 * UMPerMM * UMPerMM;
    }

    public static double UM2ToMM2(double valueUM2)
    {
        return valueUM2 / UMPerMM / UMPerMM;
    }

    public static double MillisecondsToSeconds(double valueMilliseconds)
    {
        return valueMilliseconds / UMPerMM;
    }

    public static double RoundMMToUM(double valueMM)
    {
        // A midpoint in µm rounds to the even neighbour, so 2.5 µm becomes 2 and 3.5 µm becomes 4.
        return Math.Round(MMToUM(valueMM), MidpointRounding.ToEven);
    }

    /// <summary>
    ///     Rounds a mm number to the UM grid
    ///     The values will be in mm
    /// </summary>
    public static double RoundMMToUMGrid(double valueMM)
    {
        // Snaps a value to the whole-µm grid while staying in mm. For example, 1.23456 mm becomes
        // 1234.56 µm, rounds to 1235, and returns 1.235 mm.
        return UMToMM(RoundMMToUM(valueMM));
    }
}

/// <summary>
///     Common class for percentage conversion
///     All percentage outside this class should be handled as Value (decimal) e.g.: width [%], ...
///     Inside : Value (0-100)
///     Outside: Ratio (0-1)
/// </summary>
public static class PercentageConversion // hash=b86000900e6f39ce08191bd09aa92968
{
    private const double Value = 100;

    public static double PercentToRatio(double valuePercent)
    {
        // Converts a value in the range 0-100 to a ratio, so 25 becomes 0.25.
        return valuePercent / Value;
    }

    public static double RatioToPercent(double valueRatio)
    {
        return valueRatio * Value;
    }
}
