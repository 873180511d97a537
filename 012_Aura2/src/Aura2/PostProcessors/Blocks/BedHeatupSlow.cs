namespace Aura2.PostProcessors.Blocks;

/// <summary>
/// Code block for commanding the new temperature to the printer. This temperature changes gradually (according to the specified heatup speed).
/// </summary>
public class BedHeatupSlow : PPBlock
{
    public virtual int Temperature { get; }
    public int BedTemperature => Temperature;
    public virtual int PreviousTemperature { get; }
    public virtual double BedHeatupSpeed { get; }

    protected BedHeatupSlow() { }

    public BedHeatupSlow(int temperature, int previousTemperature, double bedHeatupSpeed)
    {
        Temperature = temperature;
        PreviousTemperature = previousTemperature;
        BedHeatupSpeed = bedHeatupSpeed;
    }

    /// <summary>
    /// Heating time is the temperature rise over the rate: 60 to 100 at 2 per second gives 20 s.
    /// Cooling or no change gives 0.
    /// </summary>
    public override double GetSeconds()
    {
        var timeSec = (Temperature - PreviousTemperature) / BedHeatupSpeed;
        return timeSec > 0 ? timeSec : 0;
    }
}
