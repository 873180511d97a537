/*
 * View of one gap infill entity: speed, FilamentPerMM, nominal width, paths, and the slot. It also
 * exposes the source paths, areas and entity type it was derived from. It has no
 * CloneWithAbsoluteZUM method.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;
using EntityType = Aura2.Aura.Models.Enums.EntityType;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IGapInfill : IGenerateBlocks
    {
        int PrintSpeed { get; }
        double FilamentPerMM { get; }
        long NominalWidthUM { get; }
        List<List<Segment>> SegmentPaths { get; }

        IGapInfill TakeGapInfillByArea(List<List<ScaledPoint>> area);
        /// <summary>
        /// SourceFillPaths and ModelResult have setters, so they can be assigned after
        /// construction. The other members are get-only.
        /// </summary>
        IReadOnlyList<List<Segment>> SourceFillPaths { get; set; }
        ModelClassicGapFillResult ModelResult { get; set; }
        List<List<List<ScaledPoint>>> AreaOccupied { get; }
        List<List<List<ScaledPoint>>> SourceAreas { get; }
        /// <summary>
        /// EntityType here is the alias for Aura2.Aura.Models.Enums.EntityType, not the SettingsDB
        /// enum of the same name that ISupportIsland uses.
        /// </summary>
        EntityType SourceEntityType { get; }
        ISEMPPPlastic SlotP { get; }
        
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
    }
}
