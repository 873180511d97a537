/*
 * Keeps the segment paths of a top solid infill region and turns them into print blocks. Prepare
 * orders the paths into the ordered field, or SetPrepared supplies that order directly, and
 * GenerateBlocksToCollection then emits only that ordered list with a chosen filament coefficient
 * and speed. An auxiliary builder switches the presser-foot and step-length settings used for
 * ordering and the values used for emitting. TakeTopSolidInfillByArea splits paths into a new
 * instance by location, and CloneWithAbsoluteZUM copies paths to another height.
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
    public class TopSolidInfill : ITopSolidInfill, IGenerateBlocks
    {
        private readonly SessionSet sessionSet;
        private readonly PolygonOptimizer optimizer;
        /// <summary>
        /// Remains null until Prepare or SetPrepared runs; it is the only list
        /// GenerateBlocksToCollection emits.
        /// </summary>
        private List<List<Segment>> ordered;
        private int printSpeed;
        private double filamentPerMM;
        /// <summary>
        /// Empty at first; only the copy constructor replaces it, while TakeTopSolidInfillByArea
        /// removes entries.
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
        public TopSolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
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
            // No ordering has been set, so nothing is emitted.
            if (!ordered.TrueAny()) return;
            double filamentMMCoefficient; int speed;

            // Auxiliary builders always use this instance's stored speed and coefficient.
            // Non-auxiliary builders use the print settings when soluble or design is multiplayer
            // without the infill coefficient, and otherwise the design's coefficient for its
            // infill fraction.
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

            // Scales the speed, then truncates it to an int: 60 at a coefficient of 0.5 gives 30.
            speed = (int)(speed * timeCoefficient);

            collectionBuilder.AddSegmentsPath(SlotP, ordered, filamentMMCoefficient, speed);

        }

        /// <summary>
        /// Orders the paths starting from lastPointRef, adds presser-foot buffering to each ordered
        /// path, and returns the builder's filament length for them. With no paths it returns 0 and
        /// leaves ordered as it was.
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

            // The same step length limit goes in both as an int and as a long; lastPointRef is
            // passed by reference so the optimizer may advance it.
            ordered = optimizer.PolygonPointsClosestTime(SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)maxOptimalLen, maxOptimalLen, false);
            ordered.ForEach(a => a.AddPresserFootBuffering(slotPwm.PerimeterAutoCompensate, slotPwm.PerimeterPressureCoefficient, presserFoot));
            return collectionBuilder.GetFilamentMMLenFromSegments(ordered, slotPwm.DefaultPressureAdvance);
        }

        public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
        {
            return optimizer.GetClosestStartPoint(SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }

        /// <summary>
        /// Stores a caller-ordered list as given, taking the place of Prepare.
        /// </summary>
        public void SetPrepared(List<List<Segment>> prepared)
        {
            ordered = prepared;
        }

        /// <summary>
        /// Takes the source's session settings and optimizer together with new Z, layer, speed and
        /// filament values.
        /// </summary>
        public TopSolidInfill(TopSolidInfill other, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM) : this(other.sessionSet, other.optimizer, absoluteZUM, layerIndex, printSpeed, filamentPerMM)
        {
            // ordered is not copied, so the clone needs Prepare or SetPrepared before it emits.
            if (other.SegmentPaths.TrueAny()) { segmentPaths = other.SegmentPaths.CopyCollectionWithLineSegments(); }
        }
        [ExcludeFromCodeCoverage] public ITopSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex) => new TopSolidInfill(this, absoluteZUM, layerIndex, PrintSpeed, FilamentPerMM);

        public bool NeedOverrideFanSpeed() => false;

        public int GetFanSpeed() => 0;

        /// <summary>
        /// Moves each path whose start point falls inside area into a new instance with identical
        /// settings; the moved lists are the same objects, not rebuilt ones.
        /// </summary>
        public ITopSolidInfill TakeTopSolidInfillByArea(List<List<ScaledPoint>> area)
        {
            TopSolidInfill outseg = new(sessionSet, optimizer, AbsoluteZUM, LayerIndex, PrintSpeed, FilamentPerMM);

            if (SegmentPaths.TrueAny())
            {
                // Iterates from the end so that removals do not shift unvisited indices.
                for (int i = SegmentPaths.Count - 1; i >= 0; i--)
                {
                    var first = SegmentPaths[i].First();
                    // Membership is judged from the first segment only, so an empty path would
                    // make First throw.
                    var closests = PolygonOptimizer.GetPointByClosestPoint(first.Start, first.End);

                    if (ListExtension.IsPointInArea(closests.CopyBuffer(5), area))
                    {
                        // Matches are appended as they are found, so the backward walk reverses
                        // their order: paths [A, B, C] that all lie inside area end up as [C, B,
                        // A].
                        outseg.SegmentPaths.Add(SegmentPaths[i]);

                        SegmentPaths.RemoveAt(i);
                    }
                }
            }

            return outseg;
        }
    }
}
