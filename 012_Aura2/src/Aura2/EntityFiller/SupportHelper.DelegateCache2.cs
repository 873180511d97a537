/*
 * Holds public static delegate slots typed as predicates, key selectors, projections and
 * comparisons over support-generation data: layer bundles, path layouts, Clipper2 paths, (layer,
 * micro areas) tuples, grid cells, overhang regions, contours and support nodes. It also holds
 * instance methods whose signatures fit the first group of those slots. The instance has no
 * fields, and no method keeps state. Each method reads its argument through a helper class such as
 * ItemOrderKey, LayerCountReader2, AreaTypeReader or SegmentPointReader, or reads the tuple items
 * directly, and returns a bool, an int, a copy or a union. Many boolean methods compare a count or
 * measure with ConstantProvider values. On null input they return a result derived from the
 * ConstantProvider key 3 value instead of calling further helpers, so calls may come in any order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.Json;
using g3;
using Clipper2Lib;
using Aura2;
using Aura2.Geometry;
using Aura2.EntityFiller.TreeGeometry;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// Дополнительные функции для генерации поддержек
    /// </summary>
    public static partial class SupportHelper
    {
        [Serializable]
        internal sealed partial class DelegateCache2
        {
            /// <summary>
            /// Slots over a layer bundle, one testing it for content and one counting its items;
            /// HasSegmentContent and CountSegmentItems below have exactly these two signatures.
            /// </summary>
            public static Func<LayerBundle, bool> SegmentHasContent;

            public static Func<LayerBundle, int> SegmentItemCount;

            /// <summary>
            /// Slots over a single PathLayout: a presence test, a kind test and four integer keys.
            /// The four keys match GetIslandKey, GetIslandSortKey, GetIslandGroupKey and
            /// GetIslandOrder, which all return the same ItemOrderKey value.
            /// </summary>
            public static Func<PathLayout, bool> IslandIsPresent;

            public static Func<PathLayout, bool> IslandKindValid;

            public static Func<PathLayout, int> IslandIndexKey;

            public static Func<PathLayout, int> IslandSortKey;

            public static Func<PathLayout, int> IslandGroupKey;

            public static Func<PathLayout, int> IslandOrderKey;

            /// <summary>
            /// Byte predicate whose shape fits IsByteAboveThreshold, a strict comparison against
            /// the ConstantProvider key 3 value.
            /// </summary>
            public static Func<byte, bool> ByteAboveThreshold;

            /// <summary>
            /// Clipper2 path slots: two copy functions (PathClone and PathDuplicate), two
            /// point-count tests and a Crossing comparison in the Comparison form that List.Sort
            /// accepts.
            /// </summary>
            public static Func<Path64, Path64> PathClone;

            public static Func<Path64, bool> PathIsSmall;

            public static Comparison<Crossing> CompareSortItems;

            public static Func<Path64, bool> PathHasEnoughPoints;

            public static Func<Path64, Path64> PathDuplicate;

            /// <summary>
            /// Slots over (layer, micro areas) tuples. PairLayerWithIndex has the two-argument
            /// shape of the indexed Enumerable.Select overload, and TakeLayerItem and TakeIndexItem
            /// split the resulting (layer, index) pair back into its parts.
            /// </summary>
            public static Func<(SupportLayerData, SupportMicroLayerAreas), bool> LayerAreasValid;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), int> LayerAreasSize;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), bool> LayerFlagged;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), int, (SupportLayerData, int)> PairLayerWithIndex;

            public static Func<(SupportLayerData, int), SupportLayerData> TakeLayerItem;

            public static Func<(SupportLayerData, int), int> TakeIndexItem;

            public static Func<PathLayout, bool> IslandEligible;

            /// <summary>
            /// Island sources turn a (layer, micro areas) tuple into a sequence of PathLayout, the
            /// shape SelectMany expects for flattening every layer's islands into one stream.
            /// </summary>
            public static Func<(SupportLayerData, SupportMicroLayerAreas), IEnumerable<PathLayout>> LayerIslandsSource;

            public static Func<PathLayout, bool> IslandNotNull;

            public static Func<PathLayout, int> IslandRankKey;

            public static Func<PathLayout, List<List<List<ScaledPoint>>>> IslandContours;

            public static Func<SupportLayerData, bool> LayerPresent;

            public static Func<SupportLayerData, int> LayerPartCount;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), int> LayerAreasCount;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), IEnumerable<PathLayout>> LayerAreasIslands;

            public static Func<PathLayout, bool> IslandLargeArea;

            public static Func<PathLayout, int> IslandDepthKey;

            public static Func<PathLayout, bool> IslandManyContours;

            public static Func<PathLayout, List<List<List<ScaledPoint>>>> IslandPolygons;

            /// <summary>
            /// Binary merge slots for nested contour lists; UnionContours and UnionHoles fit them,
            /// and both call Holder1632.Union with the same flag.
            /// </summary>
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> MergeContours;

            public static Func<PathLayout, List<List<List<ScaledPoint>>>> IslandHoles;

            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> MergeHoles;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), int> LayerAreasWeight;

            public static Func<PathLayout, bool> IslandValid;

            public static Func<PathLayout, int> IslandWeightKey;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), SupportLayerData> LayerOnlySelector;

            public static Func<PathLayout, bool> IslandEligibleCheck;

            public static Func<PathLayout, int> IslandSizeKey;

            /// <summary>
            /// These IGrouping slots take the output of Enumerable.GroupBy keyed by int: one counts
            /// a group, and one turns its members into a list.
            /// </summary>
            public static Func<IGrouping<int, PathLayout>, int> IslandGroupCount;

            public static Func<PathLayout, PathLayout> AdvSelectorCache;

            public static Func<IGrouping<int, PathLayout>, List<PathLayout>> IslandGroupList;

            /// <summary>
            /// Integer projections of a TileKey, usable as ordering or grouping keys.
            /// </summary>
            public static Func<TileKey, int> PatchKeyA;

            public static Func<TileKey, int> PatchKeyB;

            public static Func<SupportLayerData, int> LayerKey;

            public static Func<KeyValuePair<int, List<PathLayout>>, int> IslandBucketKey;

            public static Func<PathLayout, int> IslandSpanKey;

            public static Func<int, bool> IndexPositive;

            public static Func<TileKey, int> PatchWeight;

            /// <summary>
            /// The remaining slots down to the constructor are typed for filters, keys and
            /// projections over layers, parts, overhangs, nodes and contours; the instance methods
            /// in this class fit only the earlier ones.
            /// </summary>
            public static Func<List<ScaledPoint>, List<ScaledPoint>> PointListCopy;

            public static Func<SupportLayerData, IEnumerable<SupportPartData>> LayerParts;

            public static Func<SupportPartData, int> PartKey;

            public static Func<IGrouping<int, SupportPartData>, int> PartGroupCount;

            public static Func<IGrouping<int, SupportPartData>, IEnumerable<SupportPartData>> PartGroupItems;

            public static Func<SupportPartData, bool> PartValid;

            public static Func<OverhangRegion, int> OverhangKey;

            /// <summary>
            /// Flatten slots map a list of contours to a sequence of contours, as SelectMany needs;
            /// FlattenContoursA to D share this exact type.
            /// </summary>
            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> FlattenContours;

            /// <summary>
            /// Conversions from ScaledPoint to Clipper2 Point64, and from a whole ScaledPoint
            /// contour to a Path64.
            /// </summary>
            public static Func<ScaledPoint, Point64> PointConverterCache;

            public static Func<List<ScaledPoint>, Path64> ContourToPath;

            public static Func<SupportLayerData, bool> LayerNonEmpty;

            public static Func<SupportLayerData, int> LayerIndexKey;

            public static Func<SupportLayerData, bool> LayerEligible;

            public static Func<SupportLayerData, int, bool> LayerIndexTest;

            public static Func<SupportLayerData, bool> LayerActive;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), bool> LayerAreasSelected;

            public static Func<List<SupportNode>, bool> NodeListNonEmpty;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), int> LayerAreasKey;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> FlattenContoursA;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> FlattenContoursB;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> FlattenContoursC;

            /// <summary>
            /// Indexed variant that keeps the micro areas alongside the position, producing a
            /// three-item tuple that IndexedLayerAreasKey then reads a key from.
            /// </summary>
            public static Func<(SupportLayerData, SupportMicroLayerAreas), int, (SupportLayerData, SupportMicroLayerAreas, int)> PairLayerAreasWithIndex;

            public static Func<(SupportLayerData, SupportMicroLayerAreas, int), int> IndexedLayerAreasKey;

            public static Func<int, List<List<List<ScaledPoint>>>> IndexedContours;

            public static Func<ContactSliceInfo, bool> CandidateValid;

            public static Func<PairedAreaLayers, List<List<List<ScaledPoint>>>> RegionSetContours;

            /// <summary>
            /// Sixteen Cell2-to-long key slots, plus two slots that pair a cell with a flag; the
            /// long return type lets them serve as OrderBy, Min or Max keys.
            /// </summary>
            public static Func<Cell2, long> NodeKeyCost1;

            public static Func<Cell2, long> NodeKeyCost2;

            public static Func<Cell2, long> NodeKeyCost3;

            public static Func<Cell2, long> NodeKeyCost4;

            public static Func<Cell2, long> NodeKeyCost5;

            public static Func<Cell2, long> NodeKeyCost6;

            public static Func<Cell2, long> NodeKeyCost7;

            public static Func<Cell2, long> NodeKeyCost8;

            public static Func<Cell2, long> NodeKeyCost9;

            public static Func<Cell2, long> NodeKeyCost10;

            public static Func<Cell2, long> NodeKeyCost11;

            public static Func<Cell2, long> NodeKeyCost12;

            public static Func<Cell2, (Cell2, bool)> NodeKeyWithFlagA;

            public static Func<Cell2, (Cell2, bool)> NodeKeyWithFlagB;

            public static Func<Cell2, long> NodeKeyCost13;

            public static Func<Cell2, long> NodeKeyCost14;

            /// <summary>
            /// Comparison over (Cell2, Candidate) dictionary entries, in the form List.Sort takes
            /// for sorting entries copied out of a dictionary.
            /// </summary>
            public static Comparison<KeyValuePair<Cell2, Candidate>> CompareNodeInfos;

            public static Func<Cell2, long> NodeKeyCost15;

            public static Func<Cell2, long> NodeKeyCost16;

            /// <summary>
            /// Maps an int to a new dictionary of fill nodes keyed by cell; this is the shape of a
            /// value factory for an int-keyed dictionary, such as ConcurrentDictionary.GetOrAdd.
            /// </summary>
            public static Func<int, Dictionary<Cell2, FillNode>> NodeBucketMap;

            public static Func<RegionEntry, int> QueueItemKey;

            public static Func<List<ScaledPoint>, bool> ContourNonEmpty;

            public static Func<List<List<ScaledPoint>>, bool> ContourSetNonEmpty;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), int> LayerAreasSortKeyA;

            public static Func<(SupportLayerData, SupportMicroLayerAreas), int> LayerAreasSortKeyB;

            /// <summary>
            /// Key over a (layer list, macro areas) tuple, typed for ordering or grouping
            /// macro-level groups.
            /// </summary>
            public static Func<(List<SupportLayerData>, SupportMacroLayerAreas), int> MacroGroupKey;

            public static Func<SupportLayerData, bool> LayerSelected;

            public static Func<SupportLayerData, int> LayerOrderKey;

            public static Func<SupportLayerData, bool> LayerReady;

            /// <summary>
            /// Count over a three-part tuple: a layer list, a nested contour set and a per-layer
            /// dictionary of two contour sets.
            /// </summary>
            public static Func<(List<SupportLayerData>, List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>), int> LayerGroupCount;

            public static Func<SupportLayerData, bool> LayerSupported;

            public static Func<(int, List<List<List<ScaledPoint>>>), List<List<List<ScaledPoint>>>> IndexedContourSelect;

            /// <summary>
            /// Region-to-contour-list slots of this type appear under letters A through L, all with
            /// the same ClosedRegionD input.
            /// </summary>
            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursA;

            public static Func<ScaledPoint, Point64> ScaledToPoint64B;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursB;

            public static Func<OverhangRegion, bool> OverhangIncluded;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursC;

            public static Func<OverhangRegion, bool> OverhangSelected;

            /// <summary>
            /// OverhangMatches and NodeMatches are Predicate rather than Func, the delegate type
            /// List.FindAll, Find and RemoveAll take.
            /// </summary>
            public static Predicate<OverhangRegion> OverhangMatches;

            public static Func<SupportLayerData, List<List<List<ScaledPoint>>>> LayerContours;

            public static Func<ScaledPoint, long> PointKeyOne;

            public static Func<ScaledPoint, long> PointKeyTwo;

            public static Func<ScaledPoint, long> PointKeyThree;

            public static Func<ScaledPoint, long> PointKeyFour;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursD;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursE;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> FlattenContoursD;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursF;

            public static Func<OverhangRegion, bool> OverhangFlagged;

            /// <summary>
            /// OverhangTagged pairs a region with a contour list in a Pair3, and
            /// TaggedOverhangValid filters those pairs afterwards.
            /// </summary>
            public static Func<OverhangRegion, Pair3<OverhangRegion, List<List<ScaledPoint>>>> OverhangTagged;

            public static Func<Pair3<OverhangRegion, List<List<ScaledPoint>>>, bool> TaggedOverhangValid;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursG;

            public static Func<OverhangRegion, bool> OverhangReady;

            public static Func<List<ScaledPoint>, bool> ContourClosed;

            public static Func<List<ScaledPoint>, bool> ContourValid;

            public static Func<List<SupportNode>, IEnumerable<SupportNode>> FlattenNodes;

            public static Func<List<SupportNode>, int> NodeListCount;

            public static Func<SupportNode, bool> NodeActive;

            public static Func<List<SupportNode>, int> NodeListWeight;

            public static Func<KeyValuePair<int, HashSet<double>>, int> HeightSetKey;

            public static Func<SupportNode, bool> NodeReachable;

            public static Func<SupportNode, bool> NodeRoot;

            public static Func<SupportNode, bool> NodeLeaf;

            public static Func<List<SupportNode>, IEnumerable<SupportNode>> FlattenNodesB;

            public static Func<SupportNode, bool> NodeConnected;

            /// <summary>
            /// An indexed Select over node lists produces Pair4 items; the next three slots filter
            /// them, key them and unwrap the node list again.
            /// </summary>
            public static Func<List<SupportNode>, int, Pair4<int, List<SupportNode>>> IndexedNodeGroup;

            public static Func<Pair4<int, List<SupportNode>>, bool> IndexedNodeGroupValid;

            public static Func<Pair4<int, List<SupportNode>>, int> IndexedNodeGroupKey;

            public static Func<Pair4<int, List<SupportNode>>, List<SupportNode>> IndexedNodeGroupItems;

            public static Func<SupportLayerData, bool> LayerHasNodes;

            public static Func<SupportNode, bool> NodeSelectedA;

            public static Func<SupportNode, bool> NodeSelectedB;

            public static Predicate<SupportNode> NodeMatches;

            public static Func<SupportNode, bool> NodeSelectedC;

            /// <summary>
            /// Point2D-to-long keys split into X and Y variants, typed for ordering or
            /// deduplicating points by coordinate.
            /// </summary>
            public static Func<Point2D, long> PointKeyX1;

            public static Func<Point2D, long> PointKeyY1;

            public static Func<Point2D, long> PointKeyX2;

            public static Func<Point2D, long> PointKeyY2;

            public static Func<List<List<ScaledPoint>>, bool> ContourSetValid;

            public static Func<List<ScaledPoint>, List<ScaledPoint>> ContourCopyA;

            public static Func<Point2D, long> PointKeyX3;

            public static Func<Point2D, long> PointKeyY3;

            /// <summary>
            /// Slots over (Point2D, SupportNode) dictionary entries: one filters entries, and two
            /// split an entry into its point and its node.
            /// </summary>
            public static Func<KeyValuePair<Point2D, SupportNode>, bool> NodeEntryValid;

            public static Func<KeyValuePair<Point2D, SupportNode>, Point2D> NodeEntryPoint;

            public static Func<KeyValuePair<Point2D, SupportNode>, SupportNode> NodeEntryNode;

            public static Func<SupportNode, long> NodeKeyA;

            public static Func<SupportNode, long> NodeKeyB;

            public static Func<SupportNode, long> NodeKeyC;

            public static Func<SupportNode, long> NodeKeyD;

            public static Func<List<ScaledPoint>, List<ScaledPoint>> ContourCopyB;

            public static Func<List<List<ScaledPoint>>, bool> ContourSetValidB;

            public static Func<List<ScaledPoint>, double> ContourAreaA;

            public static Func<SupportNode, long> NodeKeyE;

            public static Func<SupportNode, long> NodeKeyWeightF;

            public static Func<List<ScaledPoint>, double> ContourAreaB;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursH;

            public static Func<List<SupportNode>, int> NodeListCountB;

            public static Func<KeyValuePair<int, List<SupportNode>>, int> NodeBucketKey;

            public static Func<List<SupportNode>, bool> NodeListValid;

            public static Func<SupportNode, bool> NodeSelectedD;

            public static Func<List<SupportNode>, bool> NodeListValidB;

            /// <summary>
            /// Slots over (int, LayerData2) entries: several key readers, two value readers, a
            /// filter and a group order.
            /// </summary>
            public static Func<KeyValuePair<int, LayerData2>, int> LayerDataKeyA;

            public static Func<KeyValuePair<int, LayerData2>, int> LayerDataKeyB;

            public static Func<KeyValuePair<int, LayerData2>, LayerData2> LayerDataValueA;

            public static Func<KeyValuePair<int, LayerData2>, bool> LayerDataValid;

            public static Func<KeyValuePair<int, LayerData2>, int> LayerGroupOrder;

            public static Func<KeyValuePair<int, LayerData2>, LayerData2> LayerDataValueB;

            public static Func<SupportNode, bool> NodeSelectedE;

            public static Func<List<ScaledPoint>, List<ScaledPoint>> ContourCopyC;

            public static Func<List<List<ScaledPoint>>, List<List<ScaledPoint>>> ContourSetCopy;

            public static Func<List<ScaledPoint>, bool> ContourValidB;

            public static Func<List<ScaledPoint>, List<ScaledPoint>> ContourCopyD;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursI;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursJ;

            public static Func<List<ScaledPoint>, bool> ContourValidC;

            public static Func<List<List<ScaledPoint>>, bool> ContourSetValidC;

            public static Func<List<ScaledPoint>, bool> ContourValidD;

            public static Func<List<ScaledPoint>, bool> ContourValidE;

            public static Func<KeyValuePair<int, LayerData2>, int> LayerDataKeyC;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursK;

            public static Func<SupportLayerData, int> LayerIndexKeyB;

            public static Func<SupportLayerData, List<List<List<ScaledPoint>>>> LayerContoursB;

            public static Func<KeyValuePair<int, List<SupportNode>>, bool> NodeBucketValid;

            public static Func<KeyValuePair<int, List<SupportNode>>, IEnumerable<SupportNode>> NodeBucketItems;

            public static Func<SupportLayerData, int> LayerIndexKeyC;

            public static Func<SupportLayerData, bool> LayerSelectedB;

            public static Func<SupportLayerData, bool> LayerSelectedC;

            public static Func<SupportLayerData, int> LayerIndexKeyD;

            public static Func<IGrouping<int, SupportLayerData>, int> LayerGroupKey;

            public static Func<SupportLayerData, bool> LayerSelectedD;

            public static Func<IGrouping<int, SupportLayerData>, SupportLayerData> LayerGroupFirst;

            public static Func<SupportLayerData, (int, List<List<List<ScaledPoint>>>)> LayerIndexedContours;

            public static Func<KeyValuePair<int, int>, (int, int)> PairToTuple;

            public static Func<List<SupportNode>, int> NodeListCountC;

            public static Func<List<SupportNode>, int> NodeListCountD;

            public static Func<ClosedRegionD, List<List<ScaledPoint>>> RegionContoursL;

            /// <summary>
            /// The TreeGeometry prefix picks the PointD from Aura2.EntityFiller.TreeGeometry, since
            /// Clipper2Lib, also imported, defines its own PointD.
            /// </summary>
            public static Func<TreeGeometry.PointD, ScaledPoint> PointToScaled;

            /// <summary>
            /// The constructor does nothing, and instances carry no fields, so every instance
            /// behaves the same.
            /// </summary>
            public DelegateCache2()
            {
            }

            /// <summary>
            /// A non-null bundle is passed to InstanceHolder3612.HasContent. A null bundle gets the
            /// key 3 fallback, so that helper is never called with null.
            /// </summary>
            internal bool HasSegmentContent(LayerBundle a)
            {
                if (a == null)
                {
                    return ConstantProvider.GetConstant(3) != 0;
                }

                return InstanceHolder3612.HasContent(a);
            }

            /// <summary>
            /// Unlike HasSegmentContent, this has no null guard; the bundle, null included, goes
            /// straight to LayerIndexer.GetItemCount.
            /// </summary>
            internal int CountSegmentItems(LayerBundle a)
            {
                return LayerIndexer.GetItemCount(a);
            }

            /// <summary>
            /// A plain null test, identical to IsIslandNotNull and IsLayerPresent in form.
            /// </summary>
            internal bool IsIslandPresent(PathLayout a)
            {
                return a != null;
            }

            /// <summary>
            /// Only islands whose area type equals the enum default go on to
            /// InstanceHolder3622.IsValid; any other kind returns the key 3 fallback.
            /// IsIslandKindZero instead compares the cast int with the key 0 value.
            /// </summary>
            internal bool IsIslandKindValid(PathLayout a)
            {
                if (AreaTypeReader.GetAreaType(a) == default)
                {
                    return InstanceHolder3622.IsValid(a);
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            /// <summary>
            /// GetIslandKey, GetIslandSortKey, GetIslandGroupKey, GetIslandOrder, GetIslandRank and
            /// GetIslandDepth all return ItemOrderKey.GetOrder. Sorting, grouping or ranking
            /// through any one of them yields the same order.
            /// </summary>
            internal int GetIslandKey(PathLayout a)
            {
                return ItemOrderKey.GetOrder(a);
            }

            internal int GetIslandSortKey(PathLayout a)
            {
                return ItemOrderKey.GetOrder(a);
            }

            internal int GetIslandGroupKey(PathLayout a)
            {
                return ItemOrderKey.GetOrder(a);
            }

            internal int GetIslandOrder(PathLayout a)
            {
                return ItemOrderKey.GetOrder(a);
            }

            /// <summary>
            /// The comparison is strict, so a byte equal to the key 3 value returns false.
            /// </summary>
            internal bool IsByteAboveThreshold(byte a)
            {
                return a > ConstantProvider.GetConstant(3);
            }

            /// <summary>
            /// ClonePath and DuplicatePath both return PathBuilder.Copy of their argument and
            /// differ only in which slot they fit.
            /// </summary>
            internal Path64 ClonePath(Path64 a)
            {
                return PathBuilder.Copy(a);
            }

            /// <summary>
            /// For a non-null path, the count test becomes 1 or 0 and is then compared with the key
            /// 3 value. For example, Count 5 gives 1 when the key 8 value exceeds 5, and the method
            /// returns true only if that 1 equals the key 3 value. A null path gets the key 3
            /// fallback.
            /// </summary>
            internal bool IsPathTooSmall(Path64 a)
            {
                if (a != null)
                {
                    return (a.Count < ConstantProvider.GetConstant(8) ? 1 : 0) == ConstantProvider.GetConstant(3);
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            /// <summary>
            /// Reads each crossing's key through EdgeCrossingKeyReader, passing the local
            /// parameters by ref, and orders by the key type's CompareTo. A negative result puts a
            /// before b in List.Sort.
            /// </summary>
            internal int CompareSortItems2(Crossing a, Crossing b)
            {
                return EdgeCrossingKeyReader.GetKey(ref a).CompareTo(EdgeCrossingKeyReader.GetKey(ref b));
            }

            /// <summary>
            /// For a non-null path, Count must be strictly above the key 3 value; a path whose
            /// Count equals that value fails. A null path gets the fallback.
            /// </summary>
            internal bool HasEnoughPathPoints(Path64 a)
            {
                if (a != null)
                {
                    return a.Count > ConstantProvider.GetConstant(3);
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            internal Path64 DuplicatePath(Path64 a)
            {
                return PathBuilder.Copy(a);
            }

            /// <summary>
            /// Both tuple items must be non-null. Then the layer's value from LayerLongestEdge.Get
            /// is compared strictly with the key 3 value. Only the layer item feeds that measure.
            /// </summary>
            internal bool HasSufficientMicroAreas((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                if (a.Item1 != null && a.Item2 != null)
                {
                    return LayerLongestEdge.Get(a.Item1) > ConstantProvider.GetConstant(3);
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            /// <summary>
            /// GetLayerSize, GetPairedLayerSize and GetLayerCount all return
            /// LayerCountReader2.GetCount for the tuple's layer; GetLayerPartCount returns the same
            /// value for a bare layer.
            /// </summary>
            internal int GetLayerSize((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                return LayerCountReader2.GetCount(a.Item1);
            }

            /// <summary>
            /// The flag is turned into 1 or 0 and compared with the key 3 value, so the result
            /// follows that comparison rather than returning the flag directly.
            /// </summary>
            internal bool IsLayerFlagged((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                return (SupportLayerFlagChecker.IsFlagged(a.Item1) ? 1 : 0) == ConstantProvider.GetConstant(3);
            }

            /// <summary>
            /// Drops the micro areas and keeps the layer with the index supplied by the caller. In
            /// an indexed Select, the tuple at position 2 becomes (layer, 2).
            /// </summary>
            internal (SupportLayerData, int) PairLayerWithIndex2((SupportLayerData Item1, SupportMicroLayerAreas Item2) a, int b)
            {
                return (a.Item1, b);
            }

            /// <summary>
            /// TakeLayer and TakeIndex undo PairLayerWithIndex2 one item at a time.
            /// </summary>
            internal SupportLayerData TakeLayer((SupportLayerData Item1, int Item2) a)
            {
                return a.Item1;
            }

            internal int TakeIndex((SupportLayerData Item1, int Item2) a)
            {
                return a.Item2;
            }

            /// <summary>
            /// Casts the area type to int and compares it with the key 0 value, unlike the default
            /// check in IsIslandKindValid and HasManyContours.
            /// </summary>
            internal bool IsIslandKindZero(PathLayout a)
            {
                return (int)AreaTypeReader.GetAreaType(a) == ConstantProvider.GetConstant(0);
            }

            /// <summary>
            /// A null layer and a null result from LayerIslandReader both yield a new empty list,
            /// so callers can enumerate without a null check. Each such call allocates its own
            /// list. GetPairedLayerIslands below has identical logic.
            /// </summary>
            internal IEnumerable<PathLayout> GetLayerIslands((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                return (a.Item1 == null ? null : LayerIslandReader.GetIslands(a.Item1)) ?? new List<PathLayout>();
            }

            internal bool IsIslandNotNull(PathLayout a)
            {
                return a != null;
            }

            internal int GetIslandRank(PathLayout a)
            {
                return ItemOrderKey.GetOrder(a);
            }

            internal List<List<List<ScaledPoint>>> GetIslandContours(PathLayout a)
            {
                return SegmentPointReader.GetContours(a);
            }

            internal bool IsLayerPresent(SupportLayerData a)
            {
                return a != null;
            }

            internal int GetLayerPartCount(SupportLayerData a)
            {
                return LayerCountReader2.GetCount(a);
            }

            internal int GetPairedLayerSize((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                return LayerCountReader2.GetCount(a.Item1);
            }

            internal IEnumerable<PathLayout> GetPairedLayerIslands((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                return (a.Item1 == null ? null : LayerIslandReader.GetIslands(a.Item1)) ?? new List<PathLayout>();
            }

            /// <summary>
            /// Three gates in sequence: the area type cast matches the key 0 value, the contour
            /// count from SegmentPointReader exceeds the key 3 value, and then RegionHeightValue
            /// exceeds the key 3 value. Failing either of the first two falls through to the
            /// fallback; passing both returns the height test.
            /// </summary>
            internal bool HasLargeIslandArea(PathLayout a)
            {
                if ((int)AreaTypeReader.GetAreaType(a) == ConstantProvider.GetConstant(0))
                {
                    if (SegmentPointReader.GetContours(a).Count > ConstantProvider.GetConstant(3))
                    {
                        return RegionHeightValue.Get(a) > ConstantProvider.GetConstant(3);
                    }
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            internal int GetIslandDepth(PathLayout a)
            {
                return ItemOrderKey.GetOrder(a);
            }

            /// <summary>
            /// Only default-kind islands are measured, by contour count strictly above the key 3
            /// value; other kinds take the fallback.
            /// </summary>
            internal bool HasManyContours(PathLayout a)
            {
                if (AreaTypeReader.GetAreaType(a) == default)
                {
                    return SegmentPointReader.GetContours(a).Count > ConstantProvider.GetConstant(3);
                }

                return ConstantProvider.GetConstant(3) != 0;
            }

            /// <summary>
            /// Reads polygons through SegmentPathGetter, a different helper from the
            /// SegmentPointReader.GetContours used by GetIslandContours.
            /// </summary>
            internal List<List<List<ScaledPoint>>> GetIslandPolygons(PathLayout a)
            {
                return SegmentPathGetter.GetPolygons(a);
            }

            /// <summary>
            /// Hands both sets to Holder1632.Union with a flag computed from the key 3 value;
            /// UnionHoles makes the identical call.
            /// </summary>
            internal List<List<List<ScaledPoint>>> UnionContours(List<List<List<ScaledPoint>>> a, List<List<List<ScaledPoint>>> b)
            {
                return Holder1632.Union(a, b, ConstantProvider.GetConstant(3) != 0);
            }

            internal List<List<List<ScaledPoint>>> GetIslandHoles(PathLayout a)
            {
                return SegmentPointGetter.GetHoles(a);
            }

            internal List<List<List<ScaledPoint>>> UnionHoles(List<List<List<ScaledPoint>>> a, List<List<List<ScaledPoint>>> b)
            {
                return Holder1632.Union(a, b, ConstantProvider.GetConstant(3) != 0);
            }

            internal int GetLayerCount((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                return LayerCountReader2.GetCount(a.Item1);
            }

            /// <summary>
            /// IsIslandValid and IsIslandEligible both return InstanceHolder3622.IsValid, the same
            /// test IsIslandKindValid applies to default-kind islands.
            /// </summary>
            internal bool IsIslandValid(PathLayout a)
            {
                return InstanceHolder3622.IsValid(a);
            }

            /// <summary>
            /// The weight comes from InstanceHolder3632.GetWeight, a different helper from the
            /// ItemOrderKey used by the other island keys.
            /// </summary>
            internal int GetIslandWeight(PathLayout a)
            {
                return InstanceHolder3632.GetWeight(a);
            }

            /// <summary>
            /// Same projection as TakeLayer, but it fits slots whose input is the (layer, micro
            /// areas) tuple.
            /// </summary>
            internal SupportLayerData TakeLayerOnly((SupportLayerData Item1, SupportMicroLayerAreas Item2) a)
            {
                return a.Item1;
            }

            internal bool IsIslandEligible(PathLayout a)
            {
                return InstanceHolder3622.IsValid(a);
            }
        }
    }
}
