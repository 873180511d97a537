namespace Aura2.PostProcessors.Blocks;

/// <summary>
/// Code block for commanding the new temperature to the printer with max speed.
/// </summary>
public class BedHeatupFast : PPBlock
{
    /// <summary>
    /// Bed target used at full heating rate, so no heating time is worked out here.
    /// </summary>
    public int Temperature { get; }
    public int BedTemperature => Temperature;

    public BedHeatupFast(int temperature)
    {
        Temperature = temperature;
    }
}
