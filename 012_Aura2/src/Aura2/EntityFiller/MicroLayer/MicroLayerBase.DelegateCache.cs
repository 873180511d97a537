/*
 * Supplies the small predicates, selectors, key readers and converters that the micro-layer fill
 * code passes to LINQ and list operations over fill paths, contours, skin entries, masks and
 * islands. Most members forward one argument to a static reader or converter, or return their
 * argument typed as an IEnumerable so it can serve as a Where, SelectMany or GroupBy callback. A
 * few members build a composite result: the scaled start point of a fill entity, a summed contour
 * area, a mask paired with its geometry, or a merged skin entry. Delegates that these members need
 * are stored in fields, including AreaFunctions.AreaSelector, created with ??= on first use and
 * reused while they stay set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase
    {
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// Returns the first point of a fill entity's paths, scaled into ScaledPoint units. The
            /// same constant index selects both the path list and the segment within that list.
            /// </summary>
            internal ScaledPoint? TryGetStartPoint(ModelFillEntityD entity)
            {
                List<List<ModelPathSegmentD>> paths = FillEntityPaths.GetPaths(entity);
                int first = ConstantProvider.GetConstant(3);
                // Both the outer and the inner list are checked before indexing, so an entity with
                // no paths or an empty first path never reaches the indexers below.
                if (!paths.TrueAny() || !paths[first].TrueAny())
                {
                    // The empty case still returns a non-null nullable holding a default
                    // ScaledPoint, so HasValue is true here as well and callers cannot use null to
                    // detect a missing path.
                    return new ScaledPoint?(default(ScaledPoint));
                }

                // X and Y are each multiplied by NumericConstants(9). The third ScaledPoint
                // argument comes from NumericConstants(7).
                ModelPathPointD point = SingletonHolder0545.GetPoint(paths[first][first]);
                double x = ModelXReader.GetX(ref point) * ConstantProvider.NumericConstants(9);
                // The point is fetched again before Y is read, so Y comes from a fresh value
                // rather than from the copy that GetX received by ref.
                point = SingletonHolder0545.GetPoint(paths[first][first]);
                double y = ModelYReader.GetY(ref point) * ConstantProvider.NumericConstants(9);
                return new ScaledPoint?(new ScaledPoint(x, y, ConstantProvider.NumericConstants(7)));
            }

            internal void AssignIslandFills(PrintIsland island, List<ModelFillEntityD> fills)
            {
                IslandFillAssigner.Assign(island, fills);
            }

            /// <summary>
            /// True only when the size from LayerIndexLookup is strictly greater than the constant
            /// at index 3. An island whose size equals that constant counts as not large.
            /// </summary>
            internal bool IsLargeIsland(IslandData island)
            {
                return LayerIndexLookup.GetSize(island) > ConstantProvider.GetConstant(3);
            }

            internal IPrintIsland ResolvePrintIsland(IslandData island)
            {
                return IslandResolver.Resolve(island);
            }

            internal IEnumerable<ScaledPoint> AsPointSequence(List<ScaledPoint> points)
            {
                return points;
            }

            /// <summary>
            /// GetFirst, GetLast, GetSource, GetTarget, GetAnchor and GetEnd X and Y each return
            /// the raw long coordinate unchanged. They differ only in the role the caller gives
            /// them as selectors.
            /// </summary>
            internal long GetFirstX(ScaledPoint point)
            {
                return point.X;
            }

            internal long GetFirstY(ScaledPoint point)
            {
                return point.Y;
            }

            internal long GetLastX(ScaledPoint point)
            {
                return point.X;
            }

            internal long GetLastY(ScaledPoint point)
            {
                return point.Y;
            }

            /// <summary>
            /// A null input becomes a new empty list, so downstream enumeration sees zero segment
            /// lists instead of a null reference.
            /// </summary>
            internal IEnumerable<List<Segment>> EnsureSegmentLists(List<List<Segment>> segments)
            {
                return segments ?? new List<List<Segment>>();
            }

            internal bool HasSegments(List<Segment> segments)
            {
                return segments.TrueAny();
            }

            internal bool HasAnySegments(List<Segment> segments)
            {
                return segments.TrueAny();
            }

            /// <summary>
            /// Has three outcomes, checked in order. A non-null fiber whose Holder1472 segments are
            /// non-empty yields whether the constant at index 0 is nonzero. A null fiber yields
            /// whether the constant at index 3 is nonzero. Any other fiber falls through to the
            /// PolygonFiberReader segments.
            /// </summary>
            internal bool HasFiberSegments(PolygonFiber fiber)
            {
                if (fiber != null && Holder1472.GetSegments(fiber).TrueAny())
                {
                    return ConstantProvider.GetConstant(0) != 0;
                }

                if (fiber == null)
                {
                    return ConstantProvider.GetConstant(3) != 0;
                }

                // Reached only for a non-null fiber whose Holder1472 segment list is empty, so
                // this second segment source is consulted only then.
                return PolygonFiberReader.GetFiberSegments(fiber).TrueAny();
            }

            internal bool IsWallFamilyLarge(ModelClassicWallFamilyRequest request)
            {
                // Strict comparison: a request whose count equals the constant at index 3 gives
                // false.
                return Holder2992.GetCount(request) > ConstantProvider.GetConstant(3);
            }

            internal IEnumerable<List<ModelPathSegmentD>> AsModelPathSegmentLists(List<List<ModelPathSegmentD>> paths)
            {
                return paths;
            }

            internal List<List<Segment>> ConvertToSegmentLists(IEnumerable<List<ModelPathSegmentD>> paths)
            {
                return PathSegmentConverter2.Convert(paths);
            }

            /// <summary>
            /// Count must strictly exceed the constant at index 3. A list whose length equals it
            /// gives false.
            /// </summary>
            internal bool HasMoreThanThreeSegments(List<Segment> segments)
            {
                return segments.Count > ConstantProvider.GetConstant(3);
            }

            internal bool HasContourGroups(ScaledPathSet pathSet)
            {
                // The null check keeps GetContours from ever receiving null. A null path set
                // instead gets the fixed answer derived from the constant at index 3.
                // HasShapeContours and HasShapeGroups follow the same pattern.
                if (pathSet is null)
                {
                    return ConstantProvider.GetConstant(3) != 0;
                }

                return PolygonContours.GetContours(pathSet).TrueAny();
            }

            internal double GetPolygonArea(ScaledPathSet pathSet)
            {
                return PolygonArea.GetArea(pathSet);
            }

            /// <summary>
            /// Reads back the double key of a grouping of path sets, such as the area that
            /// GetPolygonArea produces when it is used as the GroupBy key.
            /// </summary>
            internal double GetGroupKey(IGrouping<double, ScaledPathSet> group)
            {
                return group.Key;
            }

            internal SurfaceGeometryD BuildSurfaceGeometry(ScaledPathSet pathSet)
            {
                return SurfaceConverter.ToSurfaceGeometry(Holder4843.GetContourGroups(pathSet));
            }

            /// <summary>
            /// Keeps each mask together with the surface geometry converted from its mask area, so
            /// the conversion runs once per mask and GetMaskGeometry can later project the geometry
            /// out. PairMaskWithSurface does the same work.
            /// </summary>
            internal (InternalMask, SurfaceGeometryD) PairMaskWithGeometry(InternalMask mask)
            {
                return (mask, SurfaceConverter.ToSurfaceGeometry(MaskAreaAccess.GetMaskArea(mask)));
            }

            internal SurfaceGeometryD GetMaskGeometry((InternalMask, SurfaceGeometryD) pair)
            {
                return pair.Item2;
            }

            /// <summary>
            /// Same null guard as HasContourGroups. This variant also treats a null contour list as
            /// empty and tests it with Enumerable.Any.
            /// </summary>
            internal bool AnyContourGroups(ScaledPathSet pathSet)
            {
                if (pathSet is null)
                {
                    return ConstantProvider.GetConstant(3) != 0;
                }

                List<List<List<ScaledPoint>>> contours = PolygonContours.GetContours(pathSet);
                return contours != null && contours.Any();
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetShapeContours(ScaledPathSet pathSet)
            {
                return Holder4843.GetContourGroups(pathSet);
            }

            internal int GetSurfaceIndex(SurfaceKey key)
            {
                return KeySelectorHelper.GetIndex(key);
            }

            internal int GetSurfaceRecordIndex(SurfaceKey key)
            {
                return KeySelectorHelper.GetIndex(key);
            }

            internal SkinEntry CreateSkinEntry(SurfaceKey key)
            {
                // Looks up the key's surface geometry, turns it into a geometry key with
                // GeometryKeyBuilder, and pairs that key with the same index that GetSurfaceIndex
                // returns for this key.
                return Holder2413.Create(GeometryKeyBuilder.Build(SurfaceRecordGeometry.GetGeometry(key)), KeySelectorHelper.GetIndex(key));
            }

            internal bool IsNotNullContours(List<List<ScaledPoint>> contours)
            {
                return contours != null;
            }

            internal IEnumerable<List<ScaledPoint>> AsContourList(List<List<ScaledPoint>> contours)
            {
                return contours;
            }

            /// <summary>
            /// A null list gets the answer derived from the constant at index 3. Otherwise the
            /// point count must strictly exceed that constant.
            /// </summary>
            internal bool HasPoints(List<ScaledPoint> points)
            {
                if (points != null)
                {
                    return points.Count > ConstantProvider.GetConstant(3);
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            internal IEnumerable<ScaledPoint> AsPointEnumerable(List<ScaledPoint> points)
            {
                return points;
            }

            /// <summary>
            /// Keeps the contours that pass IsSmallContour and sums their PolygonClipper areas. The
            /// absolute value is taken of the sum, not of each term, so areas of opposite sign
            /// cancel first: areas 100 and -30 give 70, not 130.
            /// </summary>
            internal double ComputeTotalArea(List<List<ScaledPoint>> contours)
            {
                // The predicate delegate is created on the first call and reused on later calls.
                // Where is deferred, so the filter only runs when Sum enumerates it.
                PointListPredicate4 ??= DelegateTargets.IsSmallContour;
                IEnumerable<List<ScaledPoint>> selected = contours.Where(PointListPredicate4);
                AreaFunctions.AreaSelector ??= PolygonClipper.Area;
                return Math.Abs(selected.Sum(AreaFunctions.AreaSelector));
            }

            /// <summary>
            /// The count test becomes 1 or 0 and is then compared with the constant at index 3.
            /// Whether lists below the GetConstant(8) threshold pass therefore depends on that
            /// constant's value.
            /// </summary>
            internal bool IsSmallContour(List<ScaledPoint> points)
            {
                if (points != null)
                {
                    return (points.Count < ConstantProvider.GetConstant(8) ? 1 : 0) == ConstantProvider.GetConstant(3);
                }

                // A null list gets the answer derived from the constant at index 3 instead of a
                // count test.
                return ConstantProvider.GetConstant(3) != 0;
            }

            internal long GetSourceX(ScaledPoint point)
            {
                return point.X;
            }

            internal long GetSourceY(ScaledPoint point)
            {
                return point.Y;
            }

            internal long GetTargetX(ScaledPoint point)
            {
                return point.X;
            }

            internal long GetTargetY(ScaledPoint point)
            {
                return point.Y;
            }

            internal bool IsContourListNotNull(List<List<ScaledPoint>> contours)
            {
                return contours != null;
            }

            internal IEnumerable<List<ScaledPoint>> AsContourListEnumerable(List<List<ScaledPoint>> contours)
            {
                return contours;
            }

            internal bool IsPointListNotNull(List<ScaledPoint> points)
            {
                return points != null;
            }

            internal IEnumerable<ScaledPoint> FlattenPoints(List<ScaledPoint> points)
            {
                return points;
            }

            internal long GetAnchorX(ScaledPoint point)
            {
                return point.X;
            }

            internal long GetAnchorY(ScaledPoint point)
            {
                return point.Y;
            }

            internal long GetEndX(ScaledPoint point)
            {
                return point.X;
            }

            internal long GetEndY(ScaledPoint point)
            {
                return point.Y;
            }

            internal bool HasContourNesting(List<List<List<ScaledPoint>>> contours)
            {
                return contours.TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> AsNestedContours(List<List<List<ScaledPoint>>> contours)
            {
                return contours;
            }

            internal bool HasShapeContours(ScaledPathSet pathSet)
            {
                if (pathSet is null)
                {
                    return ConstantProvider.GetConstant(3) != 0;
                }

                return PolygonContours.GetContours(pathSet).TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetShapeContourSource(ScaledPathSet pathSet)
            {
                return Holder4843.GetContourGroups(pathSet);
            }

            /// <summary>
            /// When the setting read from the mask's source is enabled and the mask's layer entity
            /// carries the flag cast from the constant at index 12, the mask passes only if it has
            /// a non-null payload. In every other case the result comes from the constant at index
            /// 3.
            /// </summary>
            internal bool IsMaskLayerEntityValid(InternalMask mask)
            {
                if (ConditionProvider.IsEnabled(SingletonHolder2975.GetSettings(Holder4833.GetSource(mask)))
                    && EntityPropertyReader.GetLayerEntity(mask).HasFlag((LayerEntity)ConstantProvider.GetConstant(12)))
                {
                    return MaskPayloadReader.GetPayload(mask) != null;
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            internal bool HasNestedContours(List<List<List<ScaledPoint>>> contours)
            {
                return contours.TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> AsNestedContourEnumerable(List<List<List<ScaledPoint>>> contours)
            {
                return contours;
            }

            internal bool HasAnyNestedContours(List<List<List<ScaledPoint>>> contours)
            {
                return contours.TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> AsNestedContourSequence(List<List<List<ScaledPoint>>> contours)
            {
                return contours;
            }

            internal IEnumerable<List<Segment>> AsSegmentEnumerable(List<List<Segment>> segments)
            {
                return segments;
            }

            internal bool HasSkinContours(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin).TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetSkinContours(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin);
            }

            internal bool HasAnySkinContours(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin).TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetSkinContourGroups(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin);
            }

            internal bool HasAnySkinGroups(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin).TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetSkinGroupList(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin);
            }

            internal SurfaceGeometryD GetSurfaceGeometryOf(SurfaceKey key)
            {
                return SurfaceRecordGeometry.GetGeometry(key);
            }

            internal bool HasNonEmptySkinGroups(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin).TrueAny();
            }

            internal SkinEntry MergeSkinGroup(IGrouping<double, SkinEntry> group)
            {
                // The bgor delegate, pointing at GetSkinGroupsOf, is created once and reused for
                // every later merge.
                bgor ??= DelegateTargets.GetSkinGroupsOf;
                // Every contour group from every skin in the grouping is collected into one list
                // before merging, so the merged result covers all of them.
                List<List<List<ScaledPoint>>> contours = group.SelectMany(bgor).ToList();
                // The new entry takes the index of the group's first skin. The indices of the
                // other skins in the same group are dropped.
                return Holder2413.Create(Holder0132.Merge(contours), Holder4933.GetIndex(group.First()));
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetSkinGroupsOf(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin);
            }

            internal bool HasSkinGroupsChecked(SkinEntry skin)
            {
                return SkinContourSource.GetContours(skin).TrueAny();
            }

            internal bool HasShapeGroups(ScaledPathSet pathSet)
            {
                if (pathSet is null)
                {
                    return ConstantProvider.GetConstant(3) != 0;
                }

                return PolygonContours.GetContours(pathSet).TrueAny();
            }

            internal double GetShapeArea(ScaledPathSet pathSet)
            {
                return PolygonArea.GetArea(pathSet);
            }

            internal double GetAreaGroupKey(IGrouping<double, ScaledPathSet> group)
            {
                return group.Key;
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetShapeContourGroups(ScaledPathSet pathSet)
            {
                return Holder4843.GetContourGroups(pathSet);
            }

            internal bool HasAnyContour(List<List<ScaledPoint>> contours)
            {
                return contours.TrueAny();
            }

            internal bool HasAnyContourList(List<List<ScaledPoint>> contours)
            {
                return contours.TrueAny();
            }

            internal bool HasAnyContourCheck(List<List<ScaledPoint>> contours)
            {
                return contours.TrueAny();
            }

            /// <summary>
            /// Forwards to SingletonHolder2865.Split, which produces the contour groups used as a
            /// SelectMany source. FlattenContourGroupList does the same.
            /// </summary>
            internal IEnumerable<List<List<ScaledPoint>>> FlattenContourGroups(List<List<ScaledPoint>> contours)
            {
                return SingletonHolder2865.Split(contours);
            }

            internal bool HasAnyContourFlag(List<List<ScaledPoint>> contours)
            {
                return contours.TrueAny();
            }

            internal IEnumerable<List<ScaledPoint>> AsContourEnumerable(List<List<ScaledPoint>> contours)
            {
                return contours;
            }

            internal IEnumerable<List<ScaledPoint>> AsContourSequence(List<List<ScaledPoint>> contours)
            {
                return contours;
            }

            internal IEnumerable<List<Segment>> AsSegmentGroupEnumerable(List<List<Segment>> segments)
            {
                return segments;
            }

            internal IEnumerable<List<List<ScaledPoint>>> FlattenContourGroupList(List<List<ScaledPoint>> contours)
            {
                return SingletonHolder2865.Split(contours);
            }

            internal bool HasAnyContourGroupFlag(List<List<ScaledPoint>> contours)
            {
                return contours.TrueAny();
            }

            internal bool HasAnyContourGroupCheck(List<List<ScaledPoint>> contours)
            {
                return contours.TrueAny();
            }

            internal IEnumerable<List<Segment>> AsSegmentListEnumerable(List<List<Segment>> segments)
            {
                return segments;
            }

            internal IEnumerable<List<Segment>> AsSegmentListSequence(List<List<Segment>> segments)
            {
                return segments;
            }

            internal IEnumerable<List<Segment>> AsSegmentListCollection(List<List<Segment>> segments)
            {
                return segments;
            }

            internal IEnumerable<List<Segment>> AsSegmentListStream(List<List<Segment>> segments)
            {
                return segments;
            }

            internal bool HasNestedContourAny(List<List<List<ScaledPoint>>> contours)
            {
                return contours.TrueAny();
            }

            internal IEnumerable<List<List<ScaledPoint>>> AsNestedContourCollection(List<List<List<ScaledPoint>>> contours)
            {
                return contours;
            }

            internal (InternalMask, SurfaceGeometryD) PairMaskWithSurface(InternalMask mask)
            {
                return (mask, SurfaceConverter.ToSurfaceGeometry(MaskAreaAccess.GetMaskArea(mask)));
            }

            internal SurfaceGeometryD GetPairedSurface((InternalMask, SurfaceGeometryD) pair)
            {
                return pair.Item2;
            }

            /// <summary>
            /// Concatenates the points of every contour into one sequence through the cached
            /// PassPoints delegate. SelectMany is deferred, so the contours are only read when the
            /// result is enumerated.
            /// </summary>
            internal IEnumerable<ScaledPoint> FlattenAllPoints(List<List<ScaledPoint>> contours)
            {
                // The selector is created on the first call and kept for every later call while
                // the field stays set.
                ContourPointSelector ??= DelegateTargets.PassPoints;
                return contours.SelectMany(ContourPointSelector);
            }
        }
    }
}
