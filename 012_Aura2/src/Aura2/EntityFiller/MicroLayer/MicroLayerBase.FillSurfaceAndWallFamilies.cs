/*
 * Builds fill and wall geometry for one micro layer and turns segment lists into Clipper
 * polylines. BuildInfillPaths makes a fill surface with CreateFillSurface, asks FillPathPlanner
 * for a plan, and if that fails runs the layer's fill pattern; either result is flattened by
 * ConvertToClipperPaths. ApplyFillSettings and AddGapInfills wrap generated paths in fill or gap
 * entities and store them in the _modelFillEntities and _gapInfills fields. CreateWallFamily and
 * CreateWallFamilies build lists of wall family requests and pass them to ResolveRegionSettings,
 * which returns a WallPlanSnapshot that AddGapInfills reads later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.Slicer;
using Clipper2Lib;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Both accessors read and write the fillState field directly, with no check or copy.
        /// </summary>
        internal GeometryTriple FillState2
        {
            get => fillState;
            set => fillState = value;
        }

        /// <summary>
        /// Returns null when fibers is null, when no fiber passes HasFiberSegments, or when the
        /// chosen fiber's segment list is empty; otherwise returns the start point of the first
        /// segment of the first qualifying fiber.
        /// </summary>
        private static ScaledPoint? FirstSegmentStartPoint(List<PolygonFiber>? fibers)
        {
            var fiber = fibers?.FirstOrDefault(HasFiberSegments);
            List<Segment>? segments;
            // A non-empty list from Holder1472 decides the source: segments then come from
            // SingletonHolder2585, and otherwise PolygonFiberReader reads them from the fiber.
            if (fiber != null && SafeListExtension.TrueAny(Holder1472.Get(fiber)))
            {
                segments = SingletonHolder2585.Get(fiber);
            }
            else
            {
                segments = fiber == null ? null : PolygonFiberReader.Read(fiber);
            }

            // Only a list that TrueAny accepts reaches the First() call below, so a null or empty
            // list ends here with null.
            if (!SafeListExtension.TrueAny(segments))
            {
                return null;
            }

            return SegmentStartPoint.Get(segments!.First());
        }

        /// <summary>
        /// Reads the session profile once, derives line width and spacing, and returns an empty
        /// PathsD when the fill surface has no boundary. A successful plan from FillPathPlanner
        /// takes priority, and the fill pattern producer runs only when TryPlan returns false.
        /// </summary>
        internal PathsD BuildInfillPaths(SurfaceGeometryD inGeometryD, BoundingBox contactRingsWithEdgeInsetBoundedBox)
        {
            var profile = SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this));
            var lineWidth = ExtruderNumberReader.Read(profile);
            // The cast to int truncates toward zero. For example, a width of 401 with a factor of
            // 1.25 gives 501.25, and the stored spacing is 501.
            var lineSpacing = (int)(lineWidth * Holder0663.Get(profile));
            var fillSurface = CreateFillSurface(GeometryKeyBuilder.Build(inGeometryD), lineWidth, lineSpacing,
                (FillSurfaceRole)ConstantProvider.GetConstant(18), inGeometryD,
                ConstantProvider.GetConstant(3) != 0, ConstantProvider.GetConstant(3) != 0);
            // Returning here means neither the planner nor the pattern producer runs on an empty
            // region.
            if (BoundaryProvider.Get(fillSurface).Count == 0) return Holder3732.CreateEmpty();
            var offset = OffsetHelper.Get(this, LayerContextProvider.GetSessionSet(this));
            List<List<ModelPathSegmentD>>? plannedSegments = null;
            // TryPlan writes plannedSegments through ref, and the null-forgiving use below depends
            // on it being set whenever TryPlan returns true.
            if (FillPathPlanner.TryPlan(this, FillPatternSource.Get(this), SkinSourceResolver.Get(fillSurface), BoundaryProvider.Get(fillSurface),
                    contactRingsWithEdgeInsetBoundedBox, lineWidth, SessionSettingsCounter.Get(profile), InfillAngleSource.Get(this), offset,
                    LayerContextProvider.GetSessionSet(this), ref plannedSegments))
            {
                return ConvertToClipperPaths(plannedSegments!);
            }

            // A contact perimeter is built only for producers that implement
            // IWallContactCellularInfillProducer; every other producer gets null.
            var contactPerimeter = FillPatternSource.Get(this) is IWallContactCellularInfillProducer
                ? ContactPerimeterBuilder.Build(this, GeometryKeyBuilder.Build(inGeometryD), lineSpacing, (FillSurfaceRole)ConstantProvider.GetConstant(18), inGeometryD)
                : null;
            // In this fallback, Holder0743 bundles the boundary, box, width, angle and two
            // offsets, one of them offset divided by NumericConstants(9). Holder0753 pairs the
            // bundle with the pattern and Holder0763 yields segment lists. The default token means
            // callers can't cancel this path.
            return ConvertSegmentsToPaths(Holder0763.Get(Holder0753.Get(FillPatternSource.Get(this),
                Holder0743.Get(BoundaryProvider.Get(fillSurface), contactRingsWithEdgeInsetBoundedBox, lineWidth, SessionSettingsCounter.Get(profile),
                    InfillAngleSource.Get(this), Holder2493.Get(this), offset / ConstantProvider.NumericConstants(9), offset,
                    FiberContextProvider.Get(this), Holder0693.Get(LayerContextProvider.GetSessionSet(this)),
                    Holder0703.Get(profile), Holder0713.Get(profile), Holder0723.Get(profile),
                    contactPerimeter, default(CancellationToken)))));
        }

        /// <summary>
        /// Chains consecutive segments into polylines. A segment whose start equals the last point
        /// of the current path extends that path; any other segment starts a new one. For example,
        /// (0,0)-(1,0), (1,0)-(1,1), (5,5)-(6,5) gives [(0,0),(1,0),(1,1)] and [(5,5),(6,5)].
        /// </summary>
        internal static PathsD ConvertToClipperPaths(IEnumerable<List<ModelPathSegmentD>> macroCaps)
        {
            PathsD clipperPathDLists = Holder3732.CreateEmpty();
            foreach (var macroSegments in macroCaps)
            {
                // Resetting the path to null for each inner list means paths never join across two
                // inner lists, even when their endpoints meet.
                PathD? clipperPathD = null;
                foreach (var caseDirectiveLines in macroSegments)
                {
                    var first = new PointD(caseDirectiveLines.Start.X, caseDirectiveLines.Start.Y);
                    if (!(clipperPathD != null && clipperPathD[^1] == first))
                    {
                        clipperPathD = new PathD();
                        clipperPathD.Add(first);
                        // The new path is added to the result before it is filled, and later Add
                        // calls grow that same stored object.
                        clipperPathDLists.Add(clipperPathD);
                    }

                    clipperPathD.Add(new PointD(caseDirectiveLines.End.X, caseDirectiveLines.End.Y));
                }
            }

            return clipperPathDLists;
        }

        /// <summary>
        /// SegmentPathConverter first turns Segment lists into ModelPathSegmentD lists, and the
        /// chaining rules of ConvertToClipperPaths then apply unchanged.
        /// </summary>
        internal static PathsD ConvertSegmentsToPaths(IEnumerable<List<Segment>> macroCaps)
        {
            return ConvertToClipperPaths(SegmentPathConverter.Convert(macroCaps));
        }

        /// <summary>
        /// Returns null when LayerRoleSource finds no context for this layer's region; otherwise
        /// returns the geometry group stored for the role.
        /// </summary>
        private SurfaceGeometryD? GetSurfaceGeometry(FillSurfaceRole fillSurfaceRole)
        {
            var layerContext = LayerRoleSource.Get(LayerRegionSource.Get(this));
            return layerContext == null ? null : GeometryGroupsReader.Get(layerContext, fillSurfaceRole);
        }
        
        /// <summary>
        /// When requireCtx is false, a non-macro layer builds directly from the point paths and
        /// gets no geometry in the bundle. A macro layer builds a section and stores both
        /// geometries. When requireCtx is true, the section is linked through LayerLinker instead
        /// and the bundle's section slot is null.
        /// </summary>
        private FillPathBundle CreateFillSurface(List<List<List<ScaledPoint>>> segmentsOfPath, long lineWidth, long lineSpacing,
            FillSurfaceRole? fillSurfaceRole, SurfaceGeometryD? segIntersection, bool drawOrder = false, bool requireCtx = false)
        {
            if (!requireCtx)
            {
                if (!MacroLayerCheck.Get(LayerRegionSource.Get(this)))
                {
                    return LayerBuilder2.Create(SurfacePathBuilder.Build(this, segmentsOfPath, lineWidth, lineSpacing, fillSurfaceRole, drawOrder), null, null);
                }

                // With a role given, a macro layer must be passed segIntersection and throws
                // ArgumentNullException otherwise. Without a role, a missing intersection is
                // derived from segmentsOfPath.
                if (fillSurfaceRole.HasValue)
                {
                    ArgumentNullException.ThrowIfNull(segIntersection, StringTable.GetFormatString(51421));
                }
                else if (segIntersection == null)
                {
                    segIntersection = SurfaceConverter.Convert(segmentsOfPath);
                }

                var sectionGeometry = SurfaceSectionBuilder.Build(this, segIntersection, lineWidth, lineSpacing, fillSurfaceRole, drawOrder);
                return LayerBuilder2.Create(GeometryKeyBuilder.Build(sectionGeometry), segIntersection, sectionGeometry);
            }

            // In this branch a non-macro layer with a role does not throw; a null segIntersection
            // is derived from the point paths and still goes through SurfaceSectionBuilder.
            if (MacroLayerCheck.Get(LayerRegionSource.Get(this)) && fillSurfaceRole.HasValue)
            {
                ArgumentNullException.ThrowIfNull(segIntersection, StringTable.GetFormatString(51421));
            }
            else if (segIntersection == null)
            {
                segIntersection = SurfaceConverter.Convert(segmentsOfPath);
            }

            // The drawOrder argument is ignored here and a constant-derived flag is passed
            // instead.
            var surfaceGeometryD = SurfaceSectionBuilder.Build(this, segIntersection, lineWidth, lineSpacing, fillSurfaceRole, ConstantProvider.GetConstant(0) != 0);
            var micronLayer = LayerBuilder2.Create(GeometryKeyBuilder.Build(surfaceGeometryD), segIntersection, null);
            LayerLinker.Link(micronLayer, surfaceGeometryD);
            return micronLayer;

        }

        private void ApplyFillSettings(SurfaceGeometryD layer, bool isFirstSection, SolidSkinConfig formatPreset, SessionSet layerInfo)
        {
            // A layer flagged by Holder2392 gets no fill entity at all.
            if (Holder2392.Get(layer))
                return;
            // In pattern mode the wall distance is scaled by infill spacing, as spacing × wall
            // distance / NumericConstants(27); otherwise the raw setting is used.
            var wallDistance = PatternModeReader.Get(SingletonHolder2975.GetSettings(layerInfo))
                ? InfillSpacingReader.Get(formatPreset) * WallDistanceReader.Get(SingletonHolder2975.GetSettings(layerInfo)) / ConstantProvider.NumericConstants(27)
                : WallDistanceReader.Get(SingletonHolder2975.GetSettings(layerInfo));
            // double.IsFinite rejects NaN and infinity, so the generator never receives them; the
            // exception stops filling for this layer.
            if (!double.IsFinite(wallDistance) || wallDistance < ConstantProvider.NumericConstants(7))
            {
                throw new InvalidOperationException(StringTable.GetFormatString(51323));
            }
            var pathPoints = EdgeShellPathGenerator.Generate(GeometryHelpers.Get(_helpers), layer,
                PatternAngleReader.Get(PatternSettingsSource.Get(this)), PatternOffsetReader.Get(PatternSettingsSource.Get(this)),
                WidthProvider2.Get(formatPreset), ExtrusionCalculator.Get(this, layerInfo), Holder0693.Get(layerInfo), isFirstSection,
                AlignmentReader.Get(SingletonHolder2975.GetSettings(layerInfo)), wallDistance, Holder3213.Get(SingletonHolder2975.GetSettings(layerInfo)));
            // No paths means no entity, so an empty fill entity is never registered.
            if (pathPoints.Count == 0)
            {
                return;
            }
            foreach (var segments in pathPoints)
            {
                foreach (var segment in segments)
                {
                    // Only segments that pass SegmentFlagReader and whose Holder3462 value equals
                    // NumericConstants(7) get a new value; all others keep what the generator
                    // produced.
                    if (!SegmentFlagReader.Get(segment))
                        continue;
                    if (Holder3462.Get(segment) != ConstantProvider.NumericConstants(7))
                        continue;
                    var plastic = PlasticPropsReader.Get(Holder2763.Get(layerInfo));
                    var plasticTotal = PlasticTotalsCalculator.Get(plastic).Total;
                    // plasticTotal appears squared in the volume, so doubling it cuts the stored
                    // ratio to a quarter. The numerator comes from SettingsDataReader rather than
                    // from plasticTotal.
                    var volume = ExtrusionConfigReader.Get(formatPreset) * SingletonHolder2165.Get(segment) * ConstantProvider.NumericConstants(38) * plasticTotal * plasticTotal / ConstantProvider.NumericConstants(25);
                    Holder2862.Set(segment, SettingsDataReader.Get(plastic).Total / volume);
                }
            }
            // Width and extrusion values are divided by NumericConstants(9) before they reach the
            // entity, while spacing and extrusion config are passed as read.
            var modelFillEntityD = FillEntityFactory.Create(layerInfo, FillEntityIdSource.Create(), (EntityType)ConstantProvider.GetConstant(18),
                FiberContextProvider.Get(this), Holder2493.Get(this), InfillSpacingReader.Get(formatPreset), ExtrusionConfigReader.Get(formatPreset),
                ExtrusionCalculator.Get(this, layerInfo) / ConstantProvider.NumericConstants(9), WidthProvider2.Get(formatPreset) / ConstantProvider.NumericConstants(9));
            FillEntityPaths.Get(modelFillEntityD).AddRange(pathPoints);
            // Passing the field by ref lets AddMacroTemplate create or replace the
            // _modelFillEntities list.
            this.AddMacroTemplate(ref _modelFillEntities, modelFillEntityD, layerInfo);
        }

        /// <summary>
        /// Builds at most one gap infill entity, and only when the contour count exceeds
        /// GetConstant(3) and Holder2392 does not flag the gap surface. The geometry from
        /// Holder3252 is returned either way.
        /// </summary>
        private List<List<List<ScaledPoint>>> AddGapInfills(WallPlanSnapshot wallPlan)
        {
            var context = GapFillResultReader.Get(wallPlan);
            if (GapContourReader.Get(context).Count > ConstantProvider.GetConstant(3) && !Holder2392.Get(GapSurfaceReader.Get(context)))
            {
                var sessionSet = SessionSetReader.Get(wallPlan);
                // Layers whose Holder2493 value is zero use GapWidthReader; every other layer uses
                // Holder3443.
                var gapWidth = Holder2493.Get(this) == 0
                    ? GapWidthReader.Get(SingletonHolder2975.GetSettings(sessionSet))
                    : Holder3443.Get(SingletonHolder2975.GetSettings(sessionSet));
                var lastConnectsMicroLayers = GapInfillFactory.Create(_layerStructFactory, GeometryHelperResolver.Get(_helpers), Holder2763.Get(sessionSet),
                    FiberContextProvider.Get(this), Holder2493.Get(this), Holder1083.Get(SingletonHolder2975.GetSettings(sessionSet), Holder2493.Get(this)),
                    GapInfillPrintReader.Get(SingletonHolder2975.GetSettings(sessionSet)), gapWidth, (EntityType)ConstantProvider.GetConstant(35));
                GapInfillConfigurator.Apply(lastConnectsMicroLayers, context);
                var gapPaths = GeometryKeyBuilder.Build(GapSurfaceReader.Get(context));
                GapInfillAdder.Get(lastConnectsMicroLayers).AddRange(gapPaths);
                GapInfillCollector.Get(lastConnectsMicroLayers).AddRange(GeometryKeyBuilder.Build(GapBoundaryReader.Get(ModelPlanArrayFactory.Get(wallPlan))));
                // The list is created lazily, so _gapInfills stays null until the first gap entity
                // is added.
                _gapInfills ??= new List<IGapInfill>();
                _gapInfills.Add(lastConnectsMicroLayers);
                // Outlines are marked with the same gapPaths that were added to the entity, so the
                // two stay in step.
                GapOutlineMarker.Mark(this, gapPaths);
            }

            return GeometryKeyBuilder.Build(Holder3252.Get(ModelPlanArrayFactory.Get(wallPlan)));
        }

        /// <summary>
        /// Copies wall count, spacing and seam shift, the last divided by NumericConstants(9), and
        /// stores pScale as seForceOverfill. seKeyPressTimestamps is resolved from two distances
        /// that are both divided by NumericConstants(9).
        /// </summary>
        private ModelClassicWallOptions BuildWallOptions(SessionSet seObjectType, bool pScale = false)
        {
            var wallOptions = LayerEndpointFormatter(seObjectType);
            var classicSettings = new ModelClassicWallOptions();
            classicSettings.seInnerShellFrame = wallOptions.WallCount;
            classicSettings.seAssemblyCriteria = wallOptions.WallSpacing;
            classicSettings.seForceOverfill = pScale;
            classicSettings.seSupportBoundary = wallOptions.SeamShift / ConstantProvider.NumericConstants(9);
            classicSettings.seKeyPressTimestamps = Holder4073.Resolve(Holder1083.Get(SingletonHolder2975.GetSettings(seObjectType), Holder2493.Get(this)) / ConstantProvider.NumericConstants(9),
                OffsetHelper.Get(this, seObjectType) / ConstantProvider.NumericConstants(9));
            classicSettings.SetWallWithLimit = wallOptions.SetWallWithLimit;
            return classicSettings;
        }
        
        /// <summary>
        /// Wraps one request, with phase major and wallAmount passes, in a list and resolves it
        /// against contactContext using the caller's session set, token and engine flag.
        /// </summary>
        internal WallPlanSnapshot CreateWallFamily(SessionSet layerInformation, int wallAmount, SurfaceGeometryD contactContext, string major, CancellationToken ct = default, bool engine = false)
        {
            var liveMacroModelSupport = DistanceCalculator2.Get(SingletonHolder2975.GetSettings(layerInformation), Holder2493.Get(this));
            var macroModelCaseContract = new ModelClassicWallFamilyRequest()
            {
                Phase = major,
                DrawPass = wallAmount,
                SeamShellCount = liveMacroModelSupport / ConstantProvider.NumericConstants(9),
                SeamShellDisplacement = Holder4073.Resolve(liveMacroModelSupport / ConstantProvider.NumericConstants(9), PlanningStageHandler.Get(this, layerInformation) / ConstantProvider.NumericConstants(9))
            };

            return ResolveRegionSettings(contactContext, WallFamilyRequestList.Create(macroModelCaseContract), layerInformation,
                ConstantProvider.GetConstant(3) != 0, ct, engine);
        }
        
        /// <summary>
        /// The primary request is always first in the list, and a second request is added only when
        /// gapWallCount exceeds GetConstant(3).
        /// </summary>
        internal WallPlanSnapshot CreateWallFamilies(SurfaceGeometryD solidSurface, long drawIndex,
            int orbitSweepCount, CancellationToken ct = default)
        {
            var macroModelSurfaceDescriptors = new List<ModelClassicWallFamilyRequest>();
            macroModelSurfaceDescriptors.Add(new ModelClassicWallFamilyRequest()
            {
                Phase = StringTable.GetFormatString(52201),
                DrawPass = orbitSweepCount,
                SeamShellCount = drawIndex / ConstantProvider.NumericConstants(9),
                SeamShellDisplacement = Holder4073.Resolve(drawIndex / ConstantProvider.NumericConstants(9), InfillDensityProvider.Get(this, LayerContextProvider.GetSessionSet(this)) / ConstantProvider.NumericConstants(9))
            });
            // When Holder3523 holds, Holder1723's flag, taken as 1 or 0, is compared with
            // GetConstant(3); otherwise GetConstant(3) != 0 decides. If the result is false, the
            // count is the same GetConstant(3) value that the test below checks against, so no
            // second request is added.
            var gapWallCount = (Holder3523.Get(LayerEntityAccessor.Get(this), LayerContextProvider.GetSessionSet(this))
                    ? (Holder1723.Get(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this))) ? 1 : 0) == ConstantProvider.GetConstant(3)
                    : ConstantProvider.GetConstant(3) != 0)
                ? Holder3533.Get(LayerEntityAccessor.Get(this), LayerContextProvider.GetSessionSet(this))
                : ConstantProvider.GetConstant(3);
            if (gapWallCount > ConstantProvider.GetConstant(3))
            {
                var thisGapFrame = DistanceCalculator2.Get(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this)), Holder2493.Get(this));
                macroModelSurfaceDescriptors.Add(new ModelClassicWallFamilyRequest()
                {
                    Phase = StringTable.GetFormatString(52194),
                    DrawPass = gapWallCount,
                    SeamShellCount = thisGapFrame / ConstantProvider.NumericConstants(9),
                    SeamShellDisplacement = Holder4073.Resolve(thisGapFrame / ConstantProvider.NumericConstants(9), PlanningStageHandler.Get(this, LayerContextProvider.GetSessionSet(this)) / ConstantProvider.NumericConstants(9))
                });
            }
            // Unlike CreateWallFamily, this uses the layer's own session set and constant flags
            // for both the third argument and engine.
            return ResolveRegionSettings(solidSurface, macroModelSurfaceDescriptors, LayerContextProvider.GetSessionSet(this),
                ConstantProvider.GetConstant(0) != 0, ct, ConstantProvider.GetConstant(3) != 0);
        }
    }
}
