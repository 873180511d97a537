/*
 * Records one fitted stretch of a path. It holds the start and end point indexes, the path type
 * and any arc data. Index aliases read and write the same properties.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.PostProcessors.Blocks
{
  public sealed class ModelPathFittingDataD
  {
    public ModelPathFittingDataD(int start, int end, EMovePathType type, ModelArcSegmentD arc)
    {
      StartPointIndex = start;
      EndPointIndex = end;
      PathType = type;
      ArcData = arc;
    }

    public int StartPointIndex { get; set; }

    public int EndPointIndex { get; set; }

    public EMovePathType PathType { get; set; }

    public ModelArcSegmentD ArcData { get; set; }

    // The arc fitter's names for the two indexes.
    public int FirstIndex { get => StartPointIndex; set => StartPointIndex = value; }

    /// <summary>
    /// LastIndex is the same value as EndPointIndex, and setting either one changes both.
    /// </summary>
    public int LastIndex { get => EndPointIndex; set => EndPointIndex = value; }
  }
}
