/*
 * Builds a micro layer's printable areas and optional path extrusions from sliced islands, then
 * packages the results into a model print layer. CreateAllAreas decides per island whether to emit
 * a sloped path along its outer contour and keep only that contour, or keep the whole island. It
 * then hands the kept polygons to area and tree-path creation and stores the path extrusions in
 * _extrusionPaths. GetPrintLayer reads _optimizedOutlines and _prevLayer to assemble the output.
 * The remaining members validate leftover infill collections, store infill angles and size
 * progress reporting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.Slicer;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Each island is a list of polygons and must hold at least one, since First throws on an
        /// empty sequence. The stored _extrusionPaths is replaced on every call, not appended to.
        /// </summary>
        public void CreateAllAreas(IEnumerable<List<List<ScaledPoint>>> islands, int layerIndex,
            int macroLayerIndex, long absoluteZUM)
        {
            var islandsExt = new List<List<List<ScaledPoint>>>();
            var extrusionPaths = new List<ExtrusionPath>();

            // The path branch needs both the global path switch and enough bottom layers relative
            // to the initial layer thickness setting.
            var isLayer0 = _settingsApp.Path_Enabled &&
                           BottomLayersCount >= _settingsApp.Slicing_InitialLayerThickness;

            foreach (var island in islands)
            {
                // The outer perimeter is chosen by point count, not by area: the polygon with the
                // most vertices wins, and ties keep the earliest one.
                var outerPerimeter = island.OrderByDescending(x => x.Count).First();

                if (LayerEntity.HasFlag(LayerEntity.Path) && isLayer0)
                {
                    var path = CreateExtrusionPath(outerPerimeter, isLayer0, layerIndex, macroLayerIndex, absoluteZUM);
                    extrusionPaths.Add(path);
                    // Only the outer contour stays for area creation, so holes of this island are
                    // dropped from later area and tree-path work.
                    islandsExt.Add([outerPerimeter]);
                    continue;
                }

                islandsExt.Add(island);
            }


            CreateAreas(islandsExt);

            // Tree paths see every kept polygon flattened into one list, losing the island
            // grouping.
            CreatePretreePaths(islandsExt.SelectMany(variable => variable).ToList());
            _extrusionPaths = extrusionPaths;
        }

        private ExtrusionPath CreateExtrusionPath(List<ScaledPoint> island, bool isLayer0,
            int layerIndex, int macroLayerIndex,
            long absoluteZUM)
        {
            // Line width settings are divided by 1000, so they are scaled down into the unit
            // ExtrusionPath expects; layer 0 uses its own width.
            var lineWidth = (layerIndex == 0
                                ? _settingsApp.Insets_InitialLayerLineWidth
                                : _settingsApp.Insets_LineWidth) / 1000f;
            double initialLayerHeight = _settingsApp.Path_InitialLayerHeight;
            // The nominal layer thickness is split evenly across micro layers, e.g. thickness 300
            // with 3 micro layers gives 100.
            double layerHeight = (double)_settingsApp.Slicing_LayerThickness / _settingsApp.Slicing_MicroLayersCount;
            // The path flow comes as a percentage, so 90 becomes 0.9.
            double pathFlow = GetPathFlow(_shState) / 100d;
            var flowFactor = (float)pathFlow;
            double speed = layerIndex == 0 ? _settingsApp.Speed_FirstLayer : _settingsApp.Speed_Inset0_Local;

            var height = layerIndex == 0 ? initialLayerHeight : layerHeight;
            // Speed is only rescaled for heights above 1, e.g. flow 0.9 at height 2 turns speed 40
            // into 40 × 0.45 = 18; heights of 1 or less keep the configured speed.
            if (height > 1)
                speed *= pathFlow / height;

            var extrusionPath = new ExtrusionPath(ExtrusionRole.Path, speed, lineWidth, flowFactor,
                layerIndex, macroLayerIndex, absoluteZUM, false);

            // The points are copied into a new list before being set on the path.
            extrusionPath.SetPoints(new List<ScaledPoint>(island));

            return isLayer0 ? CreateSlopedExtrusionPath(extrusionPath, layerIndex) : extrusionPath;
        }

        private ExtrusionPathSloped CreateSlopedExtrusionPath(ExtrusionPath extrusionPath, int layerIndex)
        {
            var scale0 = new ExtrusionPathSloped.Slope(0.5, 2, 1);
            var scaleEnd = new ExtrusionPathSloped.Slope(1, 2, 1);

            // The flow change takes a start slope and an end slope and produces a sloped variant
            // of the same path.
            var extrusionPathSloped = extrusionPath.ChangeFlow(scale0, scaleEnd);
            return extrusionPathSloped;
        }

        #region Methods
        public IModelPrintLayer GetPrintLayer()
        {
            // Infill policy is corrected before the layer is built, so the islands below reflect
            // the corrected infills.
            CorrectInfillsPolicy();

            var printLayer = _layerStructFactory.CreateModelPrintLayer(GetProgressWorkUnits());

            var islands = GetIslands(_optimizedOutlines);
            printLayer.Islands.AddRange(islands);

            // The previous layer link is only set when one exists.
            if (_prevLayer != null)
                printLayer.SetPrevLayer(_prevLayer);

            return printLayer;
        }

        private void CollectMissingInfills()
        {
            // The check can be switched off through the shared state, and the method then does
            // nothing.
            if (_shState.SkipInfillsCheck)
                return;

            var measurements = new List<string>();

            // Every populated infill or inset collection contributes its label; any non-empty one
            // makes the method throw, e.g. populated solid and gap infills give a summary of both
            // labels joined by " + ".
            AddIfPopulated(measurements, _insets0Plastic, StringTable.GetFormatString(52650));
            AddIfPopulated(measurements, _insetsXPlastic, StringTable.GetFormatString(52602));
            AddIfPopulated(measurements, _solidInfills, StringTable.GetFormatString(49773));
            AddIfPopulated(measurements, _topSolidInfills, StringTable.GetFormatString(52634));
            AddIfPopulated(measurements, _topMostSolidInfills, StringTable.GetFormatString(49735));
            AddIfPopulated(measurements, _topIntermediateSolidInfills, "ITopIntermediateSolidInfill");
            AddIfPopulated(measurements, _bottomSolidInfills, StringTable.GetFormatString(52528));
            AddIfPopulated(measurements, _bottomMostSolidInfills, StringTable.GetFormatString(49759));
            AddIfPopulated(measurements, _bottomIntermediateSolidInfills, StringTable.GetFormatString(52617));
            AddIfPopulated(measurements, _bridgeSolidInfills, "IBridgeSolidInfill");
            AddIfPopulated(measurements, _overhangInfills, "IOverhangInfill");
            AddIfPopulated(measurements, _microInfill, StringTable.GetFormatString(52495));
            AddIfPopulated(measurements, _gapInfills, StringTable.GetFormatString(52700));
            AddIfPopulated(measurements, _overhangMicroInfill, StringTable.GetFormatString(52516));
            AddIfPopulated(measurements, _overhangSolidInfill, StringTable.GetFormatString(52713));
            AddIfPopulated(measurements, _cellularInfills, "ICellularInfill");
            AddIfPopulated(measurements, _cellularInfillsInFiber, StringTable.GetFormatString(52680));
            if (measurements.Count > 0)
                throw new InvalidOperationException($"Obvodka error. Microlayer index: {Index}. Summary = {string.Join(" + ", measurements)}");
        }

        private static void AddIfPopulated<T>(List<string> measurements, IReadOnlyCollection<T> items, string type)
        {
            // Null and empty collections count as not populated.
            if (items != null && items.Count > 0)
                measurements.Add(type);
        }

        public void SetInfillAngles(double solidInfillAngle, double microInfillAngle, double cellularInfillAngle)
        {
            _solidInfillAngle = solidInfillAngle;
            _microInfillAngle = microInfillAngle;
            _cellularInfillAngle = cellularInfillAngle;
        }

        public int GetInset0ProgressWorkUnits()
        {
            // Without the path flag or with no path insets, progress still counts as one unit.
            if (!LayerEntity.HasFlag(LayerEntity.Path) || _settingsApp.Path_InsetsCount <= 0)
                return 1;

            var progressWorkUnitsAll = 0;

            // The unit count comes from optimized outlines (zero if null) or, when inflated
            // outlines are in use, from their values, and is never below 1, so zero outlines still
            // report 1.
            if (!_shState.CheckIfHaveInflatedOutline)
            {
                progressWorkUnitsAll = _optimizedOutlines?.Count ?? 0;
            }
            else
            {
                progressWorkUnitsAll = _inflatedOutlines.Values.Count;
            }

            return Math.Max(1, progressWorkUnitsAll);
        }
        #endregion
    }
}
