/*
 * Wraps the static SupportHelper support-generation routines behind an instance that implements
 * IProgressReportingSupportHelperWrapper, so callers can reach them through that interface. The
 * wrapper holds an inset helper and an infill helper and passes both into every island-content
 * call; the area methods need neither. The output of GenerateSupportAreasAsync, a map from each
 * microlayer to a pair of polygon sets, has the type that ProcessMacrolayersSupportAreasAsync
 * takes as its first argument. Each overload without a progress callback forwards null as the
 * callback.
 */
using System;
using System.Collections.Concurrent;
using Aura2.Geometry;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using Aura2.SettingsDB.Models;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;

namespace Aura2.EntityFiller
{
    [ExcludeFromCodeCoverage]
    public class SupportHelperWrapper : IProgressReportingSupportHelperWrapper
    {
        /// <summary>
        /// Set once in the constructor and passed unchanged to SupportHelper with
        /// _InfillHelperWrapper on each island-content call.
        /// </summary>
        public readonly InsetPlasticHelper _InsetPlasticHelper;

        public readonly InfillHelperPlastic _InfillHelperWrapper;

        /// <summary>
        /// Stores both helpers as given, with no null check, so a null helper reaches SupportHelper
        /// as is.
        /// </summary>
        public SupportHelperWrapper(InsetPlasticHelper insetPlasticHelper, InfillHelperPlastic infillHelperWrapper)
        {
            _InsetPlasticHelper = insetPlasticHelper;
            _InfillHelperWrapper = infillHelperWrapper;
        }

        public Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> GenerateSupportAreasAsync(List<SupportLayerData> microlayers, List<List<SupportLayerData>> microLayerGroups, SessionSet sessionSet, CancellationToken token)
        {
            return GenerateSupportAreasAsync(microlayers, microLayerGroups, sessionSet, token, layerProgressCallback: null);
        }

        /// <summary>
        /// Returns SupportHelper's task directly rather than awaiting it, so the wrapper adds no
        /// async state machine of its own. The callback takes a string and two ints.
        /// </summary>
        public Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> GenerateSupportAreasAsync(List<SupportLayerData> microlayers, List<List<SupportLayerData>> microLayerGroups, SessionSet sessionSet, CancellationToken token, Action<string, int, int> layerProgressCallback)
        {
            return SupportHelper.GenerateSupportAreaAsync(microlayers, microLayerGroups, sessionSet, token, layerProgressCallback);
        }

        /// <summary>
        /// Takes the per-microlayer map built by GenerateSupportAreasAsync together with the groups
        /// of microlayers. The result is keyed by each group list and holds a polygon set with a
        /// nested per-layer map.
        /// </summary>
        public Task<Dictionary<List<SupportLayerData>, (List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>)>> ProcessMacrolayersSupportAreasAsync(Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> microlayersSupportArea, List<List<SupportLayerData>> microLayersGroup, CancellationToken token)
        {
            return ProcessMacrolayersSupportAreasAsync(microlayersSupportArea, microLayersGroup, token, layerProgressCallback: null);
        }

        /// <summary>
        /// Unlike the microlayer overload, this progress callback takes only two ints and no
        /// string.
        /// </summary>
        public Task<Dictionary<List<SupportLayerData>, (List<List<List<ScaledPoint>>>, Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>)>> ProcessMacrolayersSupportAreasAsync(Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)> microlayersSupportArea, List<List<SupportLayerData>> microLayersGroup, CancellationToken token, Action<int, int> layerProgressCallback)
        {
            return SupportHelper.ProcessMacrolayersSupportAreasAsync(microlayersSupportArea, microLayersGroup, token, layerProgressCallback);
        }

        /// <summary>
        /// The four trailing flags default to false. The stored inset and infill helpers are
        /// inserted between isInterface and layerIndex when forwarding.
        /// </summary>
        public SupportHelper.SupportIslandContent GenerateSupportIslandContent(SessionSet sessionSet, List<List<ScaledPoint>> supportIsland, bool isInterface, int layerIndex, BoundingBox globalBoundingBox, long treeSupportLayerHeightUM, bool needExtraTreeSupportWall = false, bool isHybridNormalSupport = false, bool isClassicSupportTransition = false, bool isBottomInterface = false)
        {
            return SupportHelper.GenerateSupportIslandContent(sessionSet, supportIsland, isInterface, _InsetPlasticHelper, _InfillHelperWrapper, layerIndex, globalBoundingBox, treeSupportLayerHeightUM, needExtraTreeSupportWall, isHybridNormalSupport, isClassicSupportTransition, isBottomInterface);
        }

        /// <summary>
        /// Omits classicBuildPlateBrim and calls the matching SupportHelper overload, so how that
        /// flag is set is left to SupportHelper.
        /// </summary>
        public SupportHelper.SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet, List<List<ScaledPoint>> supportIsland, int layerIndex, BoundingBox globalBoundingBox)
        {
            return SupportHelper.GenerateFLSupportIslandContent(sessionSet, supportIsland, _InsetPlasticHelper, _InfillHelperWrapper, layerIndex, globalBoundingBox);
        }

        /// <summary>
        /// Same as the overload above, except that classicBuildPlateBrim is forwarded explicitly.
        /// </summary>
        public SupportHelper.SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet, List<List<ScaledPoint>> supportIsland, int layerIndex, BoundingBox globalBoundingBox, bool classicBuildPlateBrim)
        {
            return SupportHelper.GenerateFLSupportIslandContent(sessionSet, supportIsland, _InsetPlasticHelper, _InfillHelperWrapper, layerIndex, globalBoundingBox, classicBuildPlateBrim);
        }
    }
}
