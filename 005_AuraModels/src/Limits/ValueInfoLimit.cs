/*
 * Adds read-only Min and Max bounds; the constructor stores edition, default, min and max as
 * given, without comparing them.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits
{
    public class ValueInfoLimit<T>(Edition edition, T defaultValue, T min, T max) : ValueInfo<T>(edition, defaultValue)
    {
        public T Min { get; } = min;
        public T Max { get; } = max;
    }
}
