// Stand-in for the members InfillHelperPlastic.40.cs calls whose logic lives in pieces that are
// not in the build yet (InfillHelperPlastic.22/.33/.41/.45): each throws NotSupportedException
// naming the member and where its logic lies (the zig-zag one through the labelled hidden-holder
// stand-in its body calls). Join each to the real member (and drop it here) as soon as that piece
// builds.
using System;
using System.Collections.Generic;
using System.Threading;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>The name .40 calls .33's GenerateInfillPaths by; that body is the scrambled InfillGenerator.chlf call.</summary>
        internal List<List<Segment>> GetZigZagInfill(List<List<ScaledPoint>> contours, BoundingBox bounds,
            long lineSpacing, long minLength, double lineWidth, long tolerance, bool linkEnds, long linkDistance,
            bool alignToContour, long shift, bool reverse, bool adaptSpacing, bool clipToBounds)
            => InfillGenerator.chlf(this, contours, bounds, lineSpacing, minLength, lineWidth, tolerance,
                linkEnds, linkDistance, alignToContour, shift, reverse, adaptSpacing, clipToBounds);

        /// <summary>.22's BuildInfillSegments under the name .40 calls; .22 and its InfillLinker (.45) are out of the build.</summary>
        internal List<List<Segment>> GetWallContactSurfaceLinesAsBoundary(List<List<ScaledPoint>> centerPathNode, BoundingBox bounds,
            long extrusionWidthUM, double lineSpacingLength, IReadOnlyList<double> densityRotationAnglePairs, long drawBoundaryFlag,
            bool isInnerLine, bool spaceConstraintEndPoints, object? preBoundedInfillMask, CancellationToken cancellationToken)
            => throw new NotSupportedException("InfillHelperPlastic.GetWallContactSurfaceLinesAsBoundary: BuildInfillSegments (InfillHelperPlastic.22.cs) is not in the build");
    }

    /// <summary>Builds the anchor boundary .40 hands to GetWallContactSurfaceLinesAsBoundary (an InfillLinker of .45).</summary>
    internal static class SupportDomainBuilder
    {
        public static object BuildSharedAnchorBoundary(PathsD clipPaths, int option, double tolerance, CancellationToken cancellationToken)
            => throw new NotSupportedException("SupportDomainBuilder.BuildSharedAnchorBoundary: InfillLinker (InfillHelperPlastic.45.cs) is not in the build");
    }

    /// <summary>
    /// The sparse zig-zag spacing: the same shape as .41's ResolveSpacingFromHeight (line width,
    /// then pitch, from width, percent and layer height), which needs a HeightToSpacing found nowhere.
    /// </summary>
    internal static class InfillHelperPlasticUtil
    {
        public static (long lineSpacing, long numberOfInfillMoves) CalculateSparseZigZagInfillParameters(long extrusionWidthUM, int infillPercent, double infillLayerHeightMM)
            => throw new NotSupportedException("InfillHelperPlasticUtil.CalculateSparseZigZagInfillParameters: ResolveSpacingFromHeight (InfillHelperPlastic.41.cs) is not in the build");
    }
}
