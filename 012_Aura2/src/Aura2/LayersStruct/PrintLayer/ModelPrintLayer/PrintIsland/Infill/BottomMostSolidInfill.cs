/*
 * Holds the fill paths of the bottom-most solid layer of a print island and turns them into infill
 * blocks in two phases. Prepare orders the raw paths from the previous nozzle position with the
 * polygon optimizer, stamps each one with the layer height and adds their length to the builder's
 * total. GenerateBlocksToCollection then writes those ordered paths with a filament rate and speed
 * taken from the session or from this instance. SetPrepared can supply ordered paths directly, and
 * TakeBottomMostSolidInfillByArea splits paths off into a new instance by region.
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
    public class BottomMostSolidInfill : IBottomMostSolidInfill, IGenerateBlocks
    {
        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOptimizer;
        /// <summary>
        /// Ordered paths from Prepare or SetPrepared; it stays null until one of them runs, and
        /// GenerateBlocksToCollection writes nothing until then.
        /// </summary>
        private List<List<Segment>>? _prepared;
        
        public int PrintSpeed { get; private set; }

        public double FilamentPerMM { get; private set; }
        /// <summary>
        /// Unordered source paths; the copy constructor may replace them with a CloneWithoutSpeed
        /// copy of another instance's paths.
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
        public BottomMostSolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
        {
            _sessionSet = sessionSet;
            _segmentPaths = new();
            LayerIndex = layerIndex;
            PrintSpeed = printSpeed;
            AbsoluteZUM = absoluteZUM;
            _polygonOptimizer = wrapper;
            FilamentPerMM = filamentPerMM;
            // The plastic slot is chosen once here and reused for every block write.
            _slotP = _sessionSet.GetPlasticOrFirst();
        }
        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1.0, GenerationService? generationData = null, CancellationToken token = default)
        {
            // Without ordered paths no blocks are written, so Prepare or SetPrepared has to run
            // before this call.
            if (!_prepared.TrueAny())
            {
                return;
            }

            double filamentPerMM;
            int speed;
            // Powder or resin printers without glue take the session's solid filament rate, and
            // every other printer takes its normal rate; in both cases a true UseOwnSettings makes
            // this instance's rate and speed win over the session.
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
            // Speed is scaled and then truncated: a limit of 1001 with a coefficient of 0.5 gives
            // 500.5, which is written as 500.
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
            // The first layer uses the normal fill speed and step, and later layers use the solid
            // ones.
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
            // Orders the paths starting near lastPointRef, which is passed on by ref to the
            // optimizer; stepM is handed over both as an int and as a long.
            _prepared = _polygonOptimizer.Search(_segmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef,
                (int)stepM, stepM, true);
            _prepared.ForEach(a => a.SetAbsoluteZUM(AbsoluteZUM));
            // The length is reported at fillSpeedLimit, which can differ from the speed
            // GenerateBlocksToCollection later writes with.
            return collectionBuilder.AddOverallMM(_prepared, fillSpeedLimit);
        }

        /// <summary>
        /// Reads the unordered source paths, so it can be called before Prepare.
        /// </summary>
        public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default) =>
            _polygonOptimizer.GetClosestStartPoint(_segmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);

        public void SetPrepared(List<List<Segment>> prepared)
        {
            _prepared = prepared;
        }

        /// <summary>
        /// Takes the session and optimizer from other but uses the new height, layer, speed and
        /// rate; when other has no paths, the empty list from the chained constructor is kept.
        /// </summary>
        public BottomMostSolidInfill(BottomMostSolidInfill other, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
            :this(other._sessionSet, other._polygonOptimizer, absoluteZUM, layerIndex, printSpeed, filamentPerMM)

        {
            if (other._segmentPaths.TrueAny())
            {
                _segmentPaths = other._segmentPaths.CloneWithoutSpeed();
            }
        }

        [ExcludeFromCodeCoverage]
        public IBottomMostSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new BottomMostSolidInfill(this, absoluteZUM, layerIndex, PrintSpeed, FilamentPerMM);
        }

        /// <summary>
        /// Fan speed is never overridden for this infill.
        /// </summary>
        public bool NeedOverrideFanSpeed() => false;

        public int GetFanSpeed() => 0;

        /// <summary>
        /// Переносит в новое заполнение пути, у которых середина первого сегмента лежит в заданной области.
        /// Пути, все сегменты которых замкнуты, ставятся в начало.
        /// </summary>
        public IBottomMostSolidInfill TakeBottomMostSolidInfillByArea(List<List<ScaledPoint>> area)
        {
            var result = BottomMostSolidInfillFactory.Create(_sessionSet, _polygonOptimizer, AbsoluteZUM, LayerIndex, PrintSpeed, FilamentPerMM);
            if (_segmentPaths.TrueAny())
            {
                // Walks backwards so each RemoveAt only shifts entries that have already been
                // visited.
                for (int i = _segmentPaths.Count - 1; i >= 0; i--)
                {
                    var a = _segmentPaths[i].First();
                    // Only the midpoint of the first segment decides, so the rest of a path may
                    // lie outside area.
                    if (!((a.GetStart() + a.GetEnd()) / 2).IsInside(area))
                    {
                        continue;
                    }

                    // Inserting at the front while walking backwards keeps closed paths in their
                    // old order: closed paths at indices 2 and 5 end up as [p2, p5], while open
                    // paths are appended in reverse order.
                    if (_segmentPaths[i].All(b => b.IsClosed()))
                    {
                        result._segmentPaths.Insert(0, _segmentPaths[i]);
                    }
                    else
                    {
                        result._segmentPaths.Add(_segmentPaths[i]);
                    }
                    _segmentPaths.RemoveAt(i);
                }
            }

            return result;
        }
    }
}
