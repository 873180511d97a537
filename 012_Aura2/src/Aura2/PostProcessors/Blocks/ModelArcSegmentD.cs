/*
 * Describes one fitted arc: its center, endpoints, radius, length, swept angle, polar start and
 * end angles, and direction. Every property is init-only. A second set of names maps onto the same
 * properties.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.PostProcessors.Blocks
{
  public sealed class ModelArcSegmentD
  {
    public ModelPathPointD Center { get; init; }

    public ModelPathPointD StartPoint { get; init; }

    public ModelPathPointD EndPoint { get; init; }

    public double RadiusMM { get; init; }

    public double LengthMM { get; init; }

    public double AngleRadians { get; init; }

    public double PolarStartTheta { get; init; }

    public double PolarEndTheta { get; init; }

    public ArcDirection Direction { get; init; }

    // The arc fitter's names for the same values.
    public double Radius { get => RadiusMM; init => RadiusMM = value; }

    /// <summary>
    /// The alias writes to the same property, so if an initializer sets both Start and StartPoint,
    /// the assignment that comes later wins.
    /// </summary>
    public ModelPathPointD Start { get => StartPoint; init => StartPoint = value; }

    public ModelPathPointD End { get => EndPoint; init => EndPoint = value; }

    public double SweepAngle { get => AngleRadians; init => AngleRadians = value; }

    public double ArcLength { get => LengthMM; init => LengthMM = value; }

    public double StartAngle { get => PolarStartTheta; init => PolarStartTheta = value; }

    public double EndAngle { get => PolarEndTheta; init => PolarEndTheta = value; }
  }
}
