using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Aura.Models.Enums;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System.Collections.Generic;

namespace Aura2.EntityFiller.MicroLayer
{
    // The accessor classes the micro layer pieces read and write their own state through, and the
    // ones that read the session profile's cellular settings the producers are built from.
    public abstract partial class MicroLayerBase
    {
        /// <summary>
        /// The session set attached to the layer.
        /// </summary>
        protected internal static class LayerContextProvider
        {
            public static SessionSet GetSessionSet(MicroLayerBase layer) => layer.sessionSet;
            public static SessionSet GetContext(MicroLayerBase layer) => layer.sessionSet;
            public static SessionSet GetConfig(MicroLayerBase layer) => layer.sessionSet;
            public static SessionSet GetLayerContext(MicroLayerBase layer) => layer.sessionSet;
            public static SessionSet dhce(MicroLayerBase layer) => layer.sessionSet;
        }

        protected internal static class LayerSessionWriter
        {
            public static void Set(MicroLayerBase layer, SessionSet sessionSet) => layer.sessionSet = sessionSet;
        }

        protected internal static class InternalMaskWriter
        {
            public static void Set(MicroLayerBase layer, List<InternalMask> masks) => layer.internalMasks = masks;
        }

        protected internal static class BlockSupportMaskWriter
        {
            public static void Set(MicroLayerBase layer, List<BlockSupportMask> masks) => layer.blockSupportMasks = masks;
        }

        protected internal static class EnforceSupportWriter
        {
            public static void Set(MicroLayerBase layer, List<EnforceSupportMask> masks) => layer.enforceSupportMasks = masks;
        }

        /// <summary>
        /// The kinds of layer the micro layer carries.
        /// </summary>
        protected internal static class LayerEntityAccessor
        {
            public static LayerEntity Get(MicroLayerBase layer) => layer.SourceLayerEntity;
            public static LayerEntity GetLayerEntity(MicroLayerBase layer) => layer.SourceLayerEntity;
            public static LayerEntity dheu(MicroLayerBase layer) => layer.SourceLayerEntity;
        }

        /// <summary>
        /// The layer's index among the micro layers.
        /// </summary>
        protected internal static class Holder2493
        {
            public static int Get(MicroLayerBase layer) => layer.layerIndex;
            public static int GetLayerIndex(MicroLayerBase layer) => layer.layerIndex;
            public static int dcds(MicroLayerBase layer) => layer.layerIndex;
        }

        /// <summary>
        /// The layer's height in micrometres, which the fiber producer is built for.
        /// </summary>
        protected internal static class FiberContextProvider
        {
            public static long Get(MicroLayerBase layer) => layer.absoluteZLevel;
            public static long GetContext(MicroLayerBase layer) => layer.absoluteZLevel;
            public static int dheo(MicroLayerBase layer) => layer.absoluteZLevel;
        }

        protected internal static class GeometryHelpers
        {
            public static InfillHelperPlastic Get(UtilHelpers helpers) => helpers.InfillHelperPlastic;
            public static InfillHelperPlastic GetInfillHelper(UtilHelpers helpers) => helpers.InfillHelperPlastic;
            public static InfillHelperPlastic dhdw(UtilHelpers helpers) => helpers.InfillHelperPlastic;
        }

        protected internal static class CellularInfillFactory
        {
            public static ICellularInfillProducer Create(IEntityFillerFactory eff, InfillHelperPlastic infillHelper,
                InfillType infillType, double lateralGridAngle1Degree, double lateralGridAngle2Degree,
                double lateralTrianglesSideAngleDegree, double lateralHoneycombOverhangAngleDegree,
                double octahedralCellsSideAngleDegree, double octahedralCellsMinLayerOverlapPercent,
                double cuboidalCellsHeightRatio, int multiLineCount, double anchorLengthMM,
                double anchorMaximumLengthMM) =>
                eff.CreateCellularInfillProducer(infillHelper, infillType, lateralGridAngle1Degree,
                    lateralGridAngle2Degree, lateralTrianglesSideAngleDegree, lateralHoneycombOverhangAngleDegree,
                    octahedralCellsSideAngleDegree, octahedralCellsMinLayerOverlapPercent, cuboidalCellsHeightRatio,
                    multiLineCount, anchorLengthMM, anchorMaximumLengthMM);
        }

