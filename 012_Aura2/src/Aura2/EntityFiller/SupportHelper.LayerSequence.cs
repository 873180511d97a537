/*
 * Builds the ordered micro-layer sequence for support filling and then trims each layer's support
 * areas against overlapping areas from all layers. BuildLayerSequence sorts the input layers by
 * start tick. It turns the start ticks of non-empty parts and supports into micro-layers, adds any
 * piece tick that no micro-layer ends on, and pairs each micro-layer with copied areas and the
 * pieces that start there. FillLayerEntities then works on such a sequence, subtracting qualifying
 * areas from each layer's areas and writing the result back to both the micro-layer areas and the
 * layer.
 */
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Clipper2Lib;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    internal static void FillLayerEntities(IReadOnlyList<(SupportLayerData Layer, SupportMicroLayerAreas Areas)> layers, CancellationToken token)
    {
        ArgumentNullException.ThrowIfNull(layers);

        // Enumerates every area from every layer's micro-layer areas, skips zero-length ones and
        // sorts them by length ascending, so each layer's areas can be tested against them.
        List<PathLayout> sortedAreas = [.. layers.SelectMany(i => i.Areas).Where(area => area.Length != 0).OrderBy(area => area.Length)];
        if (sortedAreas.Count == 0)
        {
            return;
        }

        foreach ((SupportLayerData layer, SupportMicroLayerAreas areas) in layers)
        {
            token.ThrowIfCancellationRequested();
            // A null layer or a null area list becomes an empty list. Its cleanup list is then
            // empty, so the null layer is never dereferenced further down.
            var layerAreas = layer != null ? layer.GetAreas()?.ToList() : null;
            layerAreas ??= [];

            List<PathLayout> areasToCleanup = [.. layerAreas.Where(a => a.Length > 0)];
            if (areasToCleanup.Count != 0)
            {
                foreach (PathLayout area in areasToCleanup)
                {
                    List<List<List<ScaledPoint>>> areasToRemove = [];
                    // A candidate is subtracted only if it is at least as long as the area and its
                    // Distance does not exceed the area's length. For example, with an area length
                    // of 10, a candidate of length 12 and distance 5 is removed, while one of
                    // length 8 or distance 15 is kept.
                    foreach (PathLayout candidateForRemoval in sortedAreas)
                    {
                        token.ThrowIfCancellationRequested();

                        // do remove itself
                        if (candidateForRemoval.Length < area.Length)
                        {
                            continue;
                        }
                        // too long to fill
                        if (candidateForRemoval.Distance > area.Length)
                        {
                            continue;
                        }
                        areasToRemove.Add(candidateForRemoval.ToList());
                    }
                    if (areasToRemove.Count != 0)
                    {
                        // Outer and inner areas are clipped separately with the same subtraction
                        // set, and the combined area is rebuilt from both afterwards so the three
                        // stay consistent.
                        area.SetOuterAreas(Holder1952.ApplyBooleanArea(area.GetOuterAreas(), areasToRemove, ClipType.Difference, true, false));
                        area.SetInnerAreas(Holder1952.ApplyBooleanArea(area.GetInnerAreas(), areasToRemove, ClipType.Difference, true, false));
                        area.SetAreas(area.GetOuterAreas().Union(area.GetInnerAreas()));
                    }
                }

                // Flattens the outer polygons of all cleaned areas in this layer into one list;
                // the next statement does the same for the inner polygons.
                areas.SetOuterAreas(areasToCleanup
                                    .Select(a => a.GetOuterAreas().ToList())
                                    .Aggregate([], (List<List<List<ScaledPoint>>> a, List<List<List<ScaledPoint>>> b) => a.Concat(b).ToList()));
                areas.SetInnerAreas(areasToCleanup
                                    .Select(a => a.GetInnerAreas().ToList())
                                    .Aggregate([], (List<List<List<ScaledPoint>>> a, List<List<List<ScaledPoint>>> b) => a.Concat(b).ToList()));
                areas.SetAreas(areas.GetOuterAreas().Union(areas.GetInnerAreas()));
                // The initial copies are deep copies, so later edits to the working areas do not
                // alter them.
                areas.SetInitialOuterAreas(areas.GetOuterAreas().DeepCopy());
                areas.SetInitialInnerAreas(areas.GetInnerAreas().DeepCopy());
                areas.SetInitialAreas(areas.GetAreas().DeepCopy());
                layer.SetAreas(areas);
            }
        }
    }

    internal static List<(SupportLayerData Layer, SupportMicroLayerAreas Areas)> BuildLayerSequence(IReadOnlyList<(SupportLayerData Layer, SupportMicroLayerAreas Areas)> layers, IReadOnlyList<PathLayout> parts, IReadOnlyList<PathLayout> supports, ProfileTotal profile, CancellationToken token)
    {
        ArgumentNullException.ThrowIfNull(layers);
        ArgumentNullException.ThrowIfNull(parts);
        ArgumentNullException.ThrowIfNull(supports);
        ArgumentNullException.ThrowIfNull(profile);

        var orderedLayers = layers.OrderBy(i => i.Layer.TickStart).ToList();
        if (orderedLayers.Count == 0)
        {
            return [];
        }

        // If there are no non-empty parts or supports, the result is empty and no micro-layers are
        // built.
        List<int> supportTicks = [.. parts.Concat(supports).Where(piece => piece.Length > 0).Select(piece => piece.Ticks.Start)];
        if (supportTicks.Count == 0)
        {
            return [];
        }

        // Converts the gap into a whole number of layer heights; for example, a 0.4 gap with a 0.2
        // layer height gives 2. The checked cast throws OverflowException if the rounded value
        // does not fit in an int.
        int verticalInsideGap = checked((int)(profile.SupportInsideGap / profile.Slicing.LayerHeight).Rounded);
        int verticalOutsideGap = checked((int)(profile.SupportOutsideGap / profile.Slicing.LayerHeight).Rounded);
        List<SupportLayerData> visualsLayers = [.. orderedLayers.Select(i => i.Layer)];
        // Groups the non-empty pieces by start tick so each micro-layer can look up the pieces it
        // must attach.
        Dictionary<int, List<PathLayout>> pieceTicks = parts
            .Concat(supports)
            .Where(piece => piece.Length > 0)
            .GroupBy(piece => piece.Ticks.Start)
            .ToDictionary(group => group.Key, group => group.ToList());

        List<TileKey> microlayers = [.. LayersHelper.CreateMicroLayerAreas(visualsLayers, supportTicks, profile.Slicing.FirstLayerHeight, verticalInsideGap, verticalOutsideGap)];
        // These three sets record which ticks the generated micro-layers start on, end on, and
        // which ticks are real layer starts.
        HashSet<int> currentTicks = [.. microlayers.Select(i => i.Ticks.Start)];
        HashSet<int> desiredTicks = [.. microlayers.Select(i => i.Ticks.End)];
        HashSet<int> layerTicks = [.. visualsLayers.Select(i => i.TickStart)];

        foreach (KeyValuePair<int, List<PathLayout>> pair in pieceTicks.OrderBy(i => i.Key))
        {
            if (desiredTicks.Contains(pair.Key))
            {
                continue;
            }

            // Every piece in a group shares the group's start tick, so this yields the key itself
            // when it is positive. A key of zero or below throws.
            int height = pair.Value.Select(i => i.Ticks.Start).Where(i => i > 0).DefaultIfEmpty(0).Max();
            if (height <= 0)
            {
                throw new InvalidOperationException($"Invalid {nameof(height)} value {height}");
            }

            int layerIndex = 0;
            // Picks the last visual layer whose start tick is at or below the piece tick. For
            // example, with starts 0, 100 and 200, a tick of 150 gives index 1.
            while (layerIndex + 1 < visualsLayers.Count && visualsLayers[layerIndex + 1].TickStart <= pair.Key)
            {
                layerIndex++;
            }

            microlayers.Add(new TileKey(pair.Key, height, layerIndex, layerTicks.Contains(pair.Key)));
            _ = desiredTicks.Add(pair.Key);
        }

        microlayers = [.. microlayers.OrderBy(i => i.Ticks.Start)];
        List<(SupportLayerData Layer, SupportMicroLayerAreas Areas)> result = new(microlayers.Count);

        for (int index = 0; index < microlayers.Count; index++)
        {
            token.ThrowIfCancellationRequested();

            TileKey layerData = microlayers[index];
            (SupportLayerData Layer, SupportMicroLayerAreas Areas) item = orderedLayers[layerData.LayerIndex];
            var layer = LayersHelper.CreateMicroLayer(item.Layer, index, layerData);
            var areas = new SupportMicroLayerAreas(item.Areas);
            CalcHelper.CleanEntityAreas(areas);

            // A micro-layer whose start tick was not produced by CreateMicroLayerAreas is given
            // cleared areas and flagged as inserted.
            if (!currentTicks.Contains(layerData.Ticks.Start))
            {
                CalcHelper.ClearEntityAreas(areas);
                layer.SetIsInserted(true);
            }

            if (pieceTicks.TryGetValue(layerData.Ticks.Start, out List<PathLayout>? currentPieces))
            {
                LayersHelper.AttachParts(layer, areas, currentPieces, layerData.IsTransition);
            }

            result.Add((layer, areas));
        }

        return result;
    }

    /// <summary>
    /// Empties all seven area collections of the given micro-layer areas.
    /// </summary>
    private static void ResetMicroLayerAreas(SupportMicroLayerAreas areas)
    {
        areas.SetAreas([]);
        areas.SetOffsetAreas([]);
        areas.SetInitialAreas([]);
        areas.SetOuterAreas([]);
        areas.SetInnerAreas([]);
        areas.SetInitialOuterAreas([]);
        areas.SetInitialInnerAreas([]);
    }
}
