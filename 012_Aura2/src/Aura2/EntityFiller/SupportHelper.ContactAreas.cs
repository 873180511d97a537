/*
 * Builds per-layer support regions out of polygon sets (lists of areas, each a list of contours of
 * scaled points). Two part walkers run over the upper-layer parts, cut away the region that needs
 * no support for each part that has support, and union the pieces. GenerateContactArea subtracts
 * the current contour from the neighbour contour and then cleans up the remainder. The other
 * helpers derive a support gap from a profile, grow thin areas, and pick the stored areas for a
 * layer. Cancellation is checked between steps, and the layer index is handed back unchanged
 * beside each result.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Clipper2Lib;
using Newtonsoft.Json;
using ScaledPoint = Aura2.Geometry.ScaledPoint;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Returns the given index with the union of the SlicerHelper.CutSelfSupport results for every
    /// part whose Supported passes TrueAny; a null part list gives an empty result.
    /// </summary>
    public static (int, List<List<List<ScaledPoint>>>) GenerateTopContactAreaForParts(
        int index,
        List<List<ScaledPoint>> lowerLayerContour,
        List<List<ScaledPoint>> lowerLayerSelfSupportedArea,
        IReadOnlyList<SupportPartData> upperLayerParts,
        List<List<List<ScaledPoint>>> excludeArea,
        int selfSupportDistance,
        int supportExtendDistance,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var supportArea = new List<List<List<ScaledPoint>>>();

        if (upperLayerParts == null)
        {
            return (index, supportArea);
        }

        foreach (var part in upperLayerParts)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Parts whose Supported area fails TrueAny add nothing and skip the cutter call.
            if (part.Supported.TrueAny())
            {
                var acc = SlicerHelper.CutSelfSupport(
                    index,
                    lowerLayerContour,
                    lowerLayerSelfSupportedArea,
                    part.Supported.MakeAHugeMess(), 
                    excludeArea,
                    part.IsolateSupportZoneMU,
                    part.XYDistanceMU,
                    selfSupportDistance,
                    supportExtendDistance,
                    cancellationToken);

                // The union merges overlapping support from different parts into one area set
                // instead of stacking duplicates.
                supportArea = supportArea.Union(acc.partSupport);
            }
        }

        return (index, supportArea);
    }

    /// <summary>
    /// Works like GenerateTopContactAreaForParts but calls SelfSupportCutter, forwards the margin
    /// and simplex flags, and keeps two separate unions: the support from Item1 and the
    /// self-supported area from Item2.
    /// </summary>
    private static (
        int,
        List<List<List<ScaledPoint>>>,
        List<List<List<ScaledPoint>>>) SplitSupportAreasForParts(
            int index,
            List<List<ScaledPoint>> lowerLayerContour,
            List<List<ScaledPoint>> lowerLayerSelfSupportedArea,
            IReadOnlyList<SupportPartData> upperLayerParts,
            List<List<List<ScaledPoint>>> excludeArea,
            int selfSupportDistance,
            int supportExtendDistance,
            bool marginIsolateSupport = true,
            bool convertToSimplex = true,
            CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var supportArea = new List<List<List<ScaledPoint>>>();
        var selfSupportedArea = new List<List<List<ScaledPoint>>>();

        if (upperLayerParts == null)
        {
            return (index, supportArea, selfSupportedArea);
        }

        foreach (var part in upperLayerParts)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (part.Supported.TrueAny())
            {
                var acc = SelfSupportCutter.CutSelfSupport(
                    lowerLayerContour,
                    lowerLayerSelfSupportedArea,
                    part.Supported.MakeAHugeMess(),
                    excludeArea,
                    part.IsolateSupportZoneMU,
                    part.XYDistanceMU,
                    selfSupportDistance,
                    supportExtendDistance,
                    marginIsolateSupport,
                    convertToSimplex,
                    cancellationToken);

                supportArea = supportArea.Union(acc.Item1);
                // Adds a cancellation point between the two unions, since each union can be costly
                // on large area sets.
                cancellationToken.ThrowIfCancellationRequested();
                selfSupportedArea = selfSupportedArea.Union(acc.Item2);
            }
        }

        return (index, supportArea, selfSupportedArea);
    }

    /// <summary>
    /// If either input fails TrueAny, no clipping is done: supportArea comes back as the same
    /// instance, or as a new empty list when it is null.
    /// </summary>
    public static List<List<List<ScaledPoint>>> ExcludeSupportBlocker(
        List<List<List<ScaledPoint>>> supportArea,
        List<List<List<ScaledPoint>>> blockerArea)
    {
        if (!supportArea.TrueAny() || !blockerArea.TrueAny())
            return supportArea ?? new();

        return ExClipper.DifferenceEx(supportArea, blockerArea);
    }

    /// <summary>
    /// Contact area is the part of the neighbour contour outside the current extended contour and
    /// outside excludeArea. It is then joined by supportJoinDistance, optionally intersected with
    /// maskArea, and finally joined again by supportExtendDistance when that is positive.
    /// </summary>
    public static (int, List<List<List<ScaledPoint>>>) GenerateContactArea(
        int index,
        List<List<ScaledPoint>> currentExtendedMicrolayerContour,
        List<List<ScaledPoint>> neighbourMicrolayerContour,
        List<List<List<ScaledPoint>>> excludeArea,
        List<List<List<ScaledPoint>>> forceArea,
        int supportJoinDistance,
        int supportExtendDistance,
        bool intersectWithMask = false,
        List<List<List<ScaledPoint>>> maskArea = null,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var contour = currentExtendedMicrolayerContour;
        // forceArea is merged into the contour being subtracted, so any forced region is also
        // removed from the resulting support.
        if (forceArea.TrueAny())
        {
            // The union result is flattened into a plain contour list, so it matches the type of
            // the current contour it replaces.
            contour = Clipper.Union(contour, forceArea, FillRule.Positive)
                .SelectMany(x => x).ToList();
        }

        cancellationToken.ThrowIfCancellationRequested();

        var support = DifferenceHelper.Diff(neighbourMicrolayerContour, contour);
        cancellationToken.ThrowIfCancellationRequested();
        if (excludeArea.TrueAny())
        {
            support = DifferenceHelper.Diff(support, excludeArea);
            cancellationToken.ThrowIfCancellationRequested();
        }

        support = PolyTreeManager.JoinEx(support, supportJoinDistance);

        cancellationToken.ThrowIfCancellationRequested();

        // maskArea is read only here, so it only matters when intersectWithMask is true.
        if (intersectWithMask)
        {
            support = ExClipper.IntersectEx(support, maskArea);
        }

        if (supportExtendDistance > 0)
        {
            support = PolyTreeManager.JoinEx(support, supportExtendDistance);
        }

        return (index, support);
    }

    /// <summary>
    /// Gap in microns. With a nonzero bottom contact angle, the gap is lineWidthMicrons divided by
    /// the tangent of that angle, rounded. Otherwise it is the profile's contact-bottom distance
    /// less 1 percent. The checked casts throw OverflowException instead of wrapping.
    /// </summary>
    internal static int CalculateSupportDistance(ProfilePP profilePP, int lineWidthMicrons)
    {
        ArgumentNullException.ThrowIfNull(profilePP, "Нужно указать СПП для которого хотим вычислить зазор");

        if (lineWidthMicrons < 0)
            throw new ArgumentOutOfRangeException(
                $"Значение для зазора не может быть отрицательным lineWidthMicrons {lineWidthMicrons}");

        var bottomAngle = ProfilePPExtension.AngleSupportBottomContactUp(profilePP);
        if (bottomAngle != 0)
        {
            // The angle is nudged up by 1e-4 and clamped to [1e-4, 59°] so Tan never reaches zero;
            // the clamped radians are then passed to Math.Tan, which takes
            // radians.
            var correctAngle = Math.Clamp(bottomAngle + 1.0E-4, 1.0E-4, Math.PI * 59.0 / 180.0);

            // Example: a line width of 400 with the angle clamped at 59° gives tan ≈ 1.664, and
            // 400 / 1.664 ≈ 240.4 rounds to 240; an angle of about 45° gives roughly 400.
            return checked((int)Math.Round(lineWidthMicrons / Math.Tan(correctAngle)));
        }

        // Reached only when the angle is exactly zero.
        var distanceBetween = ProfilePPExtension.distanceSupportContactBottom(profilePP);
        if (distanceBetween <= 0)
            throw new ArgumentOutOfRangeException(
                nameof(distanceBetween),
                distanceBetween,
                $"Значение для зазора 'distance between contact bottom'({distanceBetween}  мк. - нижний контак слоя) в СПП не может <= 1 микрона.");
        // Example: a distance of 250 gives 250 − 2.5 = 247.5, which rounds to even as 248.
        var result = checked((int)Math.Round(distanceBetween - distanceBetween * 0.01,
            MidpointRounding.ToEven));
        return result;
    }

    /// <summary>
    /// Each area that still has something left after shrinking by the larger of the two distances
    /// is kept as it is. An area that vanishes under that shrink is grown by offsetDistance
    /// instead. Empty input or a non-positive distance returns the input, or a new empty list for
    /// null.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> ApplyMicroLayerOffsets(
        List<List<List<ScaledPoint>>> areas,
        long thresholdDistance,
        long offsetDistance)
    {
        if (!areas.TrueAny() || thresholdDistance <= 0 || offsetDistance <= 0)
            return areas ?? new List<List<List<ScaledPoint>>>();

        var result = new List<List<List<ScaledPoint>>>();
        foreach (var area in areas)
        {
            var maxDistance = Math.Max(thresholdDistance, offsetDistance);
            // Example: with a threshold of 100 and an offset of 50, a strip 150 wide shrinks by
            // 100 from each side to nothing, so it is replaced by its copy grown by 50.
            if (ContourOffsetter.Offset(area, -maxDistance, 0, false).TrueAny())
            {
                // Kept areas are appended without a union, while grown areas are unioned into
                // everything collected so far.
                result.Add(area);
            }
            else
            {
                result = result.Union(
                    SingletonHolder2865.ToAreaList(ContourOffsetter.Offset(area, offsetDistance, 0, false)));
            }
        }

        return result;
    }

    /// <summary>
    /// A null input gives an empty list. If both soft and hard areas are null, DenseTotalArea is
    /// used, or an empty list when that is null too. When hard is false, only HardSupportArea is
    /// returned. When hard is true, the soft and hard areas are unioned.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> GetSupportAreaForLayer(SupportMicroLayerAreas areasData, bool hard)
    {
        if (areasData == null)
        {
            return new List<List<List<ScaledPoint>>>();
        }

        if (areasData.SoftSupportArea == null && areasData.HardSupportArea == null)
        {
            return areasData.DenseTotalArea ?? new List<List<List<ScaledPoint>>>();
        }

        var listOfContours = areasData.HardSupportArea;
        if (listOfContours == null)
        {
            listOfContours = new List<List<List<ScaledPoint>>>();
        }

        if (!hard)
        {
            // Returns the stored HardSupportArea instance itself, or a new empty list when it is
            // null.
            return listOfContours;
        }

        var coreSoft = areasData.SoftSupportArea;
        if (coreSoft == null)
        {
            coreSoft = new List<List<List<ScaledPoint>>>();
        }

        var result = coreSoft.Union(listOfContours);
        return result;
    }
}
