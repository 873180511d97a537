using Aura2.SettingsDB.Models;

namespace Aura2.SettingsDB.Settings.PrintSettings;

/// <summary>
/// Builds the print-side slot of one session material: a plastic slot from a plastic model, a
/// composite slot (fiber and plastic extruder indexes) from a composite model.
/// </summary>
public static class SEM
{
    public static ISEMPP CreateOneInstance(ISEMModel model, int extruderIndex) =>
        new SEMPPPlastic(model, extruderIndex);

    public static ISEMPP CreateOneInstance(ISEMModel model, int fiberExtruderIndex, int plasticExtruderIndex) =>
        new SEMPPComposite(model, fiberExtruderIndex, plasticExtruderIndex);
}
