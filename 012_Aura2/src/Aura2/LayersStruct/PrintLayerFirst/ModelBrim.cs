/*
 * Turns a model's brim loops into ordered, trimmed first-layer print paths and reports their
 * estimated time. BrimLoops is filled from outside as islands of loops of segments. Prepare orders
 * them starting from the caller's last point, reverses each loop according to absoluteZUM, trims
 * it, and stores the result in sortedBrimLoops. GenerateBlocksToCollection then writes those
 * stored loops through ModelBrimFirstLayer.Create, so Prepare must run first or a null list is
 * passed. GetIslandList exposes the unsorted BrimLoops as point lists.
 */
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayerFirst
{
    public sealed class ModelBrim : IModelBrim
    {
        private readonly SessionSet sessionSet;
        private readonly ISEMPPPlastic ISemppPlastic;
        private readonly long absoluteZUM;
        /// <summary>
        /// Null until Prepare assigns it; holds the ordered, reversed and trimmed loops that
        /// GenerateBlocksToCollection emits.
        /// </summary>
        private List<List<Segment>> sortedBrimLoops;

        public List<List<List<Segment>>> BrimLoops { get; set; }

        public ModelBrim(SessionSet sessionSet, long absoluteZUM)
        {
            this.sessionSet = sessionSet;
            // Fetched once from the session at construction and passed to each Create call.
            ISemppPlastic = MaskRuleFactory.GetPlasticSettingsMuterFiberCC(sessionSet);
            this.absoluteZUM = absoluteZUM;
            BrimLoops = new List<List<List<Segment>>>();
        }

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1.0,
            GenerationService generationData = null, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();

            // The cast truncates, so a coefficient of 1.5 and a diameter value of 40 give 60, and
            // any fraction is dropped.
            var speed = (int)(timeCoefficient * Holder3073.GetDiameter(SingletonHolder2975.GetSettings(sessionSet)));
            ModelBrimFirstLayer.Create(collectionBuilder, ISemppPlastic, sortedBrimLoops, SingletonHolder5329.GetSpacing(SingletonHolder2975.GetSettings(sessionSet)), 
                speed, token);

            token.ThrowIfCancellationRequested();
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
        {
            var brims = PolygonHelper.MakeAHugeMess(BrimLoops);
            // The last argument scales the distance setting by 1000000/300 and truncates, so a
            // distance of 0.6 gives 2000. lastPointRef is passed by ref, so the optimizer can
            // update the caller's position.
            sortedBrimLoops = LoopOptimizer.OptimizeLoops(SingletonHolder5349.GetBuilder(collectionBuilder), brims, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, 
                (int)(DistanceProvider.GetDistance(SingletonHolder2975.GetSettings(sessionSet)) * 1000000 / 300));

            for (int i = 0; i < sortedBrimLoops.Count; i++)
            {
                var list = sortedBrimLoops[i];

                // The loop is reversed according to absoluteZUM, then trimmed, and stored back
                // after trimming, which may replace list through the ref.
                LoopReverser.ReverseLoop(list, absoluteZUM);
                SingletonHolder1315.TrimPolygon(SingletonHolder5349.GetBuilder(collectionBuilder), ref list,
                    DistanceProvider.GetDistance(SingletonHolder2975.GetSettings(sessionSet)),
                    SingletonHolder0478.GetOffset(SingletonHolder2975.GetSettings(sessionSet)));
                sortedBrimLoops[i] = list;
            }

            // The time is estimated on the reversed, trimmed loops using the same diameter setting
            // that GenerateBlocksToCollection uses for speed.
            return collectionBuilder.GetTime(sortedBrimLoops,
                Holder3073.GetDiameter(SingletonHolder2975.GetSettings(sessionSet)));
        }

        public bool NeedOverrideFanSpeed() => 0 > 0;

        public int GetFanSpeed() => 0;

        /// <summary>
        /// Returns null when TrueAny is false. Otherwise it returns one entry per island, holding
        /// one point list per segment of all its loops, in BrimLoops order rather than the sorted
        /// order.
        /// </summary>
        public List<List<List<ScaledPoint>>> GetIslandList()
            => BrimLoops.TrueAny()
                ? BrimLoops.Select(seg => seg.SelectMany(seg2 => seg2.Select(seg3 => SelfInstanceHolder189.ToPoints(seg3).ToList())).ToList()).ToList()
                : null;
    }
}
