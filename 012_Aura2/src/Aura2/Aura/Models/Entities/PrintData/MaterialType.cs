namespace Aura2.Aura.Models.Entities.PrintData
{
    /// <summary>
    /// Explicit values keep stored material types stable; the order must match any persisted data.
    /// </summary>
    public enum MaterialType
    {
        PLASTIC = 0,
        FIBER = 1
    }
}
