/*
 * Emits a single fiber prime segment and its tail as first-layer brim output, reusing
 * ModelBrimFirstLayer.Create with a composite built from the session settings. Segment and Tail
 * are set from outside before use. Prepare moves the caller's last point to Segment and returns
 * its estimated time, while GenerateBlocksToCollection writes the blocks between two comment
 * blocks. Both methods act only when the same builder check passes, and fan speed is never
 * overridden.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayerFirst
{
    public class FiberPreparation : IFiberPreparation
    {
        public Segment Segment { get; set; }
        public Segment Tail { get; set; }
        private readonly ISEMPPComposite composite;
        private readonly SessionSet sessionSet;

        public FiberPreparation(
            SessionSet sessionSet)
        {
            this.sessionSet = sessionSet;
            // The composite is created once per instance from the session settings and reused by
            // every generation call.
            composite = CompositeFactory.CreateComposite(sessionSet);
        }

        [ExcludeFromCodeCoverage]
        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1.0,
            GenerationService generationData = null, CancellationToken token = default)
        {
            // Cancellation is checked only before and after the emission, not during it.
            token.ThrowIfCancellationRequested();

            // Nothing is emitted unless either the builder check or the enabled check passes, and
            // Prepare uses the same condition.
            if (BuilderChecks.HasBuilder(collectionBuilder) || BuilderStatus.IsEnabled(collectionBuilder))
            {
                var brimList = new List<Segment> { Segment };

                CommentBlock.Create(collectionBuilder, "Fiber prime SvcCurrent: ");

                // Segment goes in as the only loop and Tail as a one-element list.
                ModelBrimFirstLayer.Create(collectionBuilder, composite, brimList, new List<Segment> { Tail },
                    SingletonHolder2228.ComputeSpeed(SingletonHolder2975.GetSettings(sessionSet)),
                    SingletonHolder2188.ComputeLimit(SingletonHolder2975.GetSettings(sessionSet)), 2);

                CommentBlock.Create(collectionBuilder, "Purge Cleanup");
            }

            token.ThrowIfCancellationRequested();
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
        {
            if (BuilderChecks.HasBuilder(collectionBuilder) || BuilderStatus.IsEnabled(collectionBuilder))
            {
                lastPointRef = ScaledPointConverter2.CreateScaledPoint(Segment);
                // Time is Segment.Length() divided by the feed from the settings; for example, a
                // length of 300 and a feed of 50 give 6.
                return Segment.Length() / SingletonHolder2268.ComputeFeed(SingletonHolder2975.GetSettings(sessionSet));
            }

            // When the check fails, no time is added and lastPointRef is left unchanged.
            return 0;
        }

        /// <summary>
        /// Always false, since 0 &gt; 0 is a constant comparison.
        /// </summary>
        public bool NeedOverrideFanSpeed() => 0 > 0;

        public int GetFanSpeed() => 0;
    }
}