        protected internal static class FiberInfillFactory
        {
            public static IFiberInfillProducer Create(IEntityFillerFactory eff, SessionSet sessionSet,
                IEntityFillerFactory entityFillerFactory, ILayerStructFactory layerStructFactory, UtilHelpers helpers,
                long absoluteZUM, int layerIndex) =>
                eff.CreateFiberInfillProducer(sessionSet, entityFillerFactory, layerStructFactory, helpers, absoluteZUM, layerIndex);
        }

        // The session profile's cellular infill settings, in the order the producer factory takes
        // them.
        protected internal static class Holder0353
        {
            public static InfillType Get(ProfilePP profile) => profile.InfillPCellularFillType;
        }

        protected internal static class SurfaceBuilderA
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralGridAngle1Degree;
        }

        protected internal static class SurfaceBuilderB
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralGridAngle2Degree;
        }

        protected internal static class SurfaceBuilderC
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralTrianglesSideAngleDegree;
        }

        protected internal static class SurfaceBuilderD
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralHoneycombOverhangAngleDegree;
        }

        protected internal static class SurfaceBuilderE
        {
            public static double Build(ProfilePP profile) => profile.InfillPOctahedralCellsSideAngleDegree;
        }

        protected internal static class SurfaceBuilderF
        {
            public static double Build(ProfilePP profile) => profile.InfillPOctahedralCellsMinLayerOverlapPercent;
        }

        protected internal static class SurfaceBuilderG
        {
            public static double Build(ProfilePP profile) => profile.InfillPCuboidalCellsHeightRatio;
        }

        protected internal static class Holder0703
        {
            public static int Get(ProfilePP profile) => profile.InfillPCellularMultiLineCount;
            public static int dbpy(ProfilePP profile) => profile.InfillPCellularMultiLineCount;
        }

        protected internal static class Holder0713
        {
            public static double Get(ProfilePP profile) => profile.InfillPCellularAnchorLengthMM;
            public static double dbqa(ProfilePP profile) => profile.InfillPCellularAnchorLengthMM;
        }

        protected internal static class Holder0723
        {
            public static double Get(ProfilePP profile) => profile.InfillPCellularAnchorMaximumLengthMM;
            public static double dbqc(ProfilePP profile) => profile.InfillPCellularAnchorMaximumLengthMM;
        }

        /// <summary>
        /// Whether the profile generates fiber infill.
        /// </summary>
        protected internal static class ConditionProvider
        {
            public static bool IsEnabled(ProfilePP profile) => profile.GenerateFiberInfill;
        }

        // The reserved skin areas: each Set...ReservedArea assigns the area, refreshes its flag from
        // the stored area and recomputes the combined solid skin area (UpdateSkinAreas).
        protected internal static class TopSkinAssigner
        {
            public static void Assign(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.TopSolidSkinReservedArea = area;
            public static void dhaa(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.TopSolidSkinReservedArea = area;
        }

        protected internal static class TopSkinProvider
        {
            public static List<List<List<ScaledPoint>>> Get(MicroLayerBase layer) => layer.TopSolidSkinReservedArea;
            public static List<List<List<ScaledPoint>>> dhac(MicroLayerBase layer) => layer.TopSolidSkinReservedArea;
        }

        protected internal static class TopSkinUpdater
        {
            public static void Update(MicroLayerBase layer, bool hasArea) => layer.HasTopSolidSkinReservedArea = hasArea;
            public static void dhae(MicroLayerBase layer, bool hasArea) => layer.HasTopSolidSkinReservedArea = hasArea;
        }

        protected internal static class BridgeSkinAssigner
        {
            public static void Assign(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.BridgeUnderTopIntermediateSkinReservedArea = area;
            public static void dhai(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.BridgeUnderTopIntermediateSkinReservedArea = area;
        }

        protected internal static class BridgeSkinProvider
        {
            public static List<List<List<ScaledPoint>>> Get(MicroLayerBase layer) => layer.BridgeUnderTopIntermediateSkinReservedArea;
            public static List<List<List<ScaledPoint>>> dhak(MicroLayerBase layer) => layer.BridgeUnderTopIntermediateSkinReservedArea;
        }

        protected internal static class BridgeSkinUpdater
        {
            public static void Update(MicroLayerBase layer, bool hasArea) => layer.HasBridgeUnderTopIntermediateSkinReservedArea = hasArea;
            public static void dham(MicroLayerBase layer, bool hasArea) => layer.HasBridgeUnderTopIntermediateSkinReservedArea = hasArea;
        }

        protected internal static class BottomSkinAssigner
        {
            public static void Assign(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.BottomSolidSkinReservedArea = area;
        }

        protected internal static class BottomSkinProvider
        {
            public static List<List<List<ScaledPoint>>> Get(MicroLayerBase layer) => layer.BottomSolidSkinReservedArea;
        }

        /// <summary>
        /// The combined solid skin area that UpdateSkinAreas builds from the reserved areas.
        /// </summary>
        protected internal static class SkinAreaAssigner
        {
            public static void Assign(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.SolidSkinReservedArea = area;
        }

        protected internal static class SkinAreaUpdater
        {
            public static void Update(MicroLayerBase layer, bool hasArea) => layer.HasSolidSkinReservedArea = hasArea;
        }

        /// <summary>
        /// Recomputes the combined solid skin area after a reserved area changed.
        /// </summary>
        protected internal static class ShellRecalculator
        {
            public static void Recalculate(MicroLayerBase layer) => layer.UpdateSkinAreas();
            public static void dhag(MicroLayerBase layer) => layer.UpdateSkinAreas();
        }

        private bool hasSolidSkinReservedArea;

        protected internal static class WaveExpansionAssigner
        {
            public static void Assign(MicroLayerBase layer, TopBottomSurfaceWaveExpansion.Result result) => layer.WaveExpansionResult = result;
        }

        // The five levels of a wave expansion result, in the order the record declares them.
        protected internal static class SelfInstanceHolder551
        {
            public static TopBottomSurfaceWaveExpansion.Result Create(List<List<List<ScaledPoint>>> bottomBridge,
                List<List<List<ScaledPoint>>> bottom, List<List<List<ScaledPoint>>> top,
                List<List<List<ScaledPoint>>> remainingInternalSolid, List<List<List<ScaledPoint>>> remainingSparse) =>
                new(bottomBridge, bottom, top, remainingInternalSolid, remainingSparse);
        }

        protected internal static class Holder4883
        {
            public static List<List<List<ScaledPoint>>> Get(TopBottomSurfaceWaveExpansion.Result result) => result.BottomBridge;
        }

        protected internal static class Holder4893
        {
            public static List<List<List<ScaledPoint>>> Get(TopBottomSurfaceWaveExpansion.Result result) => result.Bottom;
        }

        protected internal static class Holder4903
        {
            public static List<List<List<ScaledPoint>>> Get(TopBottomSurfaceWaveExpansion.Result result) => result.Top;
        }

        protected internal static class Holder4913
        {
            public static List<List<List<ScaledPoint>>> Get(TopBottomSurfaceWaveExpansion.Result result) => result.RemainingInternalSolid;
        }

        protected internal static class Holder4923
        {
            public static List<List<List<ScaledPoint>>> Get(TopBottomSurfaceWaveExpansion.Result result) => result.RemainingSparse;
        }

        // Equality of the CachedEntry and FillPathBundle records (MicroLayerBase.CachedEntryAndFillPathBundle): the operators
        // and Equals(object) defer to the records' own typed Equals; the type compared is the
        // runtime type (both records are sealed).
        internal static class KeyEquality
        {
            public static bool divy(CachedEntry left, CachedEntry right) => left.Equals(right);
        }

        internal static class KeyComparer
        {
            public static bool divw(CachedEntry left, CachedEntry right) => left.Equals(right);
        }

        internal static class SurfaceEquality
        {
            public static bool diwo(FillPathBundle left, FillPathBundle right) => left.Equals(right);
        }

        internal static class SurfaceComparer
        {
            public static bool diwm(FillPathBundle left, FillPathBundle right) => left == right;
        }

        internal static class EqualityBridge
        {
            public static bool diws(FillPathBundle bundle, FillPathBundle other) => bundle.Equals(other);
        }

        internal static class TypeProvider
        {
            public static System.Type diwq(FillPathBundle bundle) => bundle.GetType();
        }

        internal static class SurfaceIdProvider
        {
            public static System.Type diwu(FillPathBundle bundle) => bundle.GetType();
        }

        // The member text of the two records' ToString comes from the hidden string table, as their
        // type names and braces do (StringTable.GetFormatString): labelled stand-ins.
        internal static class KeyFormatter2
        {
            public static bool divu(CachedEntry entry, System.Text.StringBuilder builder) => throw HiddenMember.Of("KeyFormatter2.divu");
        }

        internal static class SurfaceFormatter
        {
            public static bool diwc(FillPathBundle bundle, System.Text.StringBuilder builder) => throw HiddenMember.Of("SurfaceFormatter.diwc");
        }

        // Surfaces and island lists: the micro layer keeps areas as micrometre islands
        // (List<List<List<ScaledPoint>>>) and as SurfaceGeometryD, and converts between the two.
        protected internal static class SurfaceConverter
        {
            public static SurfaceGeometryD ToSurface(List<List<List<ScaledPoint>>> islands) => SurfaceGeometryD.FromMicrons(islands);
            public static SurfaceGeometryD cgsu(List<List<List<ScaledPoint>>> islands) => SurfaceGeometryD.FromMicrons(islands);
            public static SurfaceGeometryD ToSurfaceGeometry(List<List<List<ScaledPoint>>> islands) => SurfaceGeometryD.FromMicrons(islands);
            public static SurfaceGeometryD Union(List<List<List<ScaledPoint>>> islands, SurfaceGeometryD surface) => SurfaceGeometryD.FromMicrons(islands).Union(surface);
        }

        protected internal static class GeometryKeyBuilder
        {
            public static List<List<List<ScaledPoint>>> ToPaths(SurfaceGeometryD surface) => surface.ToMicronIslands();
            public static List<List<List<ScaledPoint>>> GetPaths(SurfaceGeometryD surface) => surface.ToMicronIslands();
            public static List<List<List<ScaledPoint>>> Build(SurfaceGeometryD surface) => surface.ToMicronIslands();
            public static List<List<List<ScaledPoint>>> dbik(SurfaceGeometryD surface) => surface.ToMicronIslands();
        }

        /// <summary>
        /// Whether a surface is empty: empty surfaces are not cached and are not split.
        /// </summary>
        protected internal static class Holder2392
        {
            public static bool IsEmpty(SurfaceGeometryD surface) => surface.IsEmpty;
            public static bool cafm(SurfaceGeometryD surface) => surface.IsEmpty;
        }

        /// <summary>
        /// A surface's separate regions.
        /// </summary>
        protected internal static class Holder3822
        {
            public static IReadOnlyList<SurfaceGeometryD> SplitIslands(SurfaceGeometryD surface) => surface.SplitComponents();
            public static IReadOnlyList<SurfaceGeometryD> caqm(SurfaceGeometryD surface) => surface.SplitComponents();
        }

        /// <summary>
        /// Two surfaces united (a cached height accumulates the surfaces added at it).
        /// </summary>
        protected internal static class SelfInstanceHolder249
        {
            public static SurfaceGeometryD Unite(SurfaceGeometryD first, SurfaceGeometryD second) => first.Union(second);
            public static SurfaceGeometryD cbyx(SurfaceGeometryD first, SurfaceGeometryD second) => first.Union(second);
        }

        // A fill path bundle's parts: the constructor takes the paths, the outer and the inner
        // surface; the infill surface is the one set afterwards. A bundle that has an infill
        // surface hands each split part on as infill surface, otherwise as inner surface.
        internal static class LayerBuilder2
        {
            public static FillPathBundle dhry(List<List<List<ScaledPoint>>> paths, SurfaceGeometryD outer, SurfaceGeometryD inner) => new(paths, outer, inner);
        }

        internal static class LayerLinker
        {
            public static void Link(FillPathBundle bundle, SurfaceGeometryD surface) => bundle.InfillSurface = surface;
            public static void dhsa(FillPathBundle bundle, SurfaceGeometryD surface) => bundle.InfillSurface = surface;
        }

        internal static class RegionOrigin
        {
            public static SurfaceGeometryD GetOrigin(FillPathBundle bundle) => bundle.InfillSurface;
            public static SurfaceGeometryD dioh(FillPathBundle bundle) => bundle.InfillSurface;
        }

        internal static class LayerLookup
        {
            public static SurfaceGeometryD diwi(FillPathBundle bundle) => bundle.InnerSurface;
        }

        internal static class LayerFinder
        {
            public static SurfaceGeometryD diwg(FillPathBundle bundle) => bundle.OuterSurface;
        }

        internal static class LayerSourceSelector
        {
            public static List<List<List<ScaledPoint>>> diwe(FillPathBundle bundle) => bundle.LayerPaths;
        }

        internal sealed partial class FillPathBundle
        {
            /// <summary>
            /// One bundle per separate region of the bundle's surface (see LayerSurfaceEnumerator).
            /// </summary>
            public IEnumerable<FillPathBundle> SplitIntoRegions() => new LayerSurfaceEnumerator(-2) { source = this };

            // The iterator's own steps: release the part enumerator, dispose on failure, a fresh
            // enumerator for a second GetEnumerator call, the non-generic GetEnumerator.
            internal sealed partial class LayerSurfaceEnumerator
            {
                private static class EnumeratorRelease
                {
                    public static void diwy(LayerSurfaceEnumerator enumerator)
                    {
                        enumerator.state = -1;
                        enumerator.surfaceEnumerator?.Dispose();
                    }
                }

                private static class EnumeratorDisposer
                {
                    public static void dixa(LayerSurfaceEnumerator enumerator) => ((System.IDisposable)enumerator).Dispose();
                }

                private static class EnumeratorFactory3
                {
                    public static LayerSurfaceEnumerator diwa(int initialState) => new(initialState);
                }

                private static class EnumeratorWrapper
                {
                    public static IEnumerator<FillPathBundle> dixc(LayerSurfaceEnumerator enumerator) => ((IEnumerable<FillPathBundle>)enumerator).GetEnumerator();
                }
            }
        }

        /// <summary>
        /// A copy of a set of islands that shares no list with its source (PolygonHelper.Clone),
        /// under the names the pieces call it by.
        /// </summary>
        protected internal static class SingletonHolder5622
        {
            public static List<List<List<ScaledPoint>>> Copy(List<List<List<ScaledPoint>>> islands) => islands.Clone();
            public static List<List<List<ScaledPoint>>> bznc(List<List<List<ScaledPoint>>> islands) => islands.Clone();
            public static List<List<List<ScaledPoint>>> Clone(List<List<List<ScaledPoint>>> islands) => islands.Clone();
            public static List<List<List<ScaledPoint>>> CloneFamilies(List<List<List<ScaledPoint>>> islands) => islands.Clone();
            public static List<List<List<ScaledPoint>>> ClonePaths(List<List<List<ScaledPoint>>> islands) => islands.Clone();
            public static List<List<List<ScaledPoint>>> CloneAreas(List<List<List<ScaledPoint>>> islands) => islands.Clone();
            public static List<List<List<ScaledPoint>>> DeepCopy(List<List<List<ScaledPoint>>> islands) => islands.Clone();
        }

        // The starting values of the layer's surface state (MicroLayerBase.FieldsAndConstructor): empty, as the
        // surfaces beside them start from Holder2342.Empty().
        internal static class Holder1553
        {
            public static GeometryTriple Create() => GeometryTriple.Default;
        }

        internal static class InfillPatternKindFactory
        {
            public static SurfaceGroup.SurfaceFrame Create() => SurfaceGroup.SurfaceFrame.Empty;
        }

        internal static class InfillPatternSetFactory
        {
            public static SurfaceGroup Create() => new();
        }

        // The overlap of two areas (MicroLayerBase.cs): computed only when both are non-empty, and
        // taken away from the infill or support area to leave its remainder; for the gap area, the
        // part of it that meets the boundary.
        protected internal static class Holder2583
        {
            public static List<List<List<ScaledPoint>>> Compute(List<List<List<ScaledPoint>>> first, List<List<List<ScaledPoint>>> second) => Holder1972.IntersectArea(first, second);
        }

        protected internal static class SingletonHolder0016
        {
            public static List<List<List<ScaledPoint>>> Compute(List<List<List<ScaledPoint>>> first, List<List<List<ScaledPoint>>> second) => Holder1972.IntersectArea(first, second);
        }

        // The lambda cache the pieces' delegates come from: one shared instance whose methods serve
        // as delegates (under both names the pieces use for it), and the delegate fields each call
        // site fills on first use (`field ??= DelegateTargets.Method`).
        internal sealed partial class DelegateCache
        {
            internal static readonly DelegateCache DelegateTargets = new();
            internal static readonly DelegateCache DelegateHandlers = DelegateTargets;

            internal static System.Func<List<ScaledPoint>, bool> PointListPredicate4;
            internal static System.Func<SkinEntry, IEnumerable<List<List<ScaledPoint>>>> bgor;
            internal static System.Func<List<ScaledPoint>, IEnumerable<ScaledPoint>> ContourPointSelector;
            internal static System.Func<List<List<Segment>>, bool> SegmentSetPredicate1;
            internal static System.Func<List<List<Segment>>, bool> SegmentSetPredicate2;
            internal static System.Func<List<List<Segment>>, bool> SegmentSetPredicate3;
            internal static System.Func<List<List<Segment>>, bool> SegmentSetPredicate4;
            internal static System.Func<PolygonFiber, long> FiberPointSum;
            internal static System.Func<List<List<ScaledPoint>>, bool> RingGroupFilter;
            internal static System.Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> RingGroupFlattener;
            internal static System.Func<List<ScaledPoint>, bool> RingFilter;
            internal static System.Func<PolygonFiber, List<ScaledPoint>> FiberPointsSelector;
            internal static System.Func<List<ScaledPoint>, bool> PointListFilter;

            /// <summary>
            /// A contour's points as they are (FlattenAllPoints flattens contours through it).
            /// </summary>
            internal IEnumerable<ScaledPoint> PassPoints(List<ScaledPoint> points) => AsPointEnumerable(points);
        }

        // The cached delegate of a static method group (ComputeTotalArea's PolygonClipper.Area).
        private static class AreaFunctions
        {
            internal static System.Func<List<ScaledPoint>, double> AreaSelector;
        }

        // A skin entry's area and the macro layer it starts at; a surface key's geometry and index.
        internal static class Holder2413
        {
            public static SkinEntry Create(List<List<List<ScaledPoint>>> area, int firstMacroLayerIndex) => new(area, firstMacroLayerIndex);
            public static SkinEntry dcdc(List<List<List<ScaledPoint>>> area, int firstMacroLayerIndex) => new(area, firstMacroLayerIndex);
        }

        internal static class SkinContourSource
        {
            public static List<List<List<ScaledPoint>>> GetContours(SkinEntry skin) => skin.Area;
        }

        internal static class Holder4933
        {
            public static int GetIndex(SkinEntry skin) => skin.FirstMacroLayerIndex;
        }

        internal static class KeySelectorHelper
        {
            public static int GetIndex(SurfaceKey key) => key.Index;
        }

        internal static class SurfaceRecordGeometry
        {
            public static SurfaceGeometryD GetGeometry(SurfaceKey key) => key.Geometry;
        }

        // The intermediate skins (MicroLayerBase.IntermediateSkins): AssignTop/BottomIntermediateSkin store the
        // area and its source macro layer index, as MicroLayerRegular's overrides store them in the
        // same properties; the Append...SkinEntry methods add an entry to the matching entry list
        // and merge the area into the stored one.
        internal static class vhu
        {
            public static void diec(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.TopIntermediateSkinInfillArea = area;
        }

        internal static class vqi
        {
            public static void divg(MicroLayerBase layer, int sourceMacroLayerIndex) => layer.TopIntermediateSkinSourceMacroLayerIndex = sourceMacroLayerIndex;
        }

        internal static class vhy
        {
            public static void diek(MicroLayerBase layer, List<List<List<ScaledPoint>>> area) => layer.BottomIntermediateSkinInfillArea = area;
        }

        internal static class vqj
        {
            public static void divi(MicroLayerBase layer, int sourceMacroLayerIndex) => layer.BottomIntermediateSkinSourceMacroLayerIndex = sourceMacroLayerIndex;
        }

        internal static class TopSkinStore
        {
            public static List<List<List<ScaledPoint>>> dijf(MicroLayerBase layer) => layer.BottomIntermediateSkinInfillArea;
        }

        internal static class TopIntermediateSkinSource
        {
            public static List<List<List<ScaledPoint>>> dibo(MicroLayerBase layer) => layer.TopIntermediateSkinInfillArea;
            public static List<List<List<ScaledPoint>>> GetTopIntermediateSkin(MicroLayerBase layer) => layer.TopIntermediateSkinInfillArea;
        }

        internal static class InfillStore
        {
            public static List<SkinEntry> dikn(MicroLayerBase layer) => layer.BottomIntermediateSkinEntries;
        }

        internal static class vkx
        {
            public static List<SkinEntry> dikj(MicroLayerBase layer) => layer.TopIntermediateSkinEntries;
        }

        /// <summary>
        /// Islands merged into one set (a layer's running total of filled area, an area made of
        /// several lists concatenated).
        /// </summary>
        protected internal static class Holder4962
        {
            public static List<List<List<ScaledPoint>>> Union(List<List<List<ScaledPoint>>> islands) => Holder0132.UnionAll(islands);
            public static List<List<List<ScaledPoint>>> cazh(List<List<List<ScaledPoint>>> islands) => Holder0132.UnionAll(islands);
        }

        // The heights a CachedEntry holds for a session set (see SetPerimeterLayerHeights and
        // SetInfillLayerHeight).
        internal static class Inset0HeightAccessor
        {
            public static int? Get(ref CachedEntry entry) => entry.Inset0UM;
        }

        internal static class InsetXHeightAccessor
        {
            public static int? Get(ref CachedEntry entry) => entry.InsetXPUM;
        }

        internal static class FillHeightAccessor
        {
            public static int? Get(ref CachedEntry entry) => entry.StoredInfillPUM;
        }

        // A fill entity's first point (DelegateCache.TryGetStartPoint), an island's fills and its
        // print island.
        internal static class FillEntityPaths
        {
            public static List<List<ModelPathSegmentD>> GetPaths(ModelFillEntityD entity) => entity.Paths;
        }

        internal static class SingletonHolder0545
        {
            public static ModelPathPointD GetPoint(ModelPathSegmentD segment) => segment.StartPoint;
        }

        internal static class ModelXReader
        {
            public static double GetX(ref ModelPathPointD point) => point.X;
        }

        internal static class ModelYReader
        {
            public static double GetY(ref ModelPathPointD point) => point.Y;
        }

        internal static class IslandFillAssigner
        {
            public static void Assign(PrintIsland island, List<ModelFillEntityD> fills) => island.ModelFillEntities = fills;
        }

        internal static class IslandResolver
        {
            public static IPrintIsland Resolve(IslandData island) => island.Island;
        }

        // Gap fill (MicroLayerBase.WallPathsAndLayerHeights): the width bounds of the adaptive segment options and the
        // gap paths of their result.
        internal static class Holder2652
        {
            public static void SetMinWidthUm(AdaptiveWidthSegmentOptions options, long widthUM) => options.MinimumWidthUM = widthUM;
        }

        internal static class Holder2662
        {
            public static void SetMaxWidthUm(AdaptiveWidthSegmentOptions options, long widthUM) => options.MaximumWidthUM = widthUM;
        }

        internal static class SelfInstanceHolder012
        {
            public static List<List<Segment>> GetGapSegments(AdaptiveGapFillResult result) => result.GapPaths;
        }
    }
}
