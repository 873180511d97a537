/*
 * Describes one print layer: its model layers, support islands of three kinds, brim, skirt, wipe
 * tower and priming line. A layer is first prepared against a builder with a last-point reference,
 * then its blocks are generated into the builder. The reinforcement and emptiness checks mirror
 * those on IModelPrintLayer.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.Geometry;
using System.Collections.Generic;
using System.Threading;

namespace Aura2.LayersStruct.PrintLayer
{
    public interface IPrintLayer
    {
        List<IModelPrintLayer> Models { get; }
        IReadOnlyCollection<ISupportIsland> SupportThick { get; }
        IReadOnlyCollection<ISupportIsland> SupportThin { get; }
        IReadOnlyCollection<ISupportIsland> SupportInterface { get; }
        void SetSupportThin(List<ISupportIsland> thins);
        void SetSupportThick(List<ISupportIsland> thicks);
        void SetSupportInterfaces(List<ISupportIsland> interfaces);
        /// <summary>
        /// Paths for Marker (Overture) 
        /// </summary>
        List<MarkerPartData> MarkerPartDatas { get; set; }
        
        /// <summary>
        /// A long, whereas each IModelPrintLayer reports its own AbsoluteZUM as an int.
        /// </summary>
        public long AbsoluteZUM { get; }
        bool IsLayerEntityMacro { get; }
        int MacroLayerIndex { get; }
        int LayerIndex { get; }
        IModelBrim ModelBrim { get; set; }
        IModelSkirt ModelSkirt { get; set; }
        IWipeTower WipeTower { get; }
        List<List<Segment>> WTPrintPolygons { get; }
        List<List<Segment>> WTPrintPolygonsBrim { get; }
        IFiberPreparation PrimingLine { get; set; }

        /// <summary>
        /// The two overloads differ only in the last-point type. Because the point is passed by
        /// ref, preparation can hand a changed position back to the caller.
        /// </summary>
        void Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ModelPathPointD lastPointRef, CancellationToken cancellationToken = default);
        void Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default);
        /// <summary>
        /// The builder is passed by ref, so an implementation may replace the caller's builder
        /// reference. Every other parameter is optional.
        /// </summary>
        void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, bool isEmptyLayer = false, GenerationService generationData = null, CancellationToken token = default, int? outputLayerNumber = null, string pauseGCode = null);
        bool IsEmpty();
        bool HasReinforcedInsets();
        bool HasReinforcedInfills();
    }
}
