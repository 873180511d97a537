namespace Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

/// <summary>
/// What a cell's site is: a lone input point, the start or end point of an input segment, or the
/// segment itself. The values are the native diagram's source categories, which Cell casts from.
/// </summary>
public enum CellSourceCategory : short
{
    Single_Point = 0,
    Segment_Start_Point = 1,
    Segment_End_Point = 2,
    Initial_Segment = 8,
    Reverse_Segment = 9
}
