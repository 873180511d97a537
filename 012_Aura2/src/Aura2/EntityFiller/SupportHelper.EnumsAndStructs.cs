/*
 * Declares the shared enums and plain data carriers of the support helper partial class, plus
 * async entry points that hand support layer work to builders, fillers and a finisher.
 * FindAllSupportChamberForHeatingUpSlow sets up one shared builder object from the layer map, the
 * groups, the token and two session settings. It then starts one build task per group against that
 * builder and returns the results sorted by depth. The fill methods either read two session
 * settings, clamp them at zero and pass them to a filler, or run a filler and then a finisher in
 * sequence.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using InfillHelperPlastic = Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper.InfillHelperPlastic;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller {
    public static partial class SupportHelper {
        internal struct GridCell {
            public int Row;
            public int Column;
        }

        /// <summary>
        /// Each distinct kind owns one bit, so kinds combine with bitwise OR; for example Normal |
        /// Small is 1 | 16 = 17. None = 0 is the empty set, and SmallOverhang, Overhang and
        /// OVERHANG are aliases that carry the same bits as Small and Normal.
        /// </summary>
        [Flags]
        public enum OverhangType {
            Normal = 1,
            Cantilever = 1 << 1,
            SharpTail = 1 << 2,
            SharpTailLowest = 1 << 3,
            Small = 1 << 4,
            BigFlat = 1 << 5,
            ThinPlate = 1 << 6,

            // The other names and kinds the detection, generation and mask pieces use.
            None = 0,
            SmallOverhang = Small,
            Overhang = Normal,
            OVERHANG = Normal,
            TwoDArcken = 1 << 7,
            ThreeDArcken = 1 << 8,
            Candidate = 1 << 9,
            UnreachableArea = 1 << 10,
            GroupLimitExceeded = 1 << 11,
            AutomaticSupport = 1 << 12,
            AutomaticSupportMacroLayerOutside = 1 << 13,
            AutomaticSupportOverlappingWithModel = 1 << 14,
            ForcedSupport = 1 << 15,
            EnforcedSupport = 1 << 16,
            BlockedSupport = 1 << 17,
        }

        public enum NodeStatus {
            Active,
            Inactive,
            Merged,
            Pruned,
            Invalid,
            Pending,
            Completed
        }

        public enum SupportContactType {
            Corner,
            Contour,
            Inner,
            Enforced,
            Interface,
            OuterPerimeter,
            ToBuildplate,
            SharpTail,
            Safety
        }

        /// <summary>
        /// ePolygon and Normal share the value 2, so turning the number 2 back into a name cannot
        /// tell them apart.
        /// </summary>
        public enum TreeNodeType {
            eCircle = 0,
            eSquare = 1,
            ePolygon = 2,
            Normal = 2,
            Branch = 3,
            Root = 4,
            Contact = 5,
            Merged = 6,
            LastBranch = 7
        }

        private enum PathPhase {
            Idle, Running, Done,

            // The states the polyline walk in SupportHelper.LayerAreas uses.
            AtStart, Reverse, Break
        }

        /// <summary>
        /// These static fields hold null until some code assigns them, and every caller in the
        /// process shares the same values.
        /// </summary>
        private static class DelegateCache {
            public static Func<OverhangRegion, bool> OverhangFilter;
            public static Func<List<List<ScaledPoint>>, double> MeasurePaths;
            public static Func<TreeGeometry.PathsD, List<List<ScaledPoint>>> FromPathsD;
            public static Func<List<List<ScaledPoint>>, TreeGeometry.PathsD> ToPathsD;
            public static Func<List<List<ScaledPoint>>, double> MeasureScaledPaths;
        }

        /// <summary>
        /// LayoutKind.Auto lets the runtime reorder these fields, so this struct and the ones like
        /// it have no fixed memory layout for native interop.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct InfillSettings {
            public long StartOffset;
            public long EndOffset;
            public double Density;
            public int Count;
            public ClassicSupportBodyInfillType BodyInfillType;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct InfillArguments {
            public long? Seed;
            public InfillHelperPlastic Helper;
            public List<List<List<ScaledPoint>>> Paths2;
            public BoundingBox Bounds;
            public long Spacing;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct InfillContextSecond {
            public long? Seed;
            public InfillHelperPlastic Helper;
            public List<List<List<ScaledPoint>>> Paths;
            public BoundingBox Bounds;
            public long Spacing;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct LayerSlices {
            public List<List<List<ScaledPoint>>> Slices;

            /// <summary>The name CollectFilledGroups fills the slices under.</summary>
            public List<List<List<ScaledPoint>>> LowAreaFilteredNoFillRegions
            {
                // The getter is readonly, so reading it on a readonly instance makes no defensive
                // copy; the property and Slices always refer to the same list.
                readonly get => Slices;
                set => Slices = value;
            }
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct ContactIndex {
            public List<GridEdge> Edges;
            public Dictionary<(int, int), List<int>> CellIndex;
        }

        public static async Task<List<(List<SupportLayerData> LayerDataGroup, SupportMacroLayerAreas MacroLayerAreas)>> FindAllSupportChamberForHeatingUpSlow(Dictionary<SupportLayerData, SupportMicroLayerAreas> microLayerAreasDictionary, List<List<SupportLayerData>> layerDataGroupList, CancellationToken ct, SessionSet sets) {
            var workers = MacroLayerBuilderFactory.Create();
            workers.Groups = layerDataGroupList;
            workers.LayerMap = microLayerAreasDictionary;
            workers.Token = ct;
            // Returns an empty list when either the layer map or the group list has no entries,
            // before any setting is read or any task is started.
            if (!workers.LayerMap.TrueAny() || !workers.Groups.TrueAny()) {
                return new List<(List<SupportLayerData> LayerDataGroup, SupportMacroLayerAreas MacroLayerAreas)>();
            }
            // Each flag is true only when its setting value is strictly greater than zero.
            workers.IsFirstSettingActive = SingletonHolder1797.GetValue(SingletonHolder2975.GetSettings(sets)) > 0;
            workers.IsSecondSettingActive = SingletonHolder4427.GetValue(SingletonHolder2975.GetSettings(sets)) > 0;
            var tasks = new List<Task<(List<SupportLayerData> LayerDataGroup, SupportMacroLayerAreas MacroLayerAreas)>>();
            // Every item shares the same workers object and gets its own group index, so Groups,
            // LayerMap, Token and both flags must stay unchanged until all the tasks finish.
            for (var idx = 0; idx < workers.Groups.Count; idx++) {
                var current = MacroLayerItemFactory.Create();
                current.Parent = workers;
                current.Index = idx;
                // `current` is declared inside the loop, so each lambda captures its own item. The
                // token passed to Task.Run only cancels tasks that have not started yet.
                tasks.Add(Task.Run(() => current.Build(), current.Parent.Token));
            }
            // WhenAll returns results in task order, which is group index order, and it rethrows
            // if any build fails or is cancelled.
            var results = await Task.WhenAll(tasks);
            // OrderBy is a stable sort, so groups with equal depth keys keep their group index
            // order.
            return results.OrderBy(DelegateCache2.Instance.GetLastLayerDepth).ToList();
        }

        public static async Task FailledOverhangRegionChecker_API(List<(SupportLayerData LayerData, SupportMicroLayerAreas MicroLayerAreas)> supports, IReadOnlyList<(SupportLayerData LayerData, SupportMicroLayerAreas MicroLayerAreas)> sortedList, CancellationToken ct, long supportModelRadius, long mergeRad) {
            // The finisher runs only after the asynchronous fill has completed, and it runs
            // synchronously.
            await SupportLayerFiller.FillAsync(supports, sortedList, ct, supportModelRadius, mergeRad);
            SupportLayerFinisher.Finish(supports, sortedList, supportModelRadius, mergeRad, ct);
        }

        public static async Task FillSessionLayersAsync(List<(SupportLayerData LayerData, SupportMicroLayerAreas MicroLayerAreas)> layers, SessionSet session, CancellationToken token) {
            if (!layers.TrueAny()) return;
            // The rounded setting is cast to int and floored at 0, so a negative setting gives an
            // offset of 0; the scale on the next line is handled the same way.
            long offset = Math.Max(0, (int)DoubleRounder.Round(InstanceHolder4792.GetValue(SingletonHolder2975.GetSettings(session))));
            long scale = Math.Max(0, (int)DoubleRounder.Round(InstanceHolder4722.GetValue(SingletonHolder2975.GetSettings(session))));
            await SessionLayerFiller.FillAsync(layers, token, offset, scale);
        }

        public static async Task FillLayerBatchAsync(List<(SupportLayerData LayerData, SupportMicroLayerAreas MicroLayerAreas)> layers, CancellationToken token, long offset, long scale) {
            // The same list is passed as both the layers to fill and the sorted reference list.
            await SupportLayerFiller.FillAsync(layers, layers, token, offset, scale);
        }
    }
}
