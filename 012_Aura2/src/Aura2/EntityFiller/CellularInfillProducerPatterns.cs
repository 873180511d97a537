/*
 * Wraps each of ten InfillHelperPlastic pattern generators as a cellular infill producer on
 * CellularInfillProducerBase and ICellularInfillProducer. Every GetInfills passes its nine
 * arguments to one helper method, so area, spacing, density, angle, extend-into-perimeter, layer
 * and Z reach the helper unchanged. Six classes also override GenerateSparseBasePattern, which
 * unpacks a SparseInfillGenerationRequest into the same helper call with the supplied density and
 * a fixed 0 for extend-into-perimeter. The boolean overrides set which sparse-infill features
 * (anchors, multi-line, density-restricted anchors) each class reports to the base class. A class
 * that omits one of these overrides keeps the base value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using InfillHelper = Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;


namespace Aura2.EntityFiller
{
    /// <summary>
    /// Archimedean-chords producer. Its two methods differ only in where the arguments come from:
    /// the sparse path reads the request's fields and takes the caller's long flowSpacingUM and
    /// fractional density, while GetInfills forwards raw int arguments. Besides disabling anchors
    /// and multi-line, it also switches off the base restriction of anchors to connected-plane path
    /// density, as the octagram-spiral producer does.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerArchimedeanChords(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        /// <summary>
        /// Holds the same helper instance that the primary constructor also hands to the base
        /// class.
        /// </summary>
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;
        protected override bool SupportsSparseInfillMultiLine => false;
        protected override bool RestrictsAnchorsToConnectedPlanePathDensity => false;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            // The sparse path always passes 0 in the extendIntoPerimeter slot, whereas GetInfills
            // forwards whatever the caller supplies.
            return _infillHelper.GetArchimedeanChordsInfill(
                request.Area,
                request.PartBoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.StartingAngle,
                0,
                request.LayerIndex,
                request.InfillLayerHeightMM,
                request.AbsoluteZUM);
        }

        /// <summary>
        /// ICellularInfillProducer entry point. Its ewUM and int infillPercent fill the slots where
        /// the sparse path passes flowSpacingUM and a double density.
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
            return _infillHelper.GetArchimedeanChordsInfill(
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

    /// <summary>
    /// Same structure as the Archimedean-chords producer, backed by GetOctagramSpiralInfill, with
    /// anchors, multi-line and density-restricted anchors all switched off.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerOctagramSpiral(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;
        protected override bool SupportsSparseInfillMultiLine => false;
        protected override bool RestrictsAnchorsToConnectedPlanePathDensity => false;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            return _infillHelper.GetOctagramSpiralInfill(
                request.Area,
                request.PartBoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.StartingAngle,
                0,
                request.LayerIndex,
                request.InfillLayerHeightMM,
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
            return _infillHelper.GetOctagramSpiralInfill(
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

    /// <summary>
    /// Diamond producer. Anchors and multi-line are off, but unlike the two producers above it
    /// leaves RestrictsAnchorsToConnectedPlanePathDensity at the base value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerDiamond(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;
        protected override bool SupportsSparseInfillMultiLine => false;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            return _infillHelper.GetDiamondInfill(
                request.Area,
                request.PartBoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.StartingAngle,
                0,
                request.LayerIndex,
                request.InfillLayerHeightMM,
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
            return _infillHelper.GetDiamondInfill(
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

    /// <summary>
    /// The only producer here with two sparse entry points into GetTPMSFKInfill. The producer-owned
    /// one receives the applied multi-line count, while the base-pattern one fixes that count at 0.
    /// GetInfills also passes 0 in the same trailing slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerTPMSFK(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;
        protected override bool SupportsSparseInfillMultiLine => false;

        /// <summary>
        /// This override receives no density argument, so density comes from
        /// request.PatternDensityPercent. The base's appliedMultiLineCount goes into the helper's
        /// last parameter.
        /// </summary>
        protected override List<List<Segment>> GenerateProducerOwnedSparsePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            int appliedMultiLineCount)
        {
            return _infillHelper.GetTPMSFKInfill(
                request.Area,
                request.PartBoundingBox,
                flowSpacingUM,
                request.PatternDensityPercent,
                request.StartingAngle,
                0,
                request.LayerIndex,
                request.InfillLayerHeightMM,
                request.AbsoluteZUM,
                appliedMultiLineCount);
        }

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            // Passes 0 in the multi-line count slot, unlike the producer-owned override above.
            return _infillHelper.GetTPMSFKInfill(
                request.Area,
                request.PartBoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.StartingAngle,
                0,
                request.LayerIndex,
                request.InfillLayerHeightMM,
                request.AbsoluteZUM,
                0);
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
            // The trailing 0 gives this direct path the same multi-line count as
            // GenerateSparseBasePattern.
            return _infillHelper.GetTPMSFKInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM,
                0);
        }
    }

    /// <summary>
    /// Defines only GetInfills and disables anchors. Multi-line support and the sparse base pattern
    /// come from whatever CellularInfillProducerBase provides.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerPrimitive(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;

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
            return _infillHelper.GetPrimitiveInfill(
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

    /// <summary>
    /// Backed by the helper's GetNeoviusInfill. It is the one class here that explicitly sets
    /// SupportsSparseInfillMultiLine to true, while anchors stay off.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerNeivus(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;
        protected override bool SupportsSparseInfillMultiLine => true;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            // On the sparse path the spacing argument is request.ConfigNozzleDiameterUM, and the
            // fractional density is rounded to an int. Math.Round defaults to round-half-to-even,
            // so 36.5 becomes 36 and 37.5 becomes 38.
            return _infillHelper.GetNeoviusInfill(
                request.Area,
                request.PartBoundingBox,
                request.ConfigNozzleDiameterUM,
                (int)Math.Round(patternDensityPercent),
                request.StartingAngle,
                0,
                request.LayerIndex,
                request.InfillLayerHeightMM,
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
            return _infillHelper.GetNeoviusInfill(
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

    /// <summary>
    /// Overrides no flags and no sparse generator, so every sparse-infill setting comes from the
    /// base class. Only GetInfills is mapped, to GetTPMSIWPInfill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerTPMSIWP(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;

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
            return _infillHelper.GetTPMSIWPInfill(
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

    /// <summary>
    /// Shaped like the primitive producer: it defines GetInfills only, disables anchors and
    /// inherits all other sparse behaviour.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerLidinoid(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;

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
            return _infillHelper.GetLidinoidInfill(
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

    /// <summary>
    /// GetInfills delegates to the helper's GetShamrockInfill. No flags and no sparse generator are
    /// overridden.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerTPMSFRD(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;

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
            return _infillHelper.GetShamrockInfill(
                area,
                partBoundingBox,
                ewUM,
                infillPercent,
                startingAngle,
                extendIntoPerimeter,
                layerIndex,
                infillLayerHeight,
                absoluteZUM
            );
        }
    }

    /// <summary>
    /// Triangle producer with anchors and multi-line off. It still reports ConcentricInside to the
    /// base class as its non-crossing multi-line pattern.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CellularInfillProducerTriangle(InfillHelper.InfillHelperPlastic infillHelper) : CellularInfillProducerBase(infillHelper), ICellularInfillProducer
    {
        private readonly InfillHelper.InfillHelperPlastic _infillHelper = infillHelper;
        protected override bool SupportsSparseInfillAnchors => false;
        protected override bool SupportsSparseInfillMultiLine => false;

        protected override InfillHelper.SparseMultiLinePattern? NonCrossingMultiLinePattern =>
            InfillHelper.SparseMultiLinePattern.ConcentricInside;

        protected override List<List<Segment>> GenerateSparseBasePattern(
            SparseInfillGenerationRequest request,
            long flowSpacingUM,
            double patternDensityPercent)
        {
            return _infillHelper.GetTriangleInfill(
                request.Area,
                request.PartBoundingBox,
                flowSpacingUM,
                patternDensityPercent,
                request.StartingAngle,
                0,
                request.LayerIndex,
                request.InfillLayerHeightMM,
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
            return _infillHelper.GetTriangleInfill(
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
