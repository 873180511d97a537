/*
 * Splits a sequence of layer entities into consecutive groups, each ending with, and including, an
 * entity that matches the selector.
 */
namespace Aura2.EntityFiller;

public static class LayerEntityExtension
{
    public static List<List<T>> GetMacroGroups<T>(this IEnumerable<T> mls, Func<T, bool> selector) where T : class, ILayerEntity
    {
        List<List<T>> res = new List<List<T>>();
        List<T> intermediate = new List<T>();
        foreach (var lE in mls)
        {
            intermediate.Add(lE);
            if (selector(lE))
            {
                res.Add(intermediate);
                intermediate = new List<T>();
            }
        }

        // Entities left after the last match make the input invalid; for example, [a,b,c] where
        // only b matches throws.
        if (intermediate.Count > 0)
        {
            throw new Exception();
        }

        return res;
    }
}
