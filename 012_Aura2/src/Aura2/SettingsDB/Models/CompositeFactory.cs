using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.SettingsDB.Models;

/// <summary>
/// Gives the composite slot that the fiber walls print with; null when the session has none.
/// </summary>
public static class CompositeFactory
{
    public static ISEMPPComposite CreateComposite(SessionSet set) => set.InsetFiberSlot;
}
