/*
 * Models a circular arc as a Circle extended with start and end points, a direction, a signed
 * sweep, a length and two polar angles, and provides the geometry to build, edit and test such
 * arcs. Instance edits such as Reverse, ClipStart, ClipEnd and SplitAt first pass a bxqx guard and
 * then change endpoints through helper calls. ClipStart, ClipEnd and the full constructor follow
 * that with bxqt, while Reverse swaps the stored values directly. Fitting runs through
 * TryCreateArc and TryFitArc: a circle is fitted to a point list, an arc is built from the first,
 * middle and last points with a length check, and the whole list is then handed to a final check.
 * Static helpers for ray crossing, sweep radians, radius and length work on plain coordinates.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.PostProcessors.Blocks;

public class ArcSegment : Circle
{
    private bool isArc;

    /// <summary>
    /// Same value as the maxRadius default of TryCreateArc and TryFitArc.
    /// </summary>
    public const double DEFAULT_SCALED_MAX_RADIUS = 2000000.0;

    /// <summary>
    /// Same value as the tolerance default of TryCreateArc and TryFitArc.
    /// </summary>
    public const double DEFAULT_SCALED_RESOLUTION = 50.0;

    /// <summary>
    /// Same value as the pathTolerancePercent default of TryCreateArc, TryFitArc and
    /// TryCreateFromThreePoints.
    /// </summary>
    public const double DEFAULT_ARC_LENGTH_PERCENT_TOLERANCE = 0.05;

    private double length;

    private double angleRadians;

    private double polarStartTheta;

    private double polarEndTheta;

    private ScaledPoint startPoint;

    private ScaledPoint endPoint;

    private ArcDirection direction;

    private const double Epsilon = 1E-09;

    public bool IsArc
    {
        get
        {
            return isArc;
        }
        set
        {
            isArc = value;
        }
    }

    public double Length
    {
        get
        {
            return length;
        }
        set
        {
            length = value;
        }
    }

    public double AngleRadians
    {
        get
        {
            return angleRadians;
        }
        set
        {
            angleRadians = value;
        }
    }

    public double PolarStartTheta
    {
        get
        {
            return polarStartTheta;
        }
        set
        {
            polarStartTheta = value;
        }
    }

    public double PolarEndTheta
    {
        get
        {
            return polarEndTheta;
        }
        set
        {
            polarEndTheta = value;
        }
    }

    public ScaledPoint StartPoint
    {
        get
        {
            return startPoint;
        }
        set
        {
            startPoint = value;
        }
    }

    public ScaledPoint EndPoint
    {
        get
        {
            return endPoint;
        }
        set
        {
            endPoint = value;
        }
    }

    public ArcDirection Direction
    {
        get
        {
            return direction;
        }
        set
        {
            direction = value;
        }
    }

    /// <summary>
    /// Sets only a flag and a direction through helpers, both from GetConstant(3); endpoints,
    /// angles and length are left for a routine such as TryCreateFromThreePoints to fill in.
    /// </summary>
    public ArcSegment()
    {
        SingletonHolder4774.bxqj(this, ConstantProvider.GetConstant(3) != 0);
        SingletonHolder4785.bxql(this, (ArcDirection)(byte)ConstantProvider.GetConstant(3));
    }

    public ArcSegment(ScaledPoint center, double radius, ScaledPoint start, ScaledPoint end, ArcDirection dir)
        : base(center, radius)
    {
        // Endpoints and direction are stored before the degeneracy test, so they are kept even
        // when the arc is rejected below.
        SingletonHolder4795.bxqn(this, start);
        SingletonHolder4785.bxql(this, dir);
        SingletonHolder4805.bxqp(this, end);
        // The arc counts as degenerate when the radius equals NumericConstants(7) or when bxqr
        // matches start with center, end with center, or start with end; in that case bxqt is
        // skipped and the flag gets the GetConstant(3) outcome.
        if (radius == (double)ConstantProvider.NumericConstants(7) || SingletonHolder4815.bxqr(ref start, center) || SingletonHolder4815.bxqr(ref end, center) || SingletonHolder4815.bxqr(ref start, end))
        {
            SingletonHolder4774.bxqj(this, ConstantProvider.GetConstant(3) != 0);
        }
        else
        {
            // bxqt is the same call ClipStart and ClipEnd make after moving an endpoint, and it
            // runs here before the flag is set.
            SingletonHolder4825.bxqt(this);
            SingletonHolder4774.bxqj(this, ConstantProvider.GetConstant(0) != 0);
        }
    }

    public bool IsValid()
    {
        return SingletonHolder4835.bxqv(this);
    }

    public bool Reverse()
    {
        // When bxqx fails nothing is changed and the GetConstant(3) outcome is returned.
        if (!SingletonHolder4845.bxqx(this))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        // The old bxqz value is saved before bxqn overwrites it, so the two endpoints trade places
        // instead of both ending up as bxrb's value.
        ScaledPoint startPoint = SingletonHolder4855.bxqz(this);
        SingletonHolder4795.bxqn(this, SingletonHolder4865.bxrb(this));
        SingletonHolder4805.bxqp(this, startPoint);
        // GetConstant(0) becomes GetConstant(5), and every other direction value, GetConstant(5)
        // included, becomes GetConstant(0).
        SingletonHolder4785.bxql(this, (ArcDirection)(byte)((byte)SingletonHolder4875.bxrd(this) == ConstantProvider.GetConstant(0) ? ConstantProvider.GetConstant(5) : ConstantProvider.GetConstant(0)));
        // The sweep read by bxrf is scaled in place by NumericConstants(54) rather than recomputed
        // from the swapped points.
        SingletonHolder4895.bxrh(this, SingletonHolder4885.bxrf(this) * (double)ConstantProvider.NumericConstants(54));
        // Same save-then-overwrite swap as for the endpoints, applied to the two polar angles.
        double startTheta = SingletonHolder4905.bxrj(this);
        SingletonHolder4925.bxrn(this, SingletonHolder4915.bxrl(this));
        SingletonHolder4935.bxrp(this, startTheta);
        return ConstantProvider.GetConstant(0) != 0;
    }

    public bool ClipStart(ScaledPoint point)
    {
        // Returns the GetConstant(3) outcome without change when bxqx fails, when bxqr matches
        // point with bxov, or when bxrr rejects point.
        if (!SingletonHolder4845.bxqx(this) || SingletonHolder4815.bxqr(ref point, SingletonHolder4574.bxov(this)) || !SingletonHolder4945.bxrr(this, point))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        // The stored start is bxrt's result for point, not point itself, and bxqt then runs
        // against the new value.
        SingletonHolder4795.bxqn(this, SingletonHolder4955.bxrt(this, point));
        SingletonHolder4825.bxqt(this);
        return ConstantProvider.GetConstant(0) != 0;
    }

    public bool ClipEnd(ScaledPoint point)
    {
        // Same guard as ClipStart; only the write goes through bxqp, the call Reverse uses for the
        // other endpoint.
        if (!SingletonHolder4845.bxqx(this) || SingletonHolder4815.bxqr(ref point, SingletonHolder4574.bxov(this)) || !SingletonHolder4945.bxrr(this, point))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        SingletonHolder4805.bxqp(this, SingletonHolder4955.bxrt(this, point));
        SingletonHolder4825.bxqt(this);
        return ConstantProvider.GetConstant(0) != 0;
    }

    public bool SplitAt(ScaledPoint point, out ArcSegment p1, out ArcSegment p2)
    {
        // Both outputs are nulled first, so a rejected split leaves p1 and p2 null.
        p1 = null;
        p2 = null;
        if (!SingletonHolder4845.bxqx(this) || SingletonHolder4815.bxqr(ref point, SingletonHolder4574.bxov(this)) || !SingletonHolder4945.bxrr(this, point))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        // The point is passed through bxrt once and shared, so p1 ends and p2 starts at the very
        // same value; both halves reuse bxov, bxox and bxrd, and this arc is not changed.
        ScaledPoint scaledPoint = SingletonHolder4955.bxrt(this, point);
        p1 = SingletonHolder4965.bxrv(SingletonHolder4574.bxov(this), SingletonHolder4584.bxox(this), SingletonHolder4855.bxqz(this), scaledPoint, SingletonHolder4875.bxrd(this));
        p2 = SingletonHolder4965.bxrv(SingletonHolder4574.bxov(this), SingletonHolder4584.bxox(this), scaledPoint, SingletonHolder4865.bxrb(this), SingletonHolder4875.bxrd(this));
        return ConstantProvider.GetConstant(0) != 0;
    }

    public bool IsPointInside(ScaledPoint point)
    {
        // num is the angle offset of point from bxrj; a positive offset under GetConstant(5) is
        // lowered by NumericConstants(5), and a negative one under GetConstant(0) is raised by it,
        // so its sign can be compared with the signed sweep bxrf.
        double num = SingletonHolder4975.bxrx(this, point) - SingletonHolder4905.bxrj(this);
        if (num > (double)ConstantProvider.NumericConstants(7) && (byte)SingletonHolder4875.bxrd(this) == ConstantProvider.GetConstant(5))
        {
            num -= (double)ConstantProvider.NumericConstants(5);
        }
        else if (num < (double)ConstantProvider.NumericConstants(7) && (byte)SingletonHolder4875.bxrd(this) == ConstantProvider.GetConstant(0))
        {
            num += (double)ConstantProvider.NumericConstants(5);
        }
        // Under GetConstant(0) the point is inside only when the offset is strictly above
        // NumericConstants(7) and strictly below bxrf; the other direction mirrors both
        // comparisons, so an offset exactly on either bound is not inside.
        if ((byte)SingletonHolder4875.bxrd(this) == ConstantProvider.GetConstant(0))
        {
            if (num > (double)ConstantProvider.NumericConstants(7))
            {
                return num < (double)SingletonHolder4885.bxrf(this);
            }
            return ConstantProvider.GetConstant(3) != 0;
        }
        if (num < (double)ConstantProvider.NumericConstants(7))
        {
            return num > (double)SingletonHolder4885.bxrf(this);
        }
        return ConstantProvider.GetConstant(3) != 0;
    }

    internal void UpdateAngles()
    {
        // Both polar angles come from bxrx of the two endpoints, and the sweep is their
        // difference.
        SingletonHolder4925.bxrn(this, SingletonHolder4975.bxrx(this, SingletonHolder4855.bxqz(this)));
        SingletonHolder4935.bxrp(this, SingletonHolder4975.bxrx(this, SingletonHolder4865.bxrb(this)));
        SingletonHolder4895.bxrh(this, SingletonHolder4915.bxrl(this) - SingletonHolder4905.bxrj(this));
        // A negative difference under GetConstant(0), or a positive one under GetConstant(5), is
        // shifted by NumericConstants(5), so the sweep's sign follows the direction.
        if (SingletonHolder4885.bxrf(this) < (double)ConstantProvider.NumericConstants(7) && (byte)SingletonHolder4875.bxrd(this) == ConstantProvider.GetConstant(0))
        {
            SingletonHolder4895.bxrh(this, SingletonHolder4885.bxrf(this) + (double)ConstantProvider.NumericConstants(5));
        }
        else if (SingletonHolder4885.bxrf(this) > (double)ConstantProvider.NumericConstants(7) && (byte)SingletonHolder4875.bxrd(this) == ConstantProvider.GetConstant(5))
        {
            SingletonHolder4895.bxrh(this, SingletonHolder4885.bxrf(this) - (double)ConstantProvider.NumericConstants(5));
        }
        // Absolute value keeps the length non-negative for either direction before it is
        // multiplied by bxox.
        SingletonHolder4985.bxrz(this, Math.Abs(SingletonHolder4885.bxrf(this)) * SingletonHolder4584.bxox(this));
        SingletonHolder4774.bxqj(this, ConstantProvider.GetConstant(0) != 0);
    }

    public static bool TryCreateArc(List<ScaledPoint> points, out ArcSegment targetArc, double approximateLength, double maxRadius = 2000000.0, double tolerance = 50.0, double pathTolerancePercent = 0.05)
    {
        // A new arc and circle are made by bxmt and bxmx on every call, so nothing is shared
        // between calls; on failure targetArc is null and the partly built arc is dropped.
        ArcSegment arcSegment = SingletonHolder4304.bxmt();
        Circle circle = SingletonHolder4324.bxmx();
        if (SingletonHolder4344.bxnb(points, arcSegment, circle, approximateLength, maxRadius, tolerance, pathTolerancePercent))
        {
            targetArc = arcSegment;
            return ConstantProvider.GetConstant(0) != 0;
        }
        targetArc = null;
        return ConstantProvider.GetConstant(3) != 0;
    }

    internal static bool TryFitArc(List<ScaledPoint> points, ArcSegment arc, Circle circle, double approximateLength, double maxRadius = 2000000.0, double tolerance = 50.0, double pathTolerancePercent = 0.05)
    {
        // circle goes to bxpj first and then to bxsb, so bxsb sees whatever bxpj left in it.
        if (!SingletonHolder4644.bxpj(points, maxRadius, tolerance, circle))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        // Integer division picks a middle index; the three points passed are
        // points[GetConstant(3)], points[index] and points[Count - GetConstant(0)], in the start,
        // mid, end order of TryCreateFromThreePoints.
        int index = (points.Count - ConstantProvider.GetConstant(5)) / ConstantProvider.GetConstant(5) + ConstantProvider.GetConstant(0);
        if (!SingletonHolder4995.bxsb(circle, points[ConstantProvider.GetConstant(3)], points[index], points[points.Count - ConstantProvider.GetConstant(0)], arc, approximateLength, pathTolerancePercent))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        // Even after the three-point arc passes, the full list still goes to bxsd, whose
        // parameters match CheckPointsOnArc.
        return SingletonHolder5005.bxsd(arc, points);
    }

    internal static bool TryCreateFromThreePoints(Circle circle, ScaledPoint start, ScaledPoint mid, ScaledPoint end, ArcSegment arc, double approximateLength, double pathTolerancePercent = 0.05)
    {
        // Polar angles of the three points come from bxsf; direction starts at GetConstant(3) and
        // the sweep at NumericConstants(7), and only the branches below change them.
        double num = SingletonHolder5015.bxsf(circle, start);
        double num2 = SingletonHolder5015.bxsf(circle, mid);
        double num3 = SingletonHolder5015.bxsf(circle, end);
        double maxRadians = (double)ConstantProvider.NumericConstants(7);
        ArcDirection direc = (ArcDirection)(byte)ConstantProvider.GetConstant(3);
        // Example: angles start 1, mid 2, end 3 give direction GetConstant(0) and sweep 3 - 1 = 2.
        // When mid lies outside that interval, the other direction is chosen with sweep start +
        // (NumericConstants(5) - end). A mid angle equal to the start or end angle matches no
        // branch.
        if (num3 > num)
        {
            if (num < num2 && num2 < num3)
            {
                direc = (ArcDirection)(byte)ConstantProvider.GetConstant(0);
                maxRadians = num3 - num;
            }
            else if (((double)ConstantProvider.NumericConstants(7) <= num2 && num2 < num) || (num3 < num2 && num2 < (double)ConstantProvider.NumericConstants(5)))
            {
                direc = (ArcDirection)(byte)ConstantProvider.GetConstant(5);
                maxRadians = num + ((double)ConstantProvider.NumericConstants(5) - num3);
            }
        }
        else if (num > num3)
        {
            // Start above end is the mirrored case: mid between end and start gives GetConstant(5)
            // with sweep start - end, while mid above start or below end gives GetConstant(0) with
            // sweep end + (NumericConstants(5) - start). Equal start and end angles reach neither
            // branch.
            if ((num < num2 && num2 < (double)ConstantProvider.NumericConstants(5)) || ((double)ConstantProvider.NumericConstants(7) < num2 && num2 < num3))
            {
                direc = (ArcDirection)(byte)ConstantProvider.GetConstant(0);
                maxRadians = num3 + ((double)ConstantProvider.NumericConstants(5) - num);
            }
            else if (num3 < num2 && num2 < num)
            {
                direc = (ArcDirection)(byte)ConstantProvider.GetConstant(5);
                maxRadians = num - num3;
            }
        }
        // Rejects when no branch chose a direction or the sweep's magnitude is under
        // NumericConstants(4).
        if ((byte)direc == ConstantProvider.GetConstant(3) || Math.Abs(maxRadians) < (double)ConstantProvider.NumericConstants(4))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        double num6 = SingletonHolder4684.bxpr(circle) * maxRadians;
        // Relative length error is checked. Example: approximateLength 100 with
        // pathTolerancePercent 0.05 accepts a length of 104, since 4/100 = 0.04, but rejects 110,
        // since 0.10, and then tries the complementary sweep.
        if (Math.Abs((num6 - approximateLength) / approximateLength) >= pathTolerancePercent)
        {
            // If the first sweep misses the length tolerance, the complementary sweep is tried.
            // When that one fits, its sweep and length are used and the direction is flipped.
            double num5 = Math.Abs(maxRadians - (double)ConstantProvider.NumericConstants(5));
            double num7 = SingletonHolder4684.bxpr(circle) * num5;
            if (Math.Abs((num7 - approximateLength) / approximateLength) >= pathTolerancePercent)
            {
                return ConstantProvider.GetConstant(3) != 0;
            }
            num6 = num7;
            maxRadians = num5;
            direc = (ArcDirection)(byte)((byte)direc == ConstantProvider.GetConstant(0) ? ConstantProvider.GetConstant(5) : ConstantProvider.GetConstant(0));
        }
        // The GetConstant(5) scaling by NumericConstants(54) is applied only after the length was
        // computed, so the stored length uses the unscaled sweep.
        if ((byte)direc == ConstantProvider.GetConstant(5))
        {
            maxRadians *= (double)ConstantProvider.NumericConstants(54);
        }
        // The arc is written only after every check has passed, so a rejected call leaves it
        // untouched. The mid angle is used only for choosing the direction and is not stored.
        SingletonHolder5025.bxsh(arc, ConstantProvider.GetConstant(0) != 0);
        SingletonHolder5035.bxsj(arc, direc);
        SingletonHolder5045.bxsl(arc, start);
        SingletonHolder5055.bxsn(arc, end);
        SingletonHolder5065.bxsp(arc, num6);
        SingletonHolder4634.bxph(arc, SingletonHolder4684.bxpr(circle));
        SingletonHolder4624.bxpf(arc, SingletonHolder4674.bxpp(circle));
        SingletonHolder5075.bxsr(arc, maxRadians);
        SingletonHolder5085.bxst(arc, num);
        SingletonHolder5095.bxsv(arc, num3);
        return ConstantProvider.GetConstant(0) != 0;
    }

    internal static bool CheckPointsOnArc(ArcSegment arc, List<ScaledPoint> points)
    {
        // num2 holds the previous angle during the walk and starts at bxsx.
        double num2 = SingletonHolder5105.bxsx(arc);
        bool flag = ConstantProvider.GetConstant(3) != 0;
        bool flag2 = ConstantProvider.GetConstant(3) != 0;
        int num3 = points.Count;
        double startDirX = ((double)SingletonHolder5115.bxsz(arc).X - (double)SingletonHolder4674.bxpp(arc).X) / SingletonHolder4684.bxpr(arc);
        double startDirY = ((double)SingletonHolder5115.bxsz(arc).Y - (double)SingletonHolder4674.bxpp(arc).Y) / SingletonHolder4684.bxpr(arc);
        double endDirX = ((double)SingletonHolder5125.bxtb(arc).X - (double)SingletonHolder4674.bxpp(arc).X) / SingletonHolder4684.bxpr(arc);
        double endDirY = ((double)SingletonHolder5125.bxtb(arc).Y - (double)SingletonHolder4674.bxpp(arc).Y) / SingletonHolder4684.bxpr(arc);
        // flag is set when bxsx and bxtd are ordered against the direction (bxsx > bxtd for
        // GetConstant(0), bxsx < bxtd otherwise). That means exactly one drop or rise is expected
        // along the walk, and flag2 records that it was seen.
        if ((byte)SingletonHolder4354.bxnd(arc) == ConstantProvider.GetConstant(0))
        {
            flag = SingletonHolder5105.bxsx(arc) > SingletonHolder5135.bxtd(arc);
        }
        else
        {
            flag = SingletonHolder5105.bxsx(arc) < SingletonHolder5135.bxtd(arc);
        }
        for (int i = num3 - ConstantProvider.GetConstant(5); i < num3; i += ConstantProvider.GetConstant(0))
        {
            double num5;
            // The last index uses bxtd instead of that point's own angle, so the walk always ends
            // exactly at that value.
            if (i >= num3 - ConstantProvider.GetConstant(0))
            {
                num5 = SingletonHolder5135.bxtd(arc);
            }
            else
            {
                num5 = SingletonHolder5015.bxsf(arc, points[i]);
            }
            if ((byte)SingletonHolder4354.bxnd(arc) == ConstantProvider.GetConstant(0))
            {
                if (i < num3 - ConstantProvider.GetConstant(0))
                {
                    // For interior points with flag set, an angle inside the closed range from
                    // bxtd to bxsx fails. Without flag, an angle must lie strictly between bxsx
                    // and bxtd.
                    if (flag)
                    {
                        if (num5 <= SingletonHolder5105.bxsx(arc) && num5 >= SingletonHolder5135.bxtd(arc))
                        {
                            return ConstantProvider.GetConstant(3) != 0;
                        }
                    }
                    else if (SingletonHolder5105.bxsx(arc) >= num5 || num5 >= SingletonHolder5135.bxtd(arc))
                    {
                        return ConstantProvider.GetConstant(3) != 0;
                    }
                }
                // Under GetConstant(0) a drop from the previous angle is allowed only when flag is
                // set and only once. A second drop, or any drop when none was expected, rejects
                // the list.
                if (num2 > num5)
                {
                    if (!flag)
                    {
                        return ConstantProvider.GetConstant(3) != 0;
                    }
                    if (flag2)
                    {
                        return ConstantProvider.GetConstant(3) != 0;
                    }
                    flag2 = ConstantProvider.GetConstant(0) != 0;
                }
            }
            else
            {
                // Mirror of the branch above for the other direction: the range tests are reversed
                // and a rise is the expected step.
                if (i < num3 - ConstantProvider.GetConstant(0))
                {
                    if (flag)
                    {
                        if (num5 >= SingletonHolder5105.bxsx(arc) && num5 <= SingletonHolder5135.bxtd(arc))
                        {
                            return ConstantProvider.GetConstant(3) != 0;
                        }
                    }
                    else if (SingletonHolder5105.bxsx(arc) <= num5 || num5 <= SingletonHolder5135.bxtd(arc))
                    {
                        return ConstantProvider.GetConstant(3) != 0;
                    }
                }
                if (num2 < num5)
                {
                    if (!flag)
                    {
                        return ConstantProvider.GetConstant(3) != 0;
                    }
                    if (flag2)
                    {
                        return ConstantProvider.GetConstant(3) != 0;
                    }
                    flag2 = ConstantProvider.GetConstant(0) != 0;
                }
            }
            // From the second index on, each segment between neighbouring points is tested with
            // bxtf against rays from bxpp along the start and end directions computed above, and
            // any crossing rejects the list. The start ray is skipped when i equals
            // GetConstant(0), and the end ray is skipped for the last point.
            if (i > ConstantProvider.GetConstant(3))
            {
                ScaledPoint startPoint = points[i - ConstantProvider.GetConstant(0)];
                ScaledPoint endPoint = points[i];
                if ((i != ConstantProvider.GetConstant(0) && SingletonHolder5145.bxtf(SingletonHolder4674.bxpp(arc), startDirX, startDirY, startPoint, endPoint)) || (i != num3 - ConstantProvider.GetConstant(0) && SingletonHolder5145.bxtf(SingletonHolder4674.bxpp(arc), endDirX, endDirY, startPoint, endPoint)))
                {
                    return ConstantProvider.GetConstant(3) != 0;
                }
            }
            // num2 advances only after all tests, so each comparison uses the immediately
            // preceding angle.
            num2 = num5;
        }
        // An expected drop or rise that never happened, meaning flag is set but flag2 is not, also
        // rejects.
        if (flag != flag2)
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        return ConstantProvider.GetConstant(0) != 0;
    }

    internal static bool RayIntersectsSegment(ScaledPoint p0, double dirX, double dirY, ScaledPoint start, ScaledPoint end)
    {
        // Solves p0 + t·dir = start + u·(end - start) with cross products: num6 is dir crossed
        // with the segment vector, num7 is t and num8 is u. Example: p0 (-3,0), dir (1,0) and
        // segment (0,-1) to (0,1) give num6 = 2, t = 3 and u = 0.5.
        double num = p0.X - start.X;
        double num2 = end.Y - start.Y;
        double num3 = end.X - start.X;
        double num4 = p0.Y - start.Y;
        double num5 = 0.0 - dirY;
        double num6 = num3 * num5 + num2 * dirX;
        // A near-parallel ray, with |num6| under NumericConstants(4), gives the GetConstant(3)
        // outcome without dividing.
        if (Math.Abs(num6) < (double)ConstantProvider.NumericConstants(4))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }
        double num7 = (num3 * num4 - num2 * num) / num6;
        double num8 = (num * num5 + num4 * dirX) / num6;
        // Both parameters must be at least NumericConstants(7); the outcome then depends on u
        // compared with NumericConstants(2).
        if (num7 >= (double)ConstantProvider.NumericConstants(7) && num8 >= (double)ConstantProvider.NumericConstants(7))
        {
            return ((!(num8 <= (double)ConstantProvider.NumericConstants(2))) ? 1 : 0) == ConstantProvider.GetConstant(3);
        }
        return ConstantProvider.GetConstant(3) != 0;
    }

    public static double CalcArcRadian(Vector3d startPos, Vector3d endPos, Vector3d centerPos, bool isCcw)
    {
        double num = default(double);
        // Both vectors point from an arc point toward the center, with the third component from
        // NumericConstants(7).
        Vector3d val = SingletonHolder4754.bxqf(SingletonHolder4734.bxqb(centerPos) - SingletonHolder4734.bxqb(startPos), SingletonHolder4744.bxqd(centerPos) - SingletonHolder4744.bxqd(startPos), ConstantProvider.NumericConstants(7));
        Vector3d val2 = SingletonHolder4754.bxqf(SingletonHolder4734.bxqb(centerPos) - SingletonHolder4734.bxqb(endPos), SingletonHolder4744.bxqd(centerPos) - SingletonHolder4744.bxqd(endPos), ConstantProvider.NumericConstants(7));
        // When bxtj of bxth(val, val2) is under NumericConstants(48), the result is
        // NumericConstants(5) with no Atan2.
        if (SingletonHolder5165.bxtj(SingletonHolder5155.bxth(val, val2)) < (double)ConstantProvider.NumericConstants(48))
        {
            num = (double)ConstantProvider.NumericConstants(5);
        }
        else
        {
            double num2 = SingletonHolder5175.bxtl(val, val2);
            // Atan2 of the planar cross product and bxtl gives a signed angle between the two
            // vectors.
            num = Math.Atan2(SingletonHolder4734.bxqb(val) * SingletonHolder4744.bxqd(val2) - SingletonHolder4744.bxqd(val) * SingletonHolder4734.bxqb(val2), num2);
            // With isCcw, a non-negative angle is kept and a negative one has NumericConstants(5)
            // added. Without isCcw, a negative angle becomes its absolute value and a non-negative
            // one becomes NumericConstants(5) minus it.
            num = ((!isCcw) ? ((num < (double)ConstantProvider.NumericConstants(7)) ? Math.Abs(num) : ((double)ConstantProvider.NumericConstants(5) - num)) : ((num < (double)ConstantProvider.NumericConstants(7)) ? ((double)ConstantProvider.NumericConstants(5) + num) : num));
        }
        return num;
    }

    public static double CalcArcRadius(Vector3d startPos, Vector3d centerPos)
    {
        // Same start-to-center vector construction as in CalcArcRadian, and the result is its bxtj
        // value.
        Vector3d val = SingletonHolder4754.bxqf(SingletonHolder4734.bxqb(centerPos) - SingletonHolder4734.bxqb(startPos), SingletonHolder4744.bxqd(centerPos) - SingletonHolder4744.bxqd(startPos), ConstantProvider.NumericConstants(7));
        return SingletonHolder5165.bxtj(val);
    }

    public static double CalcArcLength(Vector3d startPos, Vector3d endPos, Vector3d centerPos, bool isCcw)
    {
        // The product of bxtn(startPos, centerPos) and bxtp over all four arguments, whose
        // argument lists line up with CalcArcRadius and CalcArcRadian.
        return SingletonHolder5185.bxtn(startPos, centerPos) * SingletonHolder5195.bxtp(startPos, endPos, centerPos, isCcw);
    }
}
