/*
 * Projects each triangle mask onto the sliced micro layers. It attaches contour data to every
 * visited layer and mask-type surface data to first and macro layers. Masks run in ascending
 * priority, and for each one the layers are walked in collection order. Regular layers are held
 * back until the next macro layer and then receive that layer's surfaces. A private helper turns a
 * mesh-processing layer into scaled clipper points using the mask session's scale factor and bound
 * offset.
 */
using Aura2.Slicer;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.Geometry;
using Enum = System.Enum;


namespace Aura2.SlicingEngine
{
    public static class Extensions
    {
        /// <summary>
        /// Non-empty layers are offset per surface and flattened into one list of polygons.
        /// Otherwise the doubles are multiplied by 1E9 and truncated to int, so a boundOffset of
        /// 0.5 becomes 500000000.
        /// </summary>
        private static List<List<List<ScaledPoint>>> ToZClipperScaledPoint(this MeshProcessingLayer meshProcessingLayer,
            double boundOffset, double scaleFactor)
        {
            if (!meshProcessingLayer.IsNullOrEmpty())
            {
                IReadOnlyList<SurfaceGeometryD> referenceOffset = meshProcessingLayer.PolygonList
                    .ToZClipperReferenceOffset(boundOffset, scaleFactor);
                return referenceOffset.SelectMany(a => a.ToZClipperScaledPoint()).ToList();
            }

            return meshProcessingLayer.PolygonList.ToReferenceClipperScaledPoint((int)(boundOffset * 1E9),
                (int)(scaleFactor * 1E9));
        }

        public static void SetMaskLayers(this IReadOnlyCollection<MicroLayerBase> microLayers,
            Dictionary<ITriangleMask, (List<LayerData>, SessionSet)> masks, SessionSet sessionSet,
            GenerationService generationData)
        {
            // This overload runs the cancellable version with CancellationToken.None, so it cannot
            // be cancelled.
            microLayers.SetMaskLayers(masks, sessionSet, generationData, CancellationToken.None);
        }

        public static void SetMaskLayers(this IReadOnlyCollection<MicroLayerBase> microLayers,
            Dictionary<ITriangleMask, (List<LayerData>, SessionSet)> masks, SessionSet sessionSet,
            GenerationService generationData, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (masks.TrueAny())
            {
                // The Z values of layers flagged FirstLayer or at index 0 are passed to
                // GetMaskSmallEdgeLength to build this mask's mesh layers.
                List<int> listMicroLayersZ =
                    microLayers.Where(a => (a.LayerEntities & LayerEntity.FirstLayer) == LayerEntity.FirstLayer || a.Index == 0).
                        Select(m => m.Z).ToList();
            
                // Lower Priority values are applied first, so a higher-priority mask's data is
                // added after theirs on the same layer.
                foreach ((ITriangleMask maskTriangles, (List<LayerData> layerDatas, SessionSet maskSession)) in masks
                             .OrderBy(m => m.Key.Priority))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    List<MeshProcessingLayer> maskMeshLayers =
                        maskTriangles.GetMaskSmallEdgeLength(listMicroLayersZ, sessionSet, generationData,
                            cancellationToken);
                    double scaleFactor = maskSession.GetClipperScaleFactor();
                    double boundOffset = maskSession.GetClipperBoundOffset();

                    List<MicroLayerBase> pendingRegularLayers = new List<MicroLayerBase>();
                    Type? lastMicroLayerType = null;
                    foreach (MicroLayerBase microLayer in microLayers)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        // The loop stops at the first layer above the mask's ZLevel whose
                        // predecessor was a first or macro layer. If the predecessor was regular,
                        // this layer is still handled, so pending regular layers can reach the
                        // next macro layer.
                        if ((maskTriangles.ZLevel < microLayer.Z) &&
                            ((lastMicroLayerType == typeof(MicroLayerMacro)) || (lastMicroLayerType == typeof(MicroLayerFirst))))
                        {
                            break;
                        }

                        // First throws if no layer data reaches this Z. For example, with layer
                        // data at Z 10, 20 and 30 listed in that order, a micro layer at Z 15 gets
                        // the entry at 20.
                        LayerData layerData = layerDatas.First(l => l.ZLevel >= microLayer.Z);
                        LayerEntity layerEntity = layerData.LayerEntity;
                        microLayer.AddMaskData(maskSession, layerData.GetNoMaskContour(),
                            layerData.GetMaskContour());
                        microLayer.AddTopMaskData(maskSession, layerData.GetTopNoMaskContour());
                        switch (microLayer)
                        {
                            case MicroLayerFirst:
                            {
                                // This picks the first mask mesh layer at or above this Z, using
                                // the same rule as the layer data lookup.
                                MeshProcessingLayer layerSurfaces =
                                    maskMeshLayers.First(a => a.TriangleZLevel >= microLayer.Z);
                                var zClipperScaledPoints = layerSurfaces.
                                    ToZClipperScaledPoint(boundOffset, scaleFactor);
                                microLayer.AddMaskData(maskTriangles.MaskRule.GetTotalMaskTypes(),
                                    zClipperScaledPoints, maskSession, layerEntity, maskTriangles.Priority);
                                break;
                            }
                            case MicroLayerMacro:
                            {
                                MeshProcessingLayer layerSurfaces =
                                    maskMeshLayers.First(a => a.TriangleZLevel >= microLayer.Z);
                                var toMicroOperationZClipperScaledPoints = layerSurfaces.
                                    ToZClipperScaledPoint(boundOffset, scaleFactor);
                                microLayer.AddMaskData(maskTriangles.MaskRule.GetTotalMaskTypes(),
                                    toMicroOperationZClipperScaledPoints, maskSession, layerEntity,
                                    maskTriangles.Priority);
                                foreach (MicroLayerBase regularLayer in pendingRegularLayers)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();
                                    LayerData regularLayerData = layerDatas.First(l => l.ZLevel >= regularLayer.Z);
                                    // Each pending layer gets a new outer list, but the inner
                                    // point lists are shared with the macro layer's data. The
                                    // layer's own layer data supplies its LayerEntity.
                                    regularLayer.AddMaskData(maskTriangles.MaskRule.GetTotalMaskTypes(),
                                        new List<List<List<ScaledPoint>>>(toMicroOperationZClipperScaledPoints),
                                        maskSession, regularLayerData.LayerEntity, maskTriangles.Priority);
                                }

                                // The list is cleared so each regular layer gets surfaces only
                                // from the first macro layer after it.
                                pendingRegularLayers.Clear();
                                break;
                            }
                            case MicroLayerRegular:
                                // Regular layers get no surface data here; any still pending when
                                // the loop ends keep only the contour data from this mask.
                                pendingRegularLayers.Add(microLayer);
                                break;
                        }

                        // The exact runtime type is recorded for the stop test at the top of the
                        // next pass.
                        lastMicroLayerType = microLayer.GetType();
                    }
                }
            }

            cancellationToken.ThrowIfCancellationRequested();
        }
    }
}
