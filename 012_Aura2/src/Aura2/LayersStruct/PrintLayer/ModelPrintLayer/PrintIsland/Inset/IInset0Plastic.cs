/*
 * View of an island's Inset0 plastic walls. It gives them as outer and inner Segment paths, as
 * ModelPathSegmentD paths, and as a prepared wall entity with prepared polygons, roles and nominal
 * widths.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public interface IInset0Plastic : IGenerateBlocks
    {
        /// <summary>
        /// Each of the four wall collections nests three levels deep: a list of groups, each a list
        /// of paths, each a list of segments.
        /// </summary>
        List<List<List<Segment>>> Outers { get; }
        List<List<List<Segment>>> Inners { get; }
        List<List<List<ModelPathSegmentD>>> ModelOuters { get; }
        List<List<List<ModelPathSegmentD>>> ModelInners { get; }
        ModelWallEntityD PreparedModelEntity { get; }
        /// <summary>
        /// The prepared lists are read-only. CurlObjectId and LayerHeightUM are the only members
        /// with setters.
        /// </summary>
        IReadOnlyList<List<Segment>> PreparedPolygons { get; }
        IReadOnlyList<PolygonRoleType> PreparedPolygonRoles { get; }
        IReadOnlyList<int> PreparedPolygonNominalWidthsUM { get; }
        int CurlObjectId { get; set; }
        /// <summary>
        /// This interface has an area cut but no CloneWithAbsoluteZUM, unlike IInsetXPlastic.
        /// </summary>
        IInset0Plastic TakeInset0ByArea(List<List<ScaledPoint>> area);
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        long LayerHeightUM { get; set; }
   
    }
}
