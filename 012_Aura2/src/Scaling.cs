/// <summary>
/// Helpers for fixed-point scaled integer values.
/// </summary>
internal static class Scaling
{
    /// <summary>
    /// A long value paired with the divisor that scales it.
    /// </summary>
    internal struct ScaledLong
    {
        /// <summary>
        /// Origin is the scaled integer and Divisor the scale, for example 1500 over 1000 meaning
        /// 1.5.
        /// </summary>
        public long Origin;
        public long Divisor;
        public int Precision;
        public int Rank;

        /// <summary>
        /// Precision and Rank start at zero and are not used by ScaledValue.
        /// </summary>
        public ScaledLong(long origin, long divisor)
        {
            Origin = origin;
            Divisor = divisor;
            Precision = 0;
            Rank = 0;
        }

        /// <summary>
        /// Gets the origin divided by the divisor, rounded half away from zero.
        /// </summary>
        public long ScaledValue
        {
            get
            {
                // Adding half the divisor before the truncating division rounds half away from
                // zero: 1500/1000 gives 2, -1500/1000 gives -2, 1499/1000 gives 1.
                long value = Origin;
                // Checked arithmetic throws OverflowException instead of wrapping when Origin is
                // close to long.MaxValue or long.MinValue.
                if (value >= 0)
                    value = checked(value + (Divisor >> 1));
                else
                    value = checked(value - (Divisor >> 1));
                // A zero Divisor throws DivideByZeroException here.
                return value / Divisor;
            }
        }
    }
}
