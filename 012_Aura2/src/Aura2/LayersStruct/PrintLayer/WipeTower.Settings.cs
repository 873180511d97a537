using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Clipper2Lib;

namespace Aura2.LayersStruct.PrintLayer
{
    /// <summary>
    /// The wipe tower settings of the session's profile under the names WipeTower reads them: the
    /// loop counts, the tower's size and position in millimetres and the line width (the wall
    /// extruder's nozzle).
    /// </summary>
    public sealed class WipeTowerLayerSection(SessionSet set)
    {
        public int PrintWipeTowerHeightInChangeLayerInLinesCount => set.Profile.WipeTowerLoopsCount;
        public int WipeTowerBrimLinesCount => set.Profile.WipeTowerBrimLoopsCount;
        public double WipeTowerSizeXInMM => set.Profile.WipeTowerWidth;
        public double WipeTowerSizeYInMM => set.Profile.WipeTowerLength;
        public double WipeTowerPositionXInMM => set.Profile.WipeTowerPosX;
        public double WipeTowerPositionYInMM => set.Profile.WipeTowerPosY;
        public double PrintDiameterInMM => ((ExtruderPSettings)set.InsetPlasticSlot.Extruder).NozzleDiameter.Total;
    }

    public static class WipeTowerNames
    {
        extension(SessionSet set)
        {
            public WipeTowerLayerSection Layer => new(set);
        }

        extension(Segment)
        {
            /// <summary>
            /// The closed loop through the segments' start points grown outward by offset scaled
            /// units (shrunk when negative), as a closed list of segments.
            /// </summary>
            public static List<Segment> ToOffsetedSegments(List<Segment> loop, long offset, ClipperLib.JoinType joinType = ClipperLib.JoinType.jtMiter)
            {
                var path = new Path64(loop.Select(s => new Point64(s.Start.X, s.Start.Y)));
                var clipperOffset = new ClipperOffset();
                clipperOffset.AddPath(path, joinType switch
                {
                    ClipperLib.JoinType.jtRound => JoinType.Round,
                    ClipperLib.JoinType.jtSquare => JoinType.Square,
                    _ => JoinType.Miter,
                }, EndType.Polygon);
                var solution = new Paths64();
                clipperOffset.Execute(offset, solution);
                return solution.Count == 0 ? [] : PointsToSegments.ToClosedSegments(solution[0].Select(p => new ScaledPoint(p.X, p.Y, loop[0].Start.Z)).ToList(), is3D: true);
            }
        }
    }

    /// <summary>
    /// Closed segment loops through given points.
    /// </summary>
    public static class PointsToSegments
    {
        /// <summary>
        /// Joins the points in order and back to the first; without is3D the points are laid at
        /// Z = 0.
        /// </summary>
        public static List<Segment> ToClosedSegments(List<ScaledPoint> points, bool is3D)
        {
            var flat = is3D ? points : points.Select(p => new ScaledPoint(p.X, p.Y, 0)).ToList();
            return flat.Select((p, i) => new Segment(p, flat[(i + 1) % flat.Count], 1.0)).ToList();
        }
    }
}
