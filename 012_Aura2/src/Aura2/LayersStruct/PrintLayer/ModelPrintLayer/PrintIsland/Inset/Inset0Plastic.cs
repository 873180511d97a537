/*
 * Holds the outermost wall (inset 0) of one print island on one layer and turns it into extrusion
 * blocks. Polygons arrive as groups of segment loops in two sets, plus optional model-path
 * versions of both sets. If any model path exists, all the work goes to a ModelWallEntityD.
 * Otherwise the optimizer orders the segment loops, seams are placed from outer markers or from
 * the start-offset and distribution settings, and each loop is trimmed, reversed and built into
 * blocks. Prepare must run before GenerateBlocksToCollection, which emits only what Prepare
 * stored. TakeInset0ByArea moves the polygons that start inside an area into a new instance.
 */
using System.Security.Cryptography;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Enums;
using Clipper2Lib;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;

public partial class Inset0Plastic : IInset0Plastic, IGenerateBlocks, IModelEntityPreparationD
{
    /// <summary>
    /// Session settings. PrintProfile_Plastic_LL is read with the null-forgiving operator
    /// throughout, so it must be set before any member here runs.
    /// </summary>
    private readonly SettingsDB.Models.SessionSet _settings;
    /// <summary>
    /// Passed unchanged to AddInsetPolygons when segment loops are emitted.
    /// </summary>
    private readonly ISEMPPPlastic _iSettings;
    private readonly PolygonOptimizer _polygonOptimizerWrapper;
    /// <summary>
    /// Chooses the precise variant of the first-layer or solid speed, and only when the builder
    /// reports layer 0.
    /// </summary>
    private readonly bool _precisionMode = false;

    /// <summary>
    /// Requires Print_ISEMPP_Plastic_LL and PrintProfile_Plastic_LL on the session set. The four
    /// original lists start empty and are filled through the Outers, Inners, ModelOuters and
    /// ModelInners getters, which hand out these same list objects.
    /// </summary>
    public Inset0Plastic(SettingsDB.Models.SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper,
        long absoluteZUM, int layerIndex, IExtrusionPathProvider? parentMicroLayer = null)
    {
        _settings = sessionSet;
        _iSettings = sessionSet.Print_ISEMPP_Plastic_LL!;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
        _polygonOptimizerWrapper = polygonOptimizerWrapper;
        _parentMicroLayer = parentMicroLayer;
        _originalPolygons = new();
        _originalPolygonRoles = new();
        _originalPolygons_Model = new();
        _originalPolygonRoles_Model = new();
        // The two profile values are OR-ed before the test. For example, AdditionalPrecision 1
        // with AllowNonFlatArea 0 gives 1 > 0, so precision mode is on.
        _precisionMode = (_settings.PrintProfile_Plastic_LL!.AdditionalPrecision |
                          _settings.PrintProfile_Plastic_LL!.AllowNonFlatArea) > 0;
    }

    public long AbsoluteZUM { get; private set; }
    public int LayerIndex { get; private set; }
    /// <summary>
    /// Actual layer height in micrometres. A value of 0 or less makes GetLayerHeightRatio return 1
    /// and passes 0.0 as the height to AddInsetPolygons.
    /// </summary>
    public long LayerHeightUM { get; set; }
    /// <summary>
    /// Set by PrepareModel and cleared at the start of every Prepare. GenerateBlocksToCollection
    /// throws if model paths exist while this is still null.
    /// </summary>
    private ModelWallEntityD? _preparedModelEntity;
    public ModelWallEntityD? PreparedModelEntity => _preparedModelEntity;

    // Prefabricated polygons
    private List<List<Segment>> _preparedPolygons = new();
    /// <summary>
    /// Kept in step with the role and width lists below: index i of each list describes the same
    /// loop. Every method that replaces one of the three lists replaces all three.
    /// </summary>
    public IReadOnlyList<List<Segment>> PreparedPolygons => _preparedPolygons;
    private List<PolygonRoleType> _preparedPolygonRoles = new();
    public IReadOnlyList<PolygonRoleType> PreparedPolygonRoles => _preparedPolygonRoles;

    private List<int> _preparedPolygonNominalWidthsUM = new();
    public IReadOnlyList<int> PreparedPolygonNominalWidthsUM => _preparedPolygonNominalWidthsUM;
    /// <summary>
    /// Given to the builder only while inset polygons are added, set as ParentME on the model
    /// entity, and passed on to instances made by TakeInset0ByArea.
    /// </summary>
    private readonly IExtrusionPathProvider? _parentMicroLayer;

    /// <summary>
    /// Each entry is a group of loops. Prepare takes signatures from group 0 only but orders every
    /// group, and GetClosestStartPoint looks only at the last group.
    /// </summary>
    private readonly List<List<List<Segment>>> _originalPolygons;
    private readonly List<List<List<Segment>>> _originalPolygonRoles;
    private readonly List<List<List<ModelPathSegmentD>>> _originalPolygons_Model;
    private readonly List<List<List<ModelPathSegmentD>>> _originalPolygonRoles_Model;

    /// <summary>
    /// Starts at -1. It is copied to the model entity and the builder during generation, and to
    /// split-off instances.
    /// </summary>
    private int _curlObjectId = -1;

    public int CurlObjectId
    {
        get => _curlObjectId;
        set => _curlObjectId = value;
    }

    /// <summary>
    ///     Optimized polygons for the Outers
    /// </summary>
    public List<List<List<Segment>>> Outers
    {
        // Returns the live list rather than a copy, so anything added through this getter is what
        // Prepare later processes.
        get { return _originalPolygons; }
    }

    /// <summary>
    ///     Optimized polygons for the Inners
    /// </summary>
    public List<List<List<Segment>>> Inners
    {
        get { return _originalPolygonRoles; }
    }

    /// <summary>
    ///     Set of line segements of the border as provided by the Model
    /// </summary>
    public List<List<List<ModelPathSegmentD>>> ModelOuters
    {
        get { return _originalPolygons_Model; }
    }

    /// <summary>
    ///     Set of line segements of the islands as provided by the Model
    /// </summary>
    public List<List<List<ModelPathSegmentD>>> ModelInners
    {
        get { return _originalPolygonRoles_Model; }
    }

