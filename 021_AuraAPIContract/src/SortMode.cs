namespace Aura.API.Contract
{
    /// <summary>
    /// ASC is zero, so a default sort mode is ascending.
    /// </summary>
    public enum SortMode
    {
        ASC,
        DESC
    }
}
