
/*
 * Snapshots an ExtruderC's offsets, cutting, fiber restart, heat-up and fan settings into readonly
 * fields. Only Name and CutCode use a fallback; all numbers and HasFan are copied as they are. The
 * protected constructor leaves everything at defaults, for subclasses that override the four
 * virtual properties.
 */
namespace Aura2.Aura.Models.Entities.Total;

/// <summary>
/// Resolved settings for an extruder of type ExtruderC, with a null string setting falling back to its
/// reflection getter default.
/// </summary>
public class ExtruderCTotal
{
    private readonly string _name;
    private readonly double _offsetX;
    private readonly double _offsetY;
    private readonly double _offsetZ;
    private readonly double _cutDistance;
    private readonly double _fiberRestartLength;
    private readonly double _heatupSpeed;
    private readonly int _fanIndex;
    private readonly bool _hasFan;
    private readonly string _cutCode;
    private readonly double _nozzleContantRadius;
    private readonly double _nozzleContactRadiusExtended;

    public string Name => _name;
    public double OffsetX => _offsetX;
    public double OffsetY => _offsetY;
    public double OffsetZ => _offsetZ;
    public virtual double CutDistance => _cutDistance;
    public double FiberRestartLength => _fiberRestartLength;
    public double HeatupSpeed => _heatupSpeed;
    public int FanIndex => _fanIndex;
    public bool HasFan => _hasFan;
    public virtual string CutCode => _cutCode;
    public virtual double NozzleContantRadius => _nozzleContantRadius;
    public virtual double NozzleContactRadiusExtended => _nozzleContactRadiusExtended;

    protected ExtruderCTotal()
    {
    }

    public ExtruderCTotal(ExtruderC extruder)
    {
        _name = extruder.Name ?? new ExtruderCReflectionNameGetter().Invoke(extruder);
        _offsetX = extruder.OffsetX;
        _offsetY = extruder.OffsetY;
        _offsetZ = extruder.OffsetZ;
        _cutDistance = extruder.CutDistance;
        _fiberRestartLength = extruder.FiberRestartLength;
        _heatupSpeed = extruder.HeatupSpeed;
        // FanIndex is copied independently of HasFan, and nothing here ties the two values
        // together.
        _fanIndex = extruder.FanIndex;
        _hasFan = extruder.HasFan;
        _cutCode = extruder.CutCode ?? new ExtruderCReflectionCutCodeGetter().Invoke(extruder);
        // The source's NozzleContactRadius is stored and exposed under the name
        // NozzleContantRadius, so callers must read it by that name.
        _nozzleContantRadius = extruder.NozzleContactRadius;
        _nozzleContactRadiusExtended = extruder.NozzleContactRadiusExtended;
    }
}
