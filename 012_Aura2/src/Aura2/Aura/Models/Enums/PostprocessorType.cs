/*
 * Selectable post-processor kinds, numbered explicitly from 0 to 4.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum PostprocessorType
    { 
        MARLIN = 0, 
        PROM = 1,
        NOVA = 2,
        SK3 = 3,
        PostprocessorX4C = 4
    }
}
