/*
 * Holds the fill paths of a bottom solid layer and emits them as infill blocks in two steps.
 * Prepare orders the raw paths from the last nozzle position through the polygon optimizer, sets
 * the layer height on each ordered path and reports their length to the builder.
 * GenerateBlocksToCollection later writes those ordered paths with a filament rate and speed taken
 * either from the session or from this instance. Writing reads only the ordered list, so Prepare
 * or SetPrepared has to run first.
 */
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class BottomSolidInfill : IBottomSolidInfill, IGenerateBlocks
    {
        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOptimizer;
        /// <summary>
        /// Null until Prepare or SetPrepared assigns it.
        /// </summary>
        private List<List<Segment>>? _prepared;
        
        public int PrintSpeed { get; private set; }

        public double FilamentPerMM { get; private set; }
        /// <summary>
        /// Source paths in their unordered form; TakeBottomSolidInfillByArea moves entries out of
        /// this list.
        /// </summary>
        private readonly List<List<Segment>> _segmentPaths;
        private readonly ISEMPPPlastic _slotP;
        private long _absoluteZUM;
        private int _layerIndex;

        public List<List<Segment>> SegmentPaths => _segmentPaths;

        public ISEMPPPlastic SlotP => _slotP;

        [ExcludeFromCodeCoverage]
        public long AbsoluteZUM { get => _absoluteZUM; private set => _absoluteZUM = value; }
        public int LayerIndex { get => _layerIndex; private set => _layerIndex = value; }

        [ExcludeFromCodeCoverage]
        public BottomSolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
            _sessionSet = sessionSet;
            _segmentPaths = new();
            LayerIndex = layerIndex;
            PrintSpeed = printSpeed;
            AbsoluteZUM = absoluteZUM;
            _polygonOptimizer = wrapper;
            FilamentPerMM = filamentPerMM;
            _slotP = _sessionSet.GetPlasticOrFirst();
        }
        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1.0, GenerationService? generationData = null, CancellationToken token = default)
        {
            // With no ordered paths, nothing is written.
            if (!_prepared.TrueAny())
            {
                return;
            }

            double filamentPerMM;
            int speed;
            // Uses the session's solid rate for powder or resin printers without glue and its
            // normal rate otherwise, but this instance's own rate and speed whenever the builder's
            // UseOwnSettings is true.
            if ((_sessionSet.Print.IsPowderPrinter == true || _sessionSet.Print.IsResin == true) && _sessionSet.Print.GlueEnabled != true)
            {
                if (collectionBuilder.UseOwnSettings != true)
                {
                    filamentPerMM = _sessionSet.Print.SolidFilamentPerMM;
                    speed = _sessionSet.Print.FillSpeedLimit;
                }
                else
                {
                    filamentPerMM = FilamentPerMM;
                    speed = PrintSpeed;
                }
            }
            else if (collectionBuilder.UseOwnSettings != true)
            {
                filamentPerMM = _sessionSet.Print.FilamentPerMM;
                speed = _sessionSet.Print.FillSpeedLimit;
            }
            else
            {
                filamentPerMM = FilamentPerMM;
                speed = PrintSpeed;
            }
            // Speed is scaled and then truncated: 2001 at a coefficient of 0.5 gives 1000.
            speed = (int)(speed * timeCoefficient);
            collectionBuilder.WriteInfillBlocks(SlotP, _prepared!, filamentPerMM, speed, 0, 0);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
        {
            if (!_segmentPaths.TrueAny())
            {
                return 0;
            }

            int fillSpeedLimit;
            long stepM;
            // Layer 0 uses the normal fill limit and step, and other layers use the solid ones.
            if (LayerIndex == 0)
            {
                fillSpeedLimit = _sessionSet.Print.FillSpeedLimit;
                stepM = _sessionSet.Print.NormalStepM;
            }
            else
            {
                fillSpeedLimit = _sessionSet.Print.SolidFillSpeedLimit;
                stepM = _sessionSet.Print.SolidNormalStepM;
            }
            _prepared = _polygonOptimizer.Search(_segmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef,
               (int)stepM, stepM, true);
            // Each ordered path gets this infill's absolute height before the length is added up.
            _prepared.ForEach(a => a.SetAbsoluteZUM(AbsoluteZUM));
            return collectionBuilder.AddOverallMM(_prepared, fillSpeedLimit);
        }

        /// <summary>
        /// Uses the unordered source paths, so the result does not depend on Prepare having run.
        /// </summary>
        public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default) =>
            _polygonOptimizer.GetClosestStartPoint(_segmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);

        public void SetPrepared(List<List<Segment>> prepared)
        {
            // Bypasses Prepare; the list is stored as given and written on the next
            // GenerateBlocksToCollection.
            _prepared = prepared;
        }

        public BottomSolidInfill(BottomSolidInfill other, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
            :this(other._sessionSet, other._polygonOptimizer, absoluteZUM, layerIndex, printSpeed, filamentPerMM)

        {
            // With no source paths, the empty list from the chained constructor stays in place.
            if (other._segmentPaths.TrueAny())
            {
                _segmentPaths = other._segmentPaths.CloneWithoutSpeed();
            }
        }

        [ExcludeFromCodeCoverage]
        public IBottomSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            // The copy keeps this instance's speed and filament rate, and only the height and
            // layer index change.
            return new BottomSolidInfill(this, absoluteZUM, layerIndex, PrintSpeed, FilamentPerMM);
        }

        public bool NeedOverrideFanSpeed() => false;

        public int GetFanSpeed() => 0;

        /// <summary>
        /// Переносит в новое заполнение пути, у которых середина первого сегмента лежит в заданной области.
        /// </summary>
        public IBottomSolidInfill TakeBottomSolidInfillByArea(List<List<ScaledPoint>> area)
        {
            var result = BottomSolidInfillFactory.Create(_sessionSet, _polygonOptimizer, AbsoluteZUM, LayerIndex, PrintSpeed, FilamentPerMM);
            if (_segmentPaths.TrueAny())
            {
                // The backward walk means removing index i leaves the unvisited indices below it
                // unchanged.
                for (int i = _segmentPaths.Count - 1; i >= 0; i--)
                {
                    var a = _segmentPaths[i].First();
                    // Only the midpoint of the first segment is tested against area.
                    if (!((a.GetStart() + a.GetEnd()) / 2).IsInside(area))
                    {
                        continue;
                    }
                    // Moved paths are appended while walking backwards, so their order is reversed
                    // in the result: paths at indices 1 and 4 arrive as [p4, p1].
                    result._segmentPaths.Add(_segmentPaths[i]);
                    _segmentPaths.RemoveAt(i);
                }
            }

            return result;
        }
    }
}
