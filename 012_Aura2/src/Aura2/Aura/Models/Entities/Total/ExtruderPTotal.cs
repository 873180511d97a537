
/*
 * Snapshots an ExtruderP's name, offsets, wipe retraction share, nozzle diameter, heat-up speed
 * and fan settings into readonly fields. The reflection getter is used only when Name is null.
 */
namespace Aura2.Aura.Models.Entities.Total;

/// <summary>
/// Resolved settings for an extruder of type ExtruderP, with a null string setting falling back to its
/// reflection getter default.
/// </summary>
public class ExtruderPTotal
{
    private readonly string _name;
    private readonly double _offsetX;
    private readonly double _offsetY;
    private readonly double _offsetZ;
    /// <summary>
    /// The 0.8 initializer runs before either constructor body. The public constructor overwrites
    /// it with the extruder's value, so 0.8 remains only for objects made through the protected
    /// constructor.
    /// </summary>
    private readonly double _retractBeforeWipePercent = 0.8;
    private readonly double _nozzleDiameter;
    private readonly double _heatupSpeed;
    private readonly bool _hasFan;
    private readonly int _fanIndex;

    public string Name => _name;
    public double OffsetX => _offsetX;
    public double OffsetY => _offsetY;
    public double OffsetZ => _offsetZ;
    public double RetractBeforeWipePercent => _retractBeforeWipePercent;
    public virtual double NozzleDiameter => _nozzleDiameter;
    public virtual double HeatupSpeed => _heatupSpeed;
    public bool HasFan => _hasFan;
    public int FanIndex => _fanIndex;

    protected ExtruderPTotal()
    {
    }

    public ExtruderPTotal(ExtruderP extruder)
    {
        _name = extruder.Name ?? new ExtruderPReflectionNameGetter().Invoke(extruder);
        _offsetX = extruder.OffsetX;
        _offsetY = extruder.OffsetY;
        _offsetZ = extruder.OffsetZ;
        _retractBeforeWipePercent = extruder.RetractBeforeWipePercent;
        _nozzleDiameter = extruder.NozzleDiameter;
        _heatupSpeed = extruder.HeatupSpeed;
        _hasFan = extruder.HasFan;
        _fanIndex = extruder.FanIndex;
    }
}
