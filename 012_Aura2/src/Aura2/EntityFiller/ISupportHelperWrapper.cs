/*
 * Declares support generation in two stages plus per-island content building.
 * GenerateSupportAreasAsync maps each SupportLayerData to its support and interface areas.
 * ProcessMacrolayersSupportAreasAsync takes a map of that same shape, together with the
 * micro-layer groups, and keys its own result by group. The island-content methods turn one
 * island's polygons into a SupportHelper.SupportIslandContent.
 */
using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using System.Threading.Tasks;

namespace Aura2.EntityFiller
{
    public interface ISupportHelperWrapper
    {
        Task<Dictionary<SupportLayerData, (
    List<List<List<ScaledPoint>>> supportAreas, List<List<List<ScaledPoint>>> supportInterfaceAreas)>>
            GenerateSupportAreasAsync(
                List<SupportLayerData> microlayers,
                List<List<SupportLayerData>> microLayerGroupss,
                SessionSet sessionSet,
                CancellationToken token);

        /// <summary>
        /// Each group's result pairs a multi-material adhesion area with a per-layer map of the
        /// input's exact type, so GenerateSupportAreasAsync's result can be passed in without
        /// conversion.
        /// </summary>
        Task<Dictionary<List<SupportLayerData>, (
    List<List<List<ScaledPoint>>> multiMaterialsAdhesionLayerArea,
    Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> supportAreas, List<List<List<ScaledPoint>>> supportInterfaceAreas)>)>>
            ProcessMacrolayersSupportAreasAsync(
                Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> supportAreas, List<List<List<ScaledPoint>>> supportInterfaceAreas)>
                    microlayersSupportArea,
                List<List<SupportLayerData>> microLayersGroup,
                CancellationToken token);

        /// <summary>
        /// Besides settings and polygons, only the layer index, global bounding box and tree layer
        /// height are required; the four bool switches default to false when omitted.
        /// </summary>
        SupportHelper.SupportIslandContent GenerateSupportIslandContent(
            SessionSet sessionSet,
            List<List<ScaledPoint>> supportIsland,
            bool isInterface,
            int layerIndex,
            BoundingBox globalBoundingBox,
            long treeSupportLayerHeightUM,
            bool needExtraTreeSupportWall = false,
            bool isHybridNormalSupport = false,
            bool isClassicSupportTransition = false,
            bool isBottomInterface = false
        );

        SupportHelper.SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet,
            List<List<ScaledPoint>> supportIsland, int layerIndex, BoundingBox globalBoundingBox);

        /// <summary>
        /// This overload adds classicBuildPlateBrim; the three-argument form above leaves it out.
        /// </summary>
        SupportHelper.SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet,
            List<List<ScaledPoint>> supportIsland, int layerIndex, BoundingBox globalBoundingBox,
            bool classicBuildPlateBrim);
    }
}
