/*
 * Keeps the printer holder's mutable state: speed, position, active fan, bed temperature,
 * acceleration and jerk. Each value changes only through its matching Update method, which
 * overwrites it with no checks.
 */
using System.Diagnostics.CodeAnalysis;
using Aura2.Geometry;

namespace Aura2.Settings.Printer;

/// <summary>
/// Current state of printer Holder (nozzle/mount head position, speed, etc.).
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class Holder : IHolder
{
    #region Public properties
    public int Speed { get; private set; }
    public ScaledPoint Position { get; private set; }
    /// <summary>
    /// Nullable; UpdateFanIndex stores null as given, and a new instance starts with null here.
    /// </summary>
    public int? ActiveFanIndex { get; private set; }
    public int BedTemperature { get; private set; }
    public int Acceleration { get; private set; }
    public int Jerk { get; private set; }
    #endregion

    [ExcludeFromCodeCoverage]
    public void UpdateSpeed(int speed) => Speed = speed;

    public void UpdatePosition(ScaledPoint newPoint) => Position = newPoint;

    public void UpdateFanIndex(int? fanIndex) => ActiveFanIndex = fanIndex;

    public void UpdateBedTemperature(int bedTemperature) => BedTemperature = bedTemperature;

    public void UpdateAcceleration(int acceleration) => Acceleration = acceleration;

    public void UpdateJerk(int jerk) => Jerk = jerk;
}
