/*
 * Builds fiber infill for one island, or for many, by chaining calls to GetFiberInfillWithOutline.
 * Each call returns fiber polygons, segments and outlines, and the outlines from one pass become
 * the regions filled by the next pass. GetRombicInfill runs two passes crossed at 90 degrees. The
 * single-island GetIsogridInfill runs three passes, with offsets derived from FirstLayerDensity,
 * and the multi-island overload loops over islands and merges their results. The shared
 * cancellationToken is checked before each pass, so a cancel throws between regions rather than
 * mid-pass.
 */
using Aura2.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperFiber
    {
        /// <summary>
        /// Returns (null, null) when perimeter generation yields nothing. Otherwise it returns the
        /// polygons and segments gathered from both passes, and either list may be empty.
        /// </summary>
        public (List<PolygonFiber> infillPolys, List<Segment> infillSegments) GetRombicInfill(
List<List<ScaledPoint>> island,
BoundingBox partBoundingBox,
in RombicGridInfillData rombicGridInfillData,
List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            this.cancellationToken.ThrowIfCancellationRequested();
            // The list is created with exactly one region: the perimeter built from the island
            // using FiberInfillExtensionDistance_UM. The loop below therefore runs once.
            List<List<List<ScaledPoint>>> islandOutlineRegions = new List<List<List<ScaledPoint>>>
           {
               island.PerimeterGenerateFiber(rombicGridInfillData.FiberInfillData.FiberInfillExtensionDistance_UM,
                   ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(3) != 0)
           };

            // A null or empty perimeter ends here with (null, null) rather than empty lists, so
            // callers of this overload must check for null.
            if (islandOutlineRegions.Count == 0 || islandOutlineRegions.First() == null
                || islandOutlineRegions.First().Count == 0)
                return (null, null);

            var infillPolys = new List<PolygonFiber>();
            var infillSegments = new List<Segment>();

            // The int cast applies to the quotient before the multiply, so the fraction is dropped
            // first. For example, a line width of 400 with a density fraction of 0.3 gives
            // 1333.33, which truncates to 1333 and is then scaled by the constant.
            var fiberSpacing = (int)(rombicGridInfillData.FiberInfillData.FiberInfillLineWidth_UM
                / InfillHelper.DensityToFraction(rombicGridInfillData.RombicGridInfillDensity))
                * ConstantProvider.GetConstant(5);

            // Gathers the outlines returned by the first pass; they are the regions that the
            // crossing pass fills.
            List<List<List<ScaledPoint>>> outlinesNew = new List<List<List<ScaledPoint>>>();
            foreach (var offset in islandOutlineRegions)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var (polys, segments, outlines) = GetFiberInfillWithOutline(
                    rombicGridInfillData.RombicGridInfillAngleDeg, offset, partBoundingBox,
                    rombicGridInfillData.FiberInfillData, fiberSpacing,
                    ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), plasticCenterlineSurface);

                // Null or empty pass results are skipped, so only real polygons and segments
                // accumulate in the returned lists.
                if (polys != null)
                {
                    if (polys.Any())
                        infillPolys.AddRange(polys);
                }


                if (segments != null)
                {
                    if (segments.Any())
                        infillSegments.AddRange(segments);
                }
                outlinesNew.AddRange(outlines);
            }

            // The second pass fills each first-pass outline at the configured angle plus 90
            // degrees, which produces the crossed lines. Its own outlines are discarded, so the
            // infill has exactly two directions.
            foreach (var otlin in outlinesNew)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var (polys, segments, _) = GetFiberInfillWithOutline(
                    rombicGridInfillData.RombicGridInfillAngleDeg + 90, otlin, partBoundingBox,
                    rombicGridInfillData.FiberInfillData, fiberSpacing,
                    ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), plasticCenterlineSurface);

                if (polys != null)
                {
                    if (polys.Any())
                        infillPolys.AddRange(polys);
                }


                if (segments != null)
                {
                    if (segments.Any())
                        infillSegments.AddRange(segments);
                }
            }

            return (infillPolys, infillSegments);
        }

        /// <summary>
        /// Virtual entry point for many islands. Each island is given only the part of the
        /// centerline surface that GetPlasticCenterlineForIsland selects for it. Unlike the
        /// single-island overload, this one always returns non-null lists, which are empty when no
        /// island yields infill.
        /// </summary>
        public virtual (List<PolygonFiber> infillPolys, List<Segment> infillSegments) GetIsogridInfill(
        List<List<List<ScaledPoint>>> islands,
        BoundingBox partBoundingBox,
        in IsogridFiberInfillData isogridFiberInfillData,
        List<List<List<ScaledPoint>>> plasticCenterlineSurface = null
        )
        {
            this.cancellationToken.ThrowIfCancellationRequested();
            var infillPolys = new List<PolygonFiber>();
            var infillSegments = new List<Segment>();

            foreach (var island in islands)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Because island is a List<List<ScaledPoint>>, this call resolves to the
                // single-island overload rather than recursing into this method.
                var res = GetIsogridInfill(island, partBoundingBox, isogridFiberInfillData,
                    GetPlasticCenterlineForIsland(plasticCenterlineSurface, island));

                // A single island returns (null, null) when its perimeter is empty, and these null
                // checks let such islands drop out without breaking the merge.
                if (res.infillPolys != null)
                {
                    if (res.infillPolys.Any())
                        infillPolys.AddRange(res.infillPolys);
                }


                if (res.infillSegments != null)
                {
                    if (res.infillSegments.Any())
                        infillSegments.AddRange(res.infillSegments);
                }

            }

            return (infillPolys, infillSegments);
        }

        /// <summary>
        /// Three passes are chained: each pass fills the outlines produced by the one before it,
        /// and each uses its own offset value built from FirstLayerDensity.
        /// </summary>
        public (List<PolygonFiber> infillPolys, List<Segment> infillSegments) GetIsogridInfill(
    List<List<ScaledPoint>> island,
    BoundingBox partBoundingBox,
    in IsogridFiberInfillData isogridFiberInfillData,
    List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            this.cancellationToken.ThrowIfCancellationRequested();
            List<List<List<ScaledPoint>>> islandOutlineRegions = new List<List<List<ScaledPoint>>>
            {
                island.PerimeterGenerateFiber(
                    isogridFiberInfillData.FiberInfillData.FiberInfillExtensionDistance_UM,
                    ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(3) != 0)
            };

            if (islandOutlineRegions.Count == 0 || islandOutlineRegions.First() == null
                || islandOutlineRegions.First().Count == 0)
                return (null, null);

            var infillPolys = new List<PolygonFiber>();
            var infillSegments = new List<Segment>();

            // The first-pass value is FirstLayerDensity plus a numeric constant, run through
            // GetOffsetNegative. It is passed as the first argument of GetFiberInfillWithOutline.
            double offsetInitialDistance = isogridFiberInfillData.FirstLayerDensity + ConstantProvider.NumericConstants(45);
            offsetInitialDistance = InfillHelper.GetOffsetNegative(offsetInitialDistance);

            List<List<List<ScaledPoint>>> outlinesNew = new List<List<List<ScaledPoint>>>();

            // Uses the same truncate-then-scale spacing as the rombic method, but with a different
            // multiplier. The result is shared by all three passes.
            var fiberSpacing = (int)(isogridFiberInfillData.FiberInfillData.FiberInfillLineWidth_UM
                / InfillHelper.DensityToFraction(isogridFiberInfillData.IsogridInfillDensity))
                * ConstantProvider.GetConstant(8);

            foreach (var offset in islandOutlineRegions)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var (polys, segments, outlines) = GetFiberInfillWithOutline(offsetInitialDistance, offset,
                    partBoundingBox, isogridFiberInfillData.FiberInfillData, fiberSpacing,
                    ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), plasticCenterlineSurface);

                if (polys != null)
                {
                    if (polys.Any())
                        infillPolys.AddRange(polys);
                }


                if (segments != null)
                {
                    if (segments.Any())
                        infillSegments.AddRange(segments);
                }

                // Only non-null, non-empty outline lists are carried forward, so the second pass
                // never receives a null region.
                if (outlines != null)
                {
                    if (outlines.Any())
                        outlinesNew.AddRange(outlines);
                }
            }

            // The second pass adds a different numeric constant to FirstLayerDensity and also goes
            // through GetOffsetNegative.
            var centerLineOffsetInitialDistanceOffsetBack =
                isogridFiberInfillData.FirstLayerDensity + ConstantProvider.NumericConstants(107);
            centerLineOffsetInitialDistanceOffsetBack =
                InfillHelper.GetOffsetNegative(centerLineOffsetInitialDistanceOffsetBack);

            List<List<List<ScaledPoint>>> outlinesOffse2tNew2 = new List<List<List<ScaledPoint>>>();

            // Each region here comes from the first pass's outlines. The outlines produced now
            // become the input of the third pass.
            foreach (var otlin in outlinesNew)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var (polys, segments, outlines) = GetFiberInfillWithOutline(centerLineOffsetInitialDistanceOffsetBack,
                    otlin, partBoundingBox, isogridFiberInfillData.FiberInfillData, fiberSpacing,
                    ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), plasticCenterlineSurface);

                if (polys != null)
                {
                    if (polys.Any())
                        infillPolys.AddRange(polys);
                }


                if (segments != null)
                {
                    if (segments.Any())
                        infillSegments.AddRange(segments);
                }

                if (outlines != null)
                {
                    if (outlines.Any())
                        outlinesOffse2tNew2.AddRange(outlines);
                }
            }

            // The third pass's value is built the same way, with yet another constant.
            var lpOffset =
                isogridFiberInfillData.FirstLayerDensity + ConstantProvider.NumericConstants(108);
            var lpOffset2 = InfillHelper.GetOffsetNegative(lpOffset);

            // finalPassCount is a numeric constant times the line width, truncated to int. It
            // takes the place of the GetConstant(3) argument that the first two passes send in
            // that position, so the last pass differs only there.
            var finalPassCount = (int)(ConstantProvider.NumericConstants(59)
                * isogridFiberInfillData.FiberInfillData.FiberInfillLineWidth_UM);

            foreach (var ololt in outlinesOffse2tNew2)
            {
                cancellationToken.ThrowIfCancellationRequested();


                // The outlines from this pass are discarded, which ends the chain after three
                // passes.
                var (polys, segments, _) = GetFiberInfillWithOutline(lpOffset2, ololt, partBoundingBox,
                    isogridFiberInfillData.FiberInfillData, fiberSpacing, finalPassCount,
                    ConstantProvider.GetConstant(3), plasticCenterlineSurface);

                if (polys != null)
                {
                    if (polys.Any())
                        infillPolys.AddRange(polys);
                }


                if (segments != null)
                {
                    if (segments.Any())
                        infillSegments.AddRange(segments);
                }
            }

            // This overload returns nulls only when the perimeter is empty. Otherwise the lists
            // may be empty but are never null.
            return (infillPolys, infillSegments);
        }
    }
}
