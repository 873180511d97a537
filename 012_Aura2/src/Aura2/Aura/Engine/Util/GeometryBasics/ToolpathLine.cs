/*
 * Bundles one toolpath line's indices, type, point path, polygon lists, point-id set and 2D
 * bounding box into a record.
 */
using Aura2.Geometry;
using g3;
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Record equality compares the lists and set by reference, so copies with equal contents are
    /// unequal.
    /// </summary>
    public record ToolpathLine(int Index, int LayerIndex, int LineType, List<ScaledPoint> Path, List<List<ScaledPoint>> Area, List<List<ScaledPoint>> Outers, List<List<ScaledPoint>> Inners, SortedSet<int> OuterPathPointIds, AxisAlignedBox2d Box);
}
