/*
 * Schedules the overhang marking of this micro layer's insets against the previous layer's border
 * as parallel tasks. It also registers support, support-interface and precut masks, which are
 * cross-registered with the masks already stored, and gives access to the result area and full
 * masks. Private static helpers give each item a marker point: the start of its first non-empty
 * segment list. They then group items under the first island whose bounding box and first polygon
 * contain that point, or under a default island.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Task.Run starts every task at once, so the caller only has to await the returned list.
        /// Each inset0 gets two tasks, one marking overhang segments and one appending them, and
        /// both receive the same prevBorder instance. Empty settings or a null inset list give an
        /// empty list.
        /// </summary>
        public List<Task> GetTasksForMarkSegmentsAsOverhangInset0(List<List<List<ScaledPoint>>> prevBorder, CancellationToken token = default(CancellationToken))
        {
            List<Task> list = new List<Task>();
            if (LayerContext.Settings.IsEmpty)
            {
                return list;
            }
            if (_insets0Plastic == null)
            {
                return list;
            }
            foreach (IInset0Plastic inset in _insets0Plastic)
            {
                list.Add(Task.Run(delegate ()
				{
					MarkInset0SegmentsAsOverhang(inset, prevBorder);
				}, token));
                list.Add(Task.Run(delegate ()
				{
					AppendInset0OverhangSegments(inset, prevBorder);
				}, token));
            }
            return list;
        }

        /// <summary>
        /// Each of the two tasks clones prevBorder inside its own delegate, when it runs, so the X
        /// and P marking passes work on separate copies. Empty settings give an empty list.
        /// </summary>
        public List<Task> GetTasksForMarkSegmentsAsOverhangInsetXP(List<List<List<ScaledPoint>>> prevBorder, CancellationToken token = default(CancellationToken))
        {
            List<Task> list = new List<Task>();
            if (LayerContext.Settings.IsEmpty)
            {
                return list;
            }
            list.Add(Task.Run(delegate ()
			{
				MarkInsetXSegmentsAsOverhang(MicroLayerBase.CloneListOfBorder(prevBorder));
			}, token));
            list.Add(Task.Run(delegate ()
			{
				MarkInsetPSegmentsAsOverhang(MicroLayerBase.CloneListOfBorder(prevBorder));
			}, token));
            return list;
        }
        
        public void AddMask(MaskType maskType, List<List<List<ScaledPoint>>> maskArea, SessionSet sessionSet,
            LayerEntity layerEntity, int priority)
        {
            // An empty mask area registers nothing and leaves Area and ExtrusionPaths as they are.
            if (maskArea.Count == 0)
            {
                return;
            }
            switch (maskType)
            {
                case MaskType.BlockSupport:
                    // Every stored block and enforce support mask is handed the new mask through
                    // AddMaskRegion before the new one is stored. So a stored mask is only ever
                    // handed masks added after it.
                    var blockSupportMask = new BlockSupportMask(priority, maskArea, sessionSet,
                        layerEntity);
                    _blockSupportMasks.ForEach(e => e.AddMaskRegion(blockSupportMask));
                    _enforceSupportMasks.ForEach(e => e.AddMaskRegion(blockSupportMask));
                    _blockSupportMasks.Add(blockSupportMask);
                    break;
                case MaskType.Support:
                    // Mirrors the block support case: the new enforce mask is handed to both
                    // support lists first, then kept among the enforce masks.
                    var enforceSupportMask = new EnforceSupportMask(priority, maskArea, sessionSet,
                        layerEntity);
                    _enforceSupportMasks.ForEach(e => e.AddMaskRegion(enforceSupportMask));
                    _blockSupportMasks.ForEach(e => e.AddMaskRegion(enforceSupportMask));
                    _enforceSupportMasks.Add(enforceSupportMask);
                    break;
                case MaskType.SupportInterface:
                    var enforceSupportInterfaceMask = new EnforceSupportInterfaceMask(priority, maskArea,
                        sessionSet, layerEntity);
                    // Stored as a full mask. Area is rebuilt from IslandArea rather than from the
                    // current Area, so only this latest interface mask is subtracted from it.
                    // ExtrusionPaths is likewise recomputed from LayerArea.
                    enforceSupportInterfaceMask.RegisterArea(IslandArea);
                    //Mask full masks
                    _fullMasks.ForEach(e => e.AddMaskRegion(enforceSupportInterfaceMask));
                    //Mask internal Masks
                    _internalMasks.ForEach(e => e.AddMaskRegion(enforceSupportInterfaceMask));
                    _fullMasks.Add(enforceSupportInterfaceMask);
                    Area = IslandArea.Subtract(enforceSupportInterfaceMask.MaskArea);
                    ExtrusionPaths = LayerArea.ExcludeArea(enforceSupportInterfaceMask.MaskArea.ToSurface());
                    break;
                case MaskType.Precut:
                    // Precut masks get the factories, helpers and this layer, are handed to all
                    // internal and full masks, and are then kept as internal masks.
                    var precutMask = new GlobalPrecutMask(priority, maskArea,
                        sessionSet, layerEntity,
                        this, _entityFillerFactory, _helpers, _layerStructFactory);
                    precutMask.RegisterArea(IslandArea);
                    
                    //Mask internal Masks
                    _internalMasks.ForEach(e=>
                            e.AddMaskRegion(precutMask));
                    //Mask full masks
                    _fullMasks.ForEach(e => e.AddMaskRegion(precutMask));
                    _internalMasks.Add(precutMask);
                    break;
                default:
                    // Any MaskType value outside the four handled cases throws.
                    throw new ArgumentOutOfRangeException(nameof(maskType), maskType, null);
            }
        }
        
        /// <summary>
        /// Runs ApplyInternalMask on every internal mask in the order the masks were added.
        /// </summary>
        public void UpdateInternalMasksAreaRes()
        {
            _internalMasks.ForEach(ApplyInternalMask);
        }

        /// <summary>
        /// Starts from SafeClone of AreaRes and subtracts each internal mask's AreaRes in turn.
        /// With no internal masks the result is just that clone.
        /// </summary>
        public List<List<List<ScaledPoint>>> GetAreaResWithoutMasks()
        {
            var areaRes=this.AreaRes.SafeClone();
            foreach (var internalMask in _internalMasks)
            {
                areaRes = areaRes.Subtract(internalMask.AreaRes);
            }

            return areaRes;
        }
        
        /// <summary>
        /// AsReadOnly wraps the live list, so masks added or cleared later show through the
        /// returned view.
        /// </summary>
        public IReadOnlyList<FullMask> GetFullMasks()
        {
            return _fullMasks.AsReadOnly();
        }

        /// <summary>
        /// When several full masks share a priority, the one added first wins. Null means no match.
        /// </summary>
        public FullMask GetFullMaskByPriority(int priority)
        {
            return _fullMasks.FirstOrDefault(e => e.Priority == priority);
        }

        public void ClearFullMasks()
        {
            _fullMasks.Clear();
        }
        
        
        private static void GroupIslandsByLayer<T>(
            IEnumerable<T> items,
            Func<T, List<List<Segment>>> segmentsSelector,
            IReadOnlyList<IslandData> layers,
            IslandData defaultLayer,
            Action<PrintIsland, List<T>> groupAction)
        {
            // The marker of an item is the start of the first segment in its first non-empty
            // segment list.
            GroupItemsByNearestLayer(items, item => FindFirstPolygonStartPoint(segmentsSelector(item)), layers,
                defaultLayer, groupAction);
        }

        private static void GroupItemsByNearestLayer<T>(
            IEnumerable<T> segments,
            Func<T, ScaledPoint?> markingFunc,
            IReadOnlyList<IslandData> layers,
            IslandData defaultLayer,
            Action<PrintIsland, List<T>> groupAction)
            {
            // A null sequence means no grouping and no callback.
            if (segments == null)
            {
                return;
            }

            var groupedSegments = new Dictionary<IslandData, List<T>>();

            foreach (var segment in segments)
            {
                // Items without a marker, null or all-empty segment lists, are skipped and go to
                // no island.
                var marking = markingFunc(segment);
                if (marking == null)
                {
                    continue;
                }

                // Find the layer that contains the marking or fallback to the default layer
                var layer = layers.FirstOrDefault(l => IsPointInsideLayer(l, marking.Value)) ?? defaultLayer;

                if (!groupedSegments.TryGetValue(layer, out var group))
                {
                    group = new List<T>();
                    groupedSegments[layer] = group;
                }

                group.Add(segment);
                // The chosen island's counter rises once per item grouped under it.
                layer._insetToIdCounter++;
            }

            // groupAction runs once per island that got at least one item, with that island's
            // items in input order.
            foreach (var (layer, groupSegments) in groupedSegments)
            {
                groupAction(layer.Island, groupSegments);
            }
        }

        /// <summary>
        /// The bounding box test is half-open: X must be in [TopLeft.X, BottomRight.X) and Y in
        /// [TopLeft.Y, BottomRight.Y). For a box from (0,0) to (10,10), the point (10,5) is
        /// rejected, while (0,0) goes on to the polygon test.
        /// </summary>
        private static bool IsPointInsideLayer(IslandData layer, ScaledPoint marking)
        {
            var boundingBoxOfArea = layer.BoundingBox;

            // If the layer's bounding box doesn't exist or marking is out of bounds, return false
            if (boundingBoxOfArea != null && marking.X >= boundingBoxOfArea.TopLeftPoint2D.X)
            {
                // A null bounding box or an X left of the box falls through to the final false.
                if (marking.Y < boundingBoxOfArea.TopLeftPoint2D.Y)
                {
                    return false;
                }
                if (marking.X >= boundingBoxOfArea.BottomRightPoint2D.X)
                {
                    return false;
                }
                if (marking.Y < boundingBoxOfArea.BottomRightPoint2D.Y)
                {
                    // Inside the bounding box: check the first contour of the layer
                    if (layer.Polygons.TrueAny())
                    {
                        // Only the first polygon is tested, so later contours of the island are
                        // not checked.
                        return marking.IsInsidePolygon(layer.Polygons.First());
                    }
                    return false;
                }
            }
    
            return false;
        }
        
        private static BoundingBox GetPolygonsBoundingBox(List<List<ScaledPoint>> inset0AreaBorder)
        {
            // Points from every contour are merged, and at least one point is needed for Min and
            // Max.
            var pointList = inset0AreaBorder.SelectMany(e => e).ToList();

            var snapshot = pointList;
            var minX = snapshot.Min(e => e.X);
            var minY = snapshot.Min(e => e.Y);
            var topLeftPoint = new ScaledPoint(minX, minY, 0);
            var maxX = snapshot.Max(e => e.X);
            var maxY = snapshot.Max(e => e.Y);
            // Z is fixed at 0. For the points (2,5) and (7,1), the box runs from (2,1,0) to
            // (7,5,0).
            var bottomRightPoint = new ScaledPoint(maxX, maxY, 0);
            return new BoundingBox(topLeftPoint, bottomRightPoint);
        }
        
        private static ScaledPoint? FirstAvailableStartPoint(List<List<List<Segment>>> insetPrevBorder, List<List<List<Segment>>> inset0PrevBorder)
        {
            var pointOrNull = FindFirstSegmentStartPoint(insetPrevBorder);
            // The inset border is tried first, and inset0 only when it yields no start point.
            return pointOrNull ?? FindFirstSegmentStartPoint(inset0PrevBorder);
        }

        private static ScaledPoint? FindFirstSegmentStartPoint(List<List<List<Segment>>> border)
        {
            if (border == null)
            {
                return null;
            }

            // The two outer levels are flattened and the first non-empty segment list is taken. A
            // null border or all-empty lists give null.
            var segmentList = border.SelectMany(e => e).FirstOrDefault(e => e.TrueAny());

            return segmentList == null ? null : segmentList.First().Start;
        }
        private static ScaledPoint? FindFirstPolygonStartPoint(List<List<Segment>> prevSegmentsPoint)
        {
            if (prevSegmentsPoint == null)
            {
                return null;
            }
            // Same search one nesting level shallower: the start of the first segment in the first
            // non-empty list, or null.
            var segmentList = prevSegmentsPoint.FirstOrDefault(e => e.TrueAny());
            return segmentList == null ? null : segmentList.First().Start;
        }
    }
}
