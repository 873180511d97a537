/*
 * Generates per-layer fill masks for the sliced model, launching each filler's mask work as tasks
 * and awaiting them together. GenerateMasksIntersactionData hands each filler the mask keyed by
 * the option of the regular filler before it, first along MicrolayersFillers and then across
 * layerGroups. Each mask is broken into intersection lines shifted by half the printer width less
 * half a pixel. GenerateMasks runs mask generation only for clipped macro layers. Both methods
 * check cancellation after all tasks finish, then log success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.Aura.Engine;
using Aura2.SettingsDB.Settings;
using g3;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Slicer;


namespace Aura2.EntityFiller
{
    public partial class SlicedModel : ISlicedModel
    {// masks
        public async Task GenerateMasksIntersactionData
            (Dictionary<int, List<List<List<ScaledPoint>>>> masks, GenerationService generationService,
            Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox boundingBox, CancellationToken cancellation)
        {
            List<Task> tasks = new List<Task>();
            // -1 marks that no regular filler came before; a mask is only passed on if masks holds
            // the key being looked up.
            int lastFillId = -1;
            foreach (MicroLayerBase filler in MicrolayersFillers)
            {// Run task
                // Clipped fillers are skipped without touching lastFillId, so the next filler
                // still gets the mask of the regular filler before the clipped one.
                if (filler.GetLayerEntityType().HasFlag(LayerEntity.Clipped)) continue;
                if (masks.ContainsKey(lastFillId))
                {
                    // The offset is -PrintersArea.X/2 + XYPixelSize/2; for example, a width of 100
                    // and a pixel of 0.05 give -49.975.
                    var currentMask = Helpers.PointsTransform.BreakMasksToIntersectionLines(masks[lastFillId], -settings.PhysicalProperties.PrintersArea.X / 2 + (float)settings.PrintQuality.XYPixelSize / 2);
                    tasks.AddRange(filler.GenerateMasks(currentMask, cancellation));
                }// changing fill id
                if (filler.GetLayerEntityType().HasFlag(LayerEntity.Regular))
                    lastFillId = filler.GetOption();
                else
                    lastFillId = -1;
            }
            lastFillId = -1;
            foreach (List<MicroLayerBase> microLayer in layerGroups)
            {
                // Last() throws InvalidOperationException on an empty group; this filler's option
                // becomes the key used for the next group.
                var firstFiller = microLayer.Last();
                MicroLayerBase lastFiller = microLayer.FirstOrDefault(x => x != null);
                // The previous group's mask is passed on only when the first non-null filler here
                // is regular and its own option also has a mask.
                if (lastFiller != null && masks.ContainsKey(lastFillId) && lastFiller.GetLayerEntityType().HasFlag(LayerEntity.Regular) && masks.ContainsKey(lastFiller.GetOption()))
                {
                    var currentMask = Helpers.PointsTransform.BreakMasksToIntersectionLines(masks[lastFillId], -settings.PhysicalProperties.PrintersArea.X / 2 + (float)settings.PrintQuality.XYPixelSize / 2);
                    tasks.AddRange(lastFiller.GenerateMasks(currentMask, cancellation));
                }
                if (firstFiller.GetLayerEntityType().HasFlag(LayerEntity.Regular))
                    lastFillId = firstFiller.GetOption();
                else
                    lastFillId = -1;
            }
            await Task.WhenAll(tasks);
            tasks.Clear();
            // Tasks can finish normally after cancellation, so this check makes a cancelled run
            // end with an exception instead of logging success.
            cancellation.ThrowIfCancellationRequested();//<-- MUST HAVE        
            generationService.Log("ModelSlicer run FillMasksWithIntersactionData ok", LogWho.System, LogType.Info, 1);
        }
        public async Task GenerateMasks(GenerationService generationService, CancellationToken cancellation)
        {
            List<Task> tasks = new List<Task>();
            foreach (var microLayer in macroLayers)
            {
                if (microLayer.GetLayerEntityType().HasFlag(LayerEntity.Clipped))// work just for Clipped type
                {
                    // The token only stops tasks that have not started yet; running GenerateMasks
                    // calls are not interrupted.
                    tasks.Add(Task.Run(microLayer.GenerateMasks, cancellation));
                }
            }
            await Task.WhenAll(tasks);
            cancellation.ThrowIfCancellationRequested();
            generationService.Log("ModelSlicer run GenerateMasks ok", LogWho.System, LogType.Info, 1);
        }

        internal enum GenerationStage : int
        {
            Idle = 0,
            Prepare = 1,
            Slice = 2,
            Mask = 3,
            Fill = 4,
            Finish = 5,
            Failed = 6,
        }
    }
}
