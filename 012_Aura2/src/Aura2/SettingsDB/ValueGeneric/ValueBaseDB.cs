namespace Aura2.SettingsDB.ValueGeneric;

/// <summary>
/// Merges a stored value into another in place, so the target keeps its object and bindings.
/// </summary>
public static class ValueBaseDB
{
    public static void Fill(IValueDB target, IValueDB source) => target.Fill(source);

    public static void FillFromAndSetToOverride(IValueDB target, IValueDB source) => target.FillFromAndSetToOverride(source);
}
