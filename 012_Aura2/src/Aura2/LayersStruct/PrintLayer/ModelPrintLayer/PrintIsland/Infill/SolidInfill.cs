/*
 * Holds one layer's solid-infill toolpaths as chains of segments, orders them for printing and
 * sends them to a block collection builder. Prepare must run before GenerateBlocksToCollection.
 * Prepare orders the chains by nearest start from the caller's last point and stores the result in
 * _prepared, which generation then reads; SetPrepared can supply _prepared instead. Speed and
 * filament rate come from the instance only when the builder reports overhang stabilization, and
 * from session settings otherwise. Copies made for another height clone the path list through
 * ObjectCloner. TakeSolidInfillByArea moves chains into a new instance.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class SolidInfill : ISolidInfill, IGenerateBlocks
    {
        protected readonly SessionSet _sessionSet;
        protected readonly PolygonOptimizer _polygonOptimizerWrapper;
        /// <summary>
        /// Ordered chains written by Prepare or SetPrepared; null until one of them runs.
        /// </summary>
        private List<List<Segment>>? _prepared;
        private int _printSpeed;

        public int PrintSpeed
        {
            get => _printSpeed;
            private set => _printSpeed = value;
        }

        private double _filamentPerMM;

        public double FilamentPerMM
        {
            get => _filamentPerMM;
            private set => _filamentPerMM = value;
        }

        /// <summary>
        /// Unordered source chains, where each inner list is one chain; TakeSolidInfillByArea
        /// removes entries from it.
        /// </summary>
        private readonly List<List<Segment>> _segmentPaths;

        public List<List<Segment>> SegmentPaths => _segmentPaths;

        private readonly SettingsDB.Settings.PrintSettings.ISEMPPPlastic _plasticSettings;

        public SettingsDB.Settings.PrintSettings.ISEMPPPlastic SlotP => _plasticSettings;

        private long _absoluteZUM;

        [ExcludeFromCodeCoverage]
        public long AbsoluteZUM
        {
            get => _absoluteZUM;
            private set => _absoluteZUM = value;
        }

        private int _layerIndex;

        public int LayerIndex
        {
            get => _layerIndex;
            private set => _layerIndex = value;
        }

        [ExcludeFromCodeCoverage]
        public SolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex,
            int printSpeed, double filamentPerMM)
        {
            _sessionSet = sessionSet;
            _plasticSettings = _sessionSet.GetPlasticByTool();
            _polygonOptimizerWrapper = wrapper;
            PrintSpeed = printSpeed;
            AbsoluteZUM = absoluteZUM;
            FilamentPerMM = filamentPerMM;
            LayerIndex = layerIndex;
            _segmentPaths = new List<List<Segment>>();
        }

        public void GenerateBlocksToCollection(
            ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1.0,
            GenerationService? generationData = null,
            CancellationToken token = default
        )
        {
            // Emits nothing when there are no prepared chains; the null-forgiving operator relies
            // on Prepare or SetPrepared having run first.
            if (_prepared!.TrueAny() is false)
            {
                return;
            }

            var settings = _sessionSet.GetSettings();
            double filamentPerMM;
            int printSpeed;
            // Settings pick the reinforcement filament rate only when continuous mode or overhang
            // stabilization is on and the isolation mode is also ContinuousOnBridge.
            if (collectionBuilder.HasOverhangStabilization())
            {
                filamentPerMM = FilamentPerMM;
                printSpeed = PrintSpeed;
            }
            else
            {
                if ((settings.IsContinuousMode() || settings.GetOverhangStabilization())
                    && settings.GetIsolationMode() == IsolationMode.ContinuousOnBridge)
                {
                    filamentPerMM = settings.GetReinforcementFilamentPerMM();
                }
                else
                {
                    filamentPerMM = settings.GetSolidInfillFilamentPerMM();
                }

                printSpeed = settings.GetDiameter();
            }

            // The cast truncates the scaled speed: 45 with a coefficient of 0.9 gives 40.5, stored
            // as 40.
            printSpeed = (int)(printSpeed * timeCoefficient);

            collectionBuilder.AddSegments(SlotP, _prepared!, filamentPerMM,
                printSpeed, 0.0, 0.0);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef,
            CancellationToken cancellationToken = default)
        {
            // Returns 0 and leaves _prepared as it was, so a later generation uses any earlier
            // prepared chains or returns early.
            if (_segmentPaths.TrueAny() is false)
            {
                return 0;
            }

            long calcPrintZ;
            int pressureAdvance;
            // && binds tighter than ||, so this branch runs on ContinuousOnBridge alone, or when
            // session overhang stabilization and the builder's flag are both set.
            // ContinuousOnBridge then uses the reinforce-walls pressure advance and the
            // stabilization nozzle Z; the other case uses solid-infill pressure advance at the
            // layer's own Z.
            if (_sessionSet.GetIsolationMode()
                == IsolationMode.ContinuousOnBridge
                || _sessionSet.GetOverhangStabilization()
                    && collectionBuilder.HasOverhangStabilization())
            {
                if (_sessionSet.GetIsolationMode()
                    == IsolationMode.ContinuousOnBridge)
                {
                    pressureAdvance = _sessionSet.GetPressureAdvanceReinforceWalls();
                    calcPrintZ = _sessionSet.GetOverhangStabilizationNozzleZ();
                }
                else
                {
                    pressureAdvance = _sessionSet.GetPressureAdvanceSolidInfill();
                    calcPrintZ = AbsoluteZUM;
                }
            }
            else
            {
                pressureAdvance = this.GetSolidInfillPressureAdvance();
                calcPrintZ = AbsoluteZUM;
            }

            // lastPointRef is passed by ref, so ordering can move the caller's position on for the
            // next feature.
            _prepared = _polygonOptimizerWrapper.OrderByNearest(
                _segmentPaths,
                PolygonOptimizer.GetPointByClosestPoint,
                ref lastPointRef,
                pressureAdvance,
                calcPrintZ
            );

            // ReverseIfReversed is applied to every ordered chain before the builder sees it.
            _prepared.ForEach(segment => { segment.ReverseIfReversed(); });

            // The caller gets the value the builder returns for these chains and this pressure
            // advance.
            return collectionBuilder.AddPrepareAdvance(_prepared, pressureAdvance);
        }

        public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
        {
            // Reads the unordered source chains, so it works before Prepare has run.
            return _polygonOptimizerWrapper.GetClosestStartPoint(_segmentPaths, PolygonOptimizer.GetPointByClosestPoint,
                lastPoint);
        }

        /// <summary>
        /// Assigns a previously prepared 3D-path collection.
        /// </summary>
        public void SetPrepared(List<List<Segment>> prepared)
        {
            _prepared = prepared;
        }

        /// <summary>
        /// The chained constructor already made an empty list. It is replaced with a clone only
        /// when the source has paths, so the two instances never share one list.
        /// </summary>
        public SolidInfill(
            SolidInfill other, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM
        )
            : this(other._sessionSet, other._polygonOptimizerWrapper,
                absoluteZUM, layerIndex, printSpeed, filamentPerMM)
        {
            if (other._segmentPaths.TrueAny())
            {
                _segmentPaths = ObjectCloner.CloneList(other._segmentPaths);
            }
        }

        [ExcludeFromCodeCoverage]
        public virtual ISolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            // Only the height and layer index change; speed and filament rate carry over.
            return new SolidInfill(
                this,
                absoluteZUM,
                layerIndex,
                PrintSpeed,
                FilamentPerMM
            );
        }

        public bool NeedOverrideFanSpeed()
        {
            return false;
        }

        public int GetFanSpeed()
        {
            return 0;
        }

        public virtual ISolidInfill TakeSolidInfillByArea(List<List<ScaledPoint>> area)
        {
            // The new instance shares the session set and optimizer and has the same Z, layer,
            // speed and filament rate, but starts with no paths.
            var takenInfill = new SolidInfill(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex,
                PrintSpeed, FilamentPerMM);

            if (_segmentPaths.TrueAny())
            {
                // Iterate in reverse order to allow removal of paths while iterating.
                for (var index = _segmentPaths.Count - 1; index >= 0; index--)
                {
                    // Only the chain's first segment is tested, at the midpoint of its endpoints:
                    // a segment from (0,0) to (10,4) is tested at (5,2). The result decides for
                    // the whole chain.
                    var segment = _segmentPaths[index].First();

                    if (!PointUtils.PointIsInside((segment.From + segment.To) / 2, area))
                    {
                        continue;
                    }

                    var segmentInside = _segmentPaths[index];

                    // Indices run from high to low. Inserting linear chains at the front leaves
                    // them in their original order, while other chains are appended and end up in
                    // reverse order. For example, linear chains at indices 1 and 3 end as [1, 3].
                    if (segmentInside.All(seg => seg.IsPathByLinearSegments))
                    {
                        takenInfill._segmentPaths.Insert(0, _segmentPaths[index]);
                    }
                    else
                    {
                        takenInfill._segmentPaths.Add(_segmentPaths[index]);
                    }

                    // Removing at the current index leaves lower indices unchanged, so the loop
                    // can go on.
                    _segmentPaths.RemoveAt(index);
                }
            }

            return takenInfill;
        }
    }
}
