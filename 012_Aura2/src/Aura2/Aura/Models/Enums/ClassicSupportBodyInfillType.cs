/*
 * Infill patterns for the body of classic support: lines, grid, honeycomb.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum ClassicSupportBodyInfillType
    {
        LINE, GRID, HONEYCOMB
    }
}
