/*
 * Ten infill producers each wrap one InfillHelperPlastic and turn the producer interfaces into
 * calls to its pattern-specific generators. GetInfills passes an area, bounding box, width,
 * percent, angle, perimeter extension, layer index, layer height and Z straight to a helper method
 * of the same shape. ZigZag, Grid and Concentric also define GetPreBoundedInfills, which works on
 * centerline surfaces instead. Most producers also override hooks declared by
 * CellularInfillProducerBase: flags for sparse anchors and multi-line output, a base-pattern
 * builder that receives a request, a flow spacing and a pattern density, and, for Grid and
 * Concentric, a producer-owned pattern hook that returns a segment list or null. Each constructor
 * hands the same helper instance to the base constructor and also stores it locally, so the base
 * and the subclass share one object.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;

namespace Aura2.EntityFiller
{
    /*
     * 
     * ZigZag producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerZigZag : CellularInfillProducerBase, ICellularInfillProducer
    {
        /// <summary>
        /// The same instance that the constructor passes to base(infillHelper); the ZigZag
        /// overrides below call it directly through this field.
        /// </summary>
        private readonly InfillHelperPlastic _infillHelper;

        public CellularInfillProducerZigZag(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        /// <summary>
        /// Passes all nine arguments unchanged and in the same order to GetZigZagInfill. A change
        /// to that helper's parameter list has to be mirrored here.
        /// </summary>
        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            return _infillHelper.GetZigZagInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }

        /// <summary>
        /// Forwards the centerline surface, box, ewUM, infillPercent, infillLayerHeightUM and
        /// startingAngle. The helper takes infillLayerHeightUM before startingAngle, which is not
        /// the order this method declares them in.
        /// </summary>
        public List<List<Segment>> GetPreBoundedInfills(
            List<List<List<ScaledPoint>>> centerlineSurface,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int layerIndex,
            double infillLayerHeight,
            long infillLayerHeightUM,
            long absoluteZUM,
            long nozzleDiameterUM)
        {
            return _infillHelper.GetPreBoundedZigZagInfill(
                centerlineSurface,
                partBoundingBox,
                ewUM,
                infillPercent,
                infillLayerHeightUM,
                startingAngle);
        }
    }

    /*
     * 
     * Grid producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerGrid : CellularInfillProducerBase, ICellularInfillProducer, IWallContactCellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        /// <summary>
        /// Like every producer in this file, it stores the helper that it also gives to the base
        /// constructor.
        /// </summary>
        public CellularInfillProducerGrid(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        /// <summary>
        /// Variant without a token. It makes the same helper call as the overload below, and both
        /// fix the helper's trailing boolean argument to true.
        /// </summary>
        public List<List<Segment>> GetWallContactInfills(
            List<List<List<ScaledPoint>>> centerlineSurfaces,
            List<List<List<ScaledPoint>>> physicalDomain,
            BoundingBox boundingBox,
            int extrusionWidthUM,
            int infillPercent,
            double angle)
        {
            return _infillHelper.GetWallContactLineInfill(
                centerlineSurfaces,
                physicalDomain,
                boundingBox,
                extrusionWidthUM,
                infillPercent,
                angle,
                true);
        }

        /// <summary>
        /// The token is the last argument to GetWallContactLineInfill, so cancellation takes effect
        /// only where that helper checks the token.
        /// </summary>
        public List<List<Segment>> GetWallContactInfills(
            List<List<List<ScaledPoint>>> centerlineSurfaces,
            List<List<List<ScaledPoint>>> physicalDomain,
            BoundingBox boundingBox,
            int extrusionWidthUM,
            int infillPercent,
            double angle,
            CancellationToken cancellationToken)
        {
            return _infillHelper.GetWallContactLineInfill(
                centerlineSurfaces,
                physicalDomain,
                boundingBox,
                extrusionWidthUM,
                infillPercent,
                angle,
                true,
                cancellationToken);
        }

        /// <summary>
        /// Grid turns on both sparse anchors and multi-line sparse output. All eight producers here
        /// that override GenerateSparseBasePattern set both flags to true.
        /// </summary>
        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        /// <summary>
        /// Names the non-crossing multi-line layout. Only Grid (ConcentricGrid) and TriHexagon
        /// (TriHexagon) override this property.
        /// </summary>
        protected override SparseMultiLinePattern? NonCrossingMultiLinePattern =>
            SparseMultiLinePattern.ConcentricGrid;

        /// <summary>
        /// Builds its own pattern only for single-line output with a non-null, non-empty
        /// WallContactPhysicalDomain. In that case it produces wall-contact line infill from the
        /// request. For example, appliedMultiLineCount 2, or a null or empty domain, returns null.
        /// </summary>
        protected override List<List<Segment>>? GenerateProducerOwnedSparsePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            int appliedMultiLineCount)
        {
            if (appliedMultiLineCount == 1 &&
                request.WallContactPhysicalDomain != null &&
                request.WallContactPhysicalDomain.Count > 0)
            {
                // DensityPercent is rounded half away from zero before the int conversion, so 12.5
                // becomes 13 and 12.49 becomes 12. Inside checked, a value outside int range or
                // NaN throws OverflowException instead of wrapping.
                return _infillHelper.GetWallContactLineInfill(
                    request.CenterlineSurfaces,
                    request.WallContactPhysicalDomain,
                    request.BoundingBox,
                    request.ExtrusionWidthUM,
                    checked((int)Math.Round(request.DensityPercent, MidpointRounding.AwayFromZero)),
                    request.Angle,
                    true,
                    request.CancellationToken);
            }

            // Null is how this override reports that it has no pattern of its own for this
            // request.
            return null;
        }

        /// <summary>
        /// Builds the grid from the centerline surfaces using the flowSpacingUM and
        /// patternDensityPercent arguments, not request.DensityPercent. The wall-contact branch
        /// above reads DensityPercent directly.
        /// </summary>
        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            return _infillHelper.GetPreBoundedGridInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                request.ExtrusionWidthUM,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle);
        }

        /// <summary>
        /// Plain pass-through to GetGridInfill, with arguments in the declared order.
        /// </summary>
        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            return _infillHelper.GetGridInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }

        public List<List<Segment>> GetPreBoundedInfills(
            List<List<List<ScaledPoint>>> centerlineSurface,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int layerIndex,
            double infillLayerHeight,
            long infillLayerHeightUM,
            long absoluteZUM,
            long nozzleDiameterUM)
        {
            // Flow spacing is the helper's model value for this width and layer height, multiplied
            // by 1000 and rounded, e.g. 0.4506 gives 450.6 and then 451. Math.Round rounds
            // midpoints to even by default, so exactly 450.5 becomes 450 and 451.5 becomes 452.
            long flowSpacingUM = (long)Math.Round(InfillHelperPlastic.CalculateModelFlowSpacingMM(ewUM, infillLayerHeightUM) * 1000.0);
            // Same helper as GenerateSparseBasePattern, but the density is the integer
            // infillPercent rather than a pattern density supplied by the caller.
            return _infillHelper.GetPreBoundedGridInfill(
                centerlineSurface, 
                partBoundingBox, 
                ewUM, 
                flowSpacingUM,
                infillPercent, 
                startingAngle);
        }
    }

    /*
     * 
     * Concentric producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerConcentric : CellularInfillProducerBase, ICellularInfillProducer
    {
        /// <summary>
        /// Densities strictly above this value take the solid concentric path. At 99.995,
        /// ResolveAppliedSparseMultiLineCount and GenerateProducerOwnedSparsePattern both switch;
        /// exactly 99.99 stays on the sparse path.
        /// </summary>
        private const double RhombusDensityThreshold = 99.99;
        private readonly InfillHelperPlastic _infillHelper;

        /// <summary>
        /// Stores the helper for the concentric calls; the base receives the same instance.
        /// </summary>
        public CellularInfillProducerConcentric(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        /// <summary>
        /// Concentric turns on multi-line output but, unlike the other sparse producers, leaves the
        /// anchor flag at the base class's setting.
        /// </summary>
        protected override bool SupportsSparseInfillMultiLine =>
            true;

        /// <summary>
        /// Above the threshold, any requested count collapses to 1, which matches the single solid
        /// pattern built below. At or below it, the request passes through unchanged, e.g. 3 stays
        /// 3 at 40 percent.
        /// </summary>
        protected override int ResolveAppliedSparseMultiLineCount(
            SparseInfillGenerationRequest request,
            int requestedMultiLineCount)
        {
            if (request.DensityPercent > RhombusDensityThreshold)
            {
                return 1;
            }

            return requestedMultiLineCount;
        }

        protected override List<List<Segment>>? GenerateProducerOwnedSparsePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            int appliedMultiLineCount)
        {
            // Uses the same comparison as ResolveAppliedSparseMultiLineCount, so the line count
            // and the chosen branch agree for any density.
            if (request.DensityPercent > RhombusDensityThreshold)
            {
                // Solid branch: CenterlineSurfaces fills both surface arguments and the density is
                // fixed at 100, whatever the request's exact value above the threshold.
                var concentricalSegments = _infillHelper.GetPreBoundedConcentricInfillGroups(
                    request.CenterlineSurfaces,
                    request.CenterlineSurfaces,
                    request.ExtrusionWidthUM,
                    request.InfillLayerHeightUM,
                    request.NozzleDiameterUM,
                    100);
                // SelectMany flattens the groups in order into one segment list, so the result
                // does not keep the group boundaries.
                return concentricalSegments
                    .SelectMany(segments => segments)
                    .ToList();
            }
            else
            {
                // Sparse branch: passes flowSpacingUM, the unrounded DensityPercent,
                // appliedMultiLineCount and the nozzle diameter. No bounding box or angle goes to
                // this helper.
                return _infillHelper.GetPreBoundedSparseConcentricInfill(
                    request.CenterlineSurfaces,
                    flowSpacingUM,
                    request.DensityPercent,
                    appliedMultiLineCount,
                    request.NozzleDiameterUM);
            }
        }

        /// <summary>
        /// Pass-through to GetConcentricInfill; startingAngle and the bounding box are forwarded
        /// even though the pre-bounded paths here do not pass them.
        /// </summary>
        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            return _infillHelper.GetConcentricInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }

        public List<List<Segment>> GetPreBoundedInfills(
            List<List<List<ScaledPoint>>> centerlineSurface,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int layerIndex,
            double infillLayerHeight,
            long infillLayerHeightUM,
            long absoluteZUM,
            long nozzleDiameterUM)
        {
            // Same grouped helper as the solid sparse branch, but it uses the caller's
            // infillPercent instead of a fixed 100. The centerline surface fills both surface
            // arguments.
            var concentricalSegments = _infillHelper.GetPreBoundedConcentricInfillGroups(
                centerlineSurface,
                centerlineSurface,
                ewUM,
                infillLayerHeightUM,
                nozzleDiameterUM,
                infillPercent);

            // Flattened in group order, the same way as the sparse solid branch.
            return concentricalSegments.SelectMany(segments => segments).ToList();
        }
    }

    /*
     * 
     * Honeycomb cellular infill producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerHoneycomb : CellularInfillProducerBase, ICellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        /// <summary>
        /// Keeps the helper for the honeycomb calls; the base gets the same reference.
        /// </summary>
        public CellularInfillProducerHoneycomb(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        /// <summary>
        /// The positions differ from GetInfills: flowSpacingUM goes where GetInfills passes ewUM, 0
        /// where it passes extendIntoPerimeter, and request.Iteration where it passes layerIndex.
        /// The other five producers with this shape follow the same mapping.
        /// </summary>
        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            return _infillHelper.GetHoneycombInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle,
                0,
                request.Iteration,
                request.LayerHeight,
                request.AbsoluteZUM);
        }

        /// <summary>
        /// Pass-through to GetHoneycombInfill with the caller's width and perimeter extension in
        /// their declared positions.
        /// </summary>
        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            return _infillHelper.GetHoneycombInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }
    }

    /*
     * 
     * TriHexagon cellular infill producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerTriHexagon : CellularInfillProducerBase, ICellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        /// <summary>
        /// Keeps the helper for the tri-hexagon calls; the base gets the same reference.
        /// </summary>
        public CellularInfillProducerTriHexagon(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        protected override SparseMultiLinePattern? NonCrossingMultiLinePattern =>
            SparseMultiLinePattern.TriHexagon;

        /// <summary>
        /// Same argument mapping as the honeycomb base pattern. Only the helper method changes, and
        /// the TriHexagon non-crossing layout above goes with it.
        /// </summary>
        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            return _infillHelper.GetTriHexagonInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle,
                0,
                request.Iteration,
                request.LayerHeight,
                request.AbsoluteZUM);
        }

        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            // Pass-through to GetTriHexagonInfill, arguments in declared order.
            return _infillHelper.GetTriHexagonInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }
    }

    /*
     * 
     * Gyroid cellular infill producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerGyroid : CellularInfillProducerBase, ICellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        public CellularInfillProducerGyroid(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        /// <summary>
        /// Same mapping as the other sparse base patterns: spacing in the width position, 0 for the
        /// perimeter extension, Iteration for the layer index.
        /// </summary>
        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            return _infillHelper.GetGyroidInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle,
                0,
                request.Iteration,
                request.LayerHeight,
                request.AbsoluteZUM);
        }

        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            // Pass-through to GetGyroidInfill, arguments in declared order.
            return _infillHelper.GetGyroidInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }
    }

    /*
     * 
     * 3D Honeycomb cellular infill producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducer3DHoneycomb : CellularInfillProducerBase, ICellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        public CellularInfillProducer3DHoneycomb(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            // Same mapping as the other sparse base patterns, with request.LayerHeight and
            // request.AbsoluteZUM in the last two positions.
            return _infillHelper.Get3DHoneycombInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle,
                0,
                request.Iteration,
                request.LayerHeight,
                request.AbsoluteZUM);
        }

        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            // Pass-through to Get3DHoneycombInfill, arguments in declared order.
            return _infillHelper.Get3DHoneycombInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }
    }

    /*
     * 
     * Cubic cellular infill producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerCubic : CellularInfillProducerBase, ICellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        public CellularInfillProducerCubic(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            // Same mapping as the other sparse base patterns; only the helper method differs.
            return _infillHelper.GetCubicInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle,
                0,
                request.Iteration,
                request.LayerHeight,
                request.AbsoluteZUM);
        }

        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            // Pass-through to GetCubicInfill, arguments in declared order.
            return _infillHelper.GetCubicInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }
    }

    /*
     * 
     * CrossHatch cellular infill producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerCrossHatch : CellularInfillProducerBase, ICellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        public CellularInfillProducerCrossHatch(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            // Same mapping as the other sparse base patterns; only the helper method differs.
            return _infillHelper.GetCrossHatchInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle,
                0,
                request.Iteration,
                request.LayerHeight,
                request.AbsoluteZUM);
        }

        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            // Pass-through to GetCrossHatchInfill, arguments in declared order.
            return _infillHelper.GetCrossHatchInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }
    }

    /*
     * 
     * Hilbert Curve cellular infill producer
     * 
     */

    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerHilbertCurve : CellularInfillProducerBase, ICellularInfillProducer
    {
        private readonly InfillHelperPlastic _infillHelper;

        public CellularInfillProducerHilbertCurve(InfillHelperPlastic infillHelper)
            : base(infillHelper)
        {
            _infillHelper = infillHelper;
        }

        protected override bool SupportsSparseInfillAnchors => true;

        protected override bool SupportsSparseInfillMultiLine => true;

        /// <summary>
        /// Only the Hilbert producer overrides this flag, so it is the only one here that sets
        /// RestrictsAnchorsToConnectedPlanePathDensity to true.
        /// </summary>
        protected override bool RestrictsAnchorsToConnectedPlanePathDensity => true;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            // Same mapping as the other sparse base patterns, with the anchor restriction above as
            // the Hilbert producer's one extra setting.
            return _infillHelper.GetHilbertCurveInfill(
                request.CenterlineSurfaces,
                request.BoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.Angle,
                0,
                request.Iteration,
                request.LayerHeight,
                request.AbsoluteZUM);
        }

        public List<List<Segment>> GetInfills(
            List<List<List<ScaledPoint>>> area,
            BoundingBox partBoundingBox,
            int ewUM,
            int infillPercent,
            double startingAngle,
            int extendIntoPerimeter,
            int layerIndex,
            double infillLayerHeight,
            long absoluteZUM)
        {
            // Pass-through to GetHilbertCurveInfill, arguments in declared order, like the other
            // GetInfills methods in this file.
            return _infillHelper.GetHilbertCurveInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM);
        }
    }
}
