namespace Aura2.PostProcessors.Blocks;

/// <summary>
/// Code block for commanding the new chamber temperature to the printer with max speed.
/// </summary>
public class ChamberHeatupFast : PPBlock
{
    /// <summary>
    /// Target temperature for the chamber picked by ChamberIndex, used at full heating rate.
    /// </summary>
    public int Temperature { get; }
    public int ChamberTemperature => Temperature;
    /// <summary>
    /// Tolerance in degrees for the wait on all heaters after the chamber; no producer sets it yet.
    /// </summary>
    public int ThresholdOffsetTemperature { get; init; }
    public int ChamberIndex { get; }

    public ChamberHeatupFast(int temperature, int index)
    {
        Temperature = temperature;
        ChamberIndex = index;
    }
}
