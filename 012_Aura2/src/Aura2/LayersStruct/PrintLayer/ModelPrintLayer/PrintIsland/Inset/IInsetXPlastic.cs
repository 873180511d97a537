/*
 * View of InsetX plastic walls. It offers the same wall collections as IInset0Plastic, a prepared
 * wall entity, and a flag for local thickness adaptation.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public interface IInsetXPlastic : IGenerateBlocks
    {
        ModelWallEntityD PreparedModelEntity { get; }
        IReadOnlyList<List<Segment>> PreparedPolygons { get; }
        IInsetXPlastic CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        /// <summary>
        /// TakeInsetXPByArea is limited by an area. TakeAllInsetXP takes no argument and returns
        /// the same interface type.
        /// </summary>
        IInsetXPlastic TakeInsetXPByArea(List<List<ScaledPoint>> area);
        IInsetXPlastic TakeAllInsetXP();
        List<List<List<Segment>>> Outers { get; }
        List<List<List<Segment>>> Inners { get; }
        List<List<List<ModelPathSegmentD>>> ModelOuters { get; }
        List<List<List<ModelPathSegmentD>>> ModelInners { get; }
        /// <summary>
        /// IsLocalThicknessAdapted, CurlObjectId and LayerHeightUM are the settable members.
        /// </summary>
        bool IsLocalThicknessAdapted { get; set; }
        int CurlObjectId { get; set; }
      
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        long LayerHeightUM { get; set; }
    }
}
