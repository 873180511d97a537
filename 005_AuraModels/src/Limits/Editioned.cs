/*
 * Base for limit descriptors; it records the Edition a value belongs to, fixed at construction.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits
{
    public class Editioned(Edition edition)
    {
        public Edition Edition { get; } = edition;
    }
}
