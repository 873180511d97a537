/*
 * Compares two values by their System.Text.Json output. The same reference, including two nulls,
 * counts as equal, and exactly one null counts as unequal. Otherwise the two serialized strings
 * must match exactly.
 */
using System.Text.Json;

namespace Aura.Util.Extensions;

public static class ObjectExtensions
{
    public static bool DeepEquals<T>(this T obj, T other)
    {
        if (ReferenceEquals(obj, other)) return true;
        if (obj == null || other == null) return false;

        var json1 = JsonSerializer.Serialize(obj);
        var json2 = JsonSerializer.Serialize(other);

        return json1 == json2;
    }
}
