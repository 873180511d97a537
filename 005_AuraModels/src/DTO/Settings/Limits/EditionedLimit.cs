/*
 * Defines base types that carry an Edition, and a generic subclass that adds a Min and Max pair of
 * type T. Constructors set all values once.
 */
using Aura2.Aura.Models.Enums;
namespace Aura.Models.DTO.Settings.Limits
{
    public class Editioned
    {
        /// <summary>
        /// Get-only, so it is fixed at construction; the parameterless constructor leaves it at the
        /// enum's default value.
        /// </summary>
        public Edition Edition { get; }

        public Editioned() { }
        public Editioned(Edition edition)
        {
            this.Edition = edition;
        }
    }

    public class EditionedLimited<T> : Editioned
    {
        public T Min { get; }
        public T Max { get; }

        /// <summary>
        /// Leaves Min and Max at default(T), for example 0 for int or null for reference types.
        /// </summary>
        public EditionedLimited() { }
        public EditionedLimited(Edition edition) : base(edition)
        {
        }
        public EditionedLimited(Edition edition, T min, T max) : base(edition)
        {
            this.Min = min;
            this.Max = max;
        }
    }
}
