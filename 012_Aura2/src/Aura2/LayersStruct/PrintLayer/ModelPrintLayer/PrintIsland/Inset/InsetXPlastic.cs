/*
 * Holds the wall loops of one print island on one layer and turns them into print blocks in two
 * steps. Prepare orders the loops, moves their seams, trims them and reverses them, and then
 * GenerateBlocksToCollection emits them with a speed and diameter chosen from the layer and the
 * settings. Plain segment loops live in _outers and _inners. Model-path loops in _modelOuters and
 * _modelInners take priority and are handed to a ModelWallEntityD that is built during Prepare.
 * Seams either move to cached marker points that cross this layer's Z, or shift by a random or
 * fixed fraction along each closed loop. Prepare must run first, because
 * GenerateBlocksToCollection reads _preparedPolygons, _preparedPolygonRoles or
 * _preparedModelEntity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Clipper2Lib;

// ReSharper disable once CheckNamespace
namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;

/// <summary>
/// Each instance belongs to one layer: the constructor fixes AbsoluteZUM and LayerIndex, which
/// drive the settings choice, marker matching and loop reversal.
/// </summary>
public sealed class InsetXPlastic : IInsetXPlastic, IGenerateBlocks, IModelEntityPreparationD
{
    /// <summary>
    /// Factor between Position coordinates and scaled integer coordinates: ConvertTo3DPoint
    /// multiplies by it, and GenerateBlocksToCollection divides the layer height by it.
    /// </summary>
    private static readonly double UnitScale = ConstantProvider.NumericConstants(9);
    /// <summary>
    /// These two tolerances, in scaled units, are used by IsSameLoop: the first bounds the
    /// difference between loop centres on each axis, the second the difference between perimeters.
    /// </summary>
    private static readonly long SummaryCenterTolerance = ConstantProvider.GetConstant(2);
    private static readonly long SummaryPerimeterTolerance = ConstantProvider.GetConstant(45);
    /// <summary>
    /// Bounds passed to RandomNumberGenerator.GetInt32 for the two Random seeds in
    /// PreparePseudorandomSemiUnitPayload; the upper bound is exclusive.
    /// </summary>
    private static readonly int SeedMinValue = ConstantProvider.GetConstant(188);
    private static readonly int SeedMaxValue = ConstantProvider.GetConstant(85);

    private readonly ISEMPPPlastic _ppSetsWrapper;
    private readonly SessionSet _sessionSet;
    private readonly PolygonOptimizer _polygonOptimizerWrapper;

    /// <summary>
    /// Set only by PrepareModel and cleared at the start of Prepare; GenerateBlocksToCollection
    /// throws if model paths exist and this is still null.
    /// </summary>
    private ModelWallEntityD? _preparedModelEntity;
    /// <summary>
    /// Result of Prepare or SetPrepared: one segment list per loop, with inners placed before
    /// outers by Prepare.
    /// </summary>
    private List<List<Segment>>? _preparedPolygons;
    /// <summary>
    /// Runs parallel to _preparedPolygons with one role per loop at the same index; it stays null
    /// until Prepare or SetPrepared has run.
    /// </summary>
    private List<PolygonRoleType> _preparedPolygonRoles = null!;

    /// <summary>
    /// Each list holds groups of paths, and each path is a list of segments; role fingerprints and
    /// closest-start lookups use only the last group.
    /// </summary>
    private readonly List<List<List<Segment>>> _outers;
    private readonly List<List<List<Segment>>> _inners;
    private readonly List<List<List<ModelPathSegmentD>>> _modelOuters;
    private readonly List<List<List<ModelPathSegmentD>>> _modelInners;

    public ModelWallEntityD? PreparedModelEntity => _preparedModelEntity;
    public IReadOnlyList<List<Segment>>? PreparedPolygons => _preparedPolygons;
    public List<List<List<Segment>>> Outers => _outers;
    public List<List<List<Segment>>> Inners => _inners;
    public List<List<List<ModelPathSegmentD>>> ModelOuters => _modelOuters;
    public List<List<List<ModelPathSegmentD>>> ModelInners => _modelInners;
    public bool IsLocalThicknessAdapted { get; set; }
    /// <summary>
    /// Stays -1 until assigned; it is copied onto the model entity and the builder when blocks are
    /// emitted.
    /// </summary>
    public int CurlObjectId { get; set; } = -1;
    public long AbsoluteZUM { get; private set; }
    public int LayerIndex { get; private set; }
    public long LayerHeightUM { get; set; }

    /// <summary>
    /// Layer 0 uses the rotated segment step. Other layers split the model width over the local
    /// adaptation frames, so a width of 400 with 4 frames gives 100. Each divisor and each result
    /// is kept at least 1, so callers never divide by zero.
    /// </summary>
    private long GetModelWidthUMOrStepUM()
    {
        var settings = _sessionSet.GetSettings();

        if (LayerIndex == 0)
        {
            return Math.Max(1, settings.RotatedSegmentStepUM());
        }

        return Math.Max(1, settings.ModelWidthUM() / Math.Max(1, settings.LocalAdaptationFramesCount()));
    }

    /// <summary>
    /// Scales speed by layer height over the step from GetModelWidthUMOrStepUM: a height of 200
    /// over a step of 100 gives 2.0. Without a positive layer height the factor is 1 and speed is
    /// unchanged.
    /// </summary>
    private double GetStepTimeModifier()
    {
        if (LayerHeightUM <= 0) return 1d;
        var stepUM = GetModelWidthUMOrStepUM();
        return (double)LayerHeightUM / (double)stepUM;
    }

    /// <summary>
    /// Starts with all four path lists empty and nothing prepared.
    /// </summary>
    public InsetXPlastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
    {
        _sessionSet = sessionSet;
        LayerIndex = layerIndex;

        _outers = new List<List<List<Segment>>>();
        _inners = new List<List<List<Segment>>>();

        _polygonOptimizerWrapper = polygonOptimizerWrapper;

        _ppSetsWrapper = sessionSet.Plastic();
        _modelOuters = new List<List<List<ModelPathSegmentD>>>();
        _modelInners = new List<List<List<ModelPathSegmentD>>>();

        AbsoluteZUM = absoluteZUM;
    }

    /// <summary>
    /// Emits what Prepare left behind: the model entity when model paths exist, otherwise the
    /// prepared loops. With neither, it does nothing.
    /// </summary>
    public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1d, GenerationService? generationData = null, CancellationToken token = default)
    {
        if (_modelOuters.TrueAny() || _modelInners.TrueAny())
        {
            // Model paths can only be emitted by a builder that also implements
            // IModelPathPolygonEmitterD, and only after PrepareModel has stored the entity.
            if (collectionBuilder is not IModelPathPolygonEmitterD builder)
                throw new InvalidOperationException();
            if (_preparedModelEntity == null)
                throw new InvalidOperationException();

            // The curl id is copied onto both the entity and the builder before Move, so the
            // blocks emitted from here carry it.
            _preparedModelEntity.CurlObjectId = CurlObjectId;
            var lastModelPoint = builder.CurrentModelPoint;
            collectionBuilder.SetCurlObjectId(CurlObjectId);
            _preparedModelEntity.Move(builder, ref lastModelPoint, timeCoefficient, token);
            return;
        }

        // The segment branch needs prepared loops; with none, the call returns without emitting
        // anything.
        if (!_preparedPolygons.TrueAny())
            return;

        var settings = _sessionSet.GetSettings();
        var perimeterOrderMode = settings.PerimeterOrderMode();
        double speed;
        int diameter;

        // Without a raft or support interface, the first-layer speed depends on whether a brim or
        // skirt is printed. For non-negative counts, the bitwise OR is non-zero exactly when
        // either count is non-zero.
        if (!settings.HasRaft() && !settings.HasSupportInterface())
        {
            if (collectionBuilder.LayerIndex == 0)
            {
                speed = (settings.BrimLoopsCount() | settings.SkirtLoopsCount()) > 0
                    ? settings.FirstLayerSpeedWithBrim()
                    : settings.FirstLayerSpeedWithoutBrim();
                diameter = settings.GetDiameter();
            }
            else
            {
                speed = settings.PerimeterSpeed();
                diameter = settings.GetPerimeterDiameter();
            }
        }
        else if (collectionBuilder.LayerIndex == 0)
        {
            speed = settings.FirstLayerSpeed();
            diameter = settings.GetDiameter();
        }
        else
        {
            speed = settings.PerimeterSpeed();
            diameter = settings.GetPerimeterDiameter();
        }

        // The diameter is scaled by timeCoefficient and truncated, so 400 times 0.5 gives 200.
        diameter = (int)(diameter * timeCoefficient);
        speed *= GetStepTimeModifier();
        var layerHeightMM = LayerHeightUM > 0 ? LayerHeightUM / UnitScale : 0d;

        // Any non-zero perimeter order mode emits the loops without roles. Mode 0 passes the role
        // list, which is index-aligned with the loops.
        if (perimeterOrderMode != 0)
        {
            collectionBuilder.AddInsetPolygons(_ppSetsWrapper, _preparedPolygons!, speed, diameter, 0d, layerHeightMM);
            return;
        }

        collectionBuilder.AddInsetPolygons(_ppSetsWrapper, _preparedPolygons!, _preparedPolygonRoles, speed, diameter, layerHeightMM);
    }

    #region Prepare method

    /// <summary>
    /// A cheap fingerprint of a loop: the integer mean of the segment start points, the segment
    /// count, and the sum of the truncated segment lengths.
    /// </summary>
    internal struct PolylineSummary
    {
        public long CenterX;
        public long CenterY;
        public int PointCount;
        public long Perimeter;
    }

    /// <summary>
    /// Closest point found by PrepareNearestLineIndex. Index is the segment, MinDistance holds the
    /// projection parameter along that segment in 0..1, and Distance holds the actual distance to
    /// the target.
    /// </summary>
    internal class NearestHit
    {
        public ScaledPoint Point { get; set; }
        public int Index { get; set; }
        public double MinDistance { get; set; }
        public double Distance { get; set; }
    }

    /// <summary>
    /// Parameter is the clamped position along the segment: 0 at Start and 1 at End.
    /// </summary>
    internal class SegmentProjection
    {
        public ScaledPoint Point { get; set; }
        public double Parameter { get; set; }
    }

    public bool HasModelPaths => _modelOuters.TrueAny() || _modelInners.TrueAny();

    /// <summary>
    /// Returns the preferred start point from the last inner group, or else from the last outer
    /// group; with no model paths, the input point comes back unchanged.
    /// </summary>
    public ModelPathPointD GetClosestModelStartPoint(ModelPathPointD point, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        var wrapPrepare = new ModelWallPathPreparationD();

        if (_modelInners.TrueAny())
            return wrapPrepare.GetClosestStartPoint(_modelInners.Last(), point);

        if (_modelOuters.TrueAny())
            return wrapPrepare.GetClosestStartPoint(_modelOuters.Last(), point);

        return point;
    }

    /// <summary>
    /// Builds a fresh ModelWallEntityD from the current model paths and lets it prepare against the
    /// builder, which advances position. It then keeps the entity for GenerateBlocksToCollection
    /// and returns whatever the entity's Prepare returned.
    /// </summary>
    public double PrepareModel(IModelPathPolygonEmitterD modelBuilder, ref ModelPathPointD position, CancellationToken token)
    {
        var modelEntity = new ModelWallEntityD(
            _sessionSet,
            new ModelWallPathPreparationD(),
            EntityType.Outer,
            AbsoluteZUM,
            LayerIndex)
        {
            LayerHeightUM = LayerHeightUM,
            IsLocalThicknessAdapted = IsLocalThicknessAdapted,
        };

        // AddRange copies references, so the entity shares the group lists with this instance.
        modelEntity.OutersPathes.AddRange(ModelOuters);
        modelEntity.InnersPathes.AddRange(ModelInners);

        var prepareDuration = modelEntity.Prepare(modelBuilder, ref position, token);
        _preparedModelEntity = modelEntity;
        return prepareDuration;
    }

    #endregion

    #region Usual methods

    /// <summary>
    /// Model paths win over segment loops. For segment loops, this optimizes inners and then outers
    /// into _preparedPolygons and tags each loop with a role. It then moves seams by marker or by
    /// shift, trims and reverses the loops, and returns the builder's result. The optimizer calls,
    /// or the model entity, advance lastPointRef.
    /// </summary>
    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
    {
        // Cleared first so that a stale entity from an earlier run cannot be emitted when this run
        // takes the segment branch.
        _preparedModelEntity = null;

        if (_modelOuters.TrueAny() || _modelInners.TrueAny())
        {
            if (collectionBuilder is not IModelPathPolygonEmitterD modelCollection)
                throw new InvalidOperationException();

            // The point is converted to the model-path type for the entity and converted back
            // afterwards, so the caller gets the end point in either branch.
            var lastModelPoint = lastPointRef.ToModelPathPoint();
            var metapoint = PrepareModel(
                modelCollection,
                ref lastModelPoint,
                cancellationToken);

            lastPointRef = lastModelPoint.FromModelPathPoint();
            return metapoint;
        }

        // With nothing to prepare, _preparedPolygons keeps its previous value and 0 is returned.
        if (!_outers.TrueAny() && !_inners.TrueAny())
            return 0d;

        var absoluteZ = AbsoluteZUM;
        var settings = _sessionSet.GetSettings();
        var perimeterOrderMode = settings.PerimeterOrderMode();
        int diameter;
        int snapDistance;
        long maxSnapDistance;

        // Layer 0 uses the first-layer seam snap distance both as the optimizer snap and as the
        // marker match radius; other layers use the normal seam snap distance for both.
        if (LayerIndex == 0)
        {
            diameter = settings.GetDiameter();
            snapDistance = settings.FirstLayerSeamSnapDistance();
            maxSnapDistance = settings.FirstLayerSeamSnapDistance();
        }
        else
        {
            diameter = settings.GetPerimeterDiameter();
            snapDistance = settings.SeamSnapDistance();
            maxSnapDistance = settings.SeamSnapDistance();
        }

        _preparedPolygons = new List<List<Segment>>();

        // Fingerprints come from the last group of each list and are taken before optimization, so
        // roles can be matched back after the optimizer has reordered or rebuilt the loops.
        var outerMetadata = PrepareSegmentsMetaInfo(_outers, false);
        var innerMetadata = PrepareSegmentsMetaInfo(_inners, false);

        // Inners are optimized first and share lastPointRef with the outer call, so the outer
        // ordering starts from where the inner ordering ended.
        var optimizedInners = _polygonOptimizerWrapper.OptimizePolygons(_inners.GetReverse(), ref lastPointRef, snapDistance);
        var optimizedOuters = _polygonOptimizerWrapper.OptimizePolygons(_outers.GetReverse(), ref lastPointRef, snapDistance);

        // Roles are appended in the same order as the loops, which keeps the two lists
        // index-aligned; a loop that matches no fingerprint gets None.
        _preparedPolygonRoles = new List<PolygonRoleType>();

        if (optimizedInners.TrueAny())
        {
            _preparedPolygons.AddRange(optimizedInners);
            foreach (var polygon in optimizedInners)
                _preparedPolygonRoles.Add(DetermineRole(polygon, outerMetadata, innerMetadata));
        }

        if (optimizedOuters.TrueAny())
        {
            _preparedPolygons.AddRange(optimizedOuters);
            foreach (var polygon in optimizedOuters)
                _preparedPolygonRoles.Add(DetermineRole(polygon, outerMetadata, innerMetadata));
        }

        if (perimeterOrderMode != 0)
            return FinishPolygons(collectionBuilder, diameter, snapDistance);

        // Only cached curl markers with a Marker set and the default PartType serve as seam
        // targets; a null cache becomes an empty list.
        var cachedData = collectionBuilder.GetCachedCurlData();
        var data = cachedData?.Where(marker => marker?.Marker != null && marker.PartType == default).ToList();

        if (data == null)
        {
            data = new List<MarkerPartData>();
        }

        var needRandomSeamStart = settings.NeedRandomSeamStart();
        var needSeamDistribution = settings.NeedSeamDistribution();

        // There are four outcomes. No markers and no random options only trims and reverses. No
        // markers with a random option takes the pseudorandom shift. Markers without random
        // options snap seams to the markers below. Markers with a random option skip the markers
        // and only trim and reverse.
        if (!data.Any() && !needRandomSeamStart && !needSeamDistribution)
            return FinishPolygons(collectionBuilder, diameter, snapDistance);

        if (!data.Any())
            return PreparePseudorandomSemiUnitPayload(collectionBuilder, diameter, snapDistance);

        // handled ensures each loop is moved by at most one marker: the first one whose point lies
        // near it.
        if (!needRandomSeamStart && !needSeamDistribution)
        {
            var handled = new bool[_preparedPolygons.Count];

            foreach (var marker in data)
            {
                // Each marker is a 3D polyline, and it only affects this layer if its Z range
                // covers AbsoluteZUM.
                var points = marker.Positions.Select(ConvertTo3DPoint).ToList();

                if (!points.Any())
                    continue;

                var sorted = points.OrderBy(point => point.Z).ToList();

                if (absoluteZ < sorted.First().Z || absoluteZ > sorted.Last().Z)
                    continue;

                // When no sample sits exactly at this Z, FirstOrDefault returns the default point.
                // The all-zero pattern treats that as a miss, and the point is then interpolated
                // between the samples around this Z.
                var exactPoint = sorted.FirstOrDefault(point => point.Z == absoluteZ);
                var seamPoint = exactPoint is { X: 0, Y: 0, Z: 0 }
                    ? InterpolatePointOnZ(sorted, absoluteZ)
                    : exactPoint;

                var isNearPath = false;

                // A marker is used only if its point lies within maxSnapDistance of some closed
                // loop. In that case, every unhandled closed loop within that distance has its
                // seam moved to the point.
                foreach (var polygon in _preparedPolygons)
                {
                    if (!IsClosedLoop(polygon))
                        continue;

                    // Z is zeroed so that projection and distance are measured against the loop at
                    // Z 0 rather than at the layer height.
                    seamPoint.Z = 0;
                    var hit = PrepareNearestLineIndex(polygon, seamPoint);

                    if (hit == null)
                        continue;

                    var dx = hit.Point.X - seamPoint.X;
                    var dy = hit.Point.Y - seamPoint.Y;

                    // Distance is measured in XY from the marker point to the projected hit; the
                    // negated comparison also skips a NaN distance.
                    if (!(Math.Sqrt((double)dx * dx + (double)dy * dy) <= maxSnapDistance))
                        continue;

                    isNearPath = true;
                    break;
                }

                if (isNearPath)
                    MoveSeamsToPoint(handled, seamPoint, maxSnapDistance);
            }
        }
        else
        {
            // When markers are present but a random or distribution option is on, the markers are
            // not applied; the loops are only trimmed and reversed.
            TrimAndReversePolygons(snapDistance);
            return collectionBuilder.BuildResult(_preparedPolygons, diameter);
        }

        return FinishPolygons(collectionBuilder, diameter, snapDistance);
    }

    /// <summary>
    /// Shifts each closed loop's seam by a fraction of its length, then trims the closed loops and
    /// reverses every loop. The start shift is either a fresh random value per loop or the fixed
    /// setting. The distribution shift is LayerIndex times either a random value or the fixed
    /// setting. For example, a random start of 0.3 plus layer 5 times a fixed 0.1 gives 0.8 of the
    /// loop length.
    /// </summary>
    private double PreparePseudorandomSemiUnitPayload(IPPBlocksCollectionBuilder collectionBuilder, int diameter, int snapDistance)
    {
        var settings = _sessionSet.GetSettings();
        var needRandomSeamStart = settings.NeedRandomSeamStart();
        var seamStartPosition = settings.SeamStartPosition();
        var seamStartShift = settings.SeamStartShift();
        var needSeamDistribution = settings.NeedSeamDistribution();
        var seamDistributionPosition = settings.SeamDistributionPosition();
        var seamDistributionShift = settings.SeamDistributionShift();

        // Two different seeds give the start shift and the distribution shift their own sequences;
        // the second seed is redrawn until it differs from the first.
        var firstSeed = RandomNumberGenerator.GetInt32(SeedMinValue, SeedMaxValue);
        int secondSeed;

        do
        {
            secondSeed = RandomNumberGenerator.GetInt32(SeedMinValue, SeedMaxValue);
        }
        while (secondSeed == firstSeed);

        var random = new Random(firstSeed);
        var second = new Random(secondSeed);

        // When the random modes are used, loops draw from the generators in list order, so loop i
        // gets the i-th value of each sequence.
        for (var i = 0; i < _preparedPolygons!.Count; i++)
        {
            var polygon = _preparedPolygons[i];
            var shift = 0d;

            if (needRandomSeamStart)
            {
                if (seamStartPosition == SeamStartPositionType.Random)
                    shift += random.NextDouble();
                else if (seamStartPosition == SeamStartPositionType.Fixed)
                    shift += seamStartShift;
            }

            if (needSeamDistribution)
            {
                if (seamDistributionPosition == SeamDistributionPositionType.Random)
                    shift += LayerIndex * second.NextDouble();
                else if (seamDistributionPosition == SeamDistributionPositionType.Fixed)
                    shift += LayerIndex * seamDistributionShift;
            }

            var isClosed = IsClosedLoop(polygon);

            // Only the fractional part counts, so a shift of 2.3 moves the seam 0.3 of the way
            // along the loop.
            if (isClosed && (needRandomSeamStart || needSeamDistribution))
                MoveSeamAlongPath(polygon, Fraction(shift));

            if (isClosed)
                _polygonOptimizerWrapper.TrimPolygon(ref polygon, snapDistance, _sessionSet.GetSettings().GetOffset());

            // Every loop, closed or open, is reversed with this layer's Z before building.
            polygon.ReverseLoop(AbsoluteZUM);
            _preparedPolygons[i] = polygon;
        }

        return collectionBuilder.BuildResult(_preparedPolygons, diameter);
    }

    /// <summary>
    /// Shared tail of most Prepare paths: trim and reverse the loops, then let the builder turn
    /// them into its result.
    /// </summary>
    private double FinishPolygons(IPPBlocksCollectionBuilder collectionBuilder, int diameter, int snapDistance)
    {
        TrimAndReversePolygons(snapDistance);
        return collectionBuilder.BuildResult(_preparedPolygons!, diameter);
    }

    /// <summary>
    /// Works in place on _preparedPolygons and writes each list back at its index, because
    /// TrimPolygon takes it by ref and may replace it.
    /// </summary>
    private void TrimAndReversePolygons(int snapDistance)
    {
        for (var i = 0; i < _preparedPolygons!.Count; i++)
        {
            var polygon = _preparedPolygons[i];

            if (IsClosedLoop(polygon))
                _polygonOptimizerWrapper.TrimPolygon(ref polygon, snapDistance, _sessionSet.GetSettings().GetOffset());

            polygon.ReverseLoop(AbsoluteZUM);
            _preparedPolygons[i] = polygon;
        }
    }

    /// <summary>
    /// Marker-based seam snapping that records whether any marker moved a seam. Either way, the
    /// loops end up trimmed and reversed before building.
    /// </summary>
    private double PrepareWithCurlData(IPPBlocksCollectionBuilder collectionBuilder, int diameter, int snapDistance, long maxSnapDistance, List<MarkerPartData> curlData, long absoluteZ)
    {
        var moved = false;
        var handled = new bool[_preparedPolygons!.Count];

        foreach (var marker in curlData)
        {
            var points = marker.Positions.Select(ConvertTo3DPoint).ToList();

            if (!points.Any())
                continue;

            var sorted = points.OrderBy(point => point.Z).ToList();

            if (absoluteZ < sorted.First().Z || absoluteZ > sorted.Last().Z)
                continue;

            var exactPoint = sorted.FirstOrDefault(point => point.Z == absoluteZ);
            var seamPoint = exactPoint is { X: 0, Y: 0, Z: 0 }
                ? InterpolatePointOnZ(sorted, absoluteZ)
                : exactPoint;

            var isNearPath = false;

            foreach (var polygon in _preparedPolygons)
            {
                if (!IsClosedLoop(polygon))
                    continue;

                exactPoint.Z = 0;
                var hit = PrepareNearestLineIndex(polygon, exactPoint);

                if (hit != null && hit.Distance <= maxSnapDistance)
                {
                    isNearPath = true;
                    break;
                }
            }

            if (isNearPath)
            {
                MoveSeamsToPoint(handled, seamPoint, maxSnapDistance);
                moved = true;
            }
        }

        // When a seam moved, the loops are trimmed and reversed here and built directly; otherwise
        // FinishPolygons does both steps.
        if (moved)
            TrimAndReversePolygons(snapDistance);

        if (!moved)
            return FinishPolygons(collectionBuilder, diameter, snapDistance);

        return collectionBuilder.BuildResult(_preparedPolygons, diameter);
    }

    /// <summary>
    /// For every closed loop not yet handled, finds the nearest point to seamPoint. If that point
    /// is within maxDistance, the loop is rotated to start there and marked as handled.
    /// </summary>
    private void MoveSeamsToPoint(bool[] handled, ScaledPoint seamPoint, long maxDistance)
    {
        for (var i = 0; i < _preparedPolygons!.Count; i++)
        {
            if (handled[i])
                continue;

            var polygon = _preparedPolygons[i];

            if (!IsClosedLoop(polygon))
                continue;

            seamPoint.Z = 0;
            var hit = PrepareNearestLineIndex(polygon, seamPoint);

            if (hit != null && hit.Distance <= maxDistance)
            {
                // hit.MinDistance holds the projection parameter, so the split lands at the
                // projected point on that segment.
                MoveSegment(polygon, hit.Index, hit.MinDistance);
                handled[i] = true;
                _preparedPolygons[i] = polygon;
            }
        }
    }

    /// <summary>
    /// A square with corners 0,0 10,0 10,10 0,10 gives centre 5,5, count 4 and perimeter 40. Each
    /// length is truncated, so the perimeter can fall short by up to one unit per segment.
    /// </summary>
    private static PolylineSummary Summarize(List<Segment> path)
    {
        long sumX = 0;
        long sumY = 0;
        long perimeter = 0;
        var count = 0;

        foreach (var segment in path)
        {
            sumX += segment.Start.X;
            sumY += segment.Start.Y;
            count++;

            var dx = segment.End.X - segment.Start.X;
            var dy = segment.End.Y - segment.Start.Y;
            perimeter += (long)Math.Sqrt((double)(dx * dx + dy * dy));
        }

        return new PolylineSummary
        {
            CenterX = count > 0 ? sumX / count : 0,
            CenterY = count > 0 ? sumY / count : 0,
            PointCount = count,
            Perimeter = perimeter,
        };
    }

    /// <summary>
    /// takeFirst picks the first group and otherwise the last one. Empty paths are skipped, so the
    /// list may be shorter than the group.
    /// </summary>
    private static List<PolylineSummary> PrepareSegmentsMetaInfo(List<List<List<Segment>>> groups, bool takeFirst)
    {
        var summaries = new List<PolylineSummary>();

        if (groups == null || !groups.TrueAny())
            return summaries;

        var group = takeFirst ? groups[0] : groups[groups.Count - 1];

        if (group == null || !group.TrueAny())
            return summaries;

        foreach (var path in group)
        {
            if (path != null && path.Count != 0)
                summaries.Add(Summarize(path));
        }

        return summaries;
    }

    /// <summary>
    /// All four checks must hold: centres within SummaryCenterTolerance on each axis, perimeters
    /// within SummaryPerimeterTolerance, and exactly equal segment counts. A loop whose segment
    /// count changed therefore never matches.
    /// </summary>
    private static bool IsSameLoop(PolylineSummary first, PolylineSummary second)
    {
        return Math.Abs(first.CenterX - second.CenterX) <= SummaryCenterTolerance
               && Math.Abs(first.CenterY - second.CenterY) <= SummaryCenterTolerance
               && Math.Abs(first.Perimeter - second.Perimeter) <= SummaryPerimeterTolerance
               && first.PointCount == second.PointCount;
    }

    /// <summary>
    /// Outer fingerprints are checked first, so a loop that matches both sets is tagged Outer.
    /// </summary>
    private static PolygonRoleType DetermineRole(List<Segment> path, List<PolylineSummary> outerSummaries, List<PolylineSummary> innerSummaries)
    {
        if (path == null || path.Count == 0)
            return PolygonRoleType.None;

        var summary = Summarize(path);

        if (outerSummaries.Any(other => IsSameLoop(summary, other)))
            return PolygonRoleType.Outer;

        if (innerSummaries.Any(other => IsSameLoop(summary, other)))
            return PolygonRoleType.Inner;

        return PolygonRoleType.None;
    }

    /// <summary>
    /// Applies the same filter that Prepare uses on cached markers and flattens all their positions
    /// into scaled 3D points.
    /// </summary>
    private static List<ScaledPoint> CollectCurlPoints(List<MarkerPartData> curlData)
    {
        var points = new List<ScaledPoint>();

        foreach (var data in curlData)
        {
            if (data?.Marker == null || data.PartType != default)
                continue;

            foreach (var position in data.Positions)
                points.Add(ConvertTo3DPoint(position));
        }

        return points;
    }

    /// <summary>
    /// Each coordinate is multiplied by UnitScale and truncated toward zero.
    /// </summary>
    private static ScaledPoint ConvertTo3DPoint(Position position)
    {
        return new ScaledPoint(
            (long)(position.X * UnitScale),
            (long)(position.Y * UnitScale),
            (long)(position.Z * UnitScale));
    }

    /// <summary>
    /// Walks consecutive pairs of a Z-sorted list and linearly interpolates X and Y at targetZ. For
    /// example, points at Z 100 with X 0 and at Z 300 with X 1000 give X 500 at Z 200. If no pair
    /// brackets targetZ, the last point is returned.
    /// </summary>
    public static ScaledPoint InterpolatePointOnZ(List<ScaledPoint> sortedList, long targetZ)
    {
        for (var i = 0; i < sortedList.Count - 1; i++)
        {
            var point = sortedList[i];
            var upperPoint = sortedList[i + 1];

            if (targetZ < point.Z)
                continue;

            if (targetZ > upperPoint.Z)
                continue;

            if (targetZ == point.Z)
                return point;

            if (targetZ == upperPoint.Z)
                return upperPoint;

            var factor = (double)(targetZ - point.Z) / (double)(upperPoint.Z - point.Z);
            var interpolatedX = (long)(point.X + (upperPoint.X - point.X) * factor);
            var interpolatedY = (long)(point.Y + (upperPoint.Y - point.Y) * factor);

            return new ScaledPoint(interpolatedX, interpolatedY, targetZ);
        }

        return sortedList[sortedList.Count - 1];
    }

    /// <summary>
    /// Projects targetPoint onto every segment and keeps the closest one. On a tie the earlier
    /// segment wins, because only a strictly smaller distance replaces it. A null or empty path
    /// returns null.
    /// </summary>
    private static NearestHit? PrepareNearestLineIndex(List<Segment> outerSegments, ScaledPoint targetPoint)
    {
        if (outerSegments is not { Count: > 0 })
            return null;

        NearestHit? nearestLineIndex = null;
        var minDistance = double.MaxValue;

        for (var i = 0; i < outerSegments.Count; i++)
        {
            var projection = ProjectPointOntoSegment(outerSegments[i], targetPoint);
            var distance = CalculateEuclideanDistance(targetPoint, projection.Point);

            if (!(distance < minDistance))
                continue;

            minDistance = distance;
            nearestLineIndex = new NearestHit
            {
                Point = projection.Point,
                Index = i,
                MinDistance = projection.Parameter,
                Distance = distance,
            };
        }

        return nearestLineIndex;
    }

    /// <summary>
    /// A projection in 3D with the parameter clamped to 0..1. Segment 0,0,0 to 10,0,0 and point
    /// 4,3,0 give parameter 0.4 and point 4,0,0, and a point beyond End clamps to End. A
    /// zero-length segment projects to its start.
    /// </summary>
    private static SegmentProjection ProjectPointOntoSegment(Segment segment, ScaledPoint point)
    {
        var startPoint = segment.Start;
        var endPoint = segment.End;

        double segmentX = endPoint.X - startPoint.X;
        double segmentY = endPoint.Y - startPoint.Y;
        double segmentZ = endPoint.Z - startPoint.Z;

        var segmentLengthSquared = segmentX * segmentX + segmentY * segmentY + segmentZ * segmentZ;

        if (segmentLengthSquared == 0d)
        {
            return new SegmentProjection
            {
                Point = startPoint,
                Parameter = 0d,
            };
        }

        var projectionScalar = ((point.X - startPoint.X) * segmentX + (point.Y - startPoint.Y) * segmentY + (point.Z - startPoint.Z) * segmentZ) /
                               segmentLengthSquared;

        var clampedScalar = Math.Max(0d, Math.Min(1d, projectionScalar));

        var projectedX = startPoint.X + clampedScalar * segmentX;
        var projectedY = startPoint.Y + clampedScalar * segmentY;
        var projectedZ = startPoint.Z + clampedScalar * segmentZ;

        return new SegmentProjection
        {
            Point = new ScaledPoint(projectedX, projectedY, projectedZ),
            Parameter = clampedScalar,
        };
    }

    /// <summary>
    /// The fractional part taken toward minus infinity: 2.3 gives 0.3 and -0.25 gives 0.75.
    /// </summary>
    private static double Fraction(double value)
    {
        return value - Math.Floor(value);
    }

    /// <summary>
    /// A loop counts as closed when the first segment's start equals the last segment's end; null
    /// or empty paths count as open.
    /// </summary>
    private static bool IsClosedLoop(List<Segment> path)
    {
        if (path != null && path.Count > 0)
            return path[0].Start == path[path.Count - 1].End;

        return false;
    }

    /// <summary>
    /// The length in XY only; Z is ignored.
    /// </summary>
    private static double SegmentLength2D(Segment segment)
    {
        var dx = (double)segment.End.X - (double)segment.Start.X;
        var dy = (double)segment.End.Y - (double)segment.Start.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Rounds to the nearest integer and sets Z to 0, so every split point lies on the plane.
    /// </summary>
    private static ScaledPoint InterpolatePoints(ScaledPoint v1, ScaledPoint v2, double scale)
    {
        var x = (long)Math.Round(v1.X + (v2.X - v1.X) * scale);
        var y = (long)Math.Round(v1.Y + (v2.Y - v1.Y) * scale);
        return new ScaledPoint(x, y, 0L);
    }

    /// <summary>
    /// Moves the seam to the point at the given fraction of the loop's XY length. Segment lengths
    /// 10, 20 and 30 with fraction 0.5 give a target of 30, reached at the end of the second
    /// segment with ratio 1, so the loop is rotated to start at the third segment. A zero fraction
    /// or a zero total length leaves the loop unchanged.
    /// </summary>
    private static void MoveSeamAlongPath(List<Segment> path, double fraction)
    {
        var segmentCount = path.Count;

        if (segmentCount == 0)
            return;

        if (fraction == 0d)
            return;

        var totalLength = 0d;

        for (var i = 0; i < segmentCount; i++)
        {
            totalLength += SegmentLength2D(path[i]);
        }

        if (totalLength <= 0d)
            return;

        var targetLength = totalLength * fraction;
        var accumulated = 0d;
        var length = 0d;
        var index = 0;

        for (; index < segmentCount; index++)
        {
            length = SegmentLength2D(path[index]);

            if (accumulated + length >= targetLength) break;
            accumulated += length;
        }

        // If the accumulated lengths never reach the target, the loop is left unchanged.
        if (index >= segmentCount) return;

        var ratio = length <= 0d ? 0d : (targetLength - accumulated) / length;
        MoveSegment(path, index, ratio);
    }

    /// <summary>
    /// Splits the segment at ratio and rotates the path so it starts at the split point and ends
    /// with the segment's first half. Segments A, B, C split at B become B2, C, A, B1, which is one
    /// segment more. A split at either end of a segment only rotates the path.
    /// </summary>
    private static void MoveSegment(
        List<Segment> path,
        int segmentIndex,
        double ratio)
    {
        var segmentCount = path.Count;
        if (segmentCount == 0 ||
            segmentIndex < 0 ||
            segmentIndex >= segmentCount)
        {
            return;
        }

        ratio = Math.Max(0d, Math.Min(1d, ratio));

        var currentSegment = path[segmentIndex];
        var splitPoint = InterpolatePoints(currentSegment.Start, currentSegment.End, ratio);

        if (splitPoint == currentSegment.Start)
        {
            MoveLastPointToFirst(path, segmentIndex);
            return;
        }

        if (splitPoint == currentSegment.End)
        {
            // A split at the end of the last segment wraps to index 0, where MoveLastPointToFirst
            // leaves the path unchanged.
            MoveLastPointToFirst(path, (segmentIndex + 1) % segmentCount);
            return;
        }

        // Both halves keep the width correction and density, while the remaining constructor
        // arguments are set to default, null and false rather than copied.
        var firstPart = new Segment(currentSegment.Start, splitPoint, currentSegment.ExtrusionWidthCorrection, currentSegment.Density, default, null, false);
        var optimizedPath = new List<Segment>(segmentCount + 1);
        var secondPart = new Segment(splitPoint, currentSegment.End, currentSegment.ExtrusionWidthCorrection, currentSegment.Density, default, null, false);
        optimizedPath.Add(secondPart);

        for (var i = segmentIndex + 1; i < segmentCount; i++)
        {
            optimizedPath.Add(path[i]);
        }

        for (var i = 0; i < segmentIndex; i++)
        {
            optimizedPath.Add(path[i]);
        }

        optimizedPath.Add(firstPart);

        // The list is refilled in place, so callers holding the same reference see the rotated
        // loop.
        path.Clear();
        path.AddRange(optimizedPath);
    }

    /// <summary>
    /// Rotates the list so it starts at index; an index of 0, or one outside the list, leaves it as
    /// it is.
    /// </summary>
    private static void MoveLastPointToFirst(List<Segment> inner, int index)
    {
        var count = inner.Count;
        if (count == 0 || index <= 0 || index >= count)
        {
            return;
        }

        var optimizedInner = new List<Segment>(count);

        for (var i = index; i < count; i++)
        {
            optimizedInner.Add(inner[i]);
        }

        for (var i = 0; i < index; i++)
        {
            optimizedInner.Add(inner[i]);
        }

        inner.Clear();
        inner.AddRange(optimizedInner);
    }

    private static double CalculateEuclideanDistance(ScaledPoint p1, ScaledPoint p2)
    {
        double dx = p1.X - p2.X;
        double dy = p1.Y - p2.Y;
        double dz = p1.Z - p2.Z;
        return Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    /// <summary>
    /// Segment-loop counterpart of GetClosestModelStartPoint: it asks the optimizer, using its
    /// seam-hiding point choice, for a start point on the last inner group, or else on the last
    /// outer group.
    /// </summary>
    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
    {
        if (_inners.TrueAny())
            return _polygonOptimizerWrapper.GetClosestStartPoint(_inners.Last(), PolygonOptimizer.GetPointBySeamHiding, lastPoint);

        if (_outers.TrueAny())
            return _polygonOptimizerWrapper.GetClosestStartPoint(_outers.Last(), PolygonOptimizer.GetPointBySeamHiding, lastPoint);

        return lastPoint;
    }

    /// <summary>
    /// Installs externally prepared loops and gives each one the role None, which keeps the role
    /// list index-aligned; null leaves no loops and an empty role list.
    /// </summary>
    public void SetPrepared(List<List<Segment>>? prepared)
    {
        _preparedPolygons = prepared;
        _preparedPolygonRoles = new List<PolygonRoleType>();

        if (prepared == null)
            return;

        for (var i = 0; i < prepared.Count; i++)
            _preparedPolygonRoles.Add(PolygonRoleType.None);
    }

    #endregion

    public IInsetXPlastic CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
    {
        return new InsetXPlastic(this, absoluteZUM, layerIndex);
    }

    /// <summary>
    /// Chains to the main constructor for empty lists, then replaces the segment lists with
    /// DeepClone copies when the source has any, and clones the model paths segment by segment.
    /// Prepared loops, roles and the model entity are not copied, so the copy must be prepared
    /// again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InsetXPlastic(InsetXPlastic insetXPlastic, long absoluteZUM, int layerIndex) : this(insetXPlastic._sessionSet, insetXPlastic._polygonOptimizerWrapper, absoluteZUM, layerIndex)
    {
        LayerHeightUM = insetXPlastic.LayerHeightUM;
        IsLocalThicknessAdapted = insetXPlastic.IsLocalThicknessAdapted;
        CurlObjectId = insetXPlastic.CurlObjectId;

        if (insetXPlastic.Outers.TrueAny())
            _outers = new List<List<List<Segment>>>(insetXPlastic.Outers.Select(group => group.DeepClone()));

        if (insetXPlastic.Inners.TrueAny())
            _inners = new List<List<List<Segment>>>(insetXPlastic.Inners.Select(group => group.DeepClone()));

        _modelOuters.AddRange(CloneModelPaths(insetXPlastic.ModelOuters));
        _modelInners.AddRange(CloneModelPaths(insetXPlastic.ModelInners));
    }

    #region Mono or Duet

    /// <summary>
    /// This entity never requests its own fan speed.
    /// </summary>
    public bool NeedOverrideFanSpeed() => false;

    public int GetFanSpeed() => 0;

    #endregion

    /// <summary>
    /// Moves, rather than copies, the paths lying in area into a new instance with the same layer
    /// and flags; only the paths outside the area stay here. Groups are split into inside and
    /// outside parts, and empty parts are dropped.
    /// </summary>
    public IInsetXPlastic TakeInsetXPByArea(List<List<ScaledPoint>> area)
    {
        var clone = new InsetXPlastic(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex)
        {
            IsLocalThicknessAdapted = IsLocalThicknessAdapted,
            LayerHeightUM = LayerHeightUM,
            CurlObjectId = CurlObjectId,
        };

        MoveModelPathsInArea(_modelOuters, clone.ModelOuters, area);
        MoveModelPathsInArea(_modelInners, clone.ModelInners, area);

        MovePathsInArea(_outers, clone.Outers, area);
        MovePathsInArea(_inners, clone.Inners, area);

        return clone;
    }

    /// <summary>
    /// Moves every group into a new instance and empties this one; the clone receives the same
    /// group lists, not copies of them.
    /// </summary>
    public IInsetXPlastic TakeAllInsetXP()
    {
        var clone = new InsetXPlastic(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex)
        {
            IsLocalThicknessAdapted = IsLocalThicknessAdapted,
            LayerHeightUM = LayerHeightUM,
            CurlObjectId = CurlObjectId,
        };

        clone._outers.AddRange(_outers);
        clone._inners.AddRange(_inners);
        clone._modelOuters.AddRange(_modelOuters);
        clone._modelInners.AddRange(_modelInners);

        _outers.Clear();
        _inners.Clear();
        _modelOuters.Clear();
        _modelInners.Clear();

        return clone;
    }

    /// <summary>
    /// Copies the group and path lists and calls Clone on each segment.
    /// </summary>
    private static IEnumerable<List<List<ModelPathSegmentD>>> CloneModelPaths(IEnumerable<List<List<ModelPathSegmentD>>> paths)
    {
        return paths.Select(group => group.Select(path => path.Select(segment => segment.Clone()).ToList()).ToList());
    }

    /// <summary>
    /// A model path counts as inside when its first segment's start lies in any island of the
    /// surface built from area. Nothing happens when either list is empty.
    /// </summary>
    private static void MoveModelPathsInArea(
        List<List<List<ModelPathSegmentD>>> originalPaths,
        List<List<List<ModelPathSegmentD>>> pathsInArea,
        List<List<ScaledPoint>> area)
    {
        if (!originalPaths.TrueAny() || !area.TrueAny()) return;

        var surface = SurfaceConverter.ToSurfaceGeometry([area]);
        var remainingPaths = new List<List<List<ModelPathSegmentD>>>();

        foreach (var group in originalPaths)
        {
            var inside = new List<List<ModelPathSegmentD>>();
            var outside = new List<List<ModelPathSegmentD>>();

            foreach (var path in group)
            {
                if (path.Count == 0)
                    continue;

                var startPoint = new PointD(path[0].Start.X, path[0].Start.Y);
                (surface.Islands.Any(island => island.Contains(startPoint)) ? inside : outside).Add(path);
            }

            if (inside.Count > 0)
                pathsInArea.Add(inside);

            if (outside.Count > 0)
                remainingPaths.Add(outside);
        }

        originalPaths.Clear();
        originalPaths.AddRange(remainingPaths);
    }

    /// <summary>
    /// Unlike the model variant, the inside test here is IsInsideArea, which also weighs path
    /// length.
    /// </summary>
    private static void MovePathsInArea(
        List<List<List<Segment>>> originalPaths,
        List<List<List<Segment>>> pathsInArea,
        List<List<ScaledPoint>> area)
    {
        if (!originalPaths.TrueAny())
            return;

        var remainingPaths = new List<List<List<Segment>>>();

        foreach (var group in originalPaths)
        {
            var inside = new List<List<Segment>>();
            var outside = new List<List<Segment>>();

            foreach (var path in group)
            {
                (IsInsideArea(path, area) ? inside : outside).Add(path);
            }

            if (inside.TrueAny())
                pathsInArea.Add(inside);

            if (outside.TrueAny())
                remainingPaths.Add(outside);
        }

        originalPaths.Clear();
        originalPaths.AddRange(remainingPaths);
    }

    /// <summary>
    /// Only the first polygon of area is used. A path that starts inside counts as inside.
    /// Otherwise it is split along the area and counts as inside when its inside length is non-zero
    /// and at least its outside length, so a tie counts as inside.
    /// </summary>
    private static bool IsInsideArea(List<Segment> path, List<List<ScaledPoint>> area)
    {
        if (!path.TrueAny() || !area.TrueAny())
            return false;

        var firstArea = new List<List<ScaledPoint>> { area.First() };

        if (path.First().Start.IsInsidePolygons(firstArea))
            return true;

        var (insideParts, outsideParts) = path.SplitByArea(firstArea);
        var insideLength = insideParts.Sum(part => part.GetLengthUM());

        if (insideLength == 0)
            return false;

        var outsideLength = outsideParts.Sum(part => part.GetLengthUM());
        return insideLength >= outsideLength;
    }
}
