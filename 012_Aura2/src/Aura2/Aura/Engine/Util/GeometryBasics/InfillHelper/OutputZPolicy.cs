/*
 * Pairs a Z output mode with a value. The constructor is private, so a policy is built only
 * through the static members. Zero and Constant give the Constant mode with a fixed Z, while
 * PreserveUniformSource and InterpolateSource carry only their mode and a Value of 0. A writer
 * reads Mode and Value to decide what Z to emit.
 */
using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Defines how a flat path writer should report Z coordinates.
    /// </summary>
    public readonly struct OutputZPolicy
    {
        readonly OutputZMode zMode;
        readonly double zValue;

        OutputZPolicy(OutputZMode mode, double value)
        {
            zMode = mode;
            zValue = value;
        }
        public OutputZMode Mode => zMode;
        public double Value => zValue;
        public static OutputZPolicy Zero => new OutputZPolicy(OutputZMode.Constant, 0);
        public static OutputZPolicy Constant(double z)
        {
            // Rejecting NaN and infinities means a Constant policy always holds a finite Z; Zero
            // skips this check because 0 is finite.
            if (double.IsNaN(z) || double.IsInfinity(z)) {
                throw new ArgumentOutOfRangeException("z");
            }

            return new OutputZPolicy(OutputZMode.Constant, z);
        }
        public static OutputZPolicy PreserveUniformSource => new OutputZPolicy(
            OutputZMode.PreserveUniformSource,
            0);
        public static OutputZPolicy InterpolateSource => new OutputZPolicy(
            OutputZMode.InterpolateSource,
            0);
    }
}
