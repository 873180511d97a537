/*
 * Adds a read-only default value of type T to the inherited Edition tag.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits
{
    public class ValueInfo<T>(Edition edition, T defaultValue) : Editioned(edition)
    {
        public T DefaultValue { get; } = defaultValue; 
    }
}
