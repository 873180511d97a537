/*
 * Read-only bundle of fibre infill settings with a density and two rib angles, set once through
 * the constructor.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public readonly struct RombicGridInfillData
    {
        public FiberInfillData FiberInfillData { get; }
        public int Density { get; }
        public int FirstRibAngle { get; }
        public int SecondRibAngle { get; }

        /// <summary>
        /// The fibre data is passed by readonly reference and stored in the property.
        /// </summary>
        public RombicGridInfillData(in FiberInfillData fiberInfillData, int density, int firstRibAngle, int secondRibAngle)
        {
            FiberInfillData = fiberInfillData;
            Density = density;
            FirstRibAngle = firstRibAngle;
            SecondRibAngle = secondRibAngle;
        }
    }
}
