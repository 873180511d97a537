/*
 * Defines two sort directions; each other name is an alias sharing ASC's or DESC's value.
 */
namespace Aura.API.Contract
{
    public enum SortMode
    {
        ASC,
        DESC,
        Ascending = ASC,
        ASCENDING = ASC,
        LessToGreat = ASC,
        Descending = DESC,
        GreatToLess = DESC
    }
}
