/*
 * Computes the work-unit totals used to size progress for each generation phase, mostly by summing
 * per-group or per-layer estimates over layerGroups. It then runs the generation phases in a fixed
 * order: herringbone offsets, macro layer surface data, perimeters, then 3D shell data.
 */
using System;
using System.Linq;
using System.Threading;
using Aura2.EntityFiller.MicroLayer;
using Aura2.SettingsDB.Models;
using Aura2.Aura.Engine.Util.Services;
using g3;

namespace Aura2.EntityFiller
{
    public partial class SlicedModel : ISlicedModel
    {
        public int GetInfillTransferProgressWorkUnits()
        {
            return layerGroups.Sum(group => group.CalculateInfillTransferProgressForEachFiller());
        }
        
        public int GetSurfaceOwnershipPreparationProgressWorkUnits()
        {
            int ret = 0;
            int layerCount = macroLayers.Count;
            ret += layerCount*5;
            
            ret += Math.Max(0, layerCount - 1); // +1 per macro layer except the first.

            if (sessionSet.LayerGeneral().TopLayerHeight > 0) ret += layerCount;

            // For example, 3 macro layers with a positive top layer height give 15 + 2 + 3 + 18 =
            // 38. With no layers, only the fixed 18 remains.
            return 18 + ret;
        }

        public int GetMacroLayerGroupCount()
        {
            return layerGroups.Count;
        }

        public int GetPreparingToolpathAreaProgressWorkUnits()
        {
            return layerGroups.Sum(microGroup => microGroup.CalculateToolpathAreaPreparationProgress());
        }
         
        public int GetPerimeterTransferProgressWorkUnits()
        {
            return layerGroups.Sum(microGroup => microGroup.CalculatePerimeterTransferProgress());
        }
        
        public int GetInitialWallProgressWorkUnits()
        {
            // Flattens groups into their micro layers, so each micro layer adds its own estimate.
            return layerGroups.SelectMany(microGroup => microGroup).Sum(microLayer => microLayer.CalculateInitialWallProgress());
        }

        private void StartGeneration()
        {
            // With a null service and a default token, cancellation can never be requested.
            RunGenerationSteps(null, default);
        }


        private void RunGenerationSteps(GenerationService generationService, CancellationToken cancellationToken)
        {
            PrepareHerringboneOffsets(cancellationToken);
            
            PrepareMacroLayerSurfaceData(cancellationToken);
            
            PreparePerimeters(cancellationToken);

            // The bitwise OR is above zero when either height is positive and neither is negative.
            bool topLayerChange = (sessionSet.LayerGeneral().TopLayerHeight | sessionSet.LayerGeneral().BottomLayerHeight) > 0;
            PrepareThreeDShellData(generationService, topLayerChange ? layerGroups.Count : macroLayers.Count, Texts.Generation_Step_4_prm_name);
        }
    }
}
