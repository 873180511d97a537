/*
 * Groups the Plastic and Fiber consumption info of one extruder.
 */
namespace Aura2.PostProcessors
{
    public interface IExtruderInfo
    {
        IMaterialConsumptionInfo Plastic { get; }
        IMaterialConsumptionInfo Fiber { get; }
    }
}
