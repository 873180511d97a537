/*
 * Describes one segment from StartPoint to EndPoint in ScaledPoint values, with a double extrusion
 * width correction.
 */
using Aura2.Geometry;

namespace Aura.Models.DTO.Engine;

public class SegmentDTO
{
    public ScaledPoint StartPoint { get; }
    public ScaledPoint EndPoint { get; }
    public double ExtrusionWidthCorrection { get; }
    /// <summary>
    /// Nullable, so a segment may carry no speed at all.
    /// </summary>
    public double? Speed { get; }

    public SegmentDTO(ScaledPoint startPoint, ScaledPoint endPoint, double extrusionWidthCorrection, double? speed)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
        ExtrusionWidthCorrection = extrusionWidthCorrection;
        Speed = speed;
    }
}
