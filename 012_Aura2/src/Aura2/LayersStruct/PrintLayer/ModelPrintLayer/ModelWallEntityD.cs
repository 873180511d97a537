/*
 * Holds one layer's outer and inner wall polygons for a body or support entity and turns them into
 * an ordered, seam-adjusted print sequence. Outers and Inners store groups of polygons, and each
 * polygon is a list of segments. Prepare must run before GenerateBlocks. It orders every polygon
 * from the previous position, tags each with a role, moves seams onto marker points and by the
 * configured mixing offsets, then trims seams, sets Z and returns the emitter's time estimate.
 * GenerateBlocks passes those prepared lists to one of three emitter calls. CloneWithZ and
 * TakeByArea build sibling entities that share settings but get copied or moved polygon groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Clipper2Lib;
using EntityType = Aura2.SettingsDB.EntityType;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer;

public sealed partial class ModelWallEntityD : IModelPathEntityD
{
    /// <summary>
    /// Supplies the nesting-aware ordering, the closest-point lookup and the seam trim; clones
    /// share this same instance.
    /// </summary>
    private readonly ModelWallPathPreparationD _preparation;
    private readonly EntityType _entityType;
    private readonly SessionSet _sessionSet;
    /// <summary>
    /// Micrometres; divided by 1000 wherever a millimetre Z is needed, both for segment Z and for
    /// comparison with marker points.
    /// </summary>
    private readonly long _absoluteZUM;
    private readonly int _layerIndex;

    /// <summary>
    /// Also micrometres; GenerateBlocks converts it to millimetres and passes it as the total
    /// length argument, or passes 0 when it is not positive.
    /// </summary>
    private long _layerHeightUM;
    private bool _isLocalThicknessAdapted;
    private int _curlObjectId = -1;
    private IExtrusionPathProvider? _extrusionPathProvider;

    /// <summary>
    /// Replaced by each Prepare call and kept index-aligned with _preparedRoles; later steps
    /// reorder segments inside a polygon but never reorder the polygons.
    /// </summary>
    private List<List<ModelPathSegmentD>> _preparedPolygons = [];
    private readonly List<PolygonRoleType> _preparedRoles = [];
    /// <summary>
    /// Only the first group of Outers and of Inners is consulted when roles are assigned.
    /// </summary>
    private readonly List<List<List<ModelPathSegmentD>>> _outers = [];
    private readonly List<List<List<ModelPathSegmentD>>> _inners = [];

    public EntityType EntityType => _entityType;
    public SessionSet SessionSet => _sessionSet;
    public ISEMPPPlastic Slot => IsBody ? _sessionSet.ModelBodySlot : _sessionSet.ModelSupportSlot;
    public long AbsoluteZUM => _absoluteZUM;
    public int LayerIndex => _layerIndex;
    public long LayerHeightUM
    {
        get => _layerHeightUM;
        set => _layerHeightUM = value;
    }
    public bool IsLocalThicknessAdapted
    {
        get => _isLocalThicknessAdapted;
        set => _isLocalThicknessAdapted = value;
    }
    public int CurlObjectId
    {
        get => _curlObjectId;
        set => _curlObjectId = value;
    }
    public IExtrusionPathProvider? ExtrusionPathProvider
    {
        get => _extrusionPathProvider;
        set => _extrusionPathProvider = value;
    }
    public List<List<List<ModelPathSegmentD>>> Outers => _outers;
    public List<List<List<ModelPathSegmentD>>> Inners => _inners;

    private bool IsBody => _entityType == EntityType.Body;
    /// <summary>
    /// The first layer uses the first-layer speed for both entity types; later layers pick inner or
    /// support speed.
    /// </summary>
    public int PrintSpeed => _layerIndex == 0
        ? _sessionSet.FASCProfile.SpeedFirstLayer
        : IsBody ? _sessionSet.FASCProfile.SpeedInners : _sessionSet.FASCProfile.SpeedSupports;

    public IReadOnlyList<List<ModelPathSegmentD>> PreparedPolygons => _preparedPolygons;
    public IReadOnlyList<PolygonRoleType> PreparedPolygonRoles => _preparedRoles;
    /// <summary>
    /// Builds a new list on every access, with the same width repeated once per prepared polygon.
    /// </summary>
    public IReadOnlyList<double> PreparedPolygonNominalWidthsMM
        => _preparedPolygons.Select(_ => NominalWidthMM).ToList();

    /// <summary>
    /// The profile width is divided by 1000, so a value of 450 gives 0.45.
    /// </summary>
    private double NominalWidthMM =>
        (IsBody
            ? (_layerIndex == 0 ? _sessionSet.FASCProfile.WidthFirstLayerInners : _sessionSet.FASCProfile.WidthInners)
            : (_layerIndex == 0 ? _sessionSet.FASCProfile.WidthFirstLayerSupports : _sessionSet.FASCProfile.WidthSupports)) / 1000.0;
    public double FilamentPerMM => CalculateFilamentRatio(LayerIndex == 0) * FilamentCorrection;

    public ModelWallEntityD(SessionSet sessionSet, ModelWallPathPreparationD preparation, EntityType entityType,
        long absoluteZUM, int layerIndex)
    {
        // Every other member treats any non-Body entity as support, so only these two types are
        // accepted.
        if (entityType != EntityType.Body && entityType != EntityType.Support)
        {
            throw new ArgumentOutOfRangeException(nameof(entityType));
        }

        _sessionSet = sessionSet;
        _preparation = preparation;
        _entityType = entityType;
        _absoluteZUM = absoluteZUM;
        _layerIndex = layerIndex;
    }

    /// <summary>
    /// Gives 1.0 when no layer height is set; otherwise the height divided by a time limit of at
    /// least 1, e.g. 200 with a first-layer limit of 4 gives 50.0.
    /// </summary>
    private double _calculateTotalLength()
    {
        if (LayerHeightUM <= 0)
        {
            return 1.0;
        }

        var profile = _sessionSet.FASCProfile;
        var maxTime = LayerIndex == 0
            ? Math.Max(1, profile.MinLayerTimeFirstLayer)
            : Math.Max(1, profile.MinLayerTimeDistance / Math.Max(1, IsBody ? profile.MinLayerTimeSpeedInners : profile.MinLayerTimeSpeedSupports));
        return LayerHeightUM / (double)maxTime;
    }
    /// <summary>
    /// Has side effects: it trims and sets Z on _preparedPolygons before the emitter times them at
    /// PrintSpeed.
    /// </summary>
    private double _calculateTotalLength(IModelPathPolygonEmitterD a)
    {
        ApplyLayerZ();
        return a.GetModelTimeForSegments(_preparedPolygons, PrintSpeed);
    }
    private double _calculateTotalLengthRandomized(IModelPathPolygonEmitterD a)
    {
        var profile = _sessionSet.FASCProfile;
        // GetInt32's upper bound is exclusive, so seeds fall in [-200, 99]; the loop keeps the two
        // seeds distinct so start and Z offsets come from separately seeded generators.
        var random1PosSeed = RandomNumberGenerator.GetInt32(-200, 100);
        int random2PosSeed;
        do
        {
            random2PosSeed = RandomNumberGenerator.GetInt32(-200, 100);
        } while (random2PosSeed == random1PosSeed);
        var random1Pos = new Random(random1PosSeed);
        var random2Pos = new Random(random2PosSeed);
        // Each generator advances once per polygon that uses it, so polygons get different random
        // offsets within one layer.
        foreach (var polygon in PreparedPolygons)
        {
            var totalPathPartsLength = 0.0;
            if (profile.IsPolygonStartMixing)
            {
                totalPathPartsLength += profile.PolygonStartMixingType switch
                {
                    MixingType.RandomPosition => random1Pos.NextDouble(),
                    MixingType.FixedValue => profile.PolygonStartMixingFVPosition,
                    _ => 0.0
                };
            }
            if (profile.IsPolygonZMixing)
            {
                totalPathPartsLength += profile.PolygonZ1MixingType switch
                {
                    MixingType.RandomPosition => LayerIndex * random2Pos.NextDouble(),
                    MixingType.FixedValue => LayerIndex * profile.PolygonZ1MixingFVPosition,
                    _ => 0.0
                };
            }
            if (IsClosedPolygon(polygon))
            {
                // Only the fractional part of the summed offset is used, e.g. start 0.3 plus Z 5 ×
                // 0.25 = 1.55 gives 0.55; a negative sum like -0.3 floors to -1 and gives 0.7.
                RotateStartToFraction(polygon, totalPathPartsLength - Math.Floor(totalPathPartsLength));
            }
        }
        return _calculateTotalLength(a);
    }

    /// <summary>
    /// Trims seams and stamps the layer Z on every prepared polygon, writing each entry back.
    /// </summary>
    private void ApplyLayerZ()
    {
        for (var index = 0; index < _preparedPolygons.Count; index++)
        {
            var polygon = _preparedPolygons[index];
            if (IsClosedPolygon(polygon))
            {
                // The seam gap is applied before Z is set, and the list is written back because
                // TrimPolygon may replace it by reference.
                ModelWallPathPreparationD.TrimPolygon(ref polygon, NominalWidthMM, _sessionSet.FASCProfile.Offset);
            }
            foreach (var segment in polygon)
            {
                segment.SetZ(AbsoluteZUM / 1000.0);
            }
            _preparedPolygons[index] = polygon;
        }
    }

    /// <summary>
    /// Body polygons need at least two segments and support polygons at least one; closure means
    /// the first start exactly equals the last end.
    /// </summary>
    private bool IsClosedPolygon(List<ModelPathSegmentD> polygon)
    {
        if (polygon.Count > (IsBody ? 1 : 0))
        {
            return polygon[0].Start == polygon[^1].End;
        }
        return false;
    }

    /// <summary>
    /// Moves the seam of each nearby closed polygon onto the point where a marker polyline crosses
    /// this layer's Z; the processed flags let only the first marker that reaches a polygon move
    /// its seam.
    /// </summary>
    private void ApplyMarkers(List<MarkerPartData> markers)
    {
        var zMM = AbsoluteZUM / 1000.0;
        var processed = new bool[_preparedPolygons.Count];
        foreach (var marker in markers)
        {
            // Sorting by Z gives InterpolateAtZ the ascending order it needs and lets the range
            // test use the first and last points.
            var points = marker.Points
                .Select(p => new ModelPathPointD(p.X, p.Y, p.Z))
                .OrderBy(p => p.Z)
                .ToList();
            if (points.Count == 0 || zMM < points[0].Z || zMM > points[^1].Z)
            {
                continue;
            }

            var exactPoint = points.FirstOrDefault(point => point.Z == zMM);
            // The exact-Z point is used when one exists; otherwise the point is interpolated.
            var markerPoint = exactPoint != default ? exactPoint : InterpolateAtZ(points, zMM);
            var flatExactPoint = exactPoint with { Z = 0.0 };
            if (!_preparedPolygons.Any(polygon => polygon.Any(segment => segment.Start.DistanceTo(flatExactPoint) <= NominalWidthMM)))
            {
                continue;
            }

            for (var index = 0; index < _preparedPolygons.Count; index++)
            {
                if (processed[index] || !IsClosedPolygon(_preparedPolygons[index]))
                {
                    continue;
                }
                // Distances are measured in the XY plane, so a polygon at layer Z still matches a
                // marker point whose Z is dropped.
                var flatMarkerPoint = markerPoint with { Z = 0.0 };
                var nearest = FindNearestOnPolygon(_preparedPolygons[index], flatMarkerPoint);
                if (nearest.Distance > NominalWidthMM)
                {
                    continue;
                }
                SplitAt(_preparedPolygons[index], nearest.Index, nearest.T);
                processed[index] = true;
            }
        }
    }

    /// <summary>
    /// Linear interpolation between the two points that bracket z, e.g. Z 1.0 and 2.0 with z 1.25
    /// gives the point a quarter of the way along; if no pair brackets it, the last point is
    /// returned.
    /// </summary>
    private static ModelPathPointD InterpolateAtZ(List<ModelPathPointD> points, double z)
    {
        for (var index = 0; index < points.Count - 1; index++)
        {
            var current = points[index];
            var next = points[index + 1];
            if (z < current.Z || z > next.Z)
            {
                continue;
            }
            if (z == current.Z)
            {
                return current;
            }
            if (z == next.Z)
            {
                return next;
            }
            return current + (next - current) * ((z - current.Z) / (next.Z - current.Z));
        }
        return points[^1];
    }

    /// <summary>
    /// Projects the point onto each segment, with t clamped to [0, 1] and t = 0 for zero-length
    /// segments; strict "&lt;" keeps the earliest segment on ties, and an empty polygon yields
    /// index 0 with MaxValue distance.
    /// </summary>
    private static (int Index, double T, double Distance) FindNearestOnPolygon(List<ModelPathSegmentD> polygon, ModelPathPointD point)
    {
        var nearest = (Index: 0, T: 0.0, Distance: double.MaxValue);
        for (var index = 0; index < polygon.Count; index++)
        {
            var direction = polygon[index].End - polygon[index].Start;
            var offset = point - polygon[index].Start;
            var lengthSquared = direction.LengthSquared();
            var t = lengthSquared == 0.0
                ? 0.0
                : Math.Clamp((offset.X * direction.X + offset.Y * direction.Y + offset.Z * direction.Z) / lengthSquared, 0.0, 1.0);
            var distance = point.DistanceTo(polygon[index].PointAt(t));
            if (distance < nearest.Distance)
            {
                nearest = (index, t, distance);
            }
        }
        return nearest;
    }

    /// <summary>
    /// XY length only; Z is ignored.
    /// </summary>
    private static double SegmentLength(ModelPathSegmentD segment)
        => Math.Sqrt(Math.Pow(segment.End.X - segment.Start.X, 2.0) + Math.Pow(segment.End.Y - segment.Start.Y, 2.0));

    /// <summary>
    /// Walks the perimeter to the target length and splits there, e.g. total 10 and fraction 0.55
    /// give target 5.5; with segments 4, 4, 2 the second segment is split at t = (5.5 - 4) / 4 =
    /// 0.375.
    /// </summary>
    private static void RotateStartToFraction(List<ModelPathSegmentD> polygon, double fraction)
    {
        if (fraction == 0.0)
        {
            return;
        }
        var totalLength = polygon.Sum(SegmentLength);
        if (totalLength <= 0.0)
        {
            return;
        }

        var targetLength = totalLength * fraction;
        var accumulated = 0.0;
        for (var index = 0; index < polygon.Count; index++)
        {
            var length = polygon[index].Length;
            if (accumulated + length >= targetLength)
            {
                SplitAt(polygon, index, length <= 0.0 ? 0.0 : (targetLength - accumulated) / length);
                return;
            }
            accumulated += length;
        }
    }

    /// <summary>
    /// Rotates the polygon so it starts at the split point. A split at a segment end moves to the
    /// next segment, and a split at either end only rotates. Otherwise the segment is cut, e.g. A,
    /// B, C split inside B becomes B2, C, A, B1, so the polygon still begins and ends at the same
    /// point.
    /// </summary>
    private static void SplitAt(List<ModelPathSegmentD> polygon, int index, double t)
    {
        var segment = polygon[index];
        var splitPoint = segment.PointAt(Math.Clamp(t, 0.0, 1.0));
        if (splitPoint == segment.End)
        {
            index = (index + 1) % polygon.Count;
        }
        if (splitPoint == segment.End || splitPoint == segment.Start)
        {
            var rotated = polygon.Skip(index).Concat(polygon.Take(index)).ToList();
            polygon.Clear();
            polygon.AddRange(rotated);
            return;
        }

        var parts = segment.Split(splitPoint);
        var reordered = new List<ModelPathSegmentD> { parts.Item2 };
        reordered.AddRange(polygon.Skip(index + 1));
        reordered.AddRange(polygon.Take(index));
        reordered.Add(parts.Item1);
        polygon.Clear();
        polygon.AddRange(reordered);
    }

    /// <summary>
    /// An outer match is checked first, so a polygon matching both lists is tagged Outer.
    /// </summary>
    private PolygonRoleType GetPolygonRole(List<ModelPathSegmentD> polygon)
    {
        var outers = Outers.Count == 0 ? new List<List<ModelPathSegmentD>>() : Outers[0];
        var inners = Inners.Count == 0 ? new List<List<ModelPathSegmentD>>() : Inners[0];
        if (outers.Any(x => IsSamePolygon(x, polygon)))
        {
            return PolygonRoleType.Outer;
        }
        if (inners.Any(x => IsSamePolygon(x, polygon)))
        {
            return PolygonRoleType.Inner;
        }
        return PolygonRoleType.Other;
    }

    /// <summary>
    /// Compares the start-point centroid and XY perimeter with the segment count rather than
    /// references; those summaries don't depend on which segment comes first, so a rotated copy
    /// still matches.
    /// </summary>
    private static bool IsSamePolygon(List<ModelPathSegmentD> first, List<ModelPathSegmentD> second)
    {
        if (first.Count > 0 && first.Count == second.Count
            && Math.Abs(first.Average(x => x.Start.X) - second.Average(x => x.Start.X)) <= Constants.NeighborPointTolerance
            && Math.Abs(first.Average(x => x.Start.Y) - second.Average(x => x.Start.Y)) <= Constants.NeighborPointTolerance)
        {
            return Math.Abs(first.Sum(SegmentLength) - second.Sum(SegmentLength)) <= Constants.PolygonLengthTolerance;
        }
        return false;
    }

    /// <summary>
    /// Orders the outer and inner walls into one print sequence from lastPoint, gives each its
    /// role, moves the seams onto the markers and returns the print time of the walls.
    /// </summary>
    public double Prepare(IModelPathPolygonEmitterD builder, ref ModelPathPointD lastPoint, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Outer groups are passed ahead of inner groups; the preparation updates lastPoint to
        // where the ordered sequence ends.
        _preparedPolygons = _preparation.OptimizeWithNesting(Outers.Concat(Inners), ref lastPoint, NominalWidthMM);
        _preparedRoles.Clear();
        // Roles must be computed before ApplyMarkers and the seam rotation, because a split adds a
        // segment and would change the count IsSamePolygon compares.
        _preparedRoles.AddRange(_preparedPolygons.Select(GetPolygonRole));
        if (builder.MarkerPartDatas is { Count: > 0 } markers)
        {
            ApplyMarkers(markers);
        }
        return _calculateTotalLengthRandomized(builder);
    }

    public ModelPathPointD GetClosestStartPoint(ModelPathPointD lastPoint, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Prefers the last inner group, then the last outer group, and returns lastPoint unchanged
        // when both are empty.
        return Inners.Count > 0 ? _preparation.GetClosestPoint(Inners[^1], lastPoint) : Outers.Count > 0 ? _preparation.GetClosestPoint(Outers[^1], lastPoint) : lastPoint;
    }

    public void GenerateBlocks(IModelPathPolygonEmitterD builder, ref ModelPathPointD currentPosition, double timeCoefficient = 1.0,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Nothing is emitted when Prepare has not run or produced no polygons.
        if (_preparedPolygons.Count == 0)
        {
            return;
        }

        // The first-layer test here uses the builder's current layer rather than LayerIndex.
        var isFirstLayer = builder.CurrentLayer == 0;
        var nominalPrintSpeed = isFirstLayer
            ? _sessionSet.FASCProfile.SpeedFirstLayer
            : IsBody ? _sessionSet.FASCProfile.SpeedInners : _sessionSet.FASCProfile.SpeedSupports;
        var filamentPerMM = CalculateFilamentRatio(isFirstLayer) * FilamentCorrection;
        // Speed is scaled and then truncated, e.g. 45 × 0.5 = 22.5 becomes 22.
        nominalPrintSpeed = (int)(nominalPrintSpeed * timeCoefficient);
        var totalLength = LayerHeightUM > 0 ? LayerHeightUM / 1000.0 : 0.0;
        // The provider is installed only for body walls and cleared afterwards, so the builder
        // does not keep it for later calls.
        if (IsBody && _extrusionPathProvider is not null)
        {
            builder.SetExtrusionPathProvider(_extrusionPathProvider);
        }
        if (IsBody)
        {
            builder.AddModelMovePolygonsForInset0Plastic(Slot, _preparedPolygons, _preparedRoles, filamentPerMM, nominalPrintSpeed, totalLength,
                ref currentPosition, cancellationToken);
        }
        else if (_sessionSet.FASCProfile.SupportsMode == 0)
        {
            builder.AddModelMovePolygonsForInsetXPlastic(Slot, _preparedPolygons, _preparedRoles, filamentPerMM, nominalPrintSpeed, totalLength,
                ref currentPosition, cancellationToken);
        }
        else
        {
            builder.AddModelMovePolygons(Slot, _preparedPolygons, filamentPerMM, nominalPrintSpeed,
                ref currentPosition, 0.0, totalLength, cancellationToken);
        }
        if (IsBody && _extrusionPathProvider is not null)
        {
            builder.SetExtrusionPathProvider(null);
        }
    }

    /// <summary>
    /// Segments are duplicated with each segment's Clone, so the new entity's groups are separate
    /// lists from this one's.
    /// </summary>
    public IModelPathEntityD CloneWithZ(long absoluteZUM, int layerIndex)
    {
        var cloned = CloneWithNewHeightAndAdaptFlag(absoluteZUM, layerIndex);
        cloned.Outers.AddRange(ClonePolygonGroups(Outers));
        cloned.Inners.AddRange(ClonePolygonGroups(Inners));
        return cloned;
    }

    /// <summary>
    /// Copies height, adapt flag, curl id and the provider reference; polygon groups and prepared
    /// state start empty, so the clone needs its own Prepare.
    /// </summary>
    private ModelWallEntityD CloneWithNewHeightAndAdaptFlag(long absoluteZUM, int layerIndex)
    {
        var cloned = new ModelWallEntityD(_sessionSet, _preparation, _entityType, absoluteZUM, layerIndex)
        {
            LayerHeightUM = LayerHeightUM,
            IsLocalThicknessAdapted = IsLocalThicknessAdapted,
            CurlObjectId = CurlObjectId,
            ExtrusionPathProvider = ExtrusionPathProvider
        };
        return cloned;
    }

    private static IEnumerable<List<List<ModelPathSegmentD>>> ClonePolygonGroups(List<List<List<ModelPathSegmentD>>> groups)
        => groups.Select(x => x.Select(y => y.Select(z => z.Clone()).ToList()).ToList());

    /// <summary>
    /// Moves rather than copies: matching polygons leave this entity and become the clone's at the
    /// same Z.
    /// </summary>
    public IModelPathEntityD TakeByArea(SurfaceGeometryD area)
    {
        var cloned = CloneWithNewHeightAndAdaptFlag(AbsoluteZUM, LayerIndex);
        TakeFromGroups(Outers, cloned.Outers, area);
        TakeFromGroups(Inners, cloned.Inners, area);
        return cloned;
    }

    /// <summary>
    /// Each group's matching subset becomes a new group in target. The loop walks a copy of source,
    /// and emptied groups are dropped afterwards. RemoveAll matches the same list objects by
    /// reference.
    /// </summary>
    private void TakeFromGroups(List<List<List<ModelPathSegmentD>>> source, List<List<List<ModelPathSegmentD>>> target, SurfaceGeometryD area)
    {
        // For each area component, the first path is treated as its outer boundary and the
        // remaining paths as holes.
        var paths = area.SplitComponents().Select(surface => surface.GetPathsD()).ToList();
        foreach (var group in source.ToList())
        {
            var matchingPolygons = group.Where(x => IsPolygonInsideArea(x, paths)).ToList();
            if (matchingPolygons.Count != 0)
            {
                target.Add(matchingPolygons);
                group.RemoveAll(matchingPolygons.Contains);
            }
        }
        source.RemoveAll(x => x.Count == 0);
    }

    /// <summary>
    /// The first segment's start is the test point, and a point on the boundary counts as inside.
    /// Body polygons must lie inside a component's outer boundary and outside all its holes.
    /// Support polygons ignore holes and pass when the start point is inside, or when inside length
    /// is at least the outside length: perimeter 10 with 5 inside passes, with 4 inside fails.
    /// </summary>
    private bool IsPolygonInsideArea(List<ModelPathSegmentD> polygon, List<PathsD> area)
    {
        if (polygon.Count == 0) return false;

        var pt = new PointD(polygon[0].Start.X, polygon[0].Start.Y);

        foreach (var path in area)
        {
            var pointInPolygon = Clipper.PointInPolygon(pt, path[0]) != PointInPolygonResult.IsOutside;
            if (IsBody)
            {
                if (!pointInPolygon)
                {
                    continue;
                }

                if (path.Skip(1).All(body => Clipper.PointInPolygon(pt, body) == PointInPolygonResult.IsOutside))
                {
                    return true;
                }
            }
            else
            {
                if (pointInPolygon)
                {
                    return true;
                }
                var clipper = new ClipperD();
                // Each segment becomes a two-point open path so that the open clipping result
                // measures how much of the outline lies within the boundary.
                clipper.AddOpenSubject(new PathsD(polygon.Select(p => new PathD([ new PointD(p.Start.X, p.Start.Y), new PointD(p.End.X, p.End.Y) ]))));
                var paths = new PathsD() { path[0] };
                clipper.AddClip(paths);
                var solution = new PathsD();
                var openSolution = new PathsD();
                clipper.Execute(ClipType.Intersection, FillRule.EvenOdd, solution, openSolution);
                var intersectionLength = openSolution.Sum(GetPathLength);

                if (intersectionLength > 0 && intersectionLength >= polygon.Sum(SegmentLength) - intersectionLength)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sums XY distances between consecutive points; a single-point path gives 0.
    /// </summary>
    private static double GetPathLength(PathD path)
        => Enumerable.Range(1, path.Count - 1)
            .Sum(index => Math.Sqrt(Math.Pow(path[index].x - path[index - 1].x, 2.0) + Math.Pow(path[index].y - path[index - 1].y, 2.0)));
}
