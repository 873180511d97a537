/*
 * Bundles the inputs of one sparse infill generation into one object whose properties are
 * get-only. The constructor stores each argument unchanged, and only HasValidAnchorLengths derives
 * anything. The alias properties at the end return the same stored values under other names. The
 * wall contact domain defaults to null and the token to default, so both are optional.
 */
using System.Collections.Generic;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    public sealed class SparseInfillGenerationRequest
    {
        /// <summary>
        /// Nothing is validated or copied: the nested lists are kept by reference, so editing them
        /// after construction changes what the request returns.
        /// </summary>
        public SparseInfillGenerationRequest(
            List<List<List<ScaledPoint>>> generationSurface,
            BoundingBox partBoundingBox,
            int extrusionWidthUM,
            double infillPercent,
            double startingAngleDegree,
            int layerIndex,
            double infillLayerHeightMM,
            long infillLayerHeightUM,
            long absoluteZUM,
            long nozzleDiameterUM,
            int multiLineCount,
            double anchorLengthMM,
            double anchorMaximumLengthMM,
            List<List<List<ScaledPoint>>>? wallContactPhysicalDomain = null,
            CancellationToken cancellationToken = default)
        {
            GenerationSurface = generationSurface;
            PartBoundingBox = partBoundingBox;
            ExtrusionWidthUM = extrusionWidthUM;
            InfillPercent = infillPercent;
            StartingAngleDegree = startingAngleDegree;
            LayerIndex = layerIndex;
            InfillLayerHeightMM = infillLayerHeightMM;
            // The millimetre and micrometre layer heights are stored separately, and nothing here
            // checks that they agree.
            InfillLayerHeightUM = infillLayerHeightUM;
            AbsoluteZUM = absoluteZUM;
            NozzleDiameterUM = nozzleDiameterUM;
            MultiLineCount = multiLineCount;
            AnchorLengthMM = anchorLengthMM;
            AnchorMaximumLengthMM = anchorMaximumLengthMM;
            WallContactPhysicalDomain = wallContactPhysicalDomain;
            CancellationToken = cancellationToken;
        }

        public List<List<List<ScaledPoint>>> GenerationSurface { get; }

        public BoundingBox PartBoundingBox { get; }

        public int ExtrusionWidthUM { get; }

        public double InfillPercent { get; }

        public double StartingAngleDegree { get; }

        public int LayerIndex { get; }

        public double InfillLayerHeightMM { get; }

        public long InfillLayerHeightUM { get; }

        public long AbsoluteZUM { get; }

        public long NozzleDiameterUM { get; }

        public int MultiLineCount { get; }

        public double AnchorLengthMM { get; }

        public double AnchorMaximumLengthMM { get; }

        /// <summary>
        /// True only when both anchor lengths are finite and each is strictly above the same
        /// ConstantProvider threshold; a NaN or infinite value in either length makes it false
        /// whatever the other holds.
        /// </summary>
        internal bool HasValidAnchorLengths =>
            double.IsFinite(AnchorLengthMM)
            && double.IsFinite(AnchorMaximumLengthMM)
            && AnchorLengthMM > ConstantProvider.NumericConstants(7)
            && AnchorMaximumLengthMM > ConstantProvider.NumericConstants(7);

        /// <summary>
        /// Null when the caller passed no domain, so readers must check before use.
        /// </summary>
        public List<List<List<ScaledPoint>>>? WallContactPhysicalDomain { get; }

        /// <summary>
        /// A default token can never be cancelled, so requests built without one run to completion.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        // The producers read the request under other names as well; each of
        // these forwards to the value above that it stands for.
        public List<List<List<ScaledPoint>>> Area => GenerationSurface;
        public List<List<List<ScaledPoint>>> CenterlineSurfaces => GenerationSurface;
        public BoundingBox BoundingBox => PartBoundingBox;
        /// <summary>
        /// Both density aliases return InfillPercent, so no separate pattern density is stored.
        /// </summary>
        public double DensityPercent => InfillPercent;
        public double PatternDensityPercent => InfillPercent;
        public double Angle => StartingAngleDegree;
        public double StartingAngle => StartingAngleDegree;
        public int Iteration => LayerIndex;
        /// <summary>
        /// Returns the millimetre height, not InfillLayerHeightUM.
        /// </summary>
        public double LayerHeight => InfillLayerHeightMM;
        public long ConfigNozzleDiameterUM => NozzleDiameterUM;
    }
}
