/*
 * Groups a few constants with two data holders: a batch of variable-width points carrying an order
 * and a closed flag, and a time-value sample pair.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;

internal static class WallTools
{
    #region constant
    const long CenterAuraIndex = 5;
    const long LineMaxAuraIndex = 10;
    
    const int MaxPointsPerTrack = 1000;
    #endregion
  
    #region class Batch
    internal sealed class Batch
    {
        public int Order { get; init; }
        public bool IsClosed { get; init; }
        /// <summary>
        /// The list is created with each batch and cannot be replaced, only filled.
        /// </summary>
        public List<VariableWidthSample> Points { get; } = new List<VariableWidthSample>();
    }
    #endregion
    
    #region struct Sample
    internal readonly record struct Sample(long Time, double Value);
    #endregion
}
