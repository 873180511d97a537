/*
 * Values start at 0, so NEAT, not None, is the default.
 */
namespace Aura2.LM.Enums
{
    public enum DemonstrationEdition
    {
        NEAT,
        EXT,
        OPEN,
        None,
        FormForging,
        Client
    }
}
