using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    /// <summary>
    /// The edition is fixed at construction. Readonly fields make every subclass immutable, so
    /// limits can be shared between settings.
    /// </summary>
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
        public ValueInfo(Edition edition, T defaultValue) : base(edition)
        {
            this.defaultValue = defaultValue;
        }
    }

    /// <summary>
    /// Min and Max are stored as given, and the default is not checked against them.
    /// </summary>
    public class ValueInfoLimit<T> : ValueInfo<T>
    {
        private readonly T min;
        public T Min => min;

        private readonly T max;
        public T Max => max;

        public ValueInfoLimit(Edition edition, T defaultValue, T min, T max) : base(edition, defaultValue)
        {
            this.min = min;
            this.max = max;
        }
    }
}
