/*
 * Removes every key whose list value is empty. The keys are collected first because removing
 * entries while enumerating a Dictionary throws.
 */
namespace Aura.Util.Extensions;

public static class DictionaryExtensions
{
    public static void ClearDictionary<TKey, TValue>(this Dictionary<TKey, List<TValue>> dictionary)
    {
        var keysToRemove = new List<TKey>();
        foreach (var (key, value) in dictionary)
        {
            // A null list here makes Any throw ArgumentNullException.
            if (!value.Any())
            {
                keysToRemove.Add(key);
            }
        }

        foreach (var key in keysToRemove)
        {
            dictionary.Remove(key);
        }
    }
}
