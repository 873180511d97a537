namespace Aura2.Aura.Models.Entities.PrintData
{
    /// <summary>
    /// Explicit values keep stored material types stable; the order must match any persisted data.
    /// </summary>
    public enum MaterialType
    {
        PLASTIC = 0,
        FIBER = 1,
        // Names the consumption readers use: the plastic, the continuous fibre (CF) and the
        // plastic of a composite filament.
        Plastic = PLASTIC,
        CF = FIBER,
        Composite = 2
    }
}
