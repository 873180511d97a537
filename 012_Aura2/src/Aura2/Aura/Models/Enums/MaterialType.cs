namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Kind of material a consumption figure is for: plastic, the composite filament, or its
    /// continuous fibre (CF).
    /// </summary>
    public enum MaterialType
    {
        Plastic,
        Composite,
        CF
    }
}
