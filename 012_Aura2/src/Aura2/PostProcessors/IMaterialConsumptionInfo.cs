/*
 * Carries a settable material name for one consumption entry.
 */
namespace Aura2.PostProcessors
{
    public interface IMaterialConsumptionInfo
    {
        string MaterialName { get; set; }
    }
}
