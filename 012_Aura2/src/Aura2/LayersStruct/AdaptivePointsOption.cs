namespace Aura2.LayersStruct
{
    /// <summary>
    /// A run's override of adaptive points (SlicingRuntimeOptions); only Enabled turns them on.
    /// </summary>
    public enum AdaptivePointsOption
    {
        Disabled = 0,
        Enabled = 1
    }
}