    /// <summary>
    /// Emits the result of the last Prepare. With model paths it replays the prepared model entity;
    /// otherwise it sends the prepared segment loops with a speed and feed rate chosen from the
    /// profile. If nothing was prepared, nothing is emitted.
    /// </summary>
    public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
        double timeCoefficient = 1d, GenerationService? generationData = null, CancellationToken token = default)
    {
        // Same test as Prepare and HasModelPaths, so this takes the model branch exactly when
        // Prepare built a model entity.
        if (_originalPolygons_Model.TrueAny() || _originalPolygonRoles_Model.TrueAny())
        {
            if (collectionBuilder is not IModelPathPolygonEmitterD modelBuilder)
            {
                throw new InvalidOperationException(StringTable.GetFormatString(58534));
            }

            if (_preparedModelEntity == null)
            {
                throw new InvalidOperationException(StringTable.GetFormatString(58613));
            }

            // The curl id is set on the entity before it generates, then on the builder
            // afterwards, so both carry it.
            _preparedModelEntity.CurlObjectId = CurlObjectId;
            var position = modelBuilder.CurrentPosition;
            _preparedModelEntity.GenerateBlocks(modelBuilder, ref position, timeCoefficient, token);
            collectionBuilder.SetCurlObjectId(CurlObjectId);
            return;
        }

        // If Prepare produced no loops, the builder is left untouched.
        if (!_preparedPolygons.TrueAny())
        {
            return;
        }

        var profile = _settings.PrintProfile_Plastic_LL!;
        double speed;
        int feedRate;

        // The builder's LayerIndex decides, not this object's. On builder layer 0 the feed rate is
        // always FirstLayerFeedRate. Speed comes from the first-layer values when adhesion mode or
        // solid contact is on, and from the solid values otherwise. Every other layer uses
        // ExtrudingSpeed and ExtrudingFeedRate.
        if (profile.FirstLayerAdhesionMode || profile.FirstLayerSolidContact)
        {
            if (collectionBuilder.LayerIndex == 0)
            {
                feedRate = profile.FirstLayerFeedRate;
                speed = _precisionMode ? profile.FirstLayerPreciseSpeed : profile.FirstLayerSpeed;
            }
            else
            {
                speed = profile.ExtrudingSpeed;
                feedRate = profile.ExtrudingFeedRate;
            }
        }
        else
        {
            if (collectionBuilder.LayerIndex == 0)
            {
                feedRate = profile.FirstLayerFeedRate;
                speed = _precisionMode ? profile.SolidPreciseSpeed : profile.SolidSpeed;
            }
            else
            {
                speed = profile.ExtrudingSpeed;
                feedRate = profile.ExtrudingFeedRate;
            }
        }

        // The feed rate is scaled and truncated. For example, 1200 × 0.75 gives 900, and 1000 ×
        // 0.3333 gives 333.
        feedRate = (int)(feedRate * timeCoefficient);
        // Speed follows the actual layer height relative to the nominal one; a 150 µm layer on a
        // 300 µm nominal height halves it.
        speed *= GetLayerHeightRatio();

        // The parent provider is attached only for the AddInsetPolygons call and cleared
        // afterwards. When there is no parent, the builder's current value is not touched.
        if (_parentMicroLayer != null)
        {
            collectionBuilder.ParentMicroLayer = _parentMicroLayer;
        }

        // Height is converted from micrometres to millimetres, so 200 µm becomes 0.2. An unknown
        // height is sent as 0.0.
        collectionBuilder.AddInsetPolygons(_iSettings, _preparedPolygons, _preparedPolygonRoles, speed, feedRate,
            LayerHeightUM > 0 ? LayerHeightUM / 1000.0 : 0.0);

        if (_parentMicroLayer != null)
        {
            collectionBuilder.ParentMicroLayer = null;
        }
    }

    /// <summary>
    /// Layer 0 uses FirstLayerHeightUM. Other layers divide the profile height by the sub-layer
    /// count; for example, 300 µm over 2 sub-layers gives 150. Both the divisor and the result are
    /// clamped to at least 1, so a zero or negative count cannot divide by zero.
    /// </summary>
    private long GetNominalLayerHeightUM()
    {
        var profile = _settings.PrintProfile_Plastic_LL!;
        if (LayerIndex == 0)
        {
            return Math.Max(1, profile.FirstLayerHeightUM);
        }

        return Math.Max(1, profile.LayerHeightUM / Math.Max(1, profile.SubLayerCount));
    }

    /// <summary>
    /// Returns 1 when the actual height is unknown. Otherwise it returns actual over nominal, e.g.
    /// 100 µm actual with 200 µm nominal gives 0.5.
    /// </summary>
    private double GetLayerHeightRatio()
    {
        if (LayerHeightUM <= 0)
        {
            return 1.0;
        }

        long nominalHeight = GetNominalLayerHeightUM();
        return (double)LayerHeightUM / nominalHeight;
    }

    /// <summary>
    /// Builds a key that ignores segment direction and segment order. Each segment's ends are put
    /// in a fixed order and hashed together, and the per-segment hashes are combined with both a
    /// wrapping sum and an XOR, along with the segment count. A null polygon gives the default
    /// signature.
    /// </summary>
    private static PolygonSignature GetSignature(IReadOnlyList<Segment>? polygon)
    {
        if (polygon == null)
        {
            return default;
        }

        ulong sum = 0;
        ulong xor = 0;
        foreach (var segment in polygon)
        {
            var start = segment.FirstPoint;
            var end = segment.LastPoint;
            // Swapping the ends so the smaller point comes first makes A→B and B→A hash the same.
            if (ComparePoints(start, end) > 0)
            {
                (start, end) = (end, start);
            }

            ulong hash = HashPoint(start);
            unchecked
            {
                // Sum and XOR are both commutative, so the order in which the segments are visited
                // does not change the result. Keeping both makes chance matches rarer than keeping
                // either one alone.
                hash = (hash ^ HashPoint(end)) * 1099511628211UL;
                sum += hash;
            }

            xor ^= hash;
        }

        return new PolygonSignature(polygon.Count, sum, xor);
    }

    /// <summary>
    /// Orders points by X, then Y, then Z. It returns a negative, zero or positive value like
    /// CompareTo.
    /// </summary>
    private static int ComparePoints(ScaledPoint first, ScaledPoint second)
    {
        var result = first.X.CompareTo(second.X);
        if (result != 0)
        {
            return result;
        }

        result = first.Y.CompareTo(second.Y);
        if (result != 0)
        {
            return result;
        }

        return first.Z.CompareTo(second.Z);
    }

    /// <summary>
    /// Mixes X, Y and Z into one 64-bit value, multiplying with wraparound after each coordinate.
    /// Overflow is intended here, hence the unchecked block.
    /// </summary>
    private static ulong HashPoint(ScaledPoint point)
    {
        unchecked
        {
            var hash = (long)14695981039346656037UL;
            hash = (hash ^ point.X) * 1099511628211L;
            hash = (hash ^ point.Y) * 1099511628211L;
            hash = (hash ^ point.Z) * 1099511628211L;
            return (ulong)hash;
        }
    }

    /// <summary>
    /// True when both lists hold the same segments in the same cyclic order, in either direction.
    /// Null, empty, or different-length lists never match. A closed loop may start at any segment
    /// of the other list; an open path must match as a whole, either forward or fully reversed.
    /// </summary>
    internal static bool IsSamePolygon(IReadOnlyList<Segment>? first, IReadOnlyList<Segment>? second)
    {
        if (first == null || second == null || first.Count != second.Count || first.Count == 0)
        {
            return false;
        }

        // A list counts as closed when its first start point equals its last end point. A closed
        // list never matches an open one.
        bool firstClosed = first[0].FirstPoint == first[first.Count - 1].LastPoint;
        bool secondClosed = second[0].FirstPoint == second[second.Count - 1].LastPoint;
        if (firstClosed != secondClosed)
        {
            return false;
        }

        if (!firstClosed)
        {
            return MatchesInOrder(first, second, false) || MatchesInOrder(first, second, true);
        }

        // Tries every start offset both ways. This costs up to 2·n² segment comparisons for n
        // segments.
        for (var offset = 0; offset < second.Count; offset += 1)
        {
            if (MatchesFromOffset(first, second, offset, false) || MatchesFromOffset(first, second, offset, true))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Compares segment i with segment i of the other list, or, when reversed, with segment n-1-i
    /// with its ends swapped.
    /// </summary>
    private static bool MatchesInOrder(IReadOnlyList<Segment> first, IReadOnlyList<Segment> second, bool reversed)
    {
        for (var i = 0; i < first.Count; i += 1)
        {
            var a = first[i];
            var b = reversed ? second[second.Count - 1 - i] : second[i];
            if (reversed
                    ? a.FirstPoint != b.LastPoint || a.LastPoint != b.FirstPoint
                    : a.FirstPoint != b.FirstPoint || a.LastPoint != b.LastPoint)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Walks the other list cyclically from the offset. With 4 segments and offset 1, forward
    /// visits 1,2,3,0 and reversed visits 1,0,3,2, comparing reversed segments with their ends
    /// swapped.
    /// </summary>
    private static bool MatchesFromOffset(IReadOnlyList<Segment> first, IReadOnlyList<Segment> second, int offset,
        bool reversed)
    {
        for (var i = 0; i < first.Count; i += 1)
        {
            var index = reversed ? (offset - i + second.Count) % second.Count : (offset + i) % second.Count;
            var a = first[i];
            var b = second[index];
            if (reversed
                    ? a.FirstPoint != b.LastPoint || a.LastPoint != b.FirstPoint
                    : a.FirstPoint != b.FirstPoint || a.LastPoint != b.LastPoint)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Appends each polygon in the given order, with the role the lookup reports for it and the
    /// same nominal width, keeping the three prepared lists the same length.
    /// </summary>
    private void AddPreparedPolygons(IEnumerable<List<Segment>> polygons, SignatureLookup lookup, int width)
    {
        foreach (var polygon in polygons)
        {
            _preparedPolygons.Add(polygon);
            _preparedPolygonRoles.Add(lookup.GetRole(polygon));
            _preparedPolygonNominalWidthsUM.Add(width);
        }
    }

    /// <summary>
    /// True when either model set has any content. Prepare and GenerateBlocksToCollection use this
    /// same test to choose the model path.
    /// </summary>
    public bool HasModelPaths => _originalPolygons_Model.TrueAny() || _originalPolygonRoles_Model.TrueAny();

    /// <summary>
    /// Prefers the last inner model group and falls back to the last outer group. If neither has
    /// content, it returns the input point unchanged.
    /// </summary>
    public ModelPathPointD GetClosestModelStartPoint(ModelPathPointD point, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        var p = new ModelWallPathPreparationD();

        if (_originalPolygonRoles_Model.TrueAny())
        {
            return p.GetClosestModelStartPoint(_originalPolygonRoles_Model.Last(), point);
        }

        if (_originalPolygons_Model.TrueAny())
        {
            return p.GetClosestModelStartPoint(_originalPolygons_Model.Last(), point);
        }

        return point;
    }

    /// <summary>
    /// Builds a counter-clockwise inset-0 model wall entity from every outer and inner model group,
    /// and runs Process on it. Process may move the position. The entity is kept for
    /// GenerateBlocksToCollection, and the segment-loop lists are emptied so that path emits
    /// nothing.
    /// </summary>
    public double PrepareModel(IModelPathPolygonEmitterD modelBuilder, ref ModelPathPointD position,
        CancellationToken token)
    {
        _preparedPolygons = new List<List<Segment>>();

        var l = new ModelWallEntityD(_settings, new ModelWallPathPreparationD(), EntityType.Inset0Ccw,
            AbsoluteZUM, LayerIndex);
        l.LayerHeightUM = LayerHeightUM;
        l.ParentME = _parentMicroLayer;

        if (_originalPolygons_Model.TrueAny())
        {
            l.OriginalOuters.AddRange(_originalPolygons_Model);
        }

        if (_originalPolygonRoles_Model.TrueAny())
        {
            l.OriginalInners.AddRange(_originalPolygonRoles_Model);
        }

        _preparedPolygonNominalWidthsUM = new List<int>();
        _preparedPolygonRoles = new List<PolygonRoleType>();

        var result = l.Process(modelBuilder, ref position, token);
        _preparedModelEntity = l;
        return result;
    }

    /// <summary>
    /// Sets up what GenerateBlocksToCollection will emit. Model paths are delegated to
    /// PrepareModel. Otherwise the optimizer orders the loops starting from lastPointRef, which it
    /// advances. Seams are then placed from markers or offsets, and the value from the chosen time
    /// routine is returned. With no input loops it returns 0.
    /// </summary>
    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder,
        ref ScaledPoint lastPointRef,
        CancellationToken cancellationToken = default)
    {
        // Cleared first so a stale model entity from an earlier call cannot be emitted after the
        // input has changed.
        _preparedModelEntity = null;

        if (_originalPolygons_Model.TrueAny() || _originalPolygonRoles_Model.TrueAny())
        {
            if (collectionBuilder is not IModelPathPolygonEmitterD modelBuilder)
            {
                throw new InvalidOperationException("IModelPathPolygonEmitter required");
            }

            // The caller's point is converted to a model point and back, so lastPointRef ends
            // where the model processing ended.
            var lastPoint = ScaledPointExtension.ToModelPoint(lastPointRef);
            var result = PrepareModel(modelBuilder, ref lastPoint, cancellationToken);

            lastPointRef = lastPoint.ToScaledPoint();

            return result;
        }

        if (!_originalPolygons.TrueAny() && !_originalPolygonRoles.TrueAny())
        {
            return 0.0;
        }

        var targetZ = AbsoluteZUM;
        var profile = _settings.PrintProfile_Plastic_LL!;
        long maxSnapDistance;
        int feedRate;
        int lineWidth;

        // On layer 0 the first-layer line width sets the width, the seam snap radius and the feed
        // rate. Other layers use the regular line width and extruding feed rate.
        if (LayerIndex == 0)
        {
            feedRate = profile.FirstLayerFeedRate;
            lineWidth = profile.FirstLayerLineWidthUM;
            maxSnapDistance = profile.FirstLayerLineWidthUM;
        }
        else
        {
            feedRate = profile.ExtrudingFeedRate;
            lineWidth = profile.LineWidthUM;
            maxSnapDistance = profile.LineWidthUM;
        }

        // Reset before filling, so loops from an earlier Prepare never carry over.
        _preparedPolygons = new List<List<Segment>>();
        _preparedPolygonRoles = new List<PolygonRoleType>();
        _preparedPolygonNominalWidthsUM = new List<int>();

        // Only group 0 of each set supplies signatures for role lookup. Loops from later groups
        // get whatever role the lookup gives them.
        List<List<Segment>>? validOriginalPolygons = _originalPolygons.TrueAny() ? _originalPolygons[0] : null;
        List<List<Segment>>? validOriginalPolygonRoles = _originalPolygonRoles.TrueAny()
            ? _originalPolygonRoles[0]
            : null;
        var lookup = new SignatureLookup(validOriginalPolygons, validOriginalPolygonRoles);

        // Both sets are passed in reversed group order with a search reach of five line widths
        // (400 µm gives 2000). lastPointRef is shared by ref, so ordering the outer loops starts
        // from wherever ordering the inner loops left it.
        var trueRoles = _polygonOptimizerWrapper.TakeTrueRoles(_originalPolygonRoles.GetReverse(),
            ref lastPointRef, (int)(lineWidth * 5.0));
        var truePolygons = _polygonOptimizerWrapper.TakeTrueRoles(_originalPolygons.GetReverse(),
            ref lastPointRef, (int)(lineWidth * 5.0));

        // PerimeterOrder 0 reverses each ordered result before adding it. Any other value keeps
        // the optimizer's order. Inner loops are always added before outer loops.
        if (profile.PerimeterOrder == 0)
        {
            if (trueRoles.TrueAny())
            {
                AddPreparedPolygons(trueRoles.GetReverse(), lookup, lineWidth);
            }

            if (truePolygons.TrueAny())
            {
                AddPreparedPolygons(truePolygons.GetReverse(), lookup, lineWidth);
            }
        }
        else
        {
            if (trueRoles.TrueAny())
            {
                AddPreparedPolygons(trueRoles, lookup, lineWidth);
            }

            if (truePolygons.TrueAny())
            {
                AddPreparedPolygons(truePolygons, lookup, lineWidth);
            }
        }

        // Only markers with a non-null Part of type Outer affect seams. A null marker list counts
        // as empty.
        var markers = collectionBuilder.PrintOnMarkersList?
                          .Where(m => m?.Part != null && m.PartType == MarkerPartType.Outer)
                          .ToList()
                      ?? new List<MarkerPartData>();
        var needSeamStartOffset = profile.SeamStartOffsetEnabled;
        var needSeamDistribution = profile.SeamDistributionEnabled;

        // With no markers and no seam options, loops are only trimmed, reversed and built.
        if (!markers.Any() && !needSeamStartOffset && !needSeamDistribution)
        {
            return CalculateTime(collectionBuilder, feedRate, lineWidth);
        }

        // With no markers but either seam option on, offsets are applied along each loop's length.
        if (!markers.Any() && (needSeamStartOffset || needSeamDistribution))
        {
            return CalculateTimeWithSeamOffset(collectionBuilder, feedRate, lineWidth);
        }

        // With markers but no seam options, seams are snapped to the markers here, and the code
        // then falls through to CalculateTime at the end.
        if (markers.Any() && !needSeamStartOffset && !needSeamDistribution)
        {
            // One flag per prepared loop, so each loop is re-seamed at most once; the first
            // qualifying marker near it wins.
            var preMMarkers = new bool[_preparedPolygons.Count];
            foreach (var preMMarker in markers)
            {
                var border = preMMarker.Positions.Select(PositionToScaledPoint).ToList();
                if (border == null || !border.Any())
                {
                    continue;
                }

                // Marker positions are sorted by Z so their Z range can be read from the ends. A
                // marker whose range does not include this layer's Z is skipped.
                var sortedBorder = border.OrderBy(p => p.Z).ToList();
                var minZ = sortedBorder.First().Z;
                var maxZ = sortedBorder.Last().Z;

                if (targetZ < minZ || targetZ > maxZ)
                {
                    continue;
                }

                // Calculate the exact Z of the cutting layer
                var markerPoint = sortedBorder.FirstOrDefault(p => p.Z == targetZ);
                // If no position lies exactly at the layer Z, FirstOrDefault returns the default
                // point and the Z position is interpolated between the neighbouring marker points.
                var exactZ = markerPoint is { X: 0, Y: 0, Z: 0 }
                    ? InterpolatePointOnZ(sortedBorder, targetZ)
                    : markerPoint;

                // A marker counts only if it lies within the snap radius of at least one closed
                // loop. Open paths are never re-seamed.
                var isNearPolygon = false;
                foreach (var polygon in _preparedPolygons)
                {
                    if (!IsClosedLoop(polygon))
                    {
                        continue;
                    }

                    // Z is zeroed so the marker is measured against the loop at Z 0 rather than at
                    // the layer height.
                    exactZ.Z = 0;
                    var closest = FindClosestPoint(polygon, exactZ);
                    if (closest != null && closest.Distance <= maxSnapDistance)
                    {
                        isNearPolygon = true;
                        break;
                    }
                }

                if (!isNearPolygon)
                {
                    continue;
                }

                for (var a = 0; a < _preparedPolygons.Count; a += 1)
                {
                    if (preMMarkers[a])
                    {
                        continue;
                    }

                    var path = _preparedPolygons[a];
                    if (!IsClosedLoop(path))
                    {
                        continue;
                    }

                    exactZ.Z = 0;
                    var closest = FindClosestPoint(path, exactZ);
                    if (closest != null && closest.Distance <= maxSnapDistance)
                    {
                        // Splits the nearest segment at the projected point and rotates the loop
                        // to start there, in place.
                        StartAtSegmentPoint(path, closest.SegmentIndex, closest.Parameter);
                        preMMarkers[a] = true;

                        _preparedPolygons[a] = path;
                    }
                }
            }
        }

        // Markers with seam options go to AdditionalOptimize, which falls back to offset seams
        // when no marker applies.
        if (markers.Any() && (needSeamStartOffset || needSeamDistribution))
        {
            return AdditionalOptimize(collectionBuilder, feedRate, lineWidth, maxSnapDistance, markers, targetZ);
        }

        return CalculateTime(collectionBuilder, feedRate, lineWidth);
    }

    /// <summary>
    /// Moves each closed loop's start by a fraction of its XY length, then trims and reverses every
    /// loop and builds blocks. The start offset is a random value in [0,1) or the fixed
    /// SeamStartOffset. The distribution part adds LayerIndex times a random value or times
    /// SeamDistributionStep. Only the fractional part of the sum is used.
    /// </summary>
    private double CalculateTimeWithSeamOffset(IPPBlocksCollectionBuilder collectionBuilder, int feedRate,
        int lineWidth)
    {
        var profile = _settings.PrintProfile_Plastic_LL!;
        var useSeamStartOffset = profile.SeamStartOffsetEnabled;
        var startPosition = profile.SeamStartPosition;
        var startOffset = profile.SeamStartOffset;
        var useSeamDistribution = profile.SeamDistributionEnabled;
        var distributionPosition = profile.SeamDistributionPosition;
        var distributionStep = profile.SeamDistributionStep;

        // Both seeds are drawn fresh from the cryptographic generator on every call, so random
        // seams differ between runs. The loop makes the two seeds distinct so the two streams do
        // not coincide.
        var startSeed = RandomNumberGenerator.GetInt32(1, int.MaxValue);
        int distributionSeed;
        do
        {
            distributionSeed = RandomNumberGenerator.GetInt32(1, int.MaxValue);
        } while (distributionSeed == startSeed);

        var startRandom = new Random(startSeed);
        var distributionRandom = new Random(distributionSeed);

        // The random generators advance once per loop, so each loop in one call gets a different
        // random offset.
        for (var i = 0; i < _preparedPolygons.Count; i += 1)
        {
            var outer = _preparedPolygons[i];
            double offset = 0;
            if (useSeamStartOffset)
            {
                if (startPosition == SeamStartPositionType.Random)
                {
                    // Добавляем случайный сдвиг
                    offset += startRandom.NextDouble();
                }
                else if (startPosition == SeamStartPositionType.Fixed)
                {
                    offset += startOffset;
                }
            }

            if (useSeamDistribution)
            {
                if (distributionPosition == SeamDistributionPositionType.Random)
                {
                    // Добавляем случайный сдвиг для исключения повторяющихся слоёв
                    offset += LayerIndex * distributionRandom.NextDouble();
                }
                else if (distributionPosition == SeamDistributionPositionType.Fixed)
                {
                    // Fixed example: offset 0.25 with step 0.1 on layer 7 gives 0.25 + 0.7 = 0.95,
                    // so the seam moves 95% of the way around the loop. Layer 0 adds nothing.
                    offset += LayerIndex * distributionStep;
                }
            }

            // Open paths keep their start and are not trimmed, but they are still reversed.
            var isClosed = IsClosedLoop(outer);
            if (isClosed && (useSeamStartOffset || useSeamDistribution))
            {
                RotateStartByFraction(outer, FractionalPart(offset));
            }

            if (isClosed)
            {
                // Trimming is applied to closed loops only.
                _polygonOptimizerWrapper.TrimPolygon(ref outer, lineWidth, profile.SeamTrimOffset);
            }

            LoopReverser.ReverseLoop(outer, AbsoluteZUM);
            _preparedPolygons[i] = outer;
        }

        // The return value is whatever BuildResult reports for the final loops at this feed rate.
        return BlocksFactory.BuildResult(collectionBuilder, _preparedPolygons, feedRate);
    }

    /// <summary>
    /// A loop needs at least two segments, and its first start point must equal its last end point.
    /// </summary>
    private static bool IsClosedLoop(List<Segment>? polygon)
    {
        if (polygon != null && polygon.Count > 1)
        {
            return polygon[0].FirstPoint == polygon[polygon.Count - 1].LastPoint;
        }

        return false;
    }

    /// <summary>
    /// Used when no seam moves are wanted. Closed loops are trimmed by SeamTrimOffset, every loop
    /// goes through ReverseLoop at this layer's Z, and blocks are built.
    /// </summary>
    private double CalculateTime(IPPBlocksCollectionBuilder collectionBuilder, int feedRate, int lineWidth)
    {
        for (var i = 0; i < _preparedPolygons.Count; i += 1)
        {
            var outer = _preparedPolygons[i];
            if (IsClosedLoop(outer))
            {
                _polygonOptimizerWrapper.TrimPolygon(ref outer, lineWidth,
                    _settings.PrintProfile_Plastic_LL!.SeamTrimOffset);
            }

            LoopReverser.ReverseLoop(outer, AbsoluteZUM);
            _preparedPolygons[i] = outer;
        }

        return BlocksFactory.BuildResult(collectionBuilder, _preparedPolygons, feedRate);
    }

    /// <summary>
    /// Snaps seams to outer markers the same way Prepare does. If at least one marker is in Z range
    /// and near a closed loop, every loop is trimmed and reversed and the seam offsets are not
    /// applied. If no marker qualifies, it falls back to CalculateTimeWithSeamOffset, which does
    /// its own trimming and reversing.
    /// </summary>
    private double AdditionalOptimize(IPPBlocksCollectionBuilder collectionBuilder, int feedRate, int lineWidth,
        long maxSnapDistance, List<MarkerPartData> markers, long targetZ)
    {
        var applied = false;
        var preMarkers = new bool[_preparedPolygons.Count];

        foreach (var marker in markers)
        {
            var border = marker.Positions.Select(PositionToScaledPoint).ToList();
            if (!border.Any())
            {
                continue;
            }

            var sortedBorder = border.OrderBy(p => p.Z).ToList();
            var minZ = sortedBorder.First().Z;
            var maxZ = sortedBorder.Last().Z;

            // Markers whose Z range does not cover this layer are skipped.
            if (targetZ < minZ)
            {
                continue;
            }

            if (targetZ > maxZ)
            {
                continue;
            }

            var exactPoint = sortedBorder.FirstOrDefault(p => p.Z == targetZ);
            var pointAtZ = exactPoint is { X: 0, Y: 0, Z: 0 }
                ? InterpolatePointOnZ(sortedBorder, targetZ)
                : exactPoint;

            var isNearPolygon = false;
            foreach (var polygon in _preparedPolygons)
            {
                if (!IsClosedLoop(polygon))
                {
                    continue;
                }

                pointAtZ.Z = 0;
                var closest = FindClosestPoint(polygon, pointAtZ);
                if (closest != null && closest.Distance <= maxSnapDistance)
                {
                    isNearPolygon = true;
                    break;
                }
            }

            if (!isNearPolygon)
            {
                continue;
            }

            for (var a = 0; a < _preparedPolygons.Count; a += 1)
            {
                if (preMarkers[a]) continue;

                var path = _preparedPolygons[a];
                if (!IsClosedLoop(path)) continue;

                pointAtZ.Z = 0;
                var closest = FindClosestPoint(path, pointAtZ);
                if (closest != null && closest.Distance <= maxSnapDistance)
                {
                    StartAtSegmentPoint(path, closest.SegmentIndex, closest.Parameter);
                    preMarkers[a] = true;

                    _preparedPolygons[a] = path;
                }
            }

            // Set once the marker passed the range and proximity tests, even if every nearby loop
            // had already been re-seamed by an earlier marker.
            applied = true;
        }

        // Trimming and reversal happen here only when a marker applied. Otherwise the fallback
        // call does them, so no loop is processed twice.
        if (applied)
        {
            for (var i = 0; i < _preparedPolygons.Count; i += 1)
            {
                var outer = _preparedPolygons[i];
                if (IsClosedLoop(outer))
                {
                    _polygonOptimizerWrapper.TrimPolygon(ref outer, lineWidth,
                        _settings.PrintProfile_Plastic_LL!.SeamTrimOffset);
                }

                LoopReverser.ReverseLoop(outer, AbsoluteZUM);
                _preparedPolygons[i] = outer;
            }
        }

        if (!applied)
        {
            return CalculateTimeWithSeamOffset(collectionBuilder, feedRate, lineWidth);
        }

        return BlocksFactory.BuildResult(collectionBuilder, _preparedPolygons, feedRate);
    }

    /// <summary>
    /// Collects the positions of every marker of type Outer with a non-null Part, converted to
    /// scaled points, into one flat list in marker order.
    /// </summary>
    private static List<ScaledPoint> GetOuterMarkerPoints(List<MarkerPartData> markers)
    {
        var result = new List<ScaledPoint>();
        foreach (var marker in markers)
        {
            if (marker?.Part == null || marker.PartType != MarkerPartType.Outer)
            {
                continue;
            }

            foreach (var position in marker.Positions)
            {
                result.Add(PositionToScaledPoint(position));
            }
        }

        return result;
    }

    /// <summary>
    /// Multiplies by 1000 and truncates toward zero, e.g. 1.2345 becomes 1234 and -0.0009 becomes
    /// 0.
    /// </summary>
    private static ScaledPoint PositionToScaledPoint(Position position)
    {
        return new ScaledPoint((long)(position.X * 1000.0), (long)(position.Y * 1000.0),
            (long)(position.Z * 1000.0));
    }

    /// <summary>
    /// Expects the list sorted by ascending Z and non-empty. It finds the first pair whose Z range
    /// contains targetZ and interpolates X and Y linearly. If no pair contains it, the last point
    /// is returned.
    /// </summary>
    public static ScaledPoint InterpolatePointOnZ(List<ScaledPoint> sortedList, long targetZ)
    {
        for (var i = 0; i < sortedList.Count - 1; i += 1)
        {
            var lower = sortedList[i];
            var upper = sortedList[i + 1];
            if (targetZ < lower.Z || targetZ > upper.Z)
            {
                continue;
            }

            // Exact end matches return early. This also covers two points with equal Z, so the
            // division below never divides by zero.
            if (targetZ == lower.Z)
            {
                return lower;
            }

            if (targetZ == upper.Z)
            {
                return upper;
            }

            // Example: lower (0,0,100), upper (100,200,300), target 200 gives t = 0.5 and the
            // point (50,100,200). X and Y are truncated to whole values.
            var t = (double)(targetZ - lower.Z) / (double)(upper.Z - lower.Z);
            var x = (long)(lower.X + (upper.X - lower.X) * t);
            var y = (long)(lower.Y + (upper.Y - lower.Y) * t);
            return new ScaledPoint(x, y, targetZ);
        }

        return sortedList[sortedList.Count - 1];
    }

    /// <summary>
    /// Projects the point onto every segment and keeps the nearest, recording the segment index and
    /// the position along it. Returns null for a null or empty polygon.
    /// </summary>
    private static ClosestPointInfo? FindClosestPoint(List<Segment>? polygon, ScaledPoint point)
    {
        if (polygon == null || polygon.Count == 0)
        {
            return null;
        }

        ClosestPointInfo? result = null;
        double bestDistance = double.MaxValue;
        for (var index = 0; index < polygon.Count; index += 1)
        {
            var projected = ProjectOntoSegment(polygon[index], point);
            var distance = Distance(point, projected.Point);
            // The comparison is strict, so on equal distances the earliest segment is kept.
            if (!(distance < bestDistance))
            {
                continue;
            }

            bestDistance = distance;
            result = new ClosestPointInfo
            {
                Point = projected.Point,
                SegmentIndex = index,
                Parameter = projected.Parameter,
                Distance = distance
            };
        }

        return result;
    }

    /// <summary>
    /// Finds the nearest point on the segment in 3D. The returned Parameter runs from 0 at the
    /// start to 1 at the end.
    /// </summary>
    private static ProjectedPoint ProjectOntoSegment(Segment segment, ScaledPoint point)
    {
        var start = segment.FirstPoint;
        var end = segment.LastPoint;
        double dx = end.X - start.X;
        double dy = end.Y - start.Y;
        double dz = end.Z - start.Z;
        double lengthSquared = dx * dx + dy * dy + dz * dz;

        // A zero-length segment projects to its start with parameter 0, avoiding division by zero.
        if (lengthSquared == 0.0)
        {
            return new ProjectedPoint { Point = start, Parameter = 0.0 };
        }

        double t = ((point.X - start.X) * dx + (point.Y - start.Y) * dy + (point.Z - start.Z) * dz) / lengthSquared;
        // Clamping keeps the result on the segment. A point beyond the end gives t = 1 and the end
        // point.
        t = Math.Max(0.0, Math.Min(1.0, t));
        double x = start.X + t * dx;
        double y = start.Y + t * dy;
        double z = start.Z + t * dz;

        return new ProjectedPoint { Point = new ScaledPoint(x, y, z), Parameter = t };
    }

    /// <summary>
    /// Maps any value into [0,1) by subtracting its floor, e.g. 2.3 gives 0.3 and -0.25 gives 0.75.
    /// </summary>
    private static double FractionalPart(double value)
    {
        return value - Math.Floor(value);
    }

    /// <summary>
    /// Moves the first count items to the end of the list in place. A negative count rotates the
    /// other way, and an empty list is left as is.
    /// </summary>
    private static void RotateLeft<T>(List<T> list, int count)
    {
        if (list == null)
        {
            throw new ArgumentNullException(StringTable.GetFormatString(59311));
        }

        int size = list.Count;
        if (size == 0)
        {
            return;
        }

        // Example with [a,b,c,d]: count 1 gives [b,c,d,a]; count -1 becomes 3 and gives [d,a,b,c];
        // count 4 becomes 0 and changes nothing.
        count %= size;
        if (count < 0)
        {
            count += size;
        }

        if (count == 0)
        {
            return;
        }

        var head = list.GetRange(0, count);
        list.RemoveRange(0, count);
        list.AddRange(head);
    }

    /// <summary>
    /// Length in the XY plane only; Z is ignored when measuring along a loop.
    /// </summary>
    private static double SegmentLength(Segment segment)
    {
        double dx = (double)segment.LastPoint.X - (double)segment.FirstPoint.X;
        double dy = (double)segment.LastPoint.Y - (double)segment.FirstPoint.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Interpolates X and Y with rounding. The result always has Z 0.
    /// </summary>
    private static ScaledPoint Lerp2D(ScaledPoint start, ScaledPoint end, double t)
    {
        long x = (long)Math.Round(start.X + (end.X - start.X) * t);
        long y = (long)Math.Round(start.Y + (end.Y - start.Y) * t);
        return new ScaledPoint(x, y, 0L);
    }

    /// <summary>
    /// Moves a closed loop's start to the point at the given fraction of its XY length, splitting a
    /// segment when that point falls inside it. A zero fraction, an empty loop or zero total length
    /// leaves the loop as it is.
    /// </summary>
    private static void RotateStartByFraction(List<Segment> polygon, double fraction)
    {
        int count = polygon.Count;
        if (count == 0)
        {
            return;
        }

        if (fraction == 0.0)
        {
            return;
        }

        double totalLength = 0.0;
        for (var i = 0; i < count; i += 1)
        {
            totalLength += SegmentLength(polygon[i]);
        }

        if (totalLength <= 0.0)
        {
            return;
        }

        // Example: a square of four 10-unit sides with fraction 0.3 gives a target of 12. Segment
        // 1 is the first where the running total reaches 12, with 2 units left, so it is split at
        // t = 0.2.
        double targetLength = totalLength * fraction;
        int index = 0;
        double accumulated = 0.0;
        double length = 0.0;
        for (; index < count; index += 1)
        {
            length = SegmentLength(polygon[index]);
            if (accumulated + length >= targetLength)
            {
                break;
            }

            accumulated += length;
        }

        // This is reached only when no segment brings the running total up to the target.
        if (index >= count)
        {
            return;
        }

        double remainder = targetLength - accumulated;
        double t = length <= 0.0 ? 0.0 : remainder / length;

        var segment = polygon[index];
        var splitPoint = Lerp2D(segment.FirstPoint, segment.LastPoint, t);

        // If the rounded split point lands on an existing vertex, the loop is only rotated and
        // gets no zero-length piece.
        if (splitPoint == segment.FirstPoint)
        {
            RotateToIndex(polygon, index);
            return;
        }

        if (splitPoint == segment.LastPoint)
        {
            RotateToIndex(polygon, (index + 1) % count);
            return;
        }

        // The rebuilt loop runs: the tail of the split segment, the segments after it, the
        // segments before it, then the head. This gives count + 1 segments that still close on the
        // new start.
        var head = new Segment { FirstPoint = segment.FirstPoint, LastPoint = splitPoint };
        var tail = new Segment { FirstPoint = splitPoint, LastPoint = segment.LastPoint };

        var result = new List<Segment>(count + 1);
        result.Add(tail);
        for (var i = index + 1; i < count; i += 1)
        {
            result.Add(polygon[i]);
        }

        for (var i = 0; i < index; i += 1)
        {
            result.Add(polygon[i]);
        }

        result.Add(head);
        polygon.Clear();
        polygon.AddRange(result);
    }

    /// <summary>
    /// Same split-and-rotate as RotateStartByFraction, but at a given segment and parameter. An
    /// out-of-range index or empty loop is ignored, and the parameter is clamped to [0,1].
    /// </summary>
    private static void StartAtSegmentPoint(List<Segment> polygon, int segmentIndex, double parameter)
    {
        int count = polygon.Count;
        if (count == 0 || segmentIndex < 0 || segmentIndex >= count)
        {
            return;
        }

        parameter = Math.Max(0.0, Math.Min(1.0, parameter));

        var segment = polygon[segmentIndex];
        var splitPoint = Lerp2D(segment.FirstPoint, segment.LastPoint, parameter);

        if (splitPoint == segment.FirstPoint)
        {
            RotateToIndex(polygon, segmentIndex);
            return;
        }

        if (splitPoint == segment.LastPoint)
        {
            RotateToIndex(polygon, (segmentIndex + 1) % count);
            return;
        }

        var head = new Segment { FirstPoint = segment.FirstPoint, LastPoint = splitPoint };
        var tail = new Segment { FirstPoint = splitPoint, LastPoint = segment.LastPoint };

        var result = new List<Segment>(count + 1);
        result.Add(tail);
        for (var i = segmentIndex + 1; i < count; i += 1)
        {
            result.Add(polygon[i]);
        }

        for (var i = 0; i < segmentIndex; i += 1)
        {
            result.Add(polygon[i]);
        }

        result.Add(head);
        polygon.Clear();
        polygon.AddRange(result);
    }

    /// <summary>
    /// Rotates so the segment at index comes first. Index 0 or an out-of-range index leaves the
    /// loop unchanged.
    /// </summary>
    private static void RotateToIndex(List<Segment> polygon, int index)
    {
        if (polygon.Count == 0 || index <= 0 || index >= polygon.Count)
        {
            return;
        }

        var result = new List<Segment>(polygon.Count);
        for (var i = index; i < polygon.Count; i += 1)
        {
            result.Add(polygon[i]);
        }

        for (var i = 0; i < index; i += 1)
        {
            result.Add(polygon[i]);
        }

        polygon.Clear();
        polygon.AddRange(result);
    }

    /// <summary>
    /// Straight-line distance in 3D.
    /// </summary>
    private static double Distance(ScaledPoint first, ScaledPoint second)
    {
        double dx = first.X - second.X;
        double dy = first.Y - second.Y;
        double dz = first.Z - second.Z;
        return Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    /// <summary>
    /// Asks the optimizer for the seam-hiding point on the last inner group nearest the given
    /// point, or else on the last outer group. If both are empty, it returns the input point.
    /// </summary>
    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint,
        CancellationToken token = default)
    {
        if (_originalPolygonRoles.TrueAny())
        {
            return _polygonOptimizerWrapper.FindClosestClosedPolygonPoint(_originalPolygonRoles.Last(),
                PolygonOptimizer.GetPointBySeamHiding,
                lastPoint);
        }

        if (_originalPolygons.TrueAny())
        {
            return _polygonOptimizerWrapper.FindClosestClosedPolygonPoint(_originalPolygons.Last(),
                PolygonOptimizer.GetPointBySeamHiding,
                lastPoint);
        }

        return lastPoint;
    }

    /// <summary>
    /// Uses the given list object itself as the prepared loops. Every loop gets role Inset0 and the
    /// line width of this layer: the first-layer width on layer 0, the regular width otherwise.
    /// </summary>
    public void SetPrepared(List<List<Segment>> prepared)
    {
        _preparedPolygons = prepared;
        _preparedPolygonRoles = new();
        _preparedPolygonNominalWidthsUM = new();
        var width = LayerIndex == 0
            ? _settings.PrintProfile_Plastic_LL!.FirstLayerLineWidthUM
            : _settings.PrintProfile_Plastic_LL!.LineWidthUM;
        if (prepared != null)
        {
            for (var i = 0; i < prepared.Count; i += 1)
            {
                _preparedPolygonRoles.Add(PolygonRoleType.Inset0);
                _preparedPolygonNominalWidthsUM.Add(width);
            }
        }
    }

    /// <summary>
    /// This inset never asks for a fan override, and the fan speed it reports is 0.
    /// </summary>
    public bool NeedOverrideFanSpeed()
    {
        return false;
    }

    public int GetFanSpeed()
    {
        return 0;
    }

    /// <summary>
    /// Returns a new instance with the same settings, height, layer and curl id. It moves into that
    /// instance every loop whose first segment starts inside the area, removing those loops from
    /// this instance. Model paths are moved by TakeModelByArea.
    /// </summary>
    public IInset0Plastic TakeInset0ByArea(List<List<ScaledPoint>> area)
    {
        var result = new Inset0Plastic(_settings, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex,
            _parentMicroLayer);
        result.LayerHeightUM = LayerHeightUM;
        result.CurlObjectId = CurlObjectId;

        if (_originalPolygons.TrueAny())
        {
            // Groups and loops are walked from the end, so RemoveAt never shifts an index that has
            // not been visited yet.
            for (var i = _originalPolygons.Count - 1; i >= 0; i--)
            {
                var entry = new List<List<Segment>>();
                for (var j = _originalPolygons[i].Count - 1; j >= 0; j--)
                {
                    // Only the start of the first segment decides membership, so a loop that
                    // crosses the area boundary goes wholly to one side.
                    var thisPoint = _originalPolygons[i][j].First().FirstPoint;
                    if (!thisPoint.InPolygon(area))
                    {
                        continue;
                    }

                    entry.Add(_originalPolygons[i][j]);
                    _originalPolygons[i].RemoveAt(j);
                }

                // The reverses restore the original loop order inside each group and the original
                // group order in the result.
                entry.Reverse();
                if (entry.TrueAny())
                {
                    result._originalPolygons.Add(entry);
                }

                // Groups emptied by the move are dropped, so an emptied group does not remain in
                // this instance.
                if (_originalPolygons[i].Count == 0)
                {
                    _originalPolygons.RemoveAt(i);
                }
            }

            result._originalPolygons.Reverse();
        }

        if (_originalPolygonRoles.TrueAny())
        {
            for (var i = _originalPolygonRoles.Count - 1; i >= 0; i--)
            {
                var entry = new List<List<Segment>>();
                for (var j = _originalPolygonRoles[i].Count - 1; j >= 0; j--)
                {
                    var thisPoint = _originalPolygonRoles[i][j].First().FirstPoint;
                    if (!thisPoint.InPolygon(area))
                    {
                        continue;
                    }

                    entry.Add(_originalPolygonRoles[i][j]);
                    _originalPolygonRoles[i].RemoveAt(j);
                }

                entry.Reverse();
                if (entry.TrueAny())
                {
                    result._originalPolygonRoles.Add(entry);
                }

                if (_originalPolygonRoles[i].Count == 0)
                {
                    _originalPolygonRoles.RemoveAt(i);
                }
            }

            result._originalPolygonRoles.Reverse();
        }

        // Model groups are split the same way, but with Clipper's point-in-polygon test against
        // the area.
        TakeModelByArea(_originalPolygons_Model, result._originalPolygons_Model, area);
        TakeModelByArea(_originalPolygonRoles_Model, result._originalPolygonRoles_Model, area);

        return result;
    }

    /// <summary>
    /// Splits each source group by whether its first segment's start lies inside the area. Inside
    /// paths go to target as one group, and source is rebuilt from the rest. Empty paths are
    /// dropped from both, and nothing happens if source or area is empty.
    /// </summary>
    private static void TakeModelByArea(List<List<List<ModelPathSegmentD>>> source,
        List<List<List<ModelPathSegmentD>>> target,
        List<List<ScaledPoint>> area)
    {
        if (!source.TrueAny() || !area.TrueAny())
        {
            return;
        }

        // The area is wrapped as a single part before conversion; a point counts as inside if any
        // path of any part does not report it outside.
        var surface = SurfaceConverter.ToSurfaceGeometry([area]);
        var models = new List<List<List<ModelPathSegmentD>>>();

        foreach (var sInsets in source)
        {
            var entry = new List<List<ModelPathSegmentD>>();
            var outOfArea = new List<List<ModelPathSegmentD>>();
            foreach (var models1 in sInsets)
            {
                if (models1.Count == 0)
                {
                    continue;
                }

                var targetPoint = new PointD(models1[0].FirstPoint.X, models1[0].FirstPoint.Y);
                // Points exactly on the boundary count as inside, since only IsOutside excludes a
                // point.
                var isInside = surface.Parts.Any(part =>
                    part.Paths.Any(path =>
                        Clipper.PointInPolygon(targetPoint, path) != PointInPolygonResult.IsOutside));
                (isInside ? entry : outOfArea).Add(models1);
            }

            if (entry.Count > 0)
            {
                target.Add(entry);
            }

            if (outOfArea.Count > 0)
            {
                models.Add(outOfArea);
            }
        }

        // Source is replaced in place, so callers holding the list see only the paths left outside
        // the area.
        source.Clear();
        source.AddRange(models);
    }

    internal sealed partial class SignatureLookup
    {
        /// <summary>
        /// Signature maps for the outer and inner sets. They are filled from the first group of
        /// each set when Prepare runs.
        /// </summary>
        private readonly Dictionary<PolygonSignature, List<List<Segment>>> _outerSignatures = new();
        private readonly Dictionary<PolygonSignature, List<List<Segment>>> _innerSignatures = new();

        internal SignatureLookup(IReadOnlyList<List<Segment>>? outers, IReadOnlyList<List<Segment>>? inners)
        {
            AddSignatures(_outerSignatures, outers);
            AddSignatures(_innerSignatures, inners);
        }
    }

    /// <summary>
    /// Equality key built by GetSignature. Equal loops always have equal signatures, but different
    /// loops can share one, so it serves for lookup rather than as proof of equality.
    /// </summary>
    internal readonly struct PolygonSignature : IEquatable<PolygonSignature>
    {
        internal PolygonSignature(int count, ulong sum, ulong xor)
        {
            Count = count;
            Sum = sum;
            Xor = xor;
        }

        private int Count { get; }

        private ulong Sum { get; }

        private ulong Xor { get; }

        /// <summary>
        /// All three parts must match; GetHashCode combines the same three so it agrees with
        /// Equals.
        /// </summary>
        public bool Equals(PolygonSignature other)
        {
            return Count == other.Count && Sum == other.Sum && Xor == other.Xor;
        }

        public override bool Equals(object? obj)
        {
            return obj is PolygonSignature other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Count, Sum, Xor);
        }
    }

    /// <summary>
    /// Result of FindClosestPoint: the nearest point, the segment it lies on, its position along
    /// that segment, and its distance from the query point.
    /// </summary>
    internal class ClosestPointInfo
    {
        public ScaledPoint Point { get; set; }

        public int SegmentIndex { get; set; }

        public double Parameter { get; set; }

        public double Distance { get; set; }
    }

    /// <summary>
    /// Result of ProjectOntoSegment: the projected point and its clamped position along the
    /// segment, from 0 to 1.
    /// </summary>
    internal class ProjectedPoint
    {
        public ScaledPoint Point { get; set; }

        public double Parameter { get; set; }
    }
}
