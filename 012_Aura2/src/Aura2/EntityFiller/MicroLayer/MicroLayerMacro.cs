/*
 * Builds the gap-widened solid area, the combined total solid area and the resolved exterior
 * perimeter for one macro layer of a sliced entity. AddGapsToSolidArea reads _totalSolidArea,
 * keeps the summands that pass an offset test, widens them, shrinks them inward and then
 * round-inflates them. It writes the result into SolidAreaPostGap, and also into the total solid
 * area unless the entity skips that union. RebuildTotalSolidArea concatenates eight area fields
 * into a new total solid area. GenerateInsetXPFirstPart gathers exterior contour paths and milled
 * separator masks, resolves the queued inset perimeter features and stores everything through
 * SetResolvedExerior, invoking the progress callback at the start, after gathering and at the end.
 */
using System.Collections.Concurrent;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using g3;
using Newtonsoft.Json;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        public const int InsetXPFirstPartProgressWorkUnits = 4;
        private const int WorkUnitDivisor = 5;
        private const int MaxCandidateCount = 100;
        private const int GapSampleCount = 10;

        /// <summary>
        /// Keyed by reference identity, so two SessionSet instances that compare equal by value
        /// still get separate entries.
        /// </summary>
        private readonly Dictionary<SessionSet, LayerBuckets> layerDataBySession =
            new Dictionary<SessionSet, LayerBuckets>(ReferenceEqualityComparer.Instance);

        #region Constructors

        public MicroLayerMacro(
            int absoluteZUM,
            int layerIndex,
            int macroLayerIndex,
            LayerEntity layerEntity,
            ILayerStructFactory geometryFact,
            SessionSet sessionSet,
            UtilHelpers helpers,
            IEntityFillerHelperWrapper entityFillerHelper,
            IEntityFillerFactory eff
        )
            : base(
                absoluteZUM,
                layerIndex,
                macroLayerIndex,
                layerEntity,
                geometryFact,
                sessionSet,
                helpers,
                entityFillerHelper,
                eff
            ) { }

        #endregion

        public void AddGapsToSolidArea(CancellationToken cancellationToken = default)
        {
            // Checked before any geometry work so a cancelled job does no offsetting at all.
            cancellationToken.ThrowIfCancellationRequested();
            //adjust resolution
            var unitMicrons = RelativeZMicrons;
            List<List<List<ScaledPoint>>> totalSolidAreaApprox = new List<List<List<ScaledPoint>>>(); //out
            if (_totalSolidArea != null)
            {
                // Test offset is 1.5 times the unit, e.g. a unit of 20 gives 30.0, rounded to 30.
                double offsetToUse = unitMicrons + (unitMicrons * .5d);
                long offsetLong = (long)(Math.Round(offsetToUse));
                //this loop of code analyzes whether regions are BigEnough, and if so, adds their gap
                //each summand needs gap applied, so we gap each summand to full-res-gap, then union it.
                foreach (var summand in _totalSolidArea)
                {
                    // A summand is kept only if offsetting a list copy of it by offsetLong still
                    // leaves a non-empty result; that offset result is only tested and then
                    // discarded.
                    if (Aura.Engine.Util.SafeListExtension.TrueAny(
                            summand.ToList().OffsetScaledPoints(offsetLong, offsetLong)
                        ))
                    {
                        // The summand is copied into its own wrapper list so ExpandFullRes works
                        // on this list and not on the loop's source collection.
                        List<List<List<ScaledPoint>>> summandExpanded = new List<List<List<ScaledPoint>>>
                        {
                            summand.DeepCopy()
                        };
                        summandExpanded.ExpandFullRes();
                        totalSolidAreaApprox.AddRange(summandExpanded);
                    }
                }

                // The inward offset runs once over all accepted summands together, by 5 units,
                // e.g. 100 for a unit of 20. An empty collection becomes an empty list without
                // calling the offset.
                totalSolidAreaApprox =
                    totalSolidAreaApprox.TrueAny() ? totalSolidAreaApprox.OffsetInward(unitMicrons * 5) : new();
            }

            cancellationToken.ThrowIfCancellationRequested();
            // Runs even when _totalSolidArea was null; in that case the list stays empty and the
            // method returns on the next check.
            totalSolidAreaApprox =
                totalSolidAreaApprox.TrueAny()
                    ? totalSolidAreaApprox.ClipperExpandPerimeterPaths(10, inflate: true, roundingMode: ClipperLib.JoinType.jtRound)
                    : new();        
            
            // With no gap area, both the total solid area and SolidAreaPostGap are left as they
            // were.
            if (totalSolidAreaApprox.TrueAny() == false) return;
            // The skip flag only blocks the merge into the total solid area; SolidAreaPostGap
            // below is still set.
            if (!SlicedEntity.SkipUnionToFinalLayer)
            {
                AddToTotalSolidArea(totalSolidAreaApprox);
            }

            // Combines a copy of the surface geometry with the gap area, so the stored surface
            // geometry itself is not passed in.
            SolidAreaPostGap = _entityFillerHelper.CopyOfSurfaceGeometry().CombineClipperPtLists(totalSolidAreaApprox);

            cancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Does NOT remove invalid polyareas! Just removes small holes. Also does NOT add actuator-channel closures
        /// </summary>
        public override void RebuildTotalSolidArea()
        {
            // Eight area sources in a fixed order; any that fail TrueAny are dropped by the next
            // filter.
            var totalItems = new[] {_interconnectedChamberArea, _wetExtractedArea, _totalSolidArea,
                _onlyWhiteOverlapping, _forCombiningInputMask, _fixedCenterColorArea,
                _absorbentChamberArea, _osmoticChamberArea};

            var filteredItems = totalItems.Where(element => element.TrueAny()).ToList();

            List<List<List<ScaledPoint>>> totalSolidAreaExpanded;
            if (filteredItems is { Count: not 0 })
            {
                // A single source is only deep-copied. Several sources are flattened into one
                // polygon list, with no boolean union at this step.
                totalSolidAreaExpanded = filteredItems.Count ==
                                         1
                    ? filteredItems[0].DeepCopy()
                    : filteredItems.DeepCopyAll().SelectMany(x => x).DeepCopy();
            }
            else
            {
                totalSolidAreaExpanded = new List<List<List<ScaledPoint>>>(); //empty
            }
            // Small or invalid areas are removed only when something is present; otherwise an
            // empty list replaces the total.
            SetTotalSolidArea(
                totalSolidAreaExpanded.TrueAny()
                    ? totalSolidAreaExpanded.ClipperRemoveSmallAreasOrInvalid()
                    : new()
            );
        }
        
        
        /// <summary>
        /// Splits each replenish volume with LocalBreakInTwoPieces at breakDistance, flattens the
        /// pieces into one list and drops empty pieces. Null or empty input yields an empty list.
        /// </summary>
        private static List<List<List<ScaledPoint>>> FilterGapsByOffset(
            List<List<List<ScaledPoint>>> replenishVolumes,
            long breakDistance
        )
        {
            OffsetContext breaker = new OffsetContext(); 
            breaker.Offset = breakDistance;

            if (replenishVolumes?.TrueAny() != true)
                return new();
            return replenishVolumes.SelectMany(breaker.LocalBreakInTwoPieces).Where(piece => piece.TrueAny()).ToList();
        }
        
        public void GenerateInsetXPFirstPart(
            CancellationToken cancellationToken = default,
            Action? onWorkUnitCompleted = null,
            Action<AdaptiveWallPlanningStage>? onPlanningStageChanged = null
        )
        {
            cancellationToken.ThrowIfCancellationRequested();
            
            // The first progress tick fires before any geometry is gathered.
            onWorkUnitCompleted?.Invoke();
            
            // Queued tuples of paths, session, wall index and surface geometry, resolved only
            // after all directly usable exterior paths are collected.
            List<(List<List<List<ScaledPoint>>>, SessionSet, int, SurfaceGeometryD)>
                insetPerimeterFeaturesToResolve = new();

            List<List<List<ScaledPoint>>> exteriorResult = new();

            // Only used when the tilted-surface mode slips the contour in the non-adaptive branch.
            var area = NullFilledDefaults.GetDefaultSummableAreaByInstructable(this);
            if (_fillingSettings.UsePerfAdaptiveWall(EntityInstructableType, SessionSet))
            {
                // On the entity's last macro layer the adaptive-wall branch adds no contour paths,
                // so only the milled separator fields below can contribute.
                if (!IsLastMacroLayerOfEntity)
                {
                    // Splits the contour; the regular part is queued for resolution with wall
                    // index -1, and the perf-adaptive part is copied straight into the result.
                    var (regularExt, perfAdaptive) = exteriorContourPerimeter.SeparatePerfAdaptive(
                        _perfAdaptivePerim, true
                    );
                    if (regularExt.TrueAny())
                    {
                        CollectInsetPerimeterFeature(
                            regularExt,
                            EntityInstructableType,
                            SessionSet,
                            -1,
                            insetPerimeterFeaturesToResolve,
                            exteriorResult
                        );
                    }

                    if (perfAdaptive.TrueAny())
                    {
                        exteriorResult.AddRange(perfAdaptive);
                    }
                }
            }
            else
            {
                // The whole contour is queued when the entity is a MicroChannel or this session's
                // inset settings have at least one perimeter. Otherwise it is copied directly, or
                // slipped in tilted-surface mode.
                if (EntityInstructableType == InstructableType.MicroChannel || (_insetsXPlastic
                                                                                .TryGetValue(
                                                                                    SessionSet,
                                                                                    out IInsetXPlastic
                                                                                        insetXPlastic
                                                                                ) && insetXPlastic.PerimeterCount > 0))
                {
                    CollectInsetPerimeterFeature(
                        exteriorContourPerimeter,
                        EntityInstructableType,
                        SessionSet,
                        -1,
                        insetPerimeterFeaturesToResolve,
                        exteriorResult
                    );
                }
                else if (exteriorContourPerimeter.TrueAny())
                {
                    exteriorResult.AddRange(
                        _useTiltedSurfaceMode
                            ? exteriorContourPerimeter.SlipIfUsingTiltedSurface(area)
                            : exteriorContourPerimeter.DeepCopy()
                    );
                }
            }

            // Milled separator fields are appended as raw geometry in every branch, without any
            // resolution step.
            foreach (InternalMask overlappingMask in _discretizedSeparatorMilledFields)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (overlappingMask.RawGeometry.TrueAny())
                {
                    exteriorResult.AddRange(
                        overlappingMask.RawGeometry.DeepCopy()
                    );
                }
            }

            onWorkUnitCompleted?.Invoke();

            cancellationToken.ThrowIfCancellationRequested();

            //resolve what can immediately be resolved
            foreach (
                (
                    List<List<List<ScaledPoint>>> polyInputPaths,
                    SessionSet sessionSet,
                    int wallIndex,
                    SurfaceGeometryD surfacingToUse
                ) in insetPerimeterFeaturesToResolve
            )
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Features are resolved in queue order, each receiving the cancellation token and
                // the planning-stage callback so it can report progress.
                List<List<List<ScaledPoint>>> resolved = ResolveInsetXPPerimeterFeatures(
                    sessionSet,
                    polyInputPaths,
                    wallIndex,
                    cancellationToken,
                    onPlanningStageChanged,
                    surfacingToUse
                );
                cancellationToken.ThrowIfCancellationRequested();
                if (resolved.TrueAny())
                {
                    exteriorResult.AddRange(resolved);
                }
            }

            cancellationToken.ThrowIfCancellationRequested();
            // Receives a plain concatenation of contour, mask and resolved paths, with no union
            // applied here.
            SetResolvedExerior(
                exteriorResult
            );
            
            // The final progress tick fires only after the resolved exterior has been stored.
            onWorkUnitCompleted?.Invoke();

        }
    }
}
