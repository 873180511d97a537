/*
 * Holds the toolpath groups of one print island as read-only sequences, and describes solid infill
 * as nested segment polygons at a given height and layer. Both classes set every property once in
 * their constructor and keep the sequences exactly as they were passed, without copying them or
 * checking them for null.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland
{
    public class PrintIslandDTO
    {
        /// <summary>
        /// Each property exposes the caller's sequence unchanged, so a lazily built sequence is
        /// evaluated again every time a consumer enumerates it.
        /// </summary>
        public IEnumerable<Inset0PlasticDTO> Insets0Plastic { get; }
        public IEnumerable<MicroInfillDTO> MicroInfill { get; }
        public IEnumerable<OverhangMicroInfillDTO> OverhangMicroInfill { get; }
        public IEnumerable<OverhangSolidInfillDTO> OverhangSolidInfill { get; }
        public IEnumerable<InsetXPlasticDTO> InsetsXPlastic { get; }
        public IEnumerable<InsetsXFiberDTO> InsetsXFiber { get; }
        public IEnumerable<SolidInfillDTO> SolidInfills { get; }
        /// <summary>
        /// Solid micro infill uses MicroInfillDTO, the same element type as MicroInfill, but is
        /// kept as a separate list.
        /// </summary>
        public IEnumerable<MicroInfillDTO> SolidMicroInfills { get; }
        public IEnumerable<CellularInfillDTO> CellularInfills { get; }
        public IEnumerable<FiberInfillDTO> FiberInfill { get; }
    
        public PrintIslandDTO(
            IEnumerable<Inset0PlasticDTO> insets0Plastic,
            IEnumerable<MicroInfillDTO> microInfill,
            IEnumerable<OverhangMicroInfillDTO> overhangMicroInfill,
            IEnumerable<OverhangSolidInfillDTO> overhangSolidInfill,
            IEnumerable<InsetXPlasticDTO> insetsXPlastic,
            IEnumerable<InsetsXFiberDTO> insetsXFiber,
            IEnumerable<SolidInfillDTO> solidInfills,
            IEnumerable<MicroInfillDTO> solidMicroInfills,
            IEnumerable<CellularInfillDTO> cellularInfills,
            IEnumerable<FiberInfillDTO> fiberInfill)
        {
            Insets0Plastic = insets0Plastic;
            MicroInfill = microInfill;
            OverhangMicroInfill = overhangMicroInfill;
            OverhangSolidInfill = overhangSolidInfill;
            InsetsXPlastic = insetsXPlastic;
            InsetsXFiber = insetsXFiber;
            SolidInfills = solidInfills;
            SolidMicroInfills = solidMicroInfills;
            CellularInfills = cellularInfills;
            FiberInfill = fiberInfill;
        }
    }



    public class SolidInfillDTO
    {
        /// <summary>
        /// Each inner sequence holds the segments of one polygon, and the outer sequence lists the
        /// polygons.
        /// </summary>
        public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; }
        /// <summary>
        /// The height is stored as a long integer rather than a floating-point value, alongside the
        /// integer layer index.
        /// </summary>
        public long AbsoluteZUM { get; }
        public int LayerIndex { get; }
    
        public SolidInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, long absoluteZUM, int layerIndex)
        {
            SegmentPolygons = segmentPolygons;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
        }
    } 
}
