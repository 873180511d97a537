/*
 * View of one support island. It exposes its perimeters, contour, convex point list, infill paths
 * and slot, plus a switch for interface flow and a flag for keeping path order and direction.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;
using EntityType = Aura2.SettingsDB.EntityType;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland
{
    public interface ISupportIsland : IGenerateBlocks
    {
        /// <summary>
        /// EntityType here comes from Aura2.SettingsDB, not from the Aura.Models enum that
        /// IGapInfill uses.
        /// </summary>
        EntityType PrintEntityType { get; }
        /// <summary>
        /// Takes a flag for interface flow. Nothing is returned, so the effect stays inside the
        /// implementation.
        /// </summary>
        void ConfigureSupportTransition(bool useInterfaceFlow);
        List<List<Segment>> Perimeters { get; }
        /// <summary>
        /// GetConvex returns a single point list, while Contour returns nested lists.
        /// </summary>
        List<ScaledPoint> GetConvex();
        List<List<ScaledPoint>> Contour { get; }
        bool PreservePathOrderAndDirection { get; set; }
        ISupportIsland CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        List<List<Segment>> Infill { get; }
        ISEMPPPlastic SlotP { get; }
        bool IsEmpty();
    }
}
