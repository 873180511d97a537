/*
 * Turns a bounding box into the sizing numbers for a grid of cells, prepares a clip-path index for
 * linking infill, and keeps a cache of small selector, comparer and converter helpers. BitmapInfo,
 * InfillParams and InfillGrid2 do the same arithmetic in their constructors: they take the min and
 * max corners, measure the box, divide it into Scale-sized units and group those units into blocks
 * of Step or Divisor. InfillLinker builds its clip index inside the constructor, between two
 * cancellation checks. DelegateCache holds one shared Instance whose methods are stored lazily
 * into static delegate fields, so the delegates are built on first use and then reused.
 */
using Aura2.Aura;
using Aura2.Geometry;
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static System.Math;
using g3;
using Point = Clipper2ZLib.PointD;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        internal sealed partial class BitmapInfo
        {
            /// <summary>
            /// Reads the grid constants, the box origin and its extent, then derives unit counts
            /// and block counts. Each value depends only on the arguments and on ConstantProvider,
            /// so two instances built from the same arguments hold equal fields.
            /// </summary>
            public BitmapInfo(PointD min, PointD max, double value, double factor)
            {
                // Scale sets the size of one unit along each axis. Step is rounded to a whole
                // number because it is later used as a long divisor in the block counts.
                Scale = ConstantProvider.NumericConstants(151);
                Step = (long)Math.Round(ConstantProvider.NumericConstants(27));
                // StartX and aslr hold the min corner. aslo and aslp hold the width and height as
                // max minus min, so a max below min gives a negative extent.
                StartX = PointXReader.cesq(ref min);
                aslr = PointYReader.cess(ref min);
                aslo = PointXReader.cesq(ref max) - PointXReader.cesq(ref min);
                aslp = PointYReader.cess(ref max) - PointYReader.cess(ref min);
                asls = value;
                // If factor is zero, the double division gives infinity (or NaN when the numerator
                // is also zero), and the float cast keeps that value without any exception.
                aslt = (float)(ConstantProvider.NumericConstants(5) / factor);
                // The long casts truncate toward zero. For example, a height of 10.3 with a Scale
                // of 2 gives 5.15, so CountY becomes 5.
                CountY = (long)(aslp / Scale);
                CountX = (long)(aslo / Scale);
                // CellX is built from CountY and asly from CountX. The integer division by Step
                // drops any remainder, and GetConstant(5) is added to the result. A Step that
                // rounds to 0 throws DivideByZeroException here.
                CellX = ConstantProvider.GetConstant(5) + CountY / Step;
                asly = ConstantProvider.GetConstant(5) + CountX / Step;
                // The product of two long values is not in a checked context, so very large counts
                // wrap around instead of throwing.
                CellCount = CellX * asly;
            }
        }

        /// <summary>
        /// Holds the same derived grid numbers as BitmapInfo, but as public readonly fields with
        /// descriptive names. The fields are assigned only in the constructor.
        /// </summary>
        internal sealed class InfillParams
        {
            public const double BaseFactor = 0.4;

            public const double MinFactor = 0.004;

            public readonly double Scale;

            public readonly long Step;

            public readonly double DeltaX;

            public readonly double DeltaY;

            public readonly double StartX;

            public readonly double StartY;

            public readonly double Value;

            /// <summary>
            /// Stores NumericConstants(5) divided by the factor passed in, narrowed to float.
            /// </summary>
            public readonly float InverseFactor;

            public readonly float SecondaryFactor;

            public readonly long CountY;

            public readonly long CountX;

            public readonly long CellsX;

            public readonly long CellsY;

            public readonly long TotalCells;

            /// <summary>
            /// Computes the fields in the same order and with the same formulas as BitmapInfo.
            /// StartX and StartY are the min corner, and DeltaX and DeltaY are the extent of the
            /// box.
            /// </summary>
            public InfillParams(PointD min, PointD max, double value, double factor)
            {
                Scale = ConstantProvider.NumericConstants(151);
                Step = (long)Math.Round(ConstantProvider.NumericConstants(27));
                StartX = PointXReader.cesq(ref min);
                StartY = PointYReader.cess(ref min);
                DeltaX = PointXReader.cesq(ref max) - PointXReader.cesq(ref min);
                DeltaY = PointYReader.cess(ref max) - PointYReader.cess(ref min);
                Value = value;
                InverseFactor = (float)(ConstantProvider.NumericConstants(5) / factor);
                // Unit counts come from truncating extent over Scale. A negative extent therefore
                // gives a negative count.
                CountY = (long)(DeltaY / Scale);
                CountX = (long)(DeltaX / Scale);
                // CellsX is derived from CountY and CellsY from CountX. Each one is GetConstant(5)
                // plus the truncated quotient by Step, and TotalCells is their product.
                CellsX = ConstantProvider.GetConstant(5) + CountY / Step;
                CellsY = ConstantProvider.GetConstant(5) + CountX / Step;
                TotalCells = CellsX * CellsY;
            }
        }

        /// <summary>
        /// Same calculation again, with the block size named Divisor. Here CellsY comes from CountY
        /// and CellsX from CountX.
        /// </summary>
        internal sealed class InfillGrid2
        {
            public const double BaseFactor = 0.4;

            public const double MinFactor = 0.004;

            public readonly double Scale;

            public readonly long Divisor;

            public readonly double DeltaX;

            public readonly double DeltaY;

            public readonly double StartX;

            public readonly double StartY;

            public readonly double Value;

            public readonly float InverseFactor;

            public readonly float Threshold;

            public readonly long CountY;

            public readonly long CountX;

            public readonly long CellsY;

            public readonly long CellsX;

            public readonly long TotalCells;

            /// <summary>
            /// Integer division by Divisor truncates. For example, a CountX of 25 with a Divisor of
            /// 10 adds 2 to GetConstant(5) for CellsX, and the leftover 5 units are dropped.
            /// </summary>
            public InfillGrid2(PointD min, PointD max, double value, double factor)
            {
                Scale = ConstantProvider.NumericConstants(151);
                Divisor = (long)Math.Round(ConstantProvider.NumericConstants(27));
                StartX = PointXReader.cesq(ref min);
                StartY = PointYReader.cess(ref min);
                DeltaX = PointXReader.cesq(ref max) - PointXReader.cesq(ref min);
                DeltaY = PointYReader.cess(ref max) - PointYReader.cess(ref min);
                Value = value;
                InverseFactor = (float)(ConstantProvider.NumericConstants(5) / factor);
                CountY = (long)(DeltaY / Scale);
                CountX = (long)(DeltaX / Scale);
                CellsY = ConstantProvider.GetConstant(5) + CountY / Divisor;
                CellsX = ConstantProvider.GetConstant(5) + CountX / Divisor;
                TotalCells = CellsY * CellsX;
            }
        }

        /// <summary>
        /// Keeps the tolerance and cancellation token it was given, an index built from the clip
        /// paths, and a dictionary of prepared clips keyed by point, which starts empty.
        /// </summary>
        internal sealed class InfillLinker
        {

            private readonly InfillClipper2D.InfillSubjectSet ClipIndex;
            private readonly double Tolerance;
            private readonly CancellationToken CancelToken;
            private readonly Dictionary<PointD, InfillClipper2D.PreparedClosedClip> PreparedClips = new Dictionary<PointD, InfillClipper2D.PreparedClosedClip>();

            /// <summary>
            /// Building the index is the costly step, so cancellation is checked on both sides of
            /// it.
            /// </summary>
            public InfillLinker(PathsD clipPaths, int option, double tolerance, CancellationToken cancellationToken)
            {
                Tolerance = tolerance;
                CancelToken = cancellationToken;
                // The first check throws OperationCanceledException before any index work starts
                // if cancellation was already requested.
                CancelToken.ThrowIfCancellationRequested();
                // Passes the clip paths, GetConstant(18) and the caller's option to ceuy, and
                // keeps the result as the read-only ClipIndex.
                ClipIndex = ClipperFactory.ceuy(clipPaths, ConstantProvider.GetConstant(18), option);
                // The second check makes a cancellation that arrives during the build end
                // construction with an exception, so no linker is returned.
                CancelToken.ThrowIfCancellationRequested();
            }
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Set once by the static constructor. Every lazily created delegate in the methods
            /// below is bound to this single object.
            /// </summary>
            public static readonly DelegateCache Instance;

            /// <summary>
            /// These static fields start null. Where a method below fills one, it first checks for
            /// null and assigns on first use.
            /// </summary>
            public static Func<PathD, IEnumerable<PointD>> PointEnumerableSelector;

            public static Func<PathD, PathD> PathSimplifier;

            public static Func<ClipContext, List<BoundaryEdge>> InfillEntryFactory;

            public static Func<PointD, ScaledPoint> ScaledPointSelector;

            public static Comparison<BoundaryEdge> BoundaryEdgeComparison;

            public static Comparison<CellKey> CellKeyComparison;

            public static Func<Segment, Segment> CloneSegmentDelegate;

            public static Func<List<List<Segment>>, IEnumerable<List<Segment>>> SegmentGroupsSelector;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<List<ScaledPoint>>>> ScaledGroupSplitterA;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<List<ScaledPoint>>>> ScaledGroupSplitterB;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<List<ScaledPoint>>>> ScaledGroupSplitterC;

            public static Func<List<List<ScaledPoint>>, bool> AnyGroupPredicate;

            public static Func<AdaptiveConcentricComponentPlan, int> PlanItemCountSelector;

            public static Func<AdaptiveConcentricComponentPlan, long> PlanLengthSelector;

            public static Func<AdaptiveConcentricComponentPlan, IEnumerable<List<Segment>>> PlanSegmentsSelector;

            public static Func<AdaptiveConcentricComponentPlan, bool> PlanKindFiveTest;

            public static Func<AdaptiveConcentricComponentPlan, bool> PlanKindEightTest;

            public static Func<AdaptiveConcentricComponentPlan, bool> PlanKindThreeTest;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<List<ScaledPoint>>>> ScaledGroupSplitterD;

            public static Comparison<(int, int, double)> TupleEntryComparer;

            public static Func<int, List<int>> IntListFactory;

            public static Func<List<List<ScaledPoint>>, IEnumerable<List<List<ScaledPoint>>>> ScaledGroupSplitterE;

            public static Func<PathD, bool> SmallPathTest;

            public static Func<PointD, double> PointXSelector;

            public static Func<PathD, double> PathAverageXSelector;

            public static Func<PointD, double> PointYSelector;

            public static Func<PathD, double> PathMinYSelector;

            public static Comparison<(double, double)> FirstItemComparer;

            public static Func<Clipper2Lib.PointD, ScaledPoint> ClipperPointConverter;

            public static Func<Clipper2Lib.PathD, List<ScaledPoint>> ClipperPathConverter;

            public static Func<Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallTrack, IEnumerable<Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallVariableWidthPoint>> WallPointsSelector;

            public static Func<Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallVariableWidthPoint, long> WidthPointPositionSelector;

            public static Func<int, List<int>> EmptyIntListFactory;

            public static Func<ScaledPoint, long> ScaledXSelector;

            public static Func<ScaledPoint, long> ScaledYSelector;

            public static Func<ScaledPoint, int, Point> ClipperZPointFactory;

            public static Comparison<(int, int, double)> TupleEntryComparerAlt;

            public static Func<int, List<int>> IntListFactoryAlt;

            public static Func<PathD, bool> ShortPathTestAlt;

            public static Func<PointD, double> PointXSelectorAlt;

            public static Func<PathD, double> PathAverageXSelectorAlt;

            public static Func<PointD, double> PointYSelectorAlt;

            public static Func<PathD, double> PathMinYSelectorAlt;

            public static Func<List<Segment>, IEnumerable<Segment>> SegmentListSelectorA;

            public static Func<List<Segment>, IEnumerable<Segment>> SegmentListSelectorAlt;

            public static Func<Clipper2Lib.PointD, ScaledPoint> ClipperPointScaledSelector;

            public static Func<Clipper2Lib.PathD, List<ScaledPoint>> ClipperPathScaledConverter;

            public static Func<List<ScaledPoint>, List<ScaledPoint>> ScaledPathCopier;

            public static Func<PolygonNode, List<ScaledPoint>> NodePathSelector;

            public static Func<PolygonNode, Clipper2Lib.Point64> NodePoint64Selector;

            public static Func<ScaledPoint, Clipper2Lib.Point64> ScaledToPoint64Converter;

            public static Func<List<ScaledPoint>, Clipper2Lib.Path64> ScaledPathToPath64;

            public static Func<Clipper2Lib.Point64, ScaledPoint> Point64ToScaled;

            public static Func<Clipper2Lib.Path64, List<ScaledPoint>> Path64ToScaled;

            public static Func<List<List<ScaledPoint>>, bool> GroupsNonEmptyTest;


            public static Func<List<List<ScaledPoint>>, bool> GroupsTestA;

            public static Func<List<List<ScaledPoint>>, bool> GroupsTestB;

            public static Func<List<List<ScaledPoint>>, bool> GroupsTestC;

            public static Func<List<List<ScaledPoint>>, bool> GroupsTestD;

            public static Func<List<List<ScaledPoint>>, bool> GroupsTestE;

            public static Comparison<ChainPoint> LayerComparer;

            public static Func<ChainPoint, ChainNode> InfillGroupLineSelector;

            public static Func<ChainNode, bool> LineTest;

            public static Func<ChainNode, int> LineIntSelector;

            public static Func<ChainPoint, ChainNode> InfillGroupLineSelectorAlt;

            public static Func<ChainNode, bool> LineTestAlt;

            public static Func<ChainNode, int> LineIntSelectorA;

            public static Func<ChainNode, int> LineIntSelectorB;

            public static Func<ChainNode, bool> LineTestB;

            public static Func<(ChainNode, bool, InfillEdge, double), double> TupleValueSelector;

            public static Func<int, List<EdgeLink>> LayerListFactory;

            public static Func<EdgeLink, Rational> LayerRegionSelector;

            public static Func<EdgeLink, bool> LayerTest;

            public static Func<EdgeLink, bool> LayerTestAlt;

            public static Func<List<EdgeLink>, List<ChainPoint>> LayerChainSelectorA;

            public static Func<List<EdgeLink>, List<ChainPoint>> LayerChainSelectorB;

            public static Func<EdgeLink, bool> LayerTestB;

            public static Func<EdgeLink, bool> LayerTestC;

            public static Func<EdgeLink, bool> LayerTestD;

            public static Func<EdgeLink, IEnumerable<ChainPoint>> LayerPointsSelector;

            public static Func<List<Segment>, IEnumerable<Segment>> SegmentListSelectorB;

            public static Func<Segment, double> SegmentLengthSelector;

            public static Func<List<ScaledPoint>, List<ScaledPoint>> ScaledListSelectorA;

            public static Func<List<ScaledPoint>, List<ScaledPoint>> ScaledListSelectorB;

            public static Func<PointD, ScaledPoint> PointScaledSelector;

            public static Func<PathD, List<ScaledPoint>> PathScaledSelector;

            public static Predicate<List<ScaledPoint>> ScaledGroupPredicate;

            public static Func<List<ScaledPoint>, IEnumerable<ScaledPoint>> ScaledPointsSelector;

            public static Func<ScaledPoint, long> ScaledXSelectorB;

            public static Func<ScaledPoint, long> ScaledYSelectorB;

            public static Func<ScaledPoint, long> ScaledXSelectorC;

            public static Func<ScaledPoint, long> ScaledYSelectorC;

            /// <summary>
            /// Runs before any static member is accessed, so Instance is never null when the
            /// delegate fields are filled.
            /// </summary>
            static DelegateCache()
            {
                Instance = new DelegateCache();
            }


            public DelegateCache()
            {
            }

            /// <summary>
            /// Returns the path unchanged, typed as a sequence of points, so a method group of this
            /// shape can be used as a selector.
            /// </summary>
            internal IEnumerable<PointD> AsPointEnumerable(PathD path)
            {
                return path;
            }

            /// <summary>
            /// Returns whatever PathCloner.cetq gives for the path.
            /// </summary>
            internal PathD SimplifyPath(PathD path)
            {
                return PathCloner.cetq(path);
            }

            /// <summary>
            /// The context argument is ignored. Each call returns a new empty list.
            /// </summary>
            internal List<BoundaryEdge> CreateEmptyEntryList(ClipContext context)
            {
                return new List<BoundaryEdge>();
            }

            /// <summary>
            /// Passes GetConstant(3) as both of the extra arguments to PointFactory.cfvq.
            /// </summary>
            internal ScaledPoint ToScaledPoint(PointD point)
            {
                return PointFactory.cfvq(point, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            }

            /// <summary>
            /// Orders entries first by the value read with EdgePointReader.cfzg. Only when those
            /// values are equal does it fall back to comparing the keys from EdgeKeyFactory.cfzu.
            /// </summary>
            internal int CompareEntries(BoundaryEdge first, BoundaryEdge second)
            {
                int num = EdgePointReader.cfzg(first).CompareTo(EdgePointReader.cfzg(second));
                if (num != 0)
                {
                    return num;
                }
                // The first key is held in a local because EntryComparer.cioz takes it by ref.
                AreaPathKey key = EdgeKeyFactory.cfzu(first);
                return EntryComparer.cioz(ref key, EdgeKeyFactory.cfzu(second));
            }

            /// <summary>
            /// Compares only the value RecordKeyProvider.cfzs returns for each key. Keys with equal
            /// values compare as 0.
            /// </summary>
            internal int CompareRecords(CellKey first, CellKey second)
            {
                return RecordKeyProvider.cfzs(first).CompareTo(RecordKeyProvider.cfzs(second));
            }

            /// <summary>
            /// Passes the segment to bygf and casts the result back to Segment.
            /// </summary>
            internal Segment CastSegment(Segment segment)
            {
                return (Segment)SingletonHolder1355.bygf(segment);
            }

            internal IEnumerable<List<Segment>> AsSegmentGroups(List<List<Segment>> groups)
            {
                return groups;
            }

            /// <summary>
            /// This and the other SplitScaledGroups variants all forward to the same byrv call, so
            /// they give identical results for the same input.
            /// </summary>
            internal IEnumerable<List<List<ScaledPoint>>> SplitScaledGroups(List<List<ScaledPoint>> groups)
            {
                return SingletonHolder2865.byrv(groups);
            }

            internal IEnumerable<List<List<ScaledPoint>>> SplitScaledGroupsAlt(List<List<ScaledPoint>> groups)
            {
                return SingletonHolder2865.byrv(groups);
            }

            internal IEnumerable<List<List<ScaledPoint>>> SplitScaledGroupsSecond(List<List<ScaledPoint>> groups)
            {
                return SingletonHolder2865.byrv(groups);
            }

            /// <summary>
            /// Returns the result of SafeListExtension.TrueAny for the groups.
            /// </summary>
            internal bool AnyGroupTrue(List<List<ScaledPoint>> groups)
            {
                return SafeListExtension.TrueAny<List<ScaledPoint>>(groups);
            }

            internal int CountPlanItems(AdaptiveConcentricComponentPlan plan)
            {
                return PlanItemCounter.cipb(plan);
            }

            internal long MeasurePlanLength(AdaptiveConcentricComponentPlan plan)
            {
                return PlanLengthCalculator.cipd(plan);
            }

            internal IEnumerable<List<Segment>> GetPlanSegments(AdaptiveConcentricComponentPlan plan)
            {
                return PlanSegmentExtractor.cgeu(plan);
            }

            internal bool HasPlanKindFive(AdaptiveConcentricComponentPlan plan)
            {
                // Casts the kind from cipf to int and compares it with GetConstant(5). The Eight
                // and Three variants below differ only in the constant they compare against.
                return (int)PlanKindProvider.cipf(plan) == ConstantProvider.GetConstant(5);
            }

            internal bool HasPlanKindEight(AdaptiveConcentricComponentPlan plan)
            {
                return (int)PlanKindProvider.cipf(plan) == ConstantProvider.GetConstant(8);
            }

            internal bool HasPlanKindThree(AdaptiveConcentricComponentPlan plan)
            {
                return (int)PlanKindProvider.cipf(plan) == ConstantProvider.GetConstant(3);
            }

            internal IEnumerable<List<List<ScaledPoint>>> SplitScaledGroupsThird(List<List<ScaledPoint>> groups)
            {
                return SingletonHolder2865.byrv(groups);
            }

            /// <summary>
            /// Orders by Item3 first, then Item1, then Item2. For example, (1, 2, 0.5) against (0,
            /// 9, 0.5) ties on Item3, then 1 is greater than 0, so the first tuple sorts after the
            /// second.
            /// </summary>
            internal int CompareTuples((int, int, double) first, (int, int, double) second)
            {
                int num = first.Item3.CompareTo(second.Item3);
                if (num != 0)
                {
                    return num;
                }
                num = first.Item1.CompareTo(second.Item1);
                if (num != 0)
                {
                    return num;
                }
                return first.Item2.CompareTo(second.Item2);
            }

            /// <summary>
            /// The key is not used. The list is empty, with its initial capacity set to
            /// GetConstant(5).
            /// </summary>
            internal List<int> CreateIntList(int key)
            {
                return new List<int>(ConstantProvider.GetConstant(5));
            }

            internal IEnumerable<List<List<ScaledPoint>>> SplitScaledGroupsFourth(List<List<ScaledPoint>> groups)
            {
                return SingletonHolder2865.byrv(groups);
            }

            /// <summary>
            /// Turns whether the point count from cexo is below GetConstant(5) into 1 or 0. It
            /// returns true only when that flag equals GetConstant(3). IsShortPath computes the
            /// same thing.
            /// </summary>
            internal bool IsSmallPath(PathD path)
            {
                return (PathCounter.cexo(path) < ConstantProvider.GetConstant(5) ? 1 : 0) == ConstantProvider.GetConstant(3);
            }

            /// <summary>
            /// Averages the X values of the path's points. Enumerable.Average throws
            /// InvalidOperationException for an empty path.
            /// </summary>
            internal double AverageX(PathD path)
            {
                PathD value = path;
                Func<PointD, double> obj;
                // The first call stores a delegate to Instance.GetX in PointXSelector, and later
                // calls reuse it.
                if ((obj = PointXSelector) == null)
                {
                    obj = (PointXSelector = new Func<PointD, double>(Instance.GetX));
                }
                return Enumerable.Average(value, obj);
            }

            internal double GetX(PointD point)
            {
                return PointXReader.cesq(ref point);
            }

            /// <summary>
            /// Returns the smallest Y in the path. Enumerable.Min throws InvalidOperationException
            /// when the path has no points.
            /// </summary>
            internal double MinY(PathD path)
            {
                PathD value = path;
                Func<PointD, double> obj;
                if ((obj = PointYSelector) == null)
                {
                    obj = (PointYSelector = new Func<PointD, double>(Instance.GetY));
                }
                return Enumerable.Min(value, obj);
            }

            internal double GetY(PointD point)
            {
                return PointYReader.cess(ref point);
            }

            /// <summary>
            /// Compares only Item1, so pairs with the same Item1 and different Item2 compare as
            /// equal.
            /// </summary>
            internal int CompareFirstItem((double, double) first, (double, double) second)
            {
                return first.Item1.CompareTo(second.Item1);
            }

            /// <summary>
            /// Converts each point with ToScaledPointChecked and collects the results into a new
            /// list. The converter delegate is cached in ClipperPointConverter on first use.
            /// </summary>
            internal List<ScaledPoint> ToScaledPoints(Clipper2Lib.PathD path)
            {
                Clipper2Lib.PathD value = path;
                Func<Clipper2Lib.PointD, ScaledPoint> obj;
                if ((obj = ClipperPointConverter) == null)
                {
                    obj = (ClipperPointConverter = new Func<Clipper2Lib.PointD, ScaledPoint>(Instance.ToScaledPointChecked));
                }
                return Enumerable.ToList(Enumerable.Select(value, obj));
            }

            /// <summary>
            /// Scales both coordinates by NumericConstants(83) and truncates them to long.
            /// GetConstant(3) goes in as the third component.
            /// </summary>
            internal ScaledPoint ToScaledPointChecked(Clipper2Lib.PointD point)
            {
                // Inside checked, a product outside the long range, or a NaN coordinate, throws
                // OverflowException instead of wrapping. Truncation goes toward zero, so -1.5
                // after scaling becomes -1.
                return checked(new ScaledPoint((long)(point.x * ConstantProvider.NumericConstants(83)), (long)(point.y * ConstantProvider.NumericConstants(83)), (long)ConstantProvider.GetConstant(3)));
            }

            internal IEnumerable<Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallVariableWidthPoint> GetWallVariableWidthPoints(Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallTrack track)
            {
                return SingletonHolder1756.cdjt(track);
            }

            internal long GetWidthPointPosition(Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallVariableWidthPoint point)
            {
                return SingletonHolder2116.cdmn(ref point);
            }

            /// <summary>
            /// Unlike CreateIntList, this returns an empty list with the default capacity. The key
            /// is ignored here too.
            /// </summary>
            internal List<int> CreateEmptyIntList(int key)
            {
                return new List<int>();
            }

            internal long GetScaledX(ScaledPoint point)
            {
                return point.X;
            }

            internal long GetScaledY(ScaledPoint point)
            {
                return point.Y;
            }

            /// <summary>
            /// Puts the scaled X and Y into the Clipper2ZLib point's coordinates and z into its Z
            /// value. X and Y become doubles, which represent them exactly only up to a magnitude
            /// of 2^53.
            /// </summary>
            internal Point ToClipperPoint(ScaledPoint point, int z)
            {
                return new Point(point.X, point.Y, (long)z);
            }

            /// <summary>
            /// Uses the same ordering as CompareTuples: Item3, then Item1, then Item2.
            /// </summary>
            internal int CompareTupleEntries((int, int, double) first, (int, int, double) second)
            {
                int num = first.Item3.CompareTo(second.Item3);
                if (num != 0)
                {
                    return num;
                }
                num = first.Item1.CompareTo(second.Item1);
                if (num != 0)
                {
                    return num;
                }
                return first.Item2.CompareTo(second.Item2);
            }

            /// <summary>
            /// Same as CreateIntList: the key is ignored and the initial capacity is
            /// GetConstant(5).
            /// </summary>
            internal List<int> CreateIntList2(int key)
            {
                return new List<int>(ConstantProvider.GetConstant(5));
            }

            internal bool IsShortPath(PathD path)
            {
                return (PathCounter.cexo(path) < ConstantProvider.GetConstant(5) ? 1 : 0) == ConstantProvider.GetConstant(3);
            }

            /// <summary>
            /// Works like AverageX but caches its delegate in PointXSelectorAlt, so the two methods
            /// never share a cached delegate.
            /// </summary>
            internal double AverageXAlt(PathD path)
            {
                PathD value = path;
                Func<PointD, double> obj;
                if ((obj = PointXSelectorAlt) == null)
                {
                    obj = (PointXSelectorAlt = new Func<PointD, double>(Instance.GetXAlt));
                }
                return Enumerable.Average(value, obj);
            }

            internal double GetXAlt(PointD point)
            {
                return PointXReader.cesq(ref point);
            }

            /// <summary>
            /// Works like MinY and throws on an empty path in the same way. Its selector is cached
            /// in PointYSelectorAlt.
            /// </summary>
            internal double MinYAlt(PathD path)
            {
                PathD value = path;
                Func<PointD, double> obj;
                if ((obj = PointYSelectorAlt) == null)
                {
                    obj = (PointYSelectorAlt = new Func<PointD, double>(Instance.GetYAlt));
                }
                return Enumerable.Min(value, obj);
            }

            internal double GetYAlt(PointD point)
            {
                return PointYReader.cess(ref point);
            }

            internal IEnumerable<Segment> AsSegmentsEnumerable(List<Segment> segments)
            {
                return segments;
            }

            internal IEnumerable<Segment> AsSegmentsEnumerableAlt(List<Segment> segments)
            {
                return segments;
            }

            /// <summary>
            /// Maps each point through ToScaledPoint2 and caches that delegate in
            /// ClipperPointScaledSelector on first call.
            /// </summary>
            internal List<ScaledPoint> ToScaledPointList(Clipper2Lib.PathD path)
            {
                Clipper2Lib.PathD value = path;
                Func<Clipper2Lib.PointD, ScaledPoint> obj;
                if ((obj = ClipperPointScaledSelector) == null)
                {
                    obj = (ClipperPointScaledSelector = new Func<Clipper2Lib.PointD, ScaledPoint>(Instance.ToScaledPoint2));
                }
                // Builds a new list from the projected sequence. The selection runs once, while
                // the list is being filled.
                return new List<ScaledPoint>(Enumerable.Select(value, obj));
            }
        }
    }
}
