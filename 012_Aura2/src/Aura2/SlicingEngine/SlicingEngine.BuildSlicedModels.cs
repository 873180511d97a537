/*
 * Turns the selected triangles of a model into sliced micro-layer models. Slice width and depth
 * come from the session settings, and a flat XY bounding box comes from the model's bounds. Each
 * mesh layer is matched to its layer data and built by one of three factories. Its contours are
 * then filled, either from surfaces or from polygons, and each new contour is tagged with the
 * bounding box and the model mask. The layers are sorted, grouped with any extra groups built from
 * masks, and masked per session settings, and each non-empty group becomes one ISlicedModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller;
using Aura2.EntityFiller.MicroLayer;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.SlicingEngine
{
    public partial class SlicingEngine : ISlicingEngine, IGenerationResultBuilder {
        /// <summary>
        /// Returns an empty list when trianglesIndexes is empty. dataAboutLayers must hold exactly
        /// one entry for every LayerIndex that LayerMeshBuilder produces, or Single throws inside
        /// the loop.
        /// </summary>
        private async Task<List<ISlicedModel>> BuildSlicedModelsAsync(
            SessionSet session,
            ITriangleModel model,
            Dictionary<ITriangleMask, (List<LayerData>, SessionSet)> masks,
            IList<int> toolIndexes,
            List<LayerData> dataAboutLayers,
            List<int> trianglesIndexes,
            GenerationService service,
            CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            double sliceWidth = SliceWidthProvider.GetWidth(SingletonHolder2975.GetSettings(session));
            double sliceDepth = SliceDepthProvider.GetDepth(SingletonHolder2975.GetSettings(session));

            var rawMicroLayers = new List<MicroLayerBase>();

            BoundingBox boundingBox = null;
            // If reading the bounds or building the box throws, a zero-size box at the origin is
            // used, so later steps never receive a null box.
            try
            {
                boundingBox = SingletonHolder4305.CreateBoundingBox(
                    new ScaledPoint(ModelBoundsMin.Get(model).X, ModelBoundsMin.Get(model).Y, 0),
                    new ScaledPoint(ModelBoundsMax.Get(model).X, ModelBoundsMax.Get(model).Y, 0));
            }
            catch (Exception)
            {
                boundingBox = SingletonHolder4305.CreateBoundingBox(new ScaledPoint(0, 0, 0), new ScaledPoint(0, 0, 0));
            }

            // упорядочиваем данные по индексу (номеру) слоя
            dataAboutLayers = dataAboutLayers.OrderBy(x => x.Index).ToList();

            // Runs after the sort and before mesh building, so an empty selection skips all layer
            // work.
            if (!trianglesIndexes.Any())
                return new List<ISlicedModel>();

            List<MeshProcessingLayer> listLayers = LayerMeshBuilder.Build(model, trianglesIndexes, session, service, token);

            // Only the first-layer and standard paths advance this counter. For example, standard,
            // alternate, standard layers get 0, 1 and 1 from their factories, so an alternate
            // layer shares its index with the next counted layer.
            int layerLineIndex = 0;

            foreach (var layer in listLayers)
            {
                token.ThrowIfCancellationRequested();

                // Single throws if no entry or more than one entry matches this layer.
                var data = dataAboutLayers.Single(x => x.Index == layer.LayerIndex);
                LayerEntity entity = LayerEntityFactory.GetEntity(ref data);
                // IndexOf gives -1 when the layer's id is not in toolIndexes. A value of -1 is not
                // 0, so that layer goes to the first-layer or alternate branch.
                int toolIndex = toolIndexes.IndexOf(LayerIdResolver.GetLayerIndex(layer));

                MicroLayerBase slicedLayer;
                // The flag test requires a nonzero toolIndex, so tool position 0 always uses the
                // standard factory whether or not the bit is set.
                if (((int)entity & ConstantProvider.GetConstant(37)) != 0 && toolIndex != 0)
                {
                    slicedLayer = FirstLayerFactory.Create(entityFillerFactory, LayerIdResolver.GetLayerIndex(layer), toolIndex,
                        layerLineIndex, entity, layerFactoryOptions, LayerDataExtractor.Extract(ref data), utilHelpers,
                        entityFillerHelper, entityFillerFactory);
                    layerLineIndex++;
                }
                else if (toolIndex == 0)
                {
                    slicedLayer = StandardLayerFactory.Create(entityFillerFactory, LayerIdResolver.GetLayerIndex(layer), toolIndex,
                        layerLineIndex, entity, layerFactoryOptions, LayerDataExtractor.Extract(ref data), utilHelpers,
                        entityFillerHelper, entityFillerFactory);
                    layerLineIndex++;
                }
                else
                {
                    slicedLayer = AlternateLayerFactory.Create(entityFillerFactory, LayerIdResolver.GetLayerIndex(layer), toolIndex,
                        layerLineIndex, entity, layerFactoryOptions, LayerDataExtractor.Extract(ref data), utilHelpers,
                        entityFillerHelper, entityFillerFactory);
                }

                MicroLayerSizer.Apply(slicedLayer, LayerDataExtractor.Extract(ref data),
                    MicroLayerOffsetter.GetOffset(ref data), MicroLayerMarker.GetMarker(ref data));
                MicroLayerWriter.Apply(slicedLayer, LayerDataExtractor.Extract(ref data), MicroLayerRotator.GetRotation(ref data));

                // The settings are read twice, once for the null check and once for the apply.
                if (SliceSettingsReader.Read(model) != null)
                    SliceSettingsApplier.Apply(slicedLayer, SliceSettingsReader.Read(model));

                List<List<List<ScaledPoint>>> contours;
                // In the surface branch, contours are read back from the filled layer. In the
                // polygon branch, contours are built first and then passed to the filler. Both
                // fillers receive the counter after its possible increment above.
                if (SliceFlagChecker.Check(layer))
                {
                    IReadOnlyList<SurfaceGeometryD> surfaces =
                        ContourSurfaceBuilder.Build(ContourSurfaceSource.GetSurfaces(layer), sliceWidth, sliceDepth);
                    SurfaceLayerFiller.Fill(slicedLayer, surfaces, toolIndex, layerLineIndex, LayerIdResolver.GetLayerIndex(layer));
                    contours = ContourLayerCollector.GetContours(slicedLayer);
                }
                else
                {
                    // Width and depth are scaled by the same constant and truncated to int.
                    contours = PolygonContourBuilder.Build(SingletonHolder2865.ToContours(layer.PolygonList),
                        (int)(sliceWidth * ConstantProvider.NumericConstants(9)),
                        (int)(sliceDepth * ConstantProvider.NumericConstants(9)));
                    PolygonLayerFiller.Fill(slicedLayer, contours, toolIndex, layerLineIndex, LayerIdResolver.GetLayerIndex(layer));
                }

                Holder0533.SetContours(slicedLayer, ContourLayerCollector.GetContours(slicedLayer));
                LayerBoundsApplier.Apply(slicedLayer, boundingBox);
                LayerTransformApplier.Apply(slicedLayer, TriangleMaskProvider.GetMask(model));
                LayerOffsetApplier.Apply(slicedLayer, TriangleOffsetProvider.GetOffset(model));

                // Only the contours produced for this layer are tagged with the bounding box and
                // the model mask.
                for (int i = 0; i < contours.Count; i++)
                {
                    token.ThrowIfCancellationRequested();
                    // Maps i onto the tail of the layer's contour list. For example, with 5 stored
                    // contours and 2 new ones, the indexes are 3 and 4; a shorter stored list
                    // would give a negative index.
                    int contourIndex = ContourLayerCollector.GetContours(slicedLayer).Count - contours.Count + i;
                    LayerMaskSetter.GetList(slicedLayer)[contourIndex] = boundingBox;
                    LayerMaskGetter.GetList(slicedLayer)[contourIndex] = TriangleMaskProvider.GetMask(model);
                }

                rawMicroLayers.Add(slicedLayer);
                Holder1603.ReportProgress(service, StringTable.GetFormatString(175722));
            }

            // The output order follows SortingInd rather than the order in which the layers were
            // built.
            rawMicroLayers = rawMicroLayers.OrderBy(x => x.SortingInd).ToList();

            List<(List<MicroLayerBase> SlicedModels, SessionSet SessionSet)> microLayers = new()
            {
                (rawMicroLayers, session)
            };

            // The masks dictionary is used only when the model is masked. In that case, the extra
            // groups are added after the main one.
            if (ModelFilter.IsMasked(model))
            {
                ModelMaskBuilder.Build(rawMicroLayers, masks, session, service, token);
                microLayers.AddRange(ExtraModelsFactory.Create(this, masks, rawMicroLayers, service, token));
            }

            foreach (var (PathPrintPath, session2) in microLayers)
            {
                token.ThrowIfCancellationRequested();
                LayerSorter.Sort(PathPrintPath);
                MaskCollector.Collect(PathPrintPath.SelectMany(e => e.HolesMasks));
                // Both GroupBy queries are deferred, so they are evaluated only when enumerated.
                // Groups of all layers are applied before the table-pause hole masks.
                var result1 = PathPrintPath.SelectMany(e => e.HolesMasksForTablePause)
                    .GroupBy(e => e.SessionSettings);
                var result2 = PathPrintPath.GroupBy(e => e.SessionSettings);

                ApplyGroupedMasks(result2);
                ApplyGroupedMasks(result1);
            }

            var dataToSave = new List<ISlicedModel>();
            foreach (var (path, session2) in microLayers)
            {
                token.ThrowIfCancellationRequested();
                // Empty groups are skipped, so fewer models than groups can be returned.
                if (path.Count == 0) continue;

                dataToSave.Add(SlicedModelFactory.Create(path, session2, entityFillerHelper, model));
            }

            return dataToSave;
        }
    }
}
