namespace Aura2.EntityFiller;

/// <summary>
/// Decides whether the classic wall generator is used.
/// </summary>
public static class WallGeneratorSelection
{
    /// <summary>
    /// Gets or sets an override for the classic wall generator; null keeps the profile setting.
    /// </summary>
    public static bool? UseClassicWallGenerator { get; set; }

    /// <summary>
    /// Returns the override if set, otherwise the profile setting.
    /// </summary>
    public static bool ResolveUseClassic(bool profileUseClassic)
    {
        // A null override falls back to the profile value; true or false overrides it for every
        // caller, because the property is static.
        return UseClassicWallGenerator.GetValueOrDefault(profileUseClassic);
    }
}
