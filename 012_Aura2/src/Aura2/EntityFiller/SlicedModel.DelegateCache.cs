/*
 * Gathers static delegate fields and the instance methods behind them, giving the surrounding
 * model reusable queries over micro layers, masks and nested contour lists. Each instance method
 * wraps a single lookup or conversion: reading a layer's or mask's producer and session, its
 * masks, entity flags, order or polygons; testing layer and producer types; cloning or creating
 * contour lists; and converting between surface partition and wave expansion results. Methods that
 * run a LINQ predicate read the matching static field first and, if it is null, bind it to the
 * method on Instance and store it, so later calls reuse that delegate.
 */
using Aura2;
using Aura2.Aura.Engine;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.MicroLayer;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller
{
    public partial class SlicedModel : ISlicedModel
    {
        [Serializable]
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// Public, mutable static slots shared by every caller; any code may replace one, and
            /// that replacement is what later lookups through the field will run. In this file only
            /// MaskIsEnabled, MaskIsPrintable, IsRegularLayerPredicate and HasBaseEntity are
            /// assigned, each lazily on first use.
            /// </summary>
            public static Func<MicroLayerBase, (ICellularInfillProducer, SessionSet)> LayerProducerSession;
            public static Func<MicroLayerBase, IEnumerable<InternalMask>> LayerMasks;
            public static Func<InternalMask, (ICellularInfillProducer, SessionSet)> MaskProducerSession;
            public static Func<(ICellularInfillProducer, SessionSet), bool> IsAdaptiveCubic;
            public static Func<ScaledPathSet, IEnumerable<List<List<ScaledPoint>>>> ShapeContours;
            public static Func<MicroLayerBase, bool> HasSpecialEntity;
            public static Func<InternalMask, bool> MaskIsEnabled;
            public static Func<MicroLayerBase, bool> IsLayerPrintable;
            public static Func<InternalMask, bool> MaskIsPrintable;
            public static Func<MicroLayerBase, bool> IsLayerSolid;
            public static Func<MicroLayerBase, bool> IsRegularLayerPredicate;
            public static Func<List<MicroLayerBase>, int> TrailingMacroCount;
            public static Func<MicroLayerBase, bool> HasBaseEntity;
            public static Func<List<MicroLayerBase>, int> LayerOffset;
            public static Func<List<MicroLayerBase>, int> CountSkippedLayers;
            public static Func<MicroLayerBase, int> SkinEntryCount;
            /// <summary>
            /// These contour delegates all share the same shape, taking a three-level point list
            /// and returning one, which lets any clone or empty-list method below fit them; the
            /// field name alone does not say which method a slot ends up holding.
            /// </summary>
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> CopyContours;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> MapSkinContours;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> MapSolidContours;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> MapInfillContours;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> CopyBridgeContours;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> CopyGapContours;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> CopyHoleContours;
            public static Func<KeyValuePair<int, List<List<List<ScaledPoint>>>>, int> KeyOfContours;
            public static Func<KeyValuePair<int, List<List<List<ScaledPoint>>>>, List<List<List<ScaledPoint>>>> ValueOfContours;
            public static Func<int, List<List<List<ScaledPoint>>>> ContoursForIndex;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> CopyOuterContours;
            public static Func<MicroLayerBase, int> LayerOrdinal;
            public static Func<MicroLayerBase, List<List<List<ScaledPoint>>>> LayerContours;
            public static Func<MicroLayerBase, bool> IsMacroSkipped;
            public static Func<MicroLayerBase, bool> IsPrimaryLayerPredicate;
            public static Func<MicroLayerMacro, bool> IsMacroLayer;
            public static Func<TopBottomSurfaceWaveExpansion.Result, SurfacePartitionD.Result> ToSurfacePartition;
            public static Func<(int, List<List<List<ScaledPoint>>>), int> KeyOfTuple;
            public static Func<(int, List<List<List<ScaledPoint>>>), List<List<List<ScaledPoint>>>> ValueOfTuple;
            public static Func<SurfacePartitionD.Result, TopBottomSurfaceWaveExpansion.Result> ToWaveExpansion;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> CopyTupleContours;
            public static Func<List<List<List<ScaledPoint>>>, bool> HasAnyContours;
            public static Func<MicroLayerBase, IEnumerable<List<List<ScaledPoint>>>> LayerPolygonSequence;
            public static Func<List<List<ScaledPoint>>, bool> IsPolygonListEmpty;
            public static Func<List<List<ScaledPoint>>, bool> IsPolygonListNonEmpty;
            public static Func<List<List<ScaledPoint>>, List<List<List<ScaledPoint>>>> CopyPolygonLists;
            /// <summary>
            /// The int-to-contours slots match the factory methods that ignore their index and
            /// return a new empty list, so they can serve as value selectors when building
            /// index-keyed collections.
            /// </summary>
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyContoursForIndex;
            public static Func<List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>> CopyPlainContours;
            public static Func<List<List<List<ScaledPoint>>>, IEnumerable<List<List<ScaledPoint>>>> FlattenContours;
            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> FlattenPolygons;
            public static Func<List<List<ScaledPoint>>, bool> HasPolygons;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyContoursAtIndex;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyBridgeContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyInfillContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptySkinContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptySupportContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyRoofContoursAt;
            /// <summary>
            /// Unlike its neighbours, this slot yields a four-level list, so a method returning
            /// three levels cannot be stored in it.
            /// </summary>
            public static Func<int, List<List<List<List<ScaledPoint>>>>> EmptyNestedContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyFloorContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyCeilingContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyGapContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyHoleContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyOuterContoursAt;
            public static Func<int, List<List<List<ScaledPoint>>>> EmptyPerimeterContoursAt;
            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> PolygonsToRings;
            public static Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> PolygonsToPaths;
            public static Func<(List<List<List<ScaledPoint>>>, int), int> TupleIndexOfContours;
            public static Func<SkinEntry, int> SkinEntryOrder;
            public static Func<SkinEntry, int> SkinEntryIndex;
            public static Func<MicroLayerBase, bool> IsFirstLayer;
            public static Func<MicroLayerBase, bool> IsLastLayer;
            public static Func<MicroLayerBase, IReadOnlyList<SliceCacheKey>> LayerRegionsList;
            public static Func<MicroLayerBase, bool> HasAnyRegion;
            public static Func<(int, ShellPlan.ShellFrame), int> TupleIntKey;
            public static Func<(int, ShellPlan.ShellFrame), ShellPlan.ShellFrame> TupleAtyValue;
            public static Func<(int, SurfaceGeometryD, ShellPlan.ShellFrame), int> IndexedSurfaceKey;
            public static Func<SurfaceGeometryD, bool> IsSurfaceGeometryNonEmpty;

            /// <summary>
            /// Shared receiver for the lazily bound delegates; it is produced by Holder4803.dcvm()
            /// during static initialization, so it exists before any method below reads it.
            /// </summary>
            public static readonly DelegateCache Instance = Holder4803.dcvm();

            public DelegateCache()
            {
            }

            /// <summary>
            /// Pairs the layer's infill producer with its session set, read through two separate
            /// lookups; IsAdaptiveCubicSession later inspects only the first item of such a pair.
            /// </summary>
            internal (ICellularInfillProducer, SessionSet) CreateLayerProducerSession(MicroLayerBase layer)
            {
                return (LayerProducerReader.dbja(layer), MicroLayerCatalog.dbio(layer));
            }

            internal IEnumerable<InternalMask> GetLayerMasks(MicroLayerBase layer)
            {
                return Holder4813.dcvo(layer);
            }

            /// <summary>
            /// Mask counterpart of CreateLayerProducerSession; the session half comes from the same
            /// Holder4833.dcvs call that IsMaskEnabled and IsMaskPrintable use.
            /// </summary>
            internal (ICellularInfillProducer, SessionSet) CreateMaskProducerSession(InternalMask mask)
            {
                return (Holder4823.dcvq(mask), Holder4833.dcvs(mask));
            }

            /// <summary>
            /// A type test on the producer alone, so subclasses of
            /// CellularInfillProducerAdaptiveCubic also match and the session item plays no part.
            /// </summary>
            internal bool IsAdaptiveCubicSession((ICellularInfillProducer, SessionSet) session)
            {
                return session.Item1 is CellularInfillProducerAdaptiveCubic;
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetShapeContours(ScaledPathSet shape)
            {
                return Holder4843.dcvu(shape);
            }

            internal bool HasSpecialEntityFlag(MicroLayerBase layer)
            {
                // Resolves the layer's entity flags and tests one flag picked from
                // ConstantProvider; HasBaseEntityFlag and IsBaseEntity run the same test with a
                // different constant.
                return MicroLayerEntityResolver.dara(layer).HasFlag((LayerEntity)ConstantProvider.GetConstant(37));
            }

            /// <summary>
            /// Tests the layer's own session first; when that test fails, the result is whether any
            /// mask of the layer passes the same test on its own session, and an empty mask list
            /// gives false.
            /// </summary>
            internal bool AnyMaskEnabled(MicroLayerBase layer)
            {
                if (!Holder1713.dbxs(MicroLayerCatalog.dbio(layer)))
                {
                    List<InternalMask> masks = Holder4813.dcvo(layer);
                    // The predicate is read from the shared field and bound to Instance only when
                    // still null, so every call after the first reuses one delegate.
                    Func<InternalMask, bool> predicate = MaskIsEnabled;
                    if (predicate == null)
                    {
                        predicate = Instance.IsMaskEnabled;
                        MaskIsEnabled = predicate;
                    }
                    return masks.Any(predicate);
                }
                // Reached when the layer's own session passes the test; the result is a fixed
                // comparison of a provider constant with zero and does not look at the masks.
                return ConstantProvider.GetConstant(0) != 0;
            }

            internal bool IsMaskEnabled(InternalMask mask)
            {
                return Holder1713.dbxs(Holder4833.dcvs(mask));
            }

            /// <summary>
            /// Same two-stage shape as AnyMaskEnabled, but the test reads the settings behind a
            /// session through ConditionProvider.dbiq; masks are consulted only when the layer's
            /// own settings fail it.
            /// </summary>
            internal bool AnyMaskPrintable(MicroLayerBase layer)
            {
                if (!ConditionProvider.dbiq(SingletonHolder2975.GetSettings(MicroLayerCatalog.dbio(layer))))
                {
                    List<InternalMask> masks = Holder4813.dcvo(layer);
                    Func<InternalMask, bool> predicate = MaskIsPrintable;
                    if (predicate == null)
                    {
                        predicate = Instance.IsMaskPrintable;
                        MaskIsPrintable = predicate;
                    }
                    return masks.Any(predicate);
                }
                return ConstantProvider.GetConstant(0) != 0;
            }

            /// <summary>
            /// Runs the per-mask form of the test in AnyMaskPrintable, so each mask is judged by
            /// the settings of its own session.
            /// </summary>
            internal bool IsMaskPrintable(InternalMask mask)
            {
                return ConditionProvider.dbiq(SingletonHolder2975.GetSettings(Holder4833.dcvs(mask)));
            }

            /// <summary>
            /// Takes the early return for a short list or when the element at index Count minus the
            /// provider constant is not a MicroLayerMacro; otherwise it counts MicroLayerRegular
            /// entries among the elements before that position. The layers list must not be null.
            /// </summary>
            internal int CountTrailingMacros(List<MicroLayerBase> layers)
            {
                if (layers.Count <= ConstantProvider.GetConstant(3) || !(layers[layers.Count - ConstantProvider.GetConstant(0)] is MicroLayerMacro))
                {
                    return ConstantProvider.GetConstant(3);
                }
                // Take stops before the element that was just checked, so that macro layer is
                // never counted even though it fails the regular-layer test anyway.
                IEnumerable<MicroLayerBase> leading = layers.Take(layers.Count - ConstantProvider.GetConstant(0));
                Func<MicroLayerBase, bool> predicate = IsRegularLayerPredicate;
                if (predicate == null)
                {
                    predicate = Instance.IsRegularLayer;
                    IsRegularLayerPredicate = predicate;
                }
                return leading.Count(predicate);
            }

            internal bool IsRegularLayer(MicroLayerBase layer)
            {
                return layer is MicroLayerRegular;
            }

            /// <summary>
            /// Counts layers carrying the base entity flag, adjusts that count by a provider
            /// constant, clamps it from below with another constant, then adds the constant again
            /// plus the full layer count, so the result grows with the list length even when no
            /// layer carries the flag.
            /// </summary>
            internal int ComputeLayerOffset(List<MicroLayerBase> layers)
            {
                int minimum = ConstantProvider.GetConstant(3);
                Func<MicroLayerBase, bool> predicate = HasBaseEntity;
                if (predicate == null)
                {
                    predicate = Instance.HasBaseEntityFlag;
                    HasBaseEntity = predicate;
                }
                return Math.Max(minimum, layers.Count(predicate) - ConstantProvider.GetConstant(0)) + ConstantProvider.GetConstant(0) + layers.Count;
            }

            internal bool HasBaseEntityFlag(MicroLayerBase layer)
            {
                return MicroLayerEntityResolver.dara(layer).HasFlag((LayerEntity)ConstantProvider.GetConstant(0));
            }

            /// <summary>
            /// Counts only MicroLayerRegular entries and scales by the factor from
            /// Holder4853.dcvw(); with four regular layers and a factor of three the result is
            /// twelve.
            /// </summary>
            internal int CountRegularLayersScaled(List<MicroLayerBase> layers)
            {
                return layers.OfType<MicroLayerRegular>().Count() * Holder4853.dcvw();
            }

            internal int CountSkinEntries(MicroLayerBase layer)
            {
                return Holder4863.dcvy(layer);
            }

            /// <summary>
            /// Every Copy and Clone method here forwards to SingletonHolder5622.bznc, so they all
            /// return the same kind of result for the same input.
            /// </summary>
            internal List<List<List<ScaledPoint>>> CopyPolygons(List<List<List<ScaledPoint>>> contours)
            {
                return SingletonHolder5622.bznc(contours);
            }

            /// <summary>
            /// These Create methods ignore their argument and return a new empty list on each call,
            /// so one caller's additions never appear in another caller's list.
            /// </summary>
            internal List<List<List<ScaledPoint>>> CreateEmptyPolygons(List<List<List<ScaledPoint>>> contours)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            internal List<List<List<ScaledPoint>>> CreateEmptyPolygonsForSkin(List<List<List<ScaledPoint>>> contours)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            internal List<List<List<ScaledPoint>>> CreateEmptyPolygonsForHole(List<List<List<ScaledPoint>>> contours)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            internal List<List<List<ScaledPoint>>> CopyPolygonsForSolid(List<List<List<ScaledPoint>>> contours)
            {
                return SingletonHolder5622.bznc(contours);
            }

            internal List<List<List<ScaledPoint>>> CreateEmptyPolygonsForGap(List<List<List<ScaledPoint>>> contours)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            internal List<List<List<ScaledPoint>>> CopyPolygonsForInfill(List<List<List<ScaledPoint>>> contours)
            {
                return SingletonHolder5622.bznc(contours);
            }

            internal int PairKey(KeyValuePair<int, List<List<List<ScaledPoint>>>> pair)
            {
                return pair.Key;
            }

            /// <summary>
            /// Unlike PairKey, which returns the key directly, this passes the value through
            /// SingletonHolder5622.bznc instead of returning the stored list.
            /// </summary>
            internal List<List<List<ScaledPoint>>> PairContours(KeyValuePair<int, List<List<List<ScaledPoint>>>> pair)
            {
                return SingletonHolder5622.bznc(pair.Value);
            }

            internal List<List<List<ScaledPoint>>> CreateEmptyContours(int index)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            internal List<List<List<ScaledPoint>>> CopyContoursList(List<List<List<ScaledPoint>>> contours)
            {
                return SingletonHolder5622.bznc(contours);
            }

            internal int GetLayerOrder(MicroLayerBase layer)
            {
                return MicroLayerIdReader.dapc(layer);
            }

            internal List<List<List<ScaledPoint>>> GetLayerPolygons(MicroLayerBase layer)
            {
                return LayerPolygonReader.daxq(layer);
            }

            internal bool IsBaseEntity(MicroLayerBase layer)
            {
                return MicroLayerEntityResolver.dara(layer).HasFlag((LayerEntity)ConstantProvider.GetConstant(0));
            }

            internal bool IsPrimaryLayer(MicroLayerBase layer)
            {
                // Turns the boolean from Holder4873.dcwa into 0 or 1 and compares it with a
                // provider constant, so which boolean counts as primary depends on that constant.
                return (Holder4873.dcwa(layer) ? 1 : 0) == ConstantProvider.GetConstant(3);
            }

            internal bool IsMacroActive(MicroLayerMacro layer)
            {
                return Holder0543.dbos(layer);
            }

            /// <summary>
            /// Reads the five components of a wave expansion result, converts each with
            /// SurfaceConverter.cgsu, and passes them by position to SelfInstanceHolder310.ccdp;
            /// the argument order must match that method's parameters or components land in the
            /// wrong slots.
            /// </summary>
            internal SurfacePartitionD.Result ToSurfaceResult(TopBottomSurfaceWaveExpansion.Result result)
            {
                return SelfInstanceHolder310.ccdp(
                    SurfaceConverter.cgsu(Holder4883.dcwc(result)),
                    SurfaceConverter.cgsu(Holder4893.dcwe(result)),
                    SurfaceConverter.cgsu(Holder4903.dcwg(result)),
                    SurfaceConverter.cgsu(Holder4913.dcwi(result)),
                    SurfaceConverter.cgsu(Holder4923.dcwk(result)));
            }

            internal int TupleKeyOf((int, List<List<List<ScaledPoint>>>) entry)
            {
                return entry.Item1;
            }

            /// <summary>
            /// Unlike PairContours, this hands back the tuple's own list without copying, so
            /// changes by the caller reach the tuple's contents.
            /// </summary>
            internal List<List<List<ScaledPoint>>> TupleContoursOf((int, List<List<List<ScaledPoint>>>) entry)
            {
                return entry.Item2;
            }

            /// <summary>
            /// Reverse of ToSurfaceResult: five partition components, each passed through
            /// GeometryKeyBuilder.dbik, go by position to SelfInstanceHolder551.ccwd. The getters
            /// are read in a different order from their holder numbering, and that order decides
            /// which slot each component fills.
            /// </summary>
            internal TopBottomSurfaceWaveExpansion.Result ToWaveResult(SurfacePartitionD.Result result)
            {
                return SelfInstanceHolder551.ccwd(
                    GeometryKeyBuilder.dbik(SelfInstanceHolder383.ccjf(result)),
                    GeometryKeyBuilder.dbik(SelfInstanceHolder382.ccjd(result)),
                    GeometryKeyBuilder.dbik(SelfInstanceHolder381.ccjb(result)),
                    GeometryKeyBuilder.dbik(SelfInstanceHolder385.ccjj(result)),
                    GeometryKeyBuilder.dbik(SelfInstanceHolder384.ccjh(result)));
            }

            internal List<List<List<ScaledPoint>>> CompactContours(List<List<List<ScaledPoint>>> contours)
            {
                return Holder4962.cazh(contours);
            }

            /// <summary>
            /// AnyContoursNonEmpty, AnyPathNonEmpty, AnyRingNonEmpty and AnyPathPresent all
            /// delegate to the TrueAny extension and differ only in the element type they name.
            /// </summary>
            internal bool AnyContoursNonEmpty(List<List<List<ScaledPoint>>> contours)
            {
                return contours.TrueAny<List<List<ScaledPoint>>>();
            }

            internal IEnumerable<List<List<ScaledPoint>>> GetLayerRings(MicroLayerBase layer)
            {
                return Holder2473.dcdo(layer);
            }

            internal bool AnyPathNonEmpty(List<List<ScaledPoint>> paths)
            {
                return paths.TrueAny<List<ScaledPoint>>();
            }

            internal bool AnyRingNonEmpty(List<List<ScaledPoint>> rings)
            {
                return rings.TrueAny<List<ScaledPoint>>();
            }

            /// <summary>
            /// Produces a single-element outer list holding the result of SingletonHolder5336.bzkw
            /// for the ring, so one ring can join code that expects a list of contour groups.
            /// </summary>
            internal List<List<List<ScaledPoint>>> WrapRing(List<List<ScaledPoint>> ring)
            {
                return new List<List<List<ScaledPoint>>> { SingletonHolder5336.bzkw(ring) };
            }

            internal List<List<List<ScaledPoint>>> CreateEmptyContoursAtIndex(int index)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            internal List<List<List<ScaledPoint>>> CloneContours(List<List<List<ScaledPoint>>> contours)
            {
                return SingletonHolder5622.bznc(contours);
            }

            /// <summary>
            /// Returns the same list typed as a sequence, with no copy, so later changes to the
            /// list show through the returned enumerable.
            /// </summary>
            internal IEnumerable<List<List<ScaledPoint>>> ContoursAsEnumerable(List<List<List<ScaledPoint>>> contours)
            {
                return contours;
            }

            internal IEnumerable<List<ScaledPoint>> PathsAsEnumerable(List<List<ScaledPoint>> paths)
            {
                return paths;
            }

            internal bool AnyPathPresent(List<List<ScaledPoint>> paths)
            {
                return paths.TrueAny<List<ScaledPoint>>();
            }

            /// <summary>
            /// Like CreateEmptyContours and CreateEmptyContoursAtIndex, it discards the index and
            /// hands out a new empty list on every call.
            /// </summary>
            internal List<List<List<ScaledPoint>>> CreateEmptyContoursForIndex(int index)
            {
                return new List<List<List<ScaledPoint>>>();
            }
        }
    }
}
