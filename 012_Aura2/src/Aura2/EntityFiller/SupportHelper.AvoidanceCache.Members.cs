using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    public partial class AvoidanceCache
    {
        /// <summary>Height of a support layer in millimetres.</summary>
        private static double GetLayerHeight(List<SupportLayerData> layers, int index) => layers[index].LayerHeightMM;
    }

    public static partial class GeometryUtils
    {
        /// <summary>Grows (positive delta) or shrinks closed tree paths by a distance in millimetres.</summary>
        public static PathsD Offset(PathsD paths, double deltaMM, TreeJoinType joinType) =>
            TreeClipper2D.OffsetClosed(paths, deltaMM, joinType);

        /// <summary>The union of closed tree paths.</summary>
        public static PathsD Union(PathsD paths, TreeFillRule fillRule) =>
            TreeClipper2D.UnionClosed(paths, fillRule);

        /// <summary>Closed contours in micrometres as tree paths in millimetres.</summary>
        public static PathsD ToPathsD(List<List<ScaledPoint>> contours) =>
            new PathsD(contours.Where(c => c != null && c.Count >= 3)
                .Select(c => new PathD(c.Select(p => new PointD(p.X / ScaledPoint.MicronsPerMillimetre, p.Y / ScaledPoint.MicronsPerMillimetre)), PathKind.Closed)),
                PathKind.Closed);

        public static long MmToScaled(double valueMM) => SingletonHolder2087.MmToScaled(valueMM);

        /// <summary>
        /// The area a branch of the given radius must keep out of on a layer: the model's area on
        /// that layer grown by the radius and the support's XY distance.
        /// </summary>
        public static List<List<ScaledPoint>> BuildCollision(List<SupportLayerData> layers, double radiusMM, int layerIndex, TreeSupportConfig config) =>
            BuildCollisionFromOutlines(layers[layerIndex].ModelOccupiedArea, MmToScaled(radiusMM), config);

        /// <summary>The outlines grown by the radius (micrometres) and the support's XY distance.</summary>
        public static List<List<ScaledPoint>> BuildCollisionFromOutlines(List<List<List<ScaledPoint>>> outlines, long radiusUM, TreeSupportConfig config)
        {
            if (outlines == null || outlines.Count == 0)
                return new List<List<ScaledPoint>>();
            long delta = radiusUM + MmToScaled(config.XYDistanceMM);
            return WallClipperD.OffsetLegacy(outlines, delta).SelectMany(island => island).ToList();
        }
    }
}
