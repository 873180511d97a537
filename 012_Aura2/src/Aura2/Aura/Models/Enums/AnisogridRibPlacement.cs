/*
 * Placement choices for anisogrid ribs: near apex, middle, or automatic.
 */
namespace Aura2.Aura.Models.Enums;

public enum AnisogridRibPlacement
{
    NEAR_APEX,
    MIDDLE,
    Automatic
}
