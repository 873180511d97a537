/*
 * Records a setting's limits tied to an edition: Editioned holds the edition, ValueInfo adds a
 * default value, and ValueInfoLimit adds minimum and maximum bounds, each passing its edition and
 * default up through base constructors. All fields are readonly and set only at construction.
 */
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    public class Editioned
    {
        private readonly Edition edition;
        public Edition Edition => edition;

        public Editioned(Edition edition)
        {
            this.edition = edition;
        }
    }

    public class ValueInfo<T> : Editioned
    {
        private readonly T defaultValue;
        public T DefaultValue => defaultValue;
        public ValueInfo(Edition minimumEditionPossible, T value) : base(minimumEditionPossible)
        {
            this.defaultValue = value;
        }

        /// <summary>
        /// The edition record of a limits class (PlasticLimits.Edition): the basic-variables
        /// threshold is its edition, the advanced-variables threshold its value.
        /// </summary>
        public ValueInfo(Edition minimumEditionForEditingBasicVars, Edition minimumEditionForEditingAdvancedVars)
            : base(minimumEditionForEditingBasicVars)
        {
            // Unboxing through object succeeds only when T is Edition; any other T throws
            // InvalidCastException here.
            this.defaultValue = (T)(object)minimumEditionForEditingAdvancedVars;
        }
    }

    public class ValueInfoLimit<T> : ValueInfo<T>
    {
        private readonly T min;
        public T Min => min;

        private readonly T max;
        public T Max => max;

        public ValueInfoLimit(Edition minimumEditionPossible, T value, T minimum, T maximum) : base(minimumEditionPossible, value)
        {
            // Bounds are stored unchecked; the slot index limit passes its lowest index as both
            // default and minimum.
            this.min = minimum;
            this.max = maximum;
        }
    }
}
