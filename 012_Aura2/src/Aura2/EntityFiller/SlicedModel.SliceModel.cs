/*
 * Builds per-layer fill regions for a sliced model by carrying each layer's islands down through
 * up to layersCount-1 lower layers, keyed by each layer's macroLayers Index. SliceModel drives the
 * walk: at each lower layer it clips the carried islands to that layer's region and hands them to
 * SplitLayer, whose support part is carried further down and whose filled part is stored.
 * SplitLayer uses OffsetPolygons for shrink-then-regrow passes that find regions too narrow for
 * the configured reduction factor and layer thickness. The other helpers read neighbouring
 * macroLayers entries to derive slices, surface geometry, span differences and offsets.
 * macroLayers is indexed in step with boundary.Layers, boundary.Outlines and surface.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util;
using Aura2.SettingsDB.Models;
using ComplexPolygonScaled = System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>;

namespace Aura2.EntityFiller
{
    public partial class SlicedModel : ISlicedModel
    {
        /// <summary>
        /// The result maps a macro layer Index to geometry. Each physical layer stores its own
        /// islands, then walks down one layer at a time. For example, with layersCount 3 and layer
        /// 5, layers 4 and 3 are visited; from layer 1 only layer 0 is visited before the index
        /// goes negative. With layersCount 1 only each layer's own islands are stored.
        /// </summary>
        private Dictionary<int, ComplexPolygonScaled> SliceModel(LayerSet boundary, IReadOnlyList<ComplexPolygonScaled> surface, int layersCount, CancellationToken token = default, Action progress = null)
        {
            ComplexPolygonScaled currentBoundaryLayer;
            int layerNumberMap = 0;
            ComplexPolygonScaled currentSurfaceLayer;
            var finalResult1 = new Dictionary<int, ComplexPolygonScaled>();

            // A zero or negative count returns an empty dictionary and fires no progress
            // callbacks.
            if (layersCount <= 0)
                return finalResult1;
            for (int physicalLayerNumber = 0; physicalLayerNumber < boundary.Layers.Count; physicalLayerNumber++)

            {
                token.ThrowIfCancellationRequested();
                var processingLayer = boundary.Layers[physicalLayerNumber].SplitIntoIslands();

                // Empty layers still report progress, so the callback fires once per physical
                // layer on both paths.
                if (processingLayer.Count == 0)
                {
                    if (progress != null)
                        progress.Invoke();
                    continue;
                }

                // The islands are flattened into one polygon list before being stored under this
                // layer's Index.
                var deltaValue = macroLayers[physicalLayerNumber].Index;
                var booleanResult = processingLayer.ToList()
                    .SelectMany(x => x.ToList())
                    .ToList();

                finalResult1.BuildFromPolygons(deltaValue, booleanResult);

                for (int microLayerCount = 1; microLayerCount < layersCount; microLayerCount++)

                {
                    token.ThrowIfCancellationRequested();
                    layerNumberMap = physicalLayerNumber - microLayerCount;
                    if (layerNumberMap < 0)
                        break;
                    // The area a carried island may occupy on the lower layer is that layer's
                    // outline clipped to its surface.
                    currentSurfaceLayer = boundary.Outlines[layerNumberMap].Clipper_Intersection(surface[layerNumberMap]);

                    var booleanResultPolygons = new List<ComplexPolygonScaled>();
                    ComplexPolygonScaled booleanClipperResultLayers = new();
                    foreach (var layerPolygon in processingLayer)

                    {
                        token.ThrowIfCancellationRequested();
                        // An island that misses this area contributes nothing here and is not
                        // carried further down.
                        currentBoundaryLayer = layerPolygon.Clipper_Intersection(currentSurfaceLayer);
                        if (currentBoundaryLayer.TrueAny())
                        {
                            // Support is split into islands so that each one is clipped on its own
                            // at the next lower layer.
                            var splitResult = SplitLayer(layerNumberMap, currentBoundaryLayer, currentSurfaceLayer);
                            if (splitResult.layerSupport.TrueAny())
                                booleanResultPolygons.AddRange(splitResult.layerSupport.SplitIntoIslands());
                            if (splitResult.layerFilled.TrueAny())
                                booleanClipperResultLayers.AddRange(splitResult.layerFilled);
                        }
                    }
                    // SplitLayer returns an empty filled part whenever its support is empty, so
                    // breaking before the store below loses no geometry.
                    if (booleanResultPolygons.Count == 0)
                        break;
                    finalResult1.BuildFromPolygons(macroLayers[layerNumberMap].Index, booleanClipperResultLayers);
                    // Only the support parts are carried to the next lower layer.
                    processingLayer = booleanResultPolygons;
                }
                if (progress != null)
                {
                    progress.Invoke();
                }
            }
            return finalResult1;
        }

        /// <summary>
        /// Returns (filled, support) for layer i using two shrink-regrow passes: shrinking by a
        /// distance, regrowing, and taking the difference from the input leaves the parts narrower
        /// than about twice that distance. For example, with distance 100, a strip 150 wide
        /// vanishes when shrunk by 100 from each side, so it lands in the difference.
        /// </summary>
        private (ComplexPolygonScaled layerFilled, ComplexPolygonScaled layerSupport) SplitLayer(int i, ComplexPolygonScaled appliedPolygon, ComplexPolygonScaled externalBoundary)
        {
            ComplexPolygonScaled tempValue;
            long reductionFactor;
            ComplexPolygonScaled tempPolygon;
            if (appliedPolygon.TrueAny() is false)
                return (new ComplexPolygonScaled(), new ComplexPolygonScaled());

            var microLayerMacro = macroLayers[i];
            tempValue = appliedPolygon.DeepClone();

            // This first pass runs only when the layer thickness setting is positive and the
            // rounded factor is above zero. Rounding is away from zero, so a scaled value of 2.5
            // becomes 3, while a value below 0.5 becomes 0 and skips the pass.
            if (sessionSet.GetSettings().LayerThickness > 0)
            {
                // The reduction factor is scaled first and then rounded, so any fraction of the
                // setting is kept through the multiply.
                reductionFactor = (long)Math.Round(
                    sessionSet.GetSettings().GetReductionFactor(microLayerMacro.Key) * ConstantProvider.NumericConstants(16),
                    MidpointRounding.AwayFromZero);

                if (reductionFactor > 0)
                {
                    var strokeMenu = OffsetPolygons(tempValue, -reductionFactor, ConstantProvider.NumericConstants(23));
                    // If the shrink removes everything, the regrown shape is empty and the whole
                    // input counts as thin.
                    tempPolygon = strokeMenu.TrueAny()
                        ? OffsetPolygons(strokeMenu, reductionFactor + ConstantProvider.GetConstant(2), ConstantProvider.NumericConstants(23))
                        : new ComplexPolygonScaled();
                    var thinParts = tempValue.Clipper_Difference(tempPolygon);
                    // The thin parts are cut from tempValue, so they appear in neither result.
                    if (thinParts.TrueAny())
                        tempValue = tempValue.Clipper_Difference(thinParts);
                }
            }

            // Thin-part removal can empty the region, in which case both results are empty.
            if (tempValue.TrueAny() is false)
                return (new ComplexPolygonScaled(), new ComplexPolygonScaled());

            // The second pass uses the layer thickness for this macro layer key; the narrow parts
            // it finds stay in the support.
            var layerHeight = sessionSet.GetSettings().GetLayerThickness(microLayerMacro.Key);

            var shrunkPolygon = OffsetPolygons(tempValue, -layerHeight, ConstantProvider.NumericConstants(23));
            tempPolygon = shrunkPolygon.TrueAny()
                ? OffsetPolygons(shrunkPolygon, layerHeight + ConstantProvider.GetConstant(2), ConstantProvider.NumericConstants(23))
                : new ComplexPolygonScaled();
            var narrowParts = tempValue.Clipper_Difference(tempPolygon);

            // With no narrow parts, filled and support have the same shape; filled is a separate
            // clone, so the two results are not the same list object.
            if (narrowParts.TrueAny() is false)
                return (tempValue.DeepClone(), tempValue);

            // Narrow parts are widened by the layer thickness, kept inside externalBoundary, and
            // merged only into the filled result.
            var expandedParts = OffsetPolygons(narrowParts, layerHeight, ConstantProvider.NumericConstants(17)).Clipper_Intersection(externalBoundary);
            return (tempValue.Concat(expandedParts).ToList().Clipper_Union(), tempValue);
        }

        /// <summary>
        /// Every path of every polygon is offset as one set of closed paths with round joins;
        /// callers pass a negative value to shrink. Empty input or empty output gives a new empty
        /// list, and ToComplexPolygonScaled regroups the flat output into polygons.
        /// </summary>
        private static ComplexPolygonScaled OffsetPolygons(ComplexPolygonScaled polygonScaled, long value, double arcTolerance)
        {
            if (polygonScaled.TrueAny() is false)
                return new ComplexPolygonScaled();

            var generatedOffset = new PolygonOffset(
                ConstantProvider.NumericConstants(3),
                ConstantProvider.NumericConstants(41),
                ConstantProvider.NumericConstants(7));
            generatedOffset.ArcTolerance = arcTolerance;

            generatedOffset.AddPaths(
                polygonScaled.SelectMany(x => x.ToList()).ToList(),
                GeometryJoinType.Round,
                GeometryEndType.ClosedPolygon);

            var singleResult = new List<List<ScaledPoint>>();

            generatedOffset.Execute(ref singleResult, value);

            if (singleResult.TrueAny() is false)
                return new ComplexPolygonScaled();

            return singleResult.ToComplexPolygonScaled();
        }

        /// <summary>
        /// The last entry returns a clone of its own geometry; earlier ones are computed by
        /// LayerCalculator from this model.
        /// </summary>
        private ComplexPolygonScaled GetSlicesForLayer(int i)
        {
            var tempPolygonValue = macroLayers[i];
            return i >= macroLayers.Count - 1
                ? tempPolygonValue.Geometry().DeepClone()
                : LayerCalculator.ComputeSurfaceGeometryOfCurrentMacro(this, i);
        }

        /// <summary>
        /// The last layer has no next layer and yields empty geometry; otherwise the next layer's
        /// open polylines are chained with this layer's polygons.
        /// </summary>
        private SurfaceGeometryD GetSurfaceGeometry(int i)
        {
            if (i + 1 >= macroLayers.Count)
                return CuraEngineGeometry.Empty();
            return SurfaceGeometryDChainer.ChainSurface(
                CuraEngineGeometry.ExtractOpenPolylines(macroLayers[i + 1]),
                CuraEngineGeometry.ExtractPolygons(macroLayers[i]));
        }

        /// <summary>
        /// Gives the area of layer i not covered by layer i+1; the last layer returns all of its
        /// own geometry.
        /// </summary>
        private ComplexPolygonScaled GetSpanSlices(int i)
        {
            var microLayer1 = macroLayers[i];
            if (i >= macroLayers.Count - 1)
                return microLayer1.Geometry().DeepClone();
            var microLayer2 = macroLayers[i + 1];
            return ExPolygonCollection.CreateDifference(microLayer1.Geometry(), microLayer2.Geometry()).DeepClone();
        }

        private static ComplexPolygonScaled InsetSlices(ComplexPolygonScaled polygonScaled, long register)
        {
            if (polygonScaled.TrueAny() is false)
                return new ComplexPolygonScaled();

            // A non-positive amount returns an unchanged clone instead of offsetting.
            if (register <= 0)
                return polygonScaled.DeepClone();

            return polygonScaled.ComplexOffsetGeneratorGDIS(register, register);
        }

        /// <summary>
        /// Each polygon is offset on its own through OffsetContext.OffsetPath, and polygons that
        /// come out empty are dropped. Empty input gives a new empty list and a zero count gives a
        /// clone.
        /// </summary>
        private static ComplexPolygonScaled ApplyOffset(ComplexPolygonScaled complexPolygonScaled, long count)
        {
            var internals = new OffsetContext();

            internals.Offset = count;

            if (complexPolygonScaled.TrueAny() is false || internals.Offset == 0)
            {
                if (complexPolygonScaled.TrueAny() is false)
                    return new ComplexPolygonScaled();
                return complexPolygonScaled.DeepClone();
            }

            return
                complexPolygonScaled
                    .Select(internals.OffsetPath)
                    .Where(x => x.TrueAny())
                    .ToList();
        }
    }
}
