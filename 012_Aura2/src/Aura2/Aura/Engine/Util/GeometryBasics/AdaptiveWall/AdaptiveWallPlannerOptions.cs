/*
 * Holds the tuning values for planning adaptive walls, all in micrometres except the wall count,
 * distribution count, angle and optional speed. Every field starts from a default, and the
 * property setters store any value without checking. Range checks happen only when Validate is
 * called, which throws ArgumentOutOfRangeException on the first property that fails.
 * GetWallWidthUM picks the outer width for the first inset and the inner width for the rest, and
 * ComputeInsetWidthUM raises that width to at least the layer height.
 */
using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public sealed class AdaptiveWallPlannerOptions
{
    private long outerWallWidthUM = ConstantProvider.GetConstant(190);

    private long innerWallWidthUM = ConstantProvider.GetConstant(190);

    /// <summary>
    /// Has no initializer, so it starts at zero, and Validate rejects it until a positive layer
    /// height is set.
    /// </summary>
    private long layerHeightUM;

    private int maximumWallCount = ConstantProvider.GetConstant(5);

    private long minimumTrackWidthUM = ConstantProvider.GetConstant(223);

    private long minimumFeatureSizeUM = ConstantProvider.GetConstant(45);

    private long wallTransitionLengthUM = ConstantProvider.GetConstant(190);

    private double wallTransitionAngleDegrees = ConstantProvider.NumericConstants(18);

    private long wallTransitionFilterDeviationUM = ConstantProvider.GetConstant(45);

    private long wallTransitionFilterSearchLengthUM = ConstantProvider.GetConstant(53);

    private long maximumOuterWallWidthDeviationUM = ConstantProvider.GetConstant(45);

    /// <summary>
    /// Starts at zero, which Validate accepts because the inset only has to be non-negative.
    /// </summary>
    private long outerWallInsetUM;

    /// <summary>
    /// Must stay at least one, since Validate rejects zero or less.
    /// </summary>
    private int wallDistributionCount = 1;

    private long widthTransitionToleranceUM = ConstantProvider.GetConstant(89);

    private long maximumSegmentLengthUM = ConstantProvider.GetConstant(190);

    public long OuterWallWidthUM
    {
        get { return outerWallWidthUM; }
        set { outerWallWidthUM = value; }
    }

    public long InnerWallWidthUM
    {
        get { return innerWallWidthUM; }
        set { innerWallWidthUM = value; }
    }

    public long LayerHeightUM
    {
        get { return layerHeightUM; }
        set { layerHeightUM = value; }
    }

    public int MaximumWallCount
    {
        get { return maximumWallCount; }
        set { maximumWallCount = value; }
    }

    public long MinimumTrackWidthUM
    {
        get { return minimumTrackWidthUM; }
        set { minimumTrackWidthUM = value; }
    }

    public long MinimumFeatureSizeUM
    {
        get { return minimumFeatureSizeUM; }
        set { minimumFeatureSizeUM = value; }
    }

    public long WallTransitionLengthUM
    {
        get { return wallTransitionLengthUM; }
        set { wallTransitionLengthUM = value; }
    }

    public double WallTransitionAngleDegrees
    {
        get { return wallTransitionAngleDegrees; }
        set { wallTransitionAngleDegrees = value; }
    }

    public long WallTransitionFilterDeviationUM
    {
        get { return wallTransitionFilterDeviationUM; }
        set { wallTransitionFilterDeviationUM = value; }
    }

    public long WallTransitionFilterSearchLengthUM
    {
        get { return wallTransitionFilterSearchLengthUM; }
        set { wallTransitionFilterSearchLengthUM = value; }
    }

    public long MaximumOuterWallWidthDeviationUM
    {
        get { return maximumOuterWallWidthDeviationUM; }
        set { maximumOuterWallWidthDeviationUM = value; }
    }

    public long OuterWallInsetUM
    {
        get { return outerWallInsetUM; }
        set { outerWallInsetUM = value; }
    }

    public int WallDistributionCount
    {
        get { return wallDistributionCount; }
        set { wallDistributionCount = value; }
    }

    public long WidthTransitionToleranceUM
    {
        get { return widthTransitionToleranceUM; }
        set { widthTransitionToleranceUM = value; }
    }

    public long MaximumSegmentLengthUM
    {
        get { return maximumSegmentLengthUM; }
        set { maximumSegmentLengthUM = value; }
    }

    /// <summary>
    /// Optional: null means no speed is given, and Validate does not check it.
    /// </summary>
    public int? Speed { get; set; }

    /// <summary>
    /// Checks the properties in declaration order and stops at the first one out of range. Widths,
    /// layer height, wall count, distribution count and width tolerance must be positive. Feature
    /// size, transition length, filter values, outer deviation, inset and segment length may be
    /// zero but not negative.
    /// </summary>
    public void Validate()
    {
        if (OuterWallWidthUM <= 0)
        {
            throw new ArgumentOutOfRangeException("OuterWallWidthUM");
        }

        if (InnerWallWidthUM <= 0)
        {
            throw new ArgumentOutOfRangeException("InnerWallWidthUM");
        }

        if (LayerHeightUM <= 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(18852));
        }

        if (MaximumWallCount <= 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(18838));
        }

        if (MinimumTrackWidthUM <= 0)
        {
            throw new ArgumentOutOfRangeException("MinimumTrackWidthUM");
        }

        if (MinimumFeatureSizeUM < 0)
        {
            throw new ArgumentOutOfRangeException("MinimumFeatureSizeUM");
        }

        if (WallTransitionLengthUM < 0)
        {
            throw new ArgumentOutOfRangeException("WallTransitionLengthUM");
        }

        // The angle must lie between zero and an upper limit from ConstantProvider, with both ends
        // allowed.
        if (WallTransitionAngleDegrees < 0.0 || WallTransitionAngleDegrees > ConstantProvider.NumericConstants(58))
        {
            throw new ArgumentOutOfRangeException("WallTransitionAngleDegrees");
        }

        if (WallTransitionFilterDeviationUM < 0)
        {
            throw new ArgumentOutOfRangeException("WallTransitionFilterDeviationUM");
        }

        if (WallTransitionFilterSearchLengthUM < 0)
        {
            throw new ArgumentOutOfRangeException("WallTransitionFilterSearchLengthUM");
        }

        if (MaximumOuterWallWidthDeviationUM < 0)
        {
            throw new ArgumentOutOfRangeException("MaximumOuterWallWidthDeviationUM");
        }

        if (OuterWallInsetUM < 0)
        {
            throw new ArgumentOutOfRangeException("OuterWallInsetUM");
        }

        if (WallDistributionCount <= 0)
        {
            throw new ArgumentOutOfRangeException("WallDistributionCount");
        }

        if (WidthTransitionToleranceUM <= 0)
        {
            throw new ArgumentOutOfRangeException("WidthTransitionToleranceUM");
        }

        if (MaximumSegmentLengthUM < 0)
        {
            throw new ArgumentOutOfRangeException("MaximumSegmentLengthUM");
        }
    }

    /// <summary>
    /// Index 0 is the outermost wall and gets OuterWallWidthUM, and every index from 1 up to
    /// MaximumWallCount minus one gets InnerWallWidthUM. With MaximumWallCount at 5, an index of 5
    /// or -1 throws.
    /// </summary>
    public long GetWallWidthUM(int insetIndex)
    {
        if (insetIndex < 0 || insetIndex >= MaximumWallCount)
        {
            throw new ArgumentOutOfRangeException("insetIndex");
        }

        int num;
        // num is 1 only for the outer wall, so the branch below returns the inner width for any
        // other index.
        if (insetIndex != 0)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        if (num == 0)
        {
            return InnerWallWidthUM;
        }

        return OuterWallWidthUM;
    }

    /// <summary>
    /// Never returns less than the layer height. A wall width of 400 with a layer height of 500
    /// gives 500, and with a layer height of 200 it gives 400. The index check comes from
    /// GetWallWidthUM.
    /// </summary>
    internal long ComputeInsetWidthUM(int insetIndex)
    {
        return Math.Max(GetWallWidthUM(insetIndex), LayerHeightUM);
    }
}
