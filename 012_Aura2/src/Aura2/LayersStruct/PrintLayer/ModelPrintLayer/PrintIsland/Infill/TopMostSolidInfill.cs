/*
 * Holds the segment paths of a top-most solid infill region and emits them as print blocks in two
 * steps. Prepare or SetPrepared fixes a travel order in the ordered field, then
 * GenerateBlocksToCollection passes that order to the builder with a filament coefficient and a
 * speed. Whether the builder is auxiliary decides the settings used in both steps.
 * TakeTopMostSolidInfillByArea splits paths off by location, and the copy constructor carries
 * paths to another Z height and layer.
 */
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class TopMostSolidInfill : ITopMostSolidInfill, IGenerateBlocks
    {
        private readonly SessionSet sessionSet;
        private readonly PolygonOptimizer optimizer;
        /// <summary>
        /// Null until Prepare or SetPrepared assigns it; only this list is ever emitted.
        /// </summary>
        private List<List<Segment>> ordered;
        private int printSpeed;
        private double filamentPerMM;
        /// <summary>
        /// Starts empty; only the copy constructor replaces it, and area splitting removes entries
        /// from it.
        /// </summary>
        private readonly List<List<Segment>> segmentPaths = [];
        private readonly ISEMPPPlastic slotPwm;
        private long absoluteZUM;
        private int layerIndex;

        public int PrintSpeed { get => printSpeed; private set => printSpeed = value; }
        public double FilamentPerMM { get => filamentPerMM; private set => filamentPerMM = value; }

        public List<List<Segment>> SegmentPaths => segmentPaths;

        public ISEMPPPlastic SlotP => slotPwm;
        [ExcludeFromCodeCoverage]
        public long AbsoluteZUM { get => absoluteZUM; private set => absoluteZUM = value; }
        public int LayerIndex { get => layerIndex; private set => layerIndex = value; }

        [ExcludeFromCodeCoverage]
        public TopMostSolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
            this.sessionSet = sessionSet;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
            this.optimizer = wrapper;
            FilamentPerMM = filamentPerMM;
            PrintSpeed = printSpeed;
            slotPwm = sessionSet.GetPrint();
        }

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService generationData = null, CancellationToken token = default)
        {
            // Without a prior Prepare or SetPrepared there is nothing to emit, so no block is
            // added.
            if (!ordered.TrueAny()) return;
            double filamentMMCoefficient; int speed;

            // An auxiliary builder always gets the speed and coefficient stored on this instance.
            // Otherwise the print settings apply in the multiplayer case without the infill
            // coefficient, and in every other case the design's coefficient for its infill
            // percentage applies.
            if ((sessionSet.GetSoluble().IsMultiplayer || sessionSet.GetDesign().IsMultiplayer) && !sessionSet.GetDesign().UseInfillCoefficient)
            {
                if (!collectionBuilder.IsAuxiliary())
                {
                    filamentMMCoefficient = sessionSet.GetPrint().GetFilamentPerMMCoefficient();
                    speed = sessionSet.GetPrint().Speeds.InfillSpeed;
                }
                else
                {
                    filamentMMCoefficient = FilamentPerMM;
                    speed = PrintSpeed;
                }
            }
            else if (!collectionBuilder.IsAuxiliary()) 
            {
                var model = sessionSet.GetDesign();
                filamentMMCoefficient = model.CalculateFilaMMCoefficient(model.InfillPercent / 100);
                speed = sessionSet.GetPrint().Speeds.InfillSpeed;
            }
            else
            {
                filamentMMCoefficient = FilamentPerMM;
                speed = PrintSpeed;
            }

            // Scales, then truncates: a speed of 45 with a coefficient of 0.7 gives 31.5 and is
            // stored as 31.
            speed = (int)(speed * timeCoefficient);

            collectionBuilder.AddSegmentsPath(SlotP, ordered, filamentMMCoefficient, speed);
        }

        /// <summary>
        /// Orders the paths from the caller's last position and adds presser-foot buffering to each
        /// ordered path. Returns the filament length the builder computes for them, or 0 with
        /// ordered left untouched when there are no paths.
        /// </summary>
        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
        {
            if (!SegmentPaths.TrueAny()) return 0;
            int presserFoot; long maxOptimalLen;
            if (collectionBuilder.IsAuxiliary())
            {
                presserFoot = sessionSet.GetPrint().BedPressureRollerRate;
                maxOptimalLen = sessionSet.GetGCode().DisablePrintStepLen;
            }
            else
            {
                presserFoot = sessionSet.GetModel().Main.PerimeterPresserFootExtensionPercent;
                maxOptimalLen = sessionSet.GetGCode().PrintStepLen;
            }

            // lastPointRef is passed by reference, so the optimizer may update the caller's
            // position; the step length limit is passed both as an int and as a long.
            ordered = optimizer.PolygonPointsClosestTime(SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)maxOptimalLen, maxOptimalLen, false);
            ordered.ForEach(a => a.AddPresserFootBuffering(slotPwm.PerimeterAutoCompensate, slotPwm.PerimeterPressureCoefficient, presserFoot));
            return collectionBuilder.GetFilamentMMLenFromSegments(ordered, slotPwm.DefaultPressureAdvance);
        }

        public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
        {
            return optimizer.GetClosestStartPoint(SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }

        public void SetPrepared(List<List<Segment>> prepared)
        {
            ordered = prepared;
        }

        /// <summary>
        /// Shares the source's session settings and optimizer but takes the new Z, layer index,
        /// speed and filament values.
        /// </summary>
        public TopMostSolidInfill(TopMostSolidInfill other, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM) : this(other.sessionSet, other.optimizer, absoluteZUM, layerIndex, printSpeed, filamentPerMM)
        {
            // ordered stays null here, so the clone must be prepared before it emits anything.
            if (other.SegmentPaths.TrueAny()) { segmentPaths = other.SegmentPaths.CopyCollectionWithLineSegments(); }
        }
        [ExcludeFromCodeCoverage] public ITopMostSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex) => new TopMostSolidInfill(this, absoluteZUM, layerIndex, PrintSpeed, FilamentPerMM);

        public bool NeedOverrideFanSpeed() => false;

        public int GetFanSpeed() => 0;

        /// <summary>
        /// Moves every path whose start point lies in area into a new instance with the same
        /// settings; the path lists move by reference and are not rebuilt.
        /// </summary>
        public ITopMostSolidInfill TakeTopMostSolidInfillByArea(List<List<ScaledPoint>> area)
        {
            TopMostSolidInfill outseg = new(sessionSet, optimizer, AbsoluteZUM, LayerIndex, PrintSpeed, FilamentPerMM);

            if (SegmentPaths.TrueAny())
            {
                // Walks backwards so that RemoveAt never shifts a path that has not yet been
                // visited.
                for (int i = SegmentPaths.Count - 1; i >= 0; i--)
                {
                    var first = SegmentPaths[i].First();
                    // Only the first segment of each path decides membership, so an empty path
                    // would make First throw.
                    var closests = PolygonOptimizer.GetPointByClosestPoint(first.Start, first.End);

                    if (ListExtension.IsPointInArea(closests.CopyBuffer(5), area))
                    {
                        // Arc-only paths go to the front and all others to the back. Because the
                        // walk runs backwards, paths [A arc, B line, C arc, D line] end up as [A,
                        // C, D, B].
                        if (SegmentPaths[i].All(a => a.IsArc()))
                        {
                            outseg.SegmentPaths.Insert(0, SegmentPaths[i]);
                        }
                        else
                        {
                            outseg.SegmentPaths.Add(SegmentPaths[i]);
                        }

                        SegmentPaths.RemoveAt(i);
                    }
                }
            }

            return outseg;
        }
    }
}
