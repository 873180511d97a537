/*
 * Pairs a scaled point with a wall width in micrometres, and checks the width on construction.
 */
using System;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public readonly struct AdaptiveWallVariableWidthPoint
{
    private readonly ScaledPoint point;

    private readonly long widthUM;

    public ScaledPoint Point => point;

    public long WidthUM => widthUM;

    public AdaptiveWallVariableWidthPoint(ScaledPoint point, long widthUM)
        : this(point, widthUM, isBypass: false)
    {
    }

    /// <summary>
    /// A negative width always throws, and a zero width passes only when isBypass is true.
    /// </summary>
    private AdaptiveWallVariableWidthPoint(ScaledPoint point, long widthUM, bool isBypass)
    {
        if (widthUM < 0 || (!isBypass && widthUM == 0L))
        {
            throw new ArgumentOutOfRangeException("widthUM");
        }

        this.point = point;
        this.widthUM = widthUM;
    }

    /// <summary>
    /// The only way to get a zero width, since the public constructor rejects it.
    /// </summary>
    internal static AdaptiveWallVariableWidthPoint CreateZeroWidth(ScaledPoint point)
    {
        return new AdaptiveWallVariableWidthPoint(point, 0L, isBypass: true);
    }
}
