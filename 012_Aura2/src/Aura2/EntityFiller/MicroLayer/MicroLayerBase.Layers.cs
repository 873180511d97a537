/*
 * Turns each surface island of a print layer into wall insets and infill contours, and records
 * them as plastic inset objects. FillSurfaceInsets walks the islands from
 * _printLayerShapeCollection and calls CreateInsetsTLite for each. The first wall family plan
 * becomes an inset-0 object; when the layer has more than one sub-layer, the second plan becomes
 * an inset-X object. Covered areas and merged infill segments go into shared lists on
 * _printLayerShapeCollection, and the routed path segments are appended to the caller's
 * coloredSegments.
 */
#region

using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

#endregion

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase
{


    /// <summary>
    /// coloredSegments is appended to, never cleared. notifyReporterDone fires once per processed
    /// island, or once in total when there are no islands.
    /// </summary>
    private void FillSurfaceInsets(long idSet, int layerNo, List<List<List<ScaledPoint>>> coloredSegments,
        CancellationToken ct, Action notifyReporterDone = null)
    {
        bool isAdaptiveLayerActivated = _printLayerShapeCollection.PrintProject.PrintProfile.LayerPrintPlans[layerNo].IsAdaptiveLayerActivated;
        // The sub-layer count is forced to 1 unless adaptive layers are on for this layer. For
        // example, with adaptive layers on and a setting of 3, the multi-layer branch below is
        // taken.
        int layerAmount = isAdaptiveLayerActivated is false ? 1 : _sliceSettings.Get<int>(idSet, SC.Layers_layerAmount);
        IReadOnlyList<SurfaceGeometryD> surfaceGeometrys = _printLayerShapeCollection.SurfaceGeometryListD;
        // With no islands the reporter is still notified, so a caller waiting on it still sees
        // completion.
        if (surfaceGeometrys.Count == 0)
        {
            notifyReporterDone?.Invoke();
            return;
        }
        for (int islandIndex = 0; islandIndex < surfaceGeometrys.Count; islandIndex++)
        {
            // Checked before each island. Results already added for earlier islands stay in the
            // shared lists when this throws.
            ct.ThrowIfCancellationRequested();

            var surfaceGeometry = surfaceGeometrys[islandIndex];
            var enumerablePolygons = surfaceGeometry.EnumberPolygons;
            // Flattens one level, so every contour of every polygon in the island ends up in one
            // list. It is later wrapped as a single outer boundary for path routing.
            var isolatedCoveredArea = enumerablePolygons.SelectMany(pl => pl).ToList();

            var insetSegmentResult = CreateInsetsTLite(surfaceGeometry, idSet, layerNo, ct);

            var classicWallFamilyPlanModels = insetSegmentResult.ModelWallFamilyPlanD.ToList();

            // Requires at least one wall family plan. The plan is converted to its classic form,
            // and both the classic and model forms feed the inset-0 object.
            var classicWallFamilyPlanModelD = classicWallFamilyPlanModels[0];
            var classicWallFamilyPlanD = classicWallFamilyPlanModelD.ToClassicWallFamilyPlan();
            BuildInset0Plastic(classicWallFamilyPlanD, classicWallFamilyPlanModelD);

            var coveredArea = insetSegmentResult.CoveredSurfacesD[0].EnumberPolygons;
            PrepareCoveredArea(coveredArea, false);
            // Only a non-empty covered area is added to the shared valid-case list.
            if (coveredArea.TrueAny())
            {
                _printLayerShapeCollection.IsolatedSurfaceValidCase.AddRange(coveredArea);
            }

            // The outer and inner merged segments of the first plan are combined into the
            // layer-wide InfillSegments0 list.
            var infillSegmentsWall = MergeInfillSegments(classicWallFamilyPlanD.CoveredOutMerged,
                classicWallFamilyPlanD.CoveredInMerged);
            if (infillSegmentsWall.TrueAny())
            {
                _printLayerShapeCollection.InfillSegments0.AddRange(infillSegmentsWall);
            }

            List<List<List<ScaledPoint>>> innerMost = classicWallFamilyPlanModelD.GetInnermostWall().EnumberPolygons;

            // Single sub-layer: infill is routed directly against the whole island area. The last
            // argument says whether the first covered area has any content.
            if (layerAmount <= 1)
            {
                var infillSegments = CreateInfillContours(insetSegmentResult);
                List<List<List<ScaledPoint>>> segmentsExt = [isolatedCoveredArea];
                GetSegmentsOfPathToPrints_LingerFind(segmentsExt, infillSegments, false, coveredArea.TrueAny());

                if (infillSegments.TrueAny())
                {
                    coloredSegments.AddRange(infillSegments);
                }
                notifyReporterDone?.Invoke();
            }
            else
            {
                // Multi-layer: the innermost wall is first routed inside the island area. Infill
                // is then routed inside that innermost wall with the flag set to true. Only
                // innerMost goes to coloredSegments here, and the infill is passed on to
                // ServiceFlowGetStepsAfterInset0.
                List<List<List<ScaledPoint>>> segmentsExt = [isolatedCoveredArea];
                GetSegmentsOfPathToPrints_LingerFind(segmentsExt, innerMost, false, coveredArea.TrueAny());

                // Index 1 requires CreateInsetsTLite to return at least two plans and two covered
                // surfaces in this branch.
                var classicWallFamilyPlanModelX = classicWallFamilyPlanModels[1];
                var classicWallFamilyPlanX = classicWallFamilyPlanModelX.ToClassicWallFamilyPlan();
                BuildInsetXPlastic(classicWallFamilyPlanX, classicWallFamilyPlanModelX, SliceSettingsCollection);

                var coveredAreaX = insetSegmentResult.CoveredSurfacesD[1].EnumberPolygons;
                AddCoveredAreaOfInsetX(coveredAreaX);

                var infillSegments = CreateInfillContours(insetSegmentResult);
                GetSegmentsOfPathToPrints_LingerFind(innerMost, infillSegments, true, coveredAreaX.TrueAny());

                if (innerMost.TrueAny())
                {
                    coloredSegments.AddRange(innerMost);
                }
                ServiceFlowGetStepsAfterInset0(innerMost, infillSegments);
                notifyReporterDone?.Invoke();
            }
        }
    }

    /// <summary>
    /// Passes no model plan, so only the plain segment lists of the inset are filled, not the
    /// "Also" lists.
    /// </summary>
    private void AddClassicWallInset(ClassicWallFamilyPlan wallFamilyPlan)
    {
        BuildInset0Plastic(wallFamilyPlan, null);
    }

    private void BuildInset0Plastic(ClassicWallFamilyPlan wallFamilyPlan, ModelClassicWallFamilyPlan modelWallFamilyPlan)
    {
        // Returns without creating anything when both merged lists are empty, so no empty inset-0
        // object is stored.
        bool isAnyAnyPartOfPlastic =
            wallFamilyPlan.CoveredOutMerged.TrueAny() || wallFamilyPlan.CoveredInMerged.TrueAny();
        if (isAnyAnyPartOfPlastic is false)
        {
            return;
        }

        IInset0Plastic inset0 =
            _layerStructFactory.CreateInset0Plastic(SliceSettingsCollection, _helpers.GeometryHelper,
                _printLayerShapeCollection, ParentLayer, this);
        inset0.InfillAngles = GetInfillAngles(SliceSettingsCollection);

        // The inset's lists are filled in place through its getters. Empty polygons are filtered
        // out, and outer merged segments go to the invalid-case area.
        List<List<List<Segment>>> isolatedSurfaceInvalidCase = inset0.GetCoveredAreaInvalidCase;
        isolatedSurfaceInvalidCase.AddRange(wallFamilyPlan.CoveredOutMerged.Where(pl => pl.TrueAny()));

        List<List<List<Segment>>> infillSegments0WallValidCase = inset0.GetInfillSegments0WallValidCase;
        infillSegments0WallValidCase.AddRange(wallFamilyPlan.CoveredInMerged.Where(pl => pl.TrueAny()));

        if (modelWallFamilyPlan != null)
        {
            List<List<List<ModelPathSegmentD>>> isolatedSurfaceInvalidCaseAlso = inset0.GetCoveredAreaInvalidCaseAlso;
            isolatedSurfaceInvalidCaseAlso.AddRange(modelWallFamilyPlan.CoveredOutMerged_Also.Where(pl => pl.TrueAny()));

            List<List<List<ModelPathSegmentD>>> infillSegments0WallValidCaseAlso =
                inset0.GetInfillSegments0WallValidCaseAlso;
            infillSegments0WallValidCaseAlso.AddRange(modelWallFamilyPlan.CoveredInMerged_Also.Where(pl => pl.TrueAny()));
        }

        // The list is created lazily on the first non-empty plan.
        _insets0Plastic ??= new List<IInset0Plastic>();
        _insets0Plastic.Add(inset0);
    }

    /// <summary>
    /// Passes no model plan, so only the plain segment lists are filled. The given settings drive
    /// creation and the infill angles.
    /// </summary>
    private void AddClassicWallInsetWithSettings(ClassicWallFamilyPlan wallFamilyPlan, SessionSet sessionSet)
    {
        BuildInsetXPlastic(wallFamilyPlan, null, sessionSet);
    }

    /// <summary>
    /// Same shape as BuildInset0Plastic, except that outer merged segments go to the valid-case
    /// area, anchor-point replication is switched on, and the result is stored through
    /// AddMacroTemplate keyed with sessionSet.
    /// </summary>
    private void BuildInsetXPlastic(ClassicWallFamilyPlan wallFamilyPlan, ModelClassicWallFamilyPlan modelWallFamilyPlan,
        SessionSet sessionSet)
    {
        bool isAnyAnyPartOfPlastic =
            wallFamilyPlan.CoveredOutMerged.TrueAny() || wallFamilyPlan.CoveredInMerged.TrueAny();
        if (isAnyAnyPartOfPlastic is false)
        {
            return;
        }

        IInsetXPlastic insetI =
            _layerStructFactory.CreateInsetXPlastic(sessionSet, _helpers.GeometryHelper, _printLayerShapeCollection,
                ParentLayer);
        insetI.InfillAngles = GetInfillAnglesOfInsetI(sessionSet);
        insetI.NecessaryReplicationAnchorPoints = true;

        List<List<List<Segment>>> isolatedSurfaceValidCase = insetI.GetCoveredAreaValidCase;
        isolatedSurfaceValidCase.AddRange(wallFamilyPlan.CoveredOutMerged.Where(pl => pl.TrueAny()));

        List<List<List<Segment>>> infillSegments1WallValidCase = insetI.GetInfillSegments1WallValidCase;
        infillSegments1WallValidCase.AddRange(wallFamilyPlan.CoveredInMerged.Where(pl => pl.TrueAny()));

        if (modelWallFamilyPlan != null)
        {
            List<List<List<ModelPathSegmentD>>> isolatedSurfaceValidCaseAlso = insetI.GetCoveredAreaValidCaseAlso;
            isolatedSurfaceValidCaseAlso.AddRange(modelWallFamilyPlan.CoveredOutMerged_Also.Where(pl => pl.TrueAny()));

            List<List<List<ModelPathSegmentD>>> infillSegments1WallValidCaseAlso =
                insetI.GetInfillSegments1WallValidCaseAlso;
            infillSegments1WallValidCaseAlso.AddRange(modelWallFamilyPlan.CoveredInMerged_Also.Where(pl => pl.TrueAny()));
        }

        AddMacroTemplate(ref _insetsXPlastic, insetI, sessionSet);
    }

    /// <summary>
    /// A zero setting counts as multiple loops; otherwise only values above 1 do. For example, 0
    /// gives true, 1 gives false and 3 gives true; negative values give false.
    /// </summary>
    private static bool HasMultipleWallLoops(SessionSet sessionSet)
    {
        int lastPositionOfRemain =
            sessionSet.Get<int>(SC.Layers_lastPositionOfRemain);
        if (lastPositionOfRemain is not 0)
        {
            return lastPositionOfRemain > 1;
        }

        return true;
    }
}
