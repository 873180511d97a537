
/*
 * Builds a read-only snapshot of an ExtruderC, taking each ...Over member when it is non-null and
 * the base member otherwise. The resolved values are offsets, cut and restart lengths, heat-up
 * speed, fan settings, cut code and nozzle contact radii.
 */
namespace Aura.Models.Entities.Total;

public class ExtruderCTotal
{
    public string Name { get; }
    public double OffsetX { get; }
    public double OffsetY { get; }
    public double OffsetZ { get; }

    public virtual double CutDistance { get; }
    public double FiberRestartLength { get; }

    public double HeatupSpeed { get; }

    public int FanIndex { get; }
    public bool HasFan { get; }


    public virtual string CutCode { get; }

    public virtual double NozzleContantRadius { get; }
    public virtual double NozzleContactRadiusExtended { get; }

    /// <summary>
    /// Leaves every property at its default, and only overrides of the virtual members can change
    /// what readers see.
    /// </summary>
    protected ExtruderCTotal() { }

    public ExtruderCTotal(ExtruderC extruder)
    {
        Name = extruder.NameOver ?? extruder.Name;

        OffsetX = extruder.OffsetXOver ?? extruder.OffsetX;

        OffsetY = extruder.OffsetYOver ?? extruder.OffsetY;

        OffsetZ = extruder.OffsetZOver ?? extruder.OffsetZ;

        CutDistance = extruder.CutDistanceOver ?? extruder.CutDistance;

        FiberRestartLength = extruder.FiberRestartLengthOver ?? extruder.FiberRestartLength;

        HeatupSpeed = extruder.HeatupSpeedOver ?? extruder.HeatupSpeed;

        FanIndex = extruder.FanIndexOver ?? extruder.FanIndex;

        HasFan = extruder.HasFanOver ?? extruder.HasFan;



        CutCode = extruder.CutCodeOver ?? extruder.CutCode;

        // NozzleContantRadius is filled from the source's NozzleContactRadius pair, so the two
        // spellings differ on purpose.
        NozzleContantRadius = extruder.NozzleContactRadiusOver ?? extruder.NozzleContactRadius;

        NozzleContactRadiusExtended = extruder.NozzleContactRadiusExtendedOver ?? extruder.NozzleContactRadiusExtended;
    }
}
