/*
 * Numbered 0 to 5 in order, so Thin is the default.
 */
namespace Aura2.EntityFiller
{
    public enum SupportIslandType
    {
        Thin,
        Thick,
        Interface,
        BottomInterface,
        Transition,
        FirstLayer
    }
}
