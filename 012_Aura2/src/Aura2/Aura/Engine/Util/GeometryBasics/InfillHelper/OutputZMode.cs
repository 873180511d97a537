namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// How an OutputZPolicy reports Z: a fixed value, or taken from the source paths.
    /// </summary>
    public enum OutputZMode
    {
        Zero,
        Constant,
        InterpolateSource,
        PreserveUniformSource,
        // The clipper reads the interpolating mode under this name; OutputZPolicy sets InterpolateSource.
        Interpolate = InterpolateSource,
    }
}
