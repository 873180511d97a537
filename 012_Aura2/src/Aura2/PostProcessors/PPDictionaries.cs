/*
 * SlotIndeces is the letters A to Z, so indexing it turns 0 into 'A' and 2 into 'C'. Indices past
 * 25 are out of range.
 */
namespace Aura2.PostProcessors
{
    public static class PPDictionaries
    {
        public const string SlotIndeces = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    }
}
