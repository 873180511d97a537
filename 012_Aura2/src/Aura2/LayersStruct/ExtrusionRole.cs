/*
 * Byte-backed roles numbered 0 to 21 in order; Count is 21, the number of roles before it, and
 * UNKNOWN equals None. Adding a role before Count raises Count and shifts every later value.
 */
namespace Aura2.LayersStruct
{
    public enum ExtrusionRole : byte
    {
        None,

        Perimeter,
        ExternalPerimeter,
        OverhangPerimeter,
        InternalInfill,
        SolidInfill,
        FloatingVerticalShell,
        TopSolidInfill,
        BottomSurface,
        Ironing,
        BridgeInfill,
        GapFill,
        Skirt,
        Brim,
        SupportMaterial,
        SupportMaterialInterface,
        SupportTransition,
        WipeTower,
        Custom,
        Flush,
        Mixed,
        Count,
        // The name the sloped path uses for None.
        UNKNOWN = None,
        
    }
}
