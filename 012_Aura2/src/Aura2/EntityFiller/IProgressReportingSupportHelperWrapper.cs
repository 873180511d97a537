/*
 * Extends the support helper with two asynchronous steps, each taking a cancellation token and a
 * progress callback. The first maps each support microlayer to its group body and island body
 * areas. The second takes that map and the microlayer groups, and returns for each group its
 * result area and per-layer island results.
 */
using Aura2.Geometry;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller;

public interface IProgressReportingSupportHelperWrapper : ISupportHelperWrapper
{
    /// <summary>
    /// Its result has exactly the shape ProcessMacrolayersSupportAreasAsync takes as input.
    /// </summary>
    Task<Dictionary<SupportLayerData, (
        List<List<List<ScaledPoint>>> groupBody,
        List<List<List<ScaledPoint>>> islandBody)>>
        GenerateSupportAreasAsync(
            List<SupportLayerData> microlayers,
            List<List<SupportLayerData>> microLayerGroups,
            SessionSet sessionSet,
            CancellationToken token,
            Action<string, int, int> layerProgressCallback);

    /// <summary>
    /// Results are keyed by the group list itself. List uses reference equality, so lookups need
    /// the same list instances that were passed in.
    /// </summary>
    Task<Dictionary<List<SupportLayerData>, (
        List<List<List<ScaledPoint>>> groupRes,
        Dictionary<SupportLayerData, (
            List<List<List<ScaledPoint>>> islandRes,
            List<List<List<ScaledPoint>>> islandAreaEntityRes)> streswOnSupport)>>
        ProcessMacrolayersSupportAreasAsync(
            Dictionary<SupportLayerData, (
                List<List<List<ScaledPoint>>> groupBody,
                List<List<List<ScaledPoint>>> islandBody)> microlayersSupportArea,
            List<List<SupportLayerData>> microLayersGroup,
            CancellationToken token,
            Action<int, int> layerProgressCallback);
}
