/*
 * Holds tree generation parameters as read-only values. Most are paired minimum and maximum ranges
 * in 64-bit integers, alongside flags, counts, an infill type and a few floating-point factors.
 * The constructor is private and every setter is a private init, so only code inside this class
 * can create an instance or assign its values, and an instance cannot change once built.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

internal sealed class TreeGenerationSettings
{
    /// <summary>
    /// Equals pi divided by 180, so multiplying degrees by it gives radians; for example, 90
    /// degrees becomes about 1.5708.
    /// </summary>
    private const double DegreesToRadians = 0.017453292519943295;

    private TreeGenerationSettings()
    {
    }

    /// <summary>
    /// Spacing, Height, Width, Age, Depth, Canopy and Trunk each come as a Minimum and Maximum
    /// pair.
    /// </summary>
    public long MinimumSpacing { get; private init; }
    public long MaximumSpacing { get; private init; }
    public long MinimumHeight { get; private init; }
    public long MaximumHeight { get; private init; }
    public long MinimumWidth { get; private init; }
    public long MaximumWidth { get; private init; }
    public long MinimumAge { get; private init; }
    public long MaximumAge { get; private init; }
    public long MinimumDepth { get; private init; }
    public long MaximumDepth { get; private init; }
    public long MinimumCanopy { get; private init; }
    public long MaximumCanopy { get; private init; }
    public long MinimumTrunk { get; private init; }
    public long MaximumTrunk { get; private init; }
    public bool IsMirrored { get; private init; }
    public bool IsRotated { get; private init; }
    /// <summary>
    /// Density and Iterations are the only 32-bit int settings.
    /// </summary>
    public int Density { get; private init; }
    public long Seed { get; private init; }
    public int Iterations { get; private init; }
    public TreeInterfaceSupportInfillType InfillType { get; private init; }
    /// <summary>
    /// Scale, Offset, Tilt and Spread are the only double-precision settings.
    /// </summary>
    public double Scale { get; private init; }
    public double Offset { get; private init; }
    public long Steps { get; private init; }
    public double Tilt { get; private init; }
    public long Branches { get; private init; }
    public double Spread { get; private init; }
    public long MinimumLeaves { get; private init; }
    public long MaximumLeaves { get; private init; }
    public long MinimumRoots { get; private init; }
    public long MaximumRoots { get; private init; }
    public long Attempts { get; private init; }
    public long Limit { get; private init; }
    public bool IsClosed { get; private init; }
    public long Margin { get; private init; }
    public bool IsSmoothed { get; private init; }
}
