namespace Aura2.SettingsDB.ValueGeneric;

/// <summary>
/// Merges a stored value into another in place, so the target keeps its object and bindings.
/// </summary>
public static class ValueBaseDB
{
    public static void Fill(IValueDB target, IValueDB source) => target.Fill(source);

    public static void FillFromAndSetToOverride(IValueDB target, IValueDB source) => target.FillFromAndSetToOverride(source);
}

/// <summary>
/// Precision of stored setting values.
/// </summary>
public static class ValueRange
{
    /// <summary>
    /// Decimals kept for heights in millimetres: three, the micrometre the engine works in.
    /// </summary>
    public const int SETT_ROUND_DIGITS = 3;
}
