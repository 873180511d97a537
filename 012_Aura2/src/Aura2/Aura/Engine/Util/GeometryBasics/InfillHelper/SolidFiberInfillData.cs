using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Solid fibre infill settings: fibre data, a list of angles, and whether leftover space is
    /// filled with plastic.
    /// </summary>
    public struct SolidFiberInfillData
    {
        public readonly FiberInfillData FiberInfillData { get; }
        /// <summary>
        /// The list is held by reference, so changes made by the caller later will show up here.
        /// </summary>
        public readonly List<int> Angles { get; }
        public readonly bool FillResidualWithPlastic { get; }
        public readonly FiberInfillData FiberLayerData => FiberInfillData;
        /// <summary>The default mode refills what the fibre leaves with plastic.</summary>
        public readonly bool IsDefaultSolidInfill => FillResidualWithPlastic;
        /// <summary>With FiberThicknessRatio and the macro layer number, the turn of the solid infill's lines per layer.</summary>
        public int FiberThinnessRatio { get; init; }
        public int FiberThicknessRatio { get; init; }

        public SolidFiberInfillData(in FiberInfillData fiberInfillData, List<int> angles,
            bool fillResidualWithPlastic = false)
        {
            FiberInfillData = fiberInfillData;
            Angles = angles;
            FillResidualWithPlastic = fillResidualWithPlastic;
        }
    }
}
