/*
 * Prepares the micro-layer outlines of each macro-layer group and reports progress once per group.
 * It also maps planning stages to readable labels and merges wall path families. FillModel runs
 * FillLayers without cancellation. FillLayers walks layerGroups in order and takes the group's
 * macro entry. A first-layer macro has its regular micro-layers prepared before itself, while any
 * other macro is prepared alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;

namespace Aura2.EntityFiller 
{
    // SlicedModel: holds micro-layer data per macro-layer.
    public partial class SlicedModel : ISlicedModel
    {
        /// <summary>
        /// Gives each of the six planning stages its progress label; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string StageName(Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallPlanningStage stage) => stage switch
        {
            Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallPlanningStage.PreparingOutline => "Preparing outline",
            Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallPlanningStage.BuildingTopology => "Building topology",
            Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallPlanningStage.GeneratingPaths => "Generating paths",
            Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallPlanningStage.StitchingPaths => "Stitching paths",
            Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallPlanningStage.SimplifyingPaths => "Simplifying paths",
            Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallPlanningStage.FinalizingCoverage => "Finalizing coverage",
            _ => throw new ArgumentOutOfRangeException(nameof(stage), stage, null),
        };

        // Helper: Computes additive combination lists.
        internal static List<List<List<ScaledPoint>>> MergeWallFamilies(
            List<List<List<ScaledPoint>>> baseLists,
            List<List<List<ScaledPoint>>> fillLists)
        {
            var combined = new List<List<List<ScaledPoint>>>();
            if (baseLists.TrueAny())
            {
                combined.AddRange(baseLists.Copy());
            }

            if (fillLists.TrueAny())
            {
                combined.AddRange(fillLists.Copy());
            }

            // Base families come before fill families in the result. When neither input has
            // entries, a new empty list is returned and Simplify is not called.
            return combined.TrueAny() ? combined.Simplify() : new List<List<List<ScaledPoint>>>();
        }

        // Prepares the micro-layer outlines of every macro-layer.
        private void FillModel()
        {
            // With CancellationToken.None, the cancellation checks in FillLayers never throw on
            // this path.
            FillLayers(CancellationToken.None);
        }

        // Worker method to prepare micro-layer outlines per macro-layer.
        private void FillLayers(CancellationToken token)
        {
            foreach (List<MicroLayer.MicroLayerBase> macroLayer in layerGroups)
            {
                token.ThrowIfCancellationRequested();
                // If a group holds several macro entries, only the last one is used.
                MicroLayer.MicroLayerMacro? macro = macroLayer.OfType<MicroLayer.MicroLayerMacro>().LastOrDefault();
                if (macro == null)
                {
                    // Progress is still reported for a group without a macro, so each group yields
                    // one status update.
                    generationService2?.SafeUpdateProgressItemStatus("Split macro layer into micro layers.");
                    continue;
                }

                // Only a first-layer macro has its group's regular micro-layers prepared here.
                if (macro is not MicroLayer.MicroLayerFirst)
                {
                    _ = macro.MicroOutlinePreparation();
                    generationService2?.SafeUpdateProgressItemStatus("Split macro layer into micro layers.");
                    continue;
                }

                List<MicroLayer.MicroLayerRegular> regulars = macroLayer.OfType<MicroLayer.MicroLayerRegular>().ToList();
                foreach (MicroLayer.MicroLayerRegular regular in regulars)
                {
                    // A cancellation here stops the group partway, leaving its macro unprepared.
                    token.ThrowIfCancellationRequested();
                    regular.MicroOutlinePreparation();
                }

                // The macro is prepared only after every regular micro-layer in its group.
                _ = macro.MicroOutlinePreparation();
                generationService2?.SafeUpdateProgressItemStatus("Split macro layer into micro layers.");
            }
        }
    }
}
