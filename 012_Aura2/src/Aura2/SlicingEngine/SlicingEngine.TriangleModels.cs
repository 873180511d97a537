/*
 * Builds triangle-model objects for a list of parts concurrently, one task per part, then hands
 * the whole list to FilterEntitiesByHeight together with the helper session set. For helper parts
 * it first rejects mask parts that share a Media value, then builds one mask per mask part on the
 * thread pool. Each model copies the part's file path, flags, marker parts and bounds.
 */
using Aura2;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Models.Entities;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.LayersStruct.PrintLayer;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using Cryptlex;
using g3;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using static Aura2.LayersStruct.PPBlocksCollection.PPBlocksCollection;
using static geometry3Sharp.Constants;

namespace Aura2.SlicingEngine
{
    public partial class SlicingEngine : ISlicingEngine, IGenerationResultBuilder
    {
        private async Task<ITriangleModel> CreateTriangleModelAsync(Part part, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Stays null for non-helper parts, so their Masks property is null rather than empty.
            List<ITriangleMask> masks = null;
            if (part.IsHelper)
            {
                // Skip(1).Any() is true only for groups of two or more, so Media values 1, 2, 2
                // yield the group keyed 2.
                IGrouping<int, MaskPart> duplicateMedia = part.MaskParts
                    .GroupBy(p => p.Media)
                    .FirstOrDefault(g => g.Skip(1).Any());
                if (duplicateMedia != null)
                {
                    throw new InvalidOperationException(
                        $"{StringTable.GetFormatString(172080)}{part.FilePath}{StringTable.GetFormatString(172078)}{duplicateMedia.Key}{StringTable.GetFormatString(172073)}" +
                        StringTable.GetFormatString(172037));
                }

                // Task.WhenAll returns results in input order, so masks follow ascending Media
                // whatever order the builds finish in. If any build throws, the await rethrows.
                ITriangleMask[] maskData =
                    await Task.WhenAll(part.MaskParts
                        .OrderBy(p => p.Media)
                        .Select(p => Task.Run(() => BuildTriangleMask(p, cancellationToken)))
                        .ToList());
                masks = Enumerable.ToList(maskData);
            }

            TriangleModel triangleModel = new TriangleModel(part.FilePath)
            {
                FileName = part.FileName,
                IsHelper = part.IsHelper,
                Masks = masks,
                RemoveNonManifolds = part.RemoveNonManifolds,
                MarkerParts = part.MarkerParts ?? new List<MarkerPartData>(),
                IsBendingSupport = part.IsBendingSupport,
                IsHelperPedestal = part.IsHelperPedestal
            };
            triangleModel.SetBounds(part.Bounds.Center, part.Bounds.Min, part.Bounds.Max);
            return triangleModel;
        }

        private async Task<List<ITriangleModel>> PrepareTriangleModelsAsync(List<Part> parts, SessionSet helperSessionSet,
            CancellationToken cancellationToken)
        {
            // All parts are created at once. The array keeps the order of parts.
            ITriangleModel[] final = await Task.WhenAll(parts
                .Select(p => CreateTriangleModelAsync(p, cancellationToken))
                .ToList());
            List<ITriangleModel> result = FilterEntitiesByHeight(Enumerable.ToList(final), helperSessionSet);
            return result;
        }
    }
}
