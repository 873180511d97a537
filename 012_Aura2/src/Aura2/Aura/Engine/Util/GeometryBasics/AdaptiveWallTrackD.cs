using System;
using System.Linq;
using System.Collections.Generic;
using System.Numerics;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Represents a variable-width track for adaptive wall toolpath generation.
/// </summary>
public sealed class AdaptiveWallTrackD
{
    /// <summary>
    /// Gets the variable-width points defining the track's path.
    /// </summary>
    public List<VariableWidthPointD> Points { get; init; } = [];

    /// <summary>
    /// Gets the inset index (0 = outermost/perimeter, increasing inward).
    /// </summary>
    public int InsetIndex { get; init; }

    /// <summary>
    /// Gets the skeleton region ID this track belongs to.
    /// </summary>
    public int RegionId { get; init; }

    /// <summary>
    /// Gets the boundary contour index for the inset region.
    /// </summary>
    public int BoundaryContourIndex { get; init; }

    /// <summary>
    /// Gets whether this track is a center track (medial axis extension).
    /// </summary>
    public bool IsCenterTrack { get; init; }

    /// <summary>
    /// Gets whether this track is closed.
    /// </summary>
    public bool IsClosed { get; init; }

    /// <summary>
    /// Gets the nominal extrusion width in micrometers.
    /// </summary>
    public long NominalWidthUM { get; init; }

    /// <summary>
    /// Gets the speed limit for this track in mm/s.
    /// </summary>
    public int? Speed { get; init; }

    /// <summary>
    /// Gets the cap at the start of the track.
    /// </summary>
    internal BoundaryRef StartCap { get; init; }

    /// <summary>
    /// Gets the cap at the end of the track.
    /// </summary>
    internal BoundaryRef EndCap { get; init; }

    /// <summary>
    /// Gets the width at the start of the track in micrometers.
    /// </summary>
    internal long StartWidthUM { get; init; }

    /// <summary>
    /// Gets the width at the end of the track in micrometers.
    /// </summary>
    internal long EndWidthUM { get; init; }

    /// <summary>
    /// Gets the boundary span at the start of the track.
    /// </summary>
    internal SpanRef StartBoundary { get; init; }

    /// <summary>
    /// Gets the boundary span at the end of the track.
    /// </summary>
    internal SpanRef EndBoundary { get; init; }

    /// <summary>
    /// Gets the start junction ID in the global adjacency graph.
    /// </summary>
    public int StartJunctionId { get; init; } = -1;

    /// <summary>
    /// Gets the end junction ID in the global adjacency graph.
    /// </summary>
    public int EndJunctionId { get; init; } = -1;

    /// <summary>
    /// Creates a double format copy of an AdaptiveWallTrack.
    /// </summary>
    internal static AdaptiveWallTrackD FromAdaptiveWallTrack(AdaptiveWall.AdaptiveWallTrack track)
    {
        // All scalar fields, caps, boundary spans and junction IDs are copied as they are, and
        // only the point coordinates are scaled, so junction links and region data stay valid on
        // either form. Each coordinate is divided by ConstantProvider.NumericConstants(9). The
        // point's marked width is carried over without scaling, so it stays in the source's own
        // units. An empty point list gives an empty list.
        return new AdaptiveWallTrackD
        {
            InsetIndex = track.InsetIndex,
            RegionId = track.RegionId,
            BoundaryContourIndex = track.BoundaryContourIndex,
            IsCenterTrack = track.IsCenterTrack,
            IsClosed = track.IsClosed,
            NominalWidthUM = track.NominalWidthUM,
            Speed = track.Speed,
            StartCap = track.FirstBoundary,
            EndCap = track.SecondBoundary,
            StartWidthUM = track.StartOffsetUM,
            EndWidthUM = track.EndOffsetUM,
            StartBoundary = track.FirstSpan,
            EndBoundary = track.SecondSpan,
            StartJunctionId = track.StartJunctionId,
            EndJunctionId = track.EndJunctionId,
            Points = track.Points.Select(p => new VariableWidthPointD(
                new PointD(
                    p.Point.X / ConstantProvider.NumericConstants(9),
                    p.Point.Y / ConstantProvider.NumericConstants(9)),
                p.WidthUM)).ToList()
        };
    }

    /// <summary>
    /// Converts this double format track to long format.
    /// </summary>
    internal AdaptiveWall.AdaptiveWallTrack ToAdaptiveWallTrack()
    {
        // Points are appended after the object initializer runs, so this assumes the new track
        // starts with a ready Points list and adds to it rather than assigning it.
        var track = new AdaptiveWall.AdaptiveWallTrack
        {
            InsetIndex = InsetIndex,
            RegionId = RegionId,
            BoundaryContourIndex = BoundaryContourIndex,
            IsCenterTrack = IsCenterTrack,
            IsClosed = IsClosed,
            NominalWidthUM = NominalWidthUM,
            Speed = Speed,
            FirstBoundary = StartCap,
            SecondBoundary = EndCap,
            StartOffsetUM = StartWidthUM,
            EndOffsetUM = EndWidthUM,
            FirstSpan = StartBoundary,
            SecondSpan = EndBoundary,
            StartJunctionId = StartJunctionId,
            EndJunctionId = EndJunctionId
        };
        // Point coordinates are multiplied by the same ConstantProvider.NumericConstants(9) factor
        // that FromAdaptiveWallTrack divides by, so a track converted there and back keeps its
        // integer coordinates up to the rounding step. Math.Round is applied before the cast to
        // long, because a plain cast truncates toward zero and would shift negative and positive
        // coordinates in opposite directions. The midpoint rule is read from ConstantProvider, so
        // ties follow that setting instead of the default banker's rounding. Each point's third
        // coordinate comes from ConstantProvider.GetConstant(3) rather than from the source point,
        // which keeps no such value. Widths are copied unchanged.
        track.Points.AddRange(Points.Select(p => new AdaptiveWall.AdaptiveWallVariableWidthPoint(
            new ScaledPoint(
                (long)Math.Round(p.Point.x * ConstantProvider.NumericConstants(9), (MidpointRounding)ConstantProvider.GetConstant(0)),
                (long)Math.Round(p.Point.y * ConstantProvider.NumericConstants(9), (MidpointRounding)ConstantProvider.GetConstant(0)),
                (long)ConstantProvider.GetConstant(3)),
            p.WidthUM)));
        // The returned track is a new object, so later changes to this instance's Points list do
        // not reach it.
        return track;
    }
}
