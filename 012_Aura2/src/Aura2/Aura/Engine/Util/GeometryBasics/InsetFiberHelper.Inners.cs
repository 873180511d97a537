using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.TreeBuilder;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public partial class InsetFiberHelper
    {
        /// <summary>
        /// The contour trees of the inset levels, outermost level first, with the areas that have
        /// no inner contour left out and the levels left empty by that dropped.
        /// </summary>
        public static FiberContourTreeCollection InsetFor_Result_Exclude_InnerLessFiber(List<List<InsetFArea>> levels)
        {
            var withInners = (levels ?? new List<List<InsetFArea>>())
                             .Select(level => level.Where(area => area.GetInners().TrueAny() && area.GetInners().Any(inner => inner.TrueAny())).ToList())
                             .Where(level => level.Any())
                             .ToList();
            return new FiberContourTreeCollection(withInners);
        }

        /// <summary>
        /// The inner fiber insets: up to innerCount levels, each inset from the holes of what the
        /// level before left (only the holes the loop schedule names, when one is given), stopping
        /// at the first level that gives no area; the levels are joined into trees and their paths
        /// into fibers, run in the holes' direction. The last slot is what is left of the islands.
        /// </summary>
        public (List<PolygonFiber> paths, List<List<List<ScaledPoint>>> good, List<List<List<ScaledPoint>>> error, List<List<List<ScaledPoint>>> grooveInsetPath) CalcInsetInners(
            List<List<List<ScaledPoint>>> outAreaIslandRest, int ewUM, int innerCount, List<List<ScaledPoint>> border,
            int minPerimeterLengthUM, int cutDistanceExtendedUM, int macroLayerIndex, long absoluteZUM,
            int minStraightSegmentLengthUM, List<MarkerPartData> markerPartDatas, SessionSet sessionSet,
            bool evaluateMinimumOnJoinedPath, IReadOnlyList<(List<ScaledPoint> boundary, int loopIndex)>? loopSchedule)
        {
            var list = new List<List<InsetFArea>>();
            for (var layer = 0;
                 layer < innerCount;
                 layer++)
            {
                var layerAreas = new List<InsetFArea>();
                var restIslands = new List<List<List<ScaledPoint>>>();
                foreach (var island in outAreaIslandRest)
                {
                    var areas = loopSchedule is null
                                    ? GetInsetFInners(island, ewUM, border, out var rest)
                                    : GetInsetFInners(island, ewUM, border, out rest, GetInnerContoursForSchedule(island, loopSchedule, layer + 1));
                    if (areas != null && areas.Any())
                    {
                        layerAreas.AddRange(areas);
                    }
                    if (rest != null && rest.Any())
                    {
                        restIslands.AddRange(rest);
                    }
                }

                if (layerAreas.Any())
                {
                    list.Add(layerAreas);
                }

                outAreaIslandRest = restIslands;
                if (!layerAreas.Any())
                {
                    break;
                }
            }

            if (!list.TrueAny())
            {
                return (new List<PolygonFiber>(),
                        new List<List<List<ScaledPoint>>>(),
                        new List<List<List<ScaledPoint>>>(),
                        outAreaIslandRest);
            }

            var minTrueCurveLengthUM = (int) (ewUM * ConstantProvider.NumericConstants(38));
            var container = new GeneratePolygonByTreeContainer
                            {
                                FiberContourTrees = InsetFor_Result_Exclude_InnerLessFiber(list),
                                LayerIndex = macroLayerIndex,
                                AbsoluteZUM = absoluteZUM,
                                LengthOfCutExtended = cutDistanceExtendedUM,
                                MinPerimeterLength = minPerimeterLengthUM,
                                EWUM = ewUM,
                                EvaluateMinimumOnJoinedPath = evaluateMinimumOnJoinedPath,
                                BoundaryIsland = border
                            };
            var (paths, good, error, _) = GeneratePolygonByTree(container,
                                                                ref outAreaIslandRest,
                                                                false,
                                                                minStraightSegmentLengthUM,
                                                                minTrueCurveLengthUM,
                                                                markerPartDatas,
                                                                sessionSet,
                                                                true);
            return (paths, good, error, outAreaIslandRest);
        }
    }
}
