/*
 * Copies the fiber infill switch, the infill pattern type, the anisogrid rib placement and the
 * given fiber extruder out of the session into one read-only snapshot used by later stages.
 */
using Aura2.Settings.Entities.Infill;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Entities.Infill;

public class InfillFiberSettings : IInfillFiberSettings
{
    public bool GenerateFiberInfill { get; private set; }
    public FiberInfillType FiberInfillType { get; }
    public AnisogridRibPlacement AnisogridRibPlacement { get; }
    public IExtruderPF Extruder { get; private set; }

    public InfillFiberSettings(
        ISessionMemento session,
        IExtruderPF extruderPF)
    {
        Extruder = extruderPF;
        FiberInfillType = session.FibersInfill.FiberInfillType;
        AnisogridRibPlacement = session.AnisogridSettings.RibPlacement;
        // FibersInfillMode decides whether fiber infill is produced at all.
        GenerateFiberInfill = session.FibersInfill.FibersInfillMode;
    }
}
