/*
 * Builds the wipe tower's fixed toolpaths once, in the constructor, from the layer settings of the
 * given SessionSet. A rectangle from the size and position settings is turned into concentric
 * offset loops, first for the tower body and then for the brim. Both sets are reordered by the
 * polygon optimizer. The bare rectangle and its centre are kept for clearing and for the tool
 * change.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.LayersStruct.PrintLayer
{
    public class WipeTower : IWipeTower
    {
        public List<List<Segment>> PrintPolygons { get; private set; } = new List<List<Segment>>();
        public List<List<Segment>> Brim { get; private set; } = new List<List<Segment>>();
        public List<Segment> ClearPolygon { get; private set; }
        public ScaledPoint PointForChange { get; private set; }

        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOperations;

        public WipeTower(SessionSet sessionSet)
        {
            _sessionSet = sessionSet;
            _polygonOperations = new PolygonOptimizer();
            // Every path is built here, so the public properties are filled as soon as
            // construction returns.
            GenerateBeginPolygon();
        }

        private void GenerateBeginPolygon()
        {
            var heightLinesCount = _sessionSet.Layer.PrintWipeTowerHeightInChangeLayerInLinesCount;
            var brimLinesCount = _sessionSet.Layer.WipeTowerBrimLinesCount;

            var towerWidth = _sessionSet.Layer.WipeTowerSizeXInMM;
            var towerHeight = _sessionSet.Layer.WipeTowerSizeYInMM;
            var towerPositionX = _sessionSet.Layer.WipeTowerPositionXInMM;
            var towerPositionY = _sessionSet.Layer.WipeTowerPositionYInMM;

            // Millimetres are scaled into the integer coordinates of ScaledPoint (micrometres), so a
            // 0.4 mm line becomes 400 units.
            var widthScale = (int)(towerWidth * ScaledPoint.MicronsPerMillimetre);
            var heightScale = (int)(towerHeight * ScaledPoint.MicronsPerMillimetre);
            var towerX = (int)(towerPositionX * ScaledPoint.MicronsPerMillimetre);
            var towerY = (int)(towerPositionY * ScaledPoint.MicronsPerMillimetre);
            var positionZ = 0;

            // The corners are listed top-right, top-left, bottom-left, bottom-right. Every loop
            // below is an offset of this one rectangle.
            var points = new List<ScaledPoint>
            {
                new ScaledPoint(towerX+widthScale,towerY+heightScale,positionZ),
                new ScaledPoint(towerX,towerY+heightScale,positionZ),
                new ScaledPoint(towerX,towerY,positionZ),
                new ScaledPoint(towerX+widthScale,towerY,positionZ)
            };

            var lineWidthScale = (int)(_sessionSet.Layer.PrintDiameterInMM * ScaledPoint.MicronsPerMillimetre);
            // The offset starts at minus half a line width and grows by one width per loop. With
            // 400-unit lines, the offsets run -200, 200, 600 and so on.
            var offset = -lineWidthScale / 2;

            for (var lineIndex = 0; lineIndex < heightLinesCount; lineIndex++)
            {
                var newSegment = PointsToSegments.ToClosedSegments(points, is3D: true);

                PrintPolygons.Add(Segment.ToOffsetedSegments(newSegment, offset, joinType: ClipperLib.JoinType.jtMiter));

                offset += lineWidthScale;
            }

            var lastPoint = default(ScaledPoint);
            // Brim loops carry on from the last tower offset. With three tower lines of 400 units,
            // the first brim offset is 1000.
            for (var brimIndex = 0; brimIndex < brimLinesCount; brimIndex++)
            {
                var brimSegment = PointsToSegments.ToClosedSegments(points, is3D: true);

                Brim.Add(Segment.ToOffsetedSegments(brimSegment, offset, joinType: ClipperLib.JoinType.jtMiter));

                offset += lineWidthScale;
            }
            // After reversing, the brim loop with the largest offset comes first.
            Brim.Reverse();

            var startCut = (int)(0.5 * lineWidthScale);
            // lastPoint is passed by ref to both calls. Whatever this call leaves in it becomes
            // the starting value for the brim ordering. Only the tower loops get the half-width
            // startCut.
            PrintPolygons = _polygonOperations.OptimizeLoops(PrintPolygons, PolygonOptimizer.GetPointByClosestPoint, ref lastPoint, startCut);
            Brim = _polygonOperations.OptimizeLoops(Brim, PolygonOptimizer.GetPointByClosestPoint, ref lastPoint);
            // The unoffset rectangle is kept apart from the printed loops.
            ClearPolygon = PointsToSegments.ToClosedSegments(points, is3D: true);
            // Integer division gives the rectangle centre, so a 20001-unit width puts it 10000
            // units from towerX.
            PointForChange = new ScaledPoint(widthScale / 2 + towerX, heightScale / 2 + towerY, positionZ);
        }
    }
}
