/// <summary>
/// Defines solver constants and SolvedBlockInfo, an immutable record that pairs a PPBlock with
/// flow, width, their ratio, a speed and a travel flag.
/// </summary>
internal static class BlockSolver
{
    private const double Epsilon = 1E-06;
    private const double GrowthFactor = 1.001;
    private const int MaxIterations = 20;

    internal readonly struct SolvedBlockInfo
    {
        private readonly Aura2.PostProcessors.Blocks.PPBlock block;
        private readonly double flow;
        private readonly double width;
        private readonly double ratio;
        private readonly double speed;
        private readonly bool isTravel;

        internal Aura2.PostProcessors.Blocks.PPBlock Block { get => block; }
        internal double Flow { get => flow; }
        internal double Width { get => width; }
        internal double Ratio { get => ratio; }
        internal double Speed { get => speed; }
        internal bool IsTravel { get => isTravel; }

        internal SolvedBlockInfo(Aura2.PostProcessors.Blocks.PPBlock block, double flow, double width, double divisor, bool isTravel)
        {
            this.block = block;
            this.flow = flow;
            this.width = width;
            // The ratio is flow divided by width; a zero width gives infinity or NaN under IEEE
            // division.
            ratio = flow / width;
            // When the divisor is at or below NumericConstants(48), the speed is a fixed constant;
            // this avoids dividing flow by a small or zero divisor.
            speed = divisor <= ConstantProvider.NumericConstants(48) ? ConstantProvider.NumericConstants(70) : flow / divisor;
            this.isTravel = isTravel;
        }

        /// <summary>
        /// Width and flow both get the same constant, ratio and speed both take value, and isTravel
        /// is true exactly when constant 3 is nonzero.
        /// </summary>
        internal SolvedBlockInfo(Aura2.PostProcessors.Blocks.PPBlock block, double value)
        {
            this.block = block;
            width = ConstantProvider.NumericConstants(7);
            flow = ConstantProvider.NumericConstants(7);
            ratio = value;
            speed = value;
            isTravel = ConstantProvider.GetConstant(3) != 0;
        }
    }
}
